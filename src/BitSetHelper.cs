/// <summary>
/// Treats a uint array as a bit set of 32 bits per word: bit n lives in word n &gt;&gt; 5 at
/// position n &amp; 31, so bit 37 is bit 5 of word 1. Callers size arrays with WordCountFor, and
/// both clear methods zero whole words, four per pass, through a pinned pointer.
/// </summary>
internal static class BitSetHelper
{
  internal static int WordCountFor(int bits)
  {
    if (bits <= 0) return 0;
    // Rounds up to whole words: 32 bits need 1 word, 33 need 2.
    return ((bits - 1) >> 5) + 1;
  }

  internal static void ClearWords(uint[] data, int bits)
  {
    int i = BitSetHelper.WordCountFor(bits);
    unsafe
    {
      fixed (uint* pD = data)
      {
        uint* pDD = pD;
        while (i >= 4)
        {
          *pDD = 0;
          pDD[1] = 0;
          pDD[2] = 0;
          pDD[3] = 0;
          i -= 4;
          pDD += 4;
        }
        while (i > 0)
        {
          *pDD = 0;
          i -= 1;
          pDD += 1;
        }
      }
    }
  }

  internal static void ClearWordRange(uint[] data, int start, int end)
  {
    // Runs from the word holding bit start through the word holding bit end - 1; start 40, end 70
    // zeroes words 1 and 2, bits outside the range included.
    int i = BitSetHelper.WordCountFor(start + 1) - 1;
    int num = BitSetHelper.WordCountFor(end) - i;
    unsafe
    {
      fixed (uint* ptr = data)
      {
        uint* ptr2 = ptr + i;
        for (; num >= 4; num -= 4)
        {
          *ptr2 = 0U;
          ptr2[1] = 0U;
          ptr2[2] = 0U;
          ptr2[3] = 0U;
          ptr2 += 4;
        }
        while (num > 0)
        {
          *ptr2 = 0U;
          ptr2++;
          num--;
        }
      }
    }
  }

  internal static bool TestBit(uint[] data, int bit)
  {
    return (data[bit >> 5] & (uint)(1 << (bit & 31))) != 0U;
  }

  internal static void SetBit(uint[] data, int bit)
  {
    data[bit >> 5] |= (uint)(1 << (bit & 31));
  }
}
