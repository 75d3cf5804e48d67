using System.Collections.Generic;
using System.IO;

namespace C1.Util
{
  public partial class FontSubSet
  {
    // Reads a coverage table (format 1: a glyph array; format 2: glyph ranges) into its glyphs in
    // coverage-index order.
    private static CoverageTable ReadCoverage(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      int format = reader.ReadUInt16();
      int count = reader.ReadUInt16();
      List<ushort> glyphs = new List<ushort>(count);
      for (int n = 0; n < count; n++)
      {
        if (format == 1)
          glyphs.Add(reader.ReadUInt16());
        else if (format == 2)
        {
          int start = reader.ReadUInt16();
          int end = reader.ReadUInt16();
          reader.ReadUInt16();
          for (int glyph = start; glyph <= end; glyph++)
            glyphs.Add((ushort)glyph);
        }
      }
      reader.BaseStream.Position = savedPosition;
      return new CoverageTable(glyphs.ToArray());
    }

    // Reads a class definition table of format 1 (start glyph and a class per glyph) or 2 (ranges).
    private static ClassDefTable ReadClassDef(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      bool ranges = reader.ReadUInt16() == 2;
      int firstGlyph = ranges ? 0 : reader.ReadUInt16();
      int count = reader.ReadUInt16();
      ushort[] starts = ranges ? new ushort[count] : null, ends = ranges ? new ushort[count] : null, classes = new ushort[count];
      for (int n = 0; n < count; n++)
      {
        if (ranges)
        {
          starts[n] = reader.ReadUInt16();
          ends[n] = reader.ReadUInt16();
        }
        classes[n] = reader.ReadUInt16();
      }
      reader.BaseStream.Position = savedPosition;
      return new ClassDefTable(firstGlyph, starts, ends, classes);
    }

    // Reads a value record at the current position: the four values whose bits are set in
    // valueFormat, then skips the device-table offsets (bits 0x10-0x80). Null for format 0.
    internal static ValueRecord ReadValueRecord(BinaryReader reader, int valueFormat)
    {
      if (valueFormat == 0)
        return null;
      ValueRecord value = new ValueRecord();
      if ((valueFormat & 0x1) != 0)
        value.XPlacement = reader.ReadInt16();
      if ((valueFormat & 0x2) != 0)
        value.YPlacement = reader.ReadInt16();
      if ((valueFormat & 0x4) != 0)
        value.XAdvance = reader.ReadInt16();
      if ((valueFormat & 0x8) != 0)
        value.YAdvance = reader.ReadInt16();
      for (int bit = 0x10; bit <= 0x80; bit <<= 1)
      {
        if ((valueFormat & bit) != 0)
          reader.ReadUInt16();
      }
      return value;
    }

    // Reads a GPOS single adjustment subtable: format 1 has one value record, format 2 one per
    // coverage index.
    private void ReadSingleAdjustment(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      int format = reader.ReadUInt16();
      CoverageTable coverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
      int valueFormat = reader.ReadUInt16();
      if (format == 1)
        AddSubtable(new SingleAdjustmentSubtable(coverage, ReadValueRecord(reader, valueFormat)));
      else if (format == 2)
      {
        ValueRecord[] values = new ValueRecord[reader.ReadUInt16()];
        for (int n = 0; n < values.Length; n++)
          values[n] = ReadValueRecord(reader, valueFormat);
        AddSubtable(new SingleAdjustmentListSubtable(coverage, values));
      }
      reader.BaseStream.Position = savedPosition;
    }

    // Adds a subtable to the lookup being read.
    private void AddSubtable(LookupSubtable subtable)
    {
      lookupEntries[^1].Subtables.Add(subtable);
    }
  }
}
