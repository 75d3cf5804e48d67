/*
 * Loads a count-prefixed table of six-byte TableEntry records from a stream and answers code
 * lookups. FindIndex finds the entry whose span holds a code; ResolveByte takes that index with
 * the same code to pick a byte.
 */
using System.IO;

internal class EntryTable
{
  internal TableEntry[] Entries;

  internal unsafe EntryTable(Stream s)
  {
    // The count is two big-endian bytes.
    int num = s.ReadByte();
    num = num << 8 | s.ReadByte();
    int num2 = num * 6;
    byte[] array = new byte[num2];
    // On a short read Entries stays null.
    if (s.ReadAtLeast(array, num2, false) == num2)
    {
      TableEntry[] entries = new TableEntry[num];
      this.Entries = entries;
      fixed (byte* ptr = array)
      {
        byte* ptr2 = ptr;
        for (int i = 0; i < num; i++)
        {
          entries[i] = new TableEntry(ptr2);
          ptr2 += 6;
        }
      }
    }
  }

  internal byte ResolveByte(int a, int cid)
  {
    TableEntry tableEntry = this.Entries[a];
    // A stored Secondary serves codes an odd distance from Code: with Code 100, code 103 gets
    // Secondary and 102 gets Primary.
    if (tableEntry.Secondary != byte.MaxValue && (cid - tableEntry.Code & 1) != 0)
    {
      return tableEntry.Secondary;
    }
    return tableEntry.Primary;
  }

  internal int FindIndex(int cid)
  {
    TableEntry[] array = this.Entries;
    int num = 0;
    int num2 = array.Length - 1;
    while (num <= num2)
    {
      int num3 = num + num2 >> 1;
      TableEntry tableEntry = array[num3];
      if (cid < tableEntry.Code)
      {
        num2 = num3 - 1;
        continue;
      }
      // An entry spans Code through Code + Offset inclusive; entries must be sorted by Code.
      if (cid > tableEntry.Code + (int)tableEntry.Offset)
      {
        num = num3 + 1;
        continue;
      }
      return num3;
    }
    return -1;
  }
}
