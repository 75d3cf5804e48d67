/*
 * Reads a font's OpenType/TrueType tables from big-endian streams returned by the overridable
 * GetFontTableStream and stores the results in instance fields. Init runs the loaders in a fixed
 * order, and the first loader that returns false stops the rest; the later steps depend on earlier
 * ones, for example numGlyphs from maxp sizes the GDEF class array. The GPOS reader walks header,
 * then lookup list, then each lookup, and hands each subtable offset to ReadLookupSubtable. That
 * method dispatches on lookup type to a reader that builds a subtable object and registers it
 * through AddSubtable against the lookup most recently added to lookupEntries. Most readers save
 * the stream position, seek to an absolute offset, and restore the position in a finally block, so
 * a caller reading an offset array can continue where it left off. Public queries such as
 * IsCharSupported, GetPanoseIndex and the width and metrics getters work from the fields these
 * loaders fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace C1.Util
{
  public partial class FontSubSet
  {
    /// <summary>
    /// Parses a GPOS pair-adjustment subtable, format 1 (per-glyph pair sets) or format 2
    /// (class-pair grid). Any other format registers nothing. All offsets inside the subtable are
    /// relative to its start, which is why each one is added to offset.
    /// </summary>
    private void ReadPairAdjustment(long offset, BinaryReader reader)
    {
      // Saves the caller's position so that, after the finally block restores it, a caller looping
      // over a subtable offset array reads its next offset correctly.
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        ushort format = reader.ReadUInt16();
        ushort coverageOffset = reader.ReadUInt16();
        // Reading continues with valueFormat1 right after this call, so ReadCoverage must leave
        // the stream where it found it.
        CoverageTable coverage = ReadCoverage(offset + coverageOffset, reader);
        int valueFormat1 = reader.ReadUInt16();
        int valueFormat2 = reader.ReadUInt16();
        switch (format)
        {
          case 1:
            int pairSetCount = reader.ReadUInt16();
            // A pair-set count that differs from the number of covered glyphs would misalign
            // coverage index and set index, so the whole subtable is dropped.
            if (pairSetCount != coverage.GlyphCount)
              return;
            GlyphValuePair[][] pairSets = new GlyphValuePair[pairSetCount][];
            for (int setIndex = 0; setIndex < pairSetCount; setIndex++)
            {
              // Each pair set is located at subtable start plus its 16-bit offset; both value
              // formats are passed because each pair record carries a value for the first and the
              // second glyph.
              pairSets[setIndex] = GlyphValuePairSet.a(offset + reader.ReadUInt16(), reader, valueFormat1, valueFormat2);
            }
            AddSubtable(new PairAdjustmentSubtable(coverage, pairSets));
            break;
          case 2:
            int classDef1Offset = reader.ReadUInt16();
            int classDef2Offset = reader.ReadUInt16();
            ClassDefTable classDef1 = ReadClassDef(offset + classDef1Offset, reader);
            ClassDefTable classDef2 = ReadClassDef(offset + classDef2Offset, reader);
            int class1Count = reader.ReadUInt16();
            int class2Count = reader.ReadUInt16();
            // The class records are stored inline, row-major. With class1Count 3 and class2Count
            // 4, twelve value pairs are read in order: class1 0 with class2 0..3, then class1 1,
            // and so on. classRecords[c1][c2] then holds the adjustment for that class pair.
            ValuePair[][] classRecords = new ValuePair[class1Count][];
            for (int class1 = 0; class1 < class1Count; class1++)
            {
              ValuePair[] row = new ValuePair[class2Count];
              classRecords[class1] = row;
              for (int class2 = 0; class2 < class2Count; class2++)
              {
                ValueRecord first = ReadValueRecord(reader, valueFormat1);
                ValueRecord second = ReadValueRecord(reader, valueFormat2);
                row[class2] = new ValuePair(first, second);
              }
            }
            AddSubtable(new PairAdjustmentClassSubtable(coverage, classDef1, classDef2, class1Count, class2Count, classRecords));
            break;
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Reads an anchor point at an absolute offset and restores the stream position afterwards.
    /// Format 2 adds a contour point index and yields an AnchorTableAP. Any other format, including
    /// one with device-table offsets after the coordinates, yields a plain AnchorTable from the two
    /// coordinates only.
    /// </summary>
    internal static AnchorTable ReadAnchor(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        ushort format = reader.ReadUInt16();
        short xCoordinate = reader.ReadInt16();
        short yCoordinate = reader.ReadInt16();
        // -1 marks "no contour point", so the AnchorTableAP branch is taken only for format 2. The
        // read is unsigned 16-bit, so any value it returns passes the >= 0 test.
        int anchorPoint = -1;
        if (format == 2)
          anchorPoint = reader.ReadUInt16();
        if (anchorPoint >= 0)
          return new AnchorTableAP(xCoordinate, yCoordinate, anchorPoint);
        return new AnchorTable(xCoordinate, yCoordinate);
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Parses a cursive-attachment subtable. Each covered glyph gets an entry and an exit anchor,
    /// read as offset pairs following the record count.
    /// </summary>
    private void ReadCursiveAttachment(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        ushort format = reader.ReadUInt16();
        ushort coverageOffset = reader.ReadUInt16();
        CoverageTable coverage = ReadCoverage(offset + coverageOffset, reader);
        // The coverage is read before the format check, but only format 1 is turned into a
        // subtable.
        if (format != 1)
          return;
        int recordCount = reader.ReadUInt16();
        // A record count that does not match the coverage glyph count means records cannot be
        // paired with glyphs, so nothing is added.
        if (recordCount == coverage.GlyphCount)
        {
          AnchorTable[] entryAnchors = new AnchorTable[recordCount];
          AnchorTable[] exitAnchors = new AnchorTable[recordCount];
          for (int index = 0; index < recordCount; index++)
          {
            ushort entryOffset = reader.ReadUInt16();
            // A zero offset means the glyph has no entry anchor; the array slot stays null. The
            // exit anchor below follows the same rule.
            if (entryOffset != 0)
            {
              entryAnchors[index] = ReadAnchor(offset + entryOffset, reader);
            }
            ushort exitOffset = reader.ReadUInt16();
            if (exitOffset != 0)
            {
              exitAnchors[index] = ReadAnchor(offset + exitOffset, reader);
            }
          }
          AddSubtable(new CursiveAttachmentSubtable(coverage, entryAnchors, exitAnchors));
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Parses a mark-to-base subtable: mark coverage, base coverage, class count and mark array,
    /// then a base array. The base array holds one anchor per mark class for each base glyph. Both
    /// count checks must pass or no subtable is added.
    /// </summary>
    private void ReadMarkToBase(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        if (reader.ReadUInt16() != 1)
          return;
        CoverageTable markCoverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
        CoverageTable baseCoverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
        int markClassCount = reader.ReadUInt16();
        MarkArray markArray = MarkArray.a(offset + reader.ReadUInt16(), reader);
        // The mark array must have one class entry per covered mark glyph; otherwise the subtable
        // is skipped.
        if (markArray.Classes.Length == markCoverage.GlyphCount)
        {
          // Moves the reader to the base array and rebases offset to that point, because the
          // anchor offsets inside the base array are relative to the base array, not the subtable.
          offset = reader.BaseStream.Position = offset + reader.ReadUInt16();
          int baseCount = reader.ReadUInt16();
          if (baseCount == baseCoverage.GlyphCount)
          {
            AnchorTable[][] baseAnchors = new AnchorTable[baseCount][];
            for (int baseIndex = 0; baseIndex < baseCount; baseIndex++)
            {
              AnchorTable[] anchors = new AnchorTable[markClassCount];
              baseAnchors[baseIndex] = anchors;
              // Anchor offsets are read in sequence; ReadAnchor restores the position each time,
              // so the next offset is read from the right place. A zero offset leaves a null
              // anchor for that mark class.
              for (int classIndex = 0; classIndex < markClassCount; classIndex++)
              {
                ushort anchorOffset = reader.ReadUInt16();
                anchors[classIndex] = anchorOffset == 0 ? null : ReadAnchor(offset + anchorOffset, reader);
              }
            }
            AddSubtable(new MarkToBaseSubtable(markCoverage, baseCoverage, markClassCount, markArray, baseAnchors));
          }
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Parses a mark-to-ligature subtable. It has the same layout and checks as mark-to-base,
    /// except that each covered ligature points to its own attachment table read by
    /// LigatureAttach.Read with the mark class count.
    /// </summary>
    private void ReadMarkToLigature(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        if (reader.ReadUInt16() != 1)
          return;
        CoverageTable markCoverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
        CoverageTable ligatureCoverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
        int markClassCount = reader.ReadUInt16();
        MarkArray markArray = MarkArray.a(offset + reader.ReadUInt16(), reader);
        if (markArray.Classes.Length == markCoverage.GlyphCount)
        {
          // Rebases offset to the ligature array, since each ligature attach offset below is
          // relative to it.
          offset = reader.BaseStream.Position = offset + reader.ReadUInt16();
          int ligatureCount = reader.ReadUInt16();
          if (ligatureCount == ligatureCoverage.GlyphCount)
          {
            LigatureAttach[] ligatures = new LigatureAttach[ligatureCount];
            for (int ligatureIndex = 0; ligatureIndex < ligatureCount; ligatureIndex++)
            {
              ligatures[ligatureIndex] = LigatureAttach.Read(offset + reader.ReadUInt16(), reader, markClassCount);
            }
            AddSubtable(new MarkToLigatureSubtable(markCoverage, ligatureCoverage, markClassCount, markArray, ligatures));
          }
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Parses a mark-to-mark subtable. Mark1 are the marks being attached and mark2 are the marks
    /// they attach to. The mark2 array holds, for each mark2 glyph, one anchor per mark class,
    /// mirroring the base array of mark-to-base.
    /// </summary>
    private void ReadMarkToMark(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        if (reader.ReadUInt16() != 1)
          return;
        CoverageTable mark1Coverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
        CoverageTable mark2Coverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
        int markClassCount = reader.ReadUInt16();
        MarkArray markArray = MarkArray.a(offset + reader.ReadUInt16(), reader);
        if (markArray.Classes.Length == mark1Coverage.GlyphCount)
        {
          // Rebases offset to the mark2 array so the anchor offsets read in the loop resolve
          // against it.
          offset = reader.BaseStream.Position = offset + reader.ReadUInt16();
          int mark2Count = reader.ReadUInt16();
          if (mark2Count == mark2Coverage.GlyphCount)
          {
            AnchorTable[][] mark2Anchors = new AnchorTable[mark2Count][];
            for (int markIndex = 0; markIndex < mark2Count; markIndex++)
            {
              AnchorTable[] anchors = new AnchorTable[markClassCount];
              mark2Anchors[markIndex] = anchors;
              for (int classIndex = 0; classIndex < markClassCount; classIndex++)
              {
                ushort anchorOffset = reader.ReadUInt16();
                anchors[classIndex] = anchorOffset == 0 ? null : ReadAnchor(offset + anchorOffset, reader);
              }
            }
            AddSubtable(new MarkToMarkSubtable(mark1Coverage, mark2Coverage, markClassCount, markArray, mark2Anchors));
          }
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Parses a contextual positioning subtable in one of three formats: glyph rule sets keyed by
    /// coverage, class-based rule sets keyed by a class definition, or a fixed sequence of
    /// coverages. Each format ends with a matching AddSubtable call.
    /// </summary>
    private void ReadContextPositioning(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        CoverageTable coverage;
        ushort format = reader.ReadUInt16();
        switch (format)
        {
          case 1:
            coverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
            int ruleSetCount = reader.ReadUInt16();
            // Format 1 keeps one rule set per covered glyph; on a count mismatch the subtable is
            // dropped.
            if (ruleSetCount != coverage.GlyphCount)
              return;
            ContextRule[][] ruleSets = new ContextRule[ruleSetCount][];
            for (int setIndex = 0; setIndex < ruleSetCount; setIndex++)
            {
              int ruleSetOffsetValue = reader.ReadUInt16();
              // The rule set's rule offsets are read in place, so the position after the rule-set
              // offset is saved and restored by hand. That lets the outer loop read the next
              // rule-set offset.
              long nextOffsetPosition = reader.BaseStream.Position;
              long ruleSetOffset = reader.BaseStream.Position = offset + ruleSetOffsetValue;
              int ruleCount = reader.ReadUInt16();
              ContextRule[] rules = new ContextRule[ruleCount];
              ruleSets[setIndex] = rules;
              for (int ruleIndex = 0; ruleIndex < ruleCount; ruleIndex++)
              {
                // Rule offsets are relative to the rule set, not the subtable. The covered glyph
                // at the same index is passed in because it is the first glyph of every rule in
                // that set. For example, rule set 2 goes with coverage.GlyphAt(2).
                rules[ruleIndex] = ContextRule.a(ruleSetOffset + reader.ReadUInt16(), reader, coverage.GlyphAt(setIndex));
              }
              reader.BaseStream.Position = nextOffsetPosition;
            }
            AddSubtable(new ContextFormat1(coverage, ruleSets));
            break;
          case 2:
            coverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
            ClassDefTable classDef = ReadClassDef(offset + reader.ReadUInt16(), reader);
            int classSetCount = reader.ReadUInt16();
            ClassContextRule[][] classSets = new ClassContextRule[classSetCount][];
            for (int classIndex = 0; classIndex < classSetCount; classIndex++)
            {
              int classSetOffset = reader.ReadUInt16();
              // In format 2 a zero class-set offset leaves a null entry, meaning no rules start
              // with that class. The index is kept so classSets[i] still corresponds to class i.
              if (classSetOffset != 0)
              {
                long nextOffsetPosition = reader.BaseStream.Position;
                long classSetStart = reader.BaseStream.Position = offset + classSetOffset;
                int ruleCount = reader.ReadUInt16();
                ClassContextRule[] rules = new ClassContextRule[ruleCount];
                classSets[classIndex] = rules;
                for (int ruleIndex = 0; ruleIndex < ruleCount; ruleIndex++)
                {
                  // The class index is passed as the rules' first class, which plays the role the
                  // covered glyph plays in format 1.
                  rules[ruleIndex] = ClassContextRule.a(classSetStart + reader.ReadUInt16(), reader, (ushort)classIndex);
                }
                reader.BaseStream.Position = nextOffsetPosition;
              }
            }
            AddSubtable(new ClassContextSubtable(coverage, classSets, classDef));
            break;
          case 3:
            // Format 3 stores the input glyph count and the lookup record count first, then the
            // coverage offsets, then the lookup records inline. The lookup records are read
            // directly from the stream, with no offset.
            int glyphCount = reader.ReadUInt16();
            int lookupCount = reader.ReadUInt16();
            CoverageTable[] coverages = new CoverageTable[glyphCount];
            ContextLookupRecord[] lookupRecords = new ContextLookupRecord[lookupCount];
            for (int glyphIndex = 0; glyphIndex < glyphCount; glyphIndex++)
            {
              coverages[glyphIndex] = ReadCoverage(offset + reader.ReadUInt16(), reader);
            }
            for (int lookupIndex = 0; lookupIndex < lookupCount; lookupIndex++)
            {
              lookupRecords[lookupIndex] = ContextLookupRecord.a(reader);
            }
            AddSubtable(new ContextFormat3(coverages, lookupRecords));
            break;
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Parses a chained contextual positioning subtable. It has the same three formats as the plain
    /// contextual reader, with separate backtrack, input and lookahead sequences added around the
    /// input.
    /// </summary>
    private void ReadChainContextPositioning(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        CoverageTable coverage;
        ushort format = reader.ReadUInt16();
        switch (format)
        {
          case 1:
            coverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
            int ruleSetCount = reader.ReadUInt16();
            // As in format 1 of plain context positioning, rule sets must match the covered glyphs
            // one to one.
            if (ruleSetCount != coverage.GlyphCount)
              return;
            ChainContextRule[][] ruleSets = new ChainContextRule[ruleSetCount][];
            for (int setIndex = 0; setIndex < ruleSetCount; setIndex++)
            {
              int ruleSetOffsetValue = reader.ReadUInt16();
              long nextOffsetPosition = reader.BaseStream.Position;
              long ruleSetOffset = reader.BaseStream.Position = offset + ruleSetOffsetValue;
              int ruleCount = reader.ReadUInt16();
              ChainContextRule[] rules = new ChainContextRule[ruleCount];
              ruleSets[setIndex] = rules;
              for (int ruleIndex = 0; ruleIndex < ruleCount; ruleIndex++)
              {
                rules[ruleIndex] = ChainContextRule.a(ruleSetOffset + reader.ReadUInt16(), reader, coverage.GlyphAt(setIndex));
              }
              // Returns to just after the rule-set offset so the next iteration reads the
              // following offset.
              reader.BaseStream.Position = nextOffsetPosition;
            }
            AddSubtable(new ChainContextFormat1(coverage, ruleSets));
            break;
          case 2:
            coverage = ReadCoverage(offset + reader.ReadUInt16(), reader);
            // Format 2 has three class definitions, read in the order backtrack, input, lookahead.
            // They are passed to the subtable in the same order.
            ClassDefTable backtrackClassDef = ReadClassDef(offset + reader.ReadUInt16(), reader);
            ClassDefTable inputClassDef = ReadClassDef(offset + reader.ReadUInt16(), reader);
            ClassDefTable lookaheadClassDef = ReadClassDef(offset + reader.ReadUInt16(), reader);
            int classSetCount = reader.ReadUInt16();
            ChainClassContextRule[][] classSets = new ChainClassContextRule[classSetCount][];
            for (int classIndex = 0; classIndex < classSetCount; classIndex++)
            {
              int classSetOffset = reader.ReadUInt16();
              // A zero offset means no chain rules for that input class; the array slot stays
              // null.
              if (classSetOffset != 0)
              {
                long nextOffsetPosition = reader.BaseStream.Position;
                long classSetStart = reader.BaseStream.Position = offset + classSetOffset;
                int ruleCount = reader.ReadUInt16();
                ChainClassContextRule[] rules = new ChainClassContextRule[ruleCount];
                classSets[classIndex] = rules;
                for (int ruleIndex = 0; ruleIndex < ruleCount; ruleIndex++)
                {
                  rules[ruleIndex] = ChainClassContextRule.a(classSetStart + reader.ReadUInt16(), reader, (ushort)classIndex);
                }
                reader.BaseStream.Position = nextOffsetPosition;
              }
            }
            AddSubtable(new ChainClassContextSubtable(coverage, classSets, backtrackClassDef, inputClassDef, lookaheadClassDef));
            break;
          case 3:
            // Format 3 has three consecutive count-prefixed coverage offset arrays: backtrack,
            // input, lookahead. coverageCount is reused for each, so the three blocks must be read
            // in this order.
            int coverageCount = reader.ReadUInt16();
            CoverageTable[] backtrackCoverages = new CoverageTable[coverageCount];
            CoverageTable[] inputCoverages, lookaheadCoverages;
            int lookupCount;
            ContextLookupRecord[] lookupRecords;
            for (int index = 0; index < coverageCount; index++)
            {
              backtrackCoverages[index] = ReadCoverage(offset + reader.ReadUInt16(), reader);
            }
            coverageCount = reader.ReadUInt16();
            inputCoverages = new CoverageTable[coverageCount];
            for (int index = 0; index < coverageCount; index++)
            {
              inputCoverages[index] = ReadCoverage(offset + reader.ReadUInt16(), reader);
            }
            coverageCount = reader.ReadUInt16();
            lookaheadCoverages = new CoverageTable[coverageCount];
            for (int index = 0; index < coverageCount; index++)
            {
              lookaheadCoverages[index] = ReadCoverage(offset + reader.ReadUInt16(), reader);
            }
            // The lookup records follow the lookahead coverage offsets directly.
            lookupCount = reader.ReadUInt16();
            lookupRecords = new ContextLookupRecord[lookupCount];
            for (int index = 0; index < lookupCount; index++)
            {
              lookupRecords[index] = ContextLookupRecord.a(reader);
            }
            AddSubtable(new ChainContextFormat3(backtrackCoverages, inputCoverages, lookaheadCoverages, lookupRecords));
            break;
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Resolves an extension lookup subtable. It reads the real lookup type and a 32-bit offset,
    /// then parses the target subtable as if it had been listed directly. Any format other than 1
    /// is ignored.
    /// </summary>
    private void ReadExtensionPositioning(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        if (reader.ReadInt16() != 1)
          return;
        LookupType extensionType = (LookupType)reader.ReadUInt16();
        // Rewrites the type of the lookup just added by ReadLookup, so the stored lookup reports
        // the wrapped type instead of the extension type.
        lookupEntries[lookupEntries.Count - 1].LookupType = extensionType;
        int extensionOffset = reader.ReadInt32();
        // The 32-bit offset is relative to the extension subtable itself. The target may lie
        // beyond the 16-bit range a normal subtable offset can reach.
        ReadLookupSubtable(extensionType, offset + extensionOffset, reader);
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Routes a subtable offset to the reader for its lookup type. Types not listed here are
    /// ignored. This method does not touch the stream position itself; restoring it is left to each
    /// reader.
    /// </summary>
    private void ReadLookupSubtable(LookupType lookupType, long offset, BinaryReader reader)
    {
      switch (lookupType)
      {
        case LookupType.SingleAdjustment:
          ReadSingleAdjustment(offset, reader);
          break;
        case LookupType.PairAdjustment:
          ReadPairAdjustment(offset, reader);
          break;
        case LookupType.CursiveAttachment:
          ReadCursiveAttachment(offset, reader);
          break;
        case LookupType.MarkToBaseAttachment:
          ReadMarkToBase(offset, reader);
          break;
        case LookupType.MarkToLigatureAttachment:
          ReadMarkToLigature(offset, reader);
          break;
        case LookupType.MarkToMarkAttachment:
          ReadMarkToMark(offset, reader);
          break;
        case LookupType.ContextPositioning:
          ReadContextPositioning(offset, reader);
          break;
        case LookupType.ChainedContextPositioning:
          ReadChainContextPositioning(offset, reader);
          break;
        case LookupType.ExtensionPositioning:
          ReadExtensionPositioning(offset, reader);
          break;
      }
    }

    /// <summary>
    /// Reads one lookup table: type, flags, subtable count, then that many 16-bit subtable offsets
    /// relative to the lookup. It adds the Lookup to lookupEntries before parsing the subtables,
    /// because the subtable readers register against the most recent entry.
    /// </summary>
    private void ReadLookup(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        LookupType lookupType = (LookupType)reader.ReadUInt16();
        ushort lookupFlags = reader.ReadUInt16();
        ushort subtableCount = reader.ReadUInt16();
        Lookup lookup = new Lookup(lookupType, lookupFlags);
        lookupEntries.Add(lookup);
        for (int subtableIndex = 0; subtableIndex < subtableCount; subtableIndex++)
        {
          ushort subtableOffset = reader.ReadUInt16();
          // After each subtable read, the stream must be back just past this offset; otherwise the
          // next offset and the mark filtering set would be read from the wrong place.
          ReadLookupSubtable(lookupType, offset + subtableOffset, reader);
        }
        // The mark filtering set index is stored only when the lookup flags request it. It sits
        // directly after the subtable offset array.
        if (lookup.UseMarkFilteringSet)
          lookup.MarkFilteringSet = reader.ReadUInt16();
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Loads the GPOS table. The font may lack it; a missing table returns true so Init continues.
    /// The script list and feature list are read through their own readers. Each lookup is then
    /// parsed through ReadLookup, whose offsets are relative to the lookup list.
    /// </summary>
    private bool LoadGposTable()
    {
      Stream stream = GetFontTableStream("GPOS");
      if (stream == null)
        return true;
      using (stream)
      {
        using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
        {
          // Skips the 32-bit version field; the three list offsets that follow are relative to the
          // start of the table.
          reader.ReadInt32();
          ushort scriptListOffset = reader.ReadUInt16();
          ushort featureListOffset = reader.ReadUInt16();
          ushort lookupListOffset = reader.ReadUInt16();
          gposLookups = ScriptTable.b(scriptListOffset, reader);
          featureTables = FeatureTable.b(featureListOffset, reader);
          reader.BaseStream.Position = lookupListOffset;
          ushort lookupCount = reader.ReadUInt16();
          for (int lookupIndex = 0; lookupIndex < lookupCount; lookupIndex++)
          {
            ushort lookupOffset = reader.ReadUInt16();
            ReadLookup(lookupListOffset + lookupOffset, reader);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Loads the legacy kern table. A missing table is allowed. A version other than 0 yields an
    /// empty subtable array.
    /// </summary>
    private bool LoadKernTable()
    {
      Stream stream = GetFontTableStream("kern");
      if (stream == null)
        return true;
      using (stream)
      {
        using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
        {
          if (reader.ReadUInt16() != 0)
          {
            kernSubtables = new KernSubtable[0];
            return true;
          }
          int tableCount = reader.ReadUInt16();
          kernSubtables = new KernSubtable[tableCount];
          // Subtables are packed back to back. Each one's length sits after its 16-bit version, so
          // the next start is found by seeking back to the current start and adding that length.
          // For example, a first subtable at 4 with length 26 gives a next start of 30.
          long subtableOffset = reader.BaseStream.Position;
          for (int tableIndex = 0; tableIndex < tableCount; tableIndex++)
          {
            kernSubtables[tableIndex] = KernSubtable.a(subtableOffset, reader);
            reader.BaseStream.Position = subtableOffset;
            reader.ReadUInt16();
            subtableOffset += reader.ReadUInt16();
            // Stops once the next start would lie at or past the end of the stream; any remaining
            // array entries stay null.
            if (subtableOffset >= stream.Length)
              break;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Loads the GDEF table only for its glyph class definition. A missing table or a zero
    /// class-def offset leaves glyphClasses unset.
    /// </summary>
    private bool LoadGdefTable()
    {
      Stream stream = GetFontTableStream("GDEF");
      if (stream == null)
        return true;
      using (stream)
      {
        using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
        {
          reader.ReadInt32();
          int classDefOffset = reader.ReadUInt16();
          if (classDefOffset != 0)
          {
            ReadGlyphClassDef(classDefOffset, reader);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Fills glyphClasses, indexed by glyph ID and sized by numGlyphs. This relies on
    /// LoadFontMetrics having read maxp earlier in Init. The array is created only when the class
    /// definition has at least one entry.
    /// </summary>
    private void ReadGlyphClassDef(long offset, BinaryReader reader)
    {
      long savedPosition = reader.BaseStream.Position;
      reader.BaseStream.Position = offset;
      try
      {
        int format = reader.ReadUInt16();
        if (format == 1)
        {
          int startGlyph = reader.ReadUInt16();
          int valueCount = reader.ReadUInt16();
          if (valueCount > 0)
          {
            glyphClasses = new GlyphClass[numGlyphs];
            for (int valueIndex = 0; valueIndex < valueCount; valueIndex++)
            {
              int glyph = startGlyph + valueIndex;
              GlyphClass glyphClass = (GlyphClass)reader.ReadUInt16();
              // Glyph IDs at or beyond numGlyphs are read but not stored, which keeps the stream
              // advancing in step with the class values.
              if (glyph < glyphClasses.Length)
                glyphClasses[glyph] = glyphClass;
            }
            return;
          }
        }
        else if (format == 2)
        {
          int rangeCount = reader.ReadUInt16();
          if (rangeCount > 0)
          {
            glyphClasses = new GlyphClass[numGlyphs];
            for (int rangeIndex = 0; rangeIndex < rangeCount; rangeIndex++)
            {
              ushort startGlyph = reader.ReadUInt16();
              int endGlyph = reader.ReadUInt16();
              // Each range record ends in a 16-bit class value; the high byte is skipped and the
              // low byte is taken as the class.
              reader.ReadByte();
              GlyphClass glyphClass = (GlyphClass)reader.ReadByte();
              // Applies the class to every glyph in the inclusive range, clipped to the array. For
              // example, range 10..12 sets glyphs 10, 11 and 12.
              for (int glyph = startGlyph; glyph <= endGlyph && glyph < glyphClasses.Length; glyph++)
              {
                glyphClasses[glyph] = glyphClass;
              }
            }
          }
        }
      }
      finally
      {
        reader.BaseStream.Position = savedPosition;
      }
    }

    /// <summary>
    /// Reads global metrics. head and hhea are required: if either is missing, the font is marked
    /// invalid and false stops Init. maxp, vhea, OS/2 and post are optional and leave their fields
    /// at earlier or reset values when absent.
    /// </summary>
    private bool LoadFontMetrics()
    {
      Stream stream = GetFontTableStream("head");
      if (stream == null)
      {
        MarkInvalid();
        return false;
      }
      using (stream)
      {
        using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
        {
          reader.BaseStream.Position = 18L;
          unitsPerEm = reader.ReadUInt16();
          // Skips the two 8-byte created and modified timestamps to reach the bounding box.
          reader.BaseStream.Position += 16L;
          xMin = reader.ReadInt16();
          yMin = reader.ReadInt16();
          xMax = reader.ReadInt16();
          yMax = reader.ReadInt16();
          macStyle = reader.ReadUInt16();
          reader.BaseStream.Position = 51L;
          isShortLoca = reader.ReadUInt16() == 0;
        }
      }
      stream = GetFontTableStream("hhea");
      if (stream == null)
      {
        MarkInvalid();
        return false;
      }
      using (stream)
      {
        using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
        {
          reader.BaseStream.Position = 4L;
          winAscent = (ushort)reader.ReadInt16();
          // The hhea descender is normally negative, so its absolute value is stored. For example,
          // -512 becomes 512.
          winDescent = (ushort)Math.Abs(reader.ReadInt16());
          lineGap = reader.ReadInt16();
          reader.BaseStream.Position = 34L;
          // The number of hmtx entries. Glyphs past it reuse the last advance width in
          // GetAdvanceWidth.
          hMetricCount = reader.ReadUInt16();
        }
      }
      stream = GetFontTableStream("maxp");
      if (stream != null)
      {
        using (stream)
        {
          using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
          {
            int version = reader.ReadInt32();
            // Accepts maxp version 1.0 (0x00010000) and version 0.5 (0x00005000). Both start with
            // numGlyphs right after the version. Any other version leaves numGlyphs unchanged.
            if (version == 65536 || version == 20480)
            {
              numGlyphs = reader.ReadUInt16();
            }
          }
        }
      }
      stream = GetFontTableStream("vhea");
      if (stream != null)
      {
        using (stream)
        {
          using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
          {
            reader.BaseStream.Position = 4L;
            vAdvanceHeightUnused = reader.ReadUInt16();
            vOriginUnused = reader.ReadUInt16();
            vLineGap = reader.ReadInt16();
            reader.BaseStream.Position = 34L;
            vMetricCount = reader.ReadUInt16();
          }
        }
      }
      // These fields are reset before OS/2 is read, so a font without OS/2 reports zero fsType and
      // family class and a null panose.
      fsType = 0;
      familyClass = 0;
      panose = null;
      stream = GetFontTableStream("OS/2");
      if (stream != null)
      {
        using (stream)
        {
          using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
          {
            os2Version = reader.ReadUInt16();
            avgCharWidth = reader.ReadUInt16();
            weightClass = reader.ReadUInt16();
            // Skips usWidthClass to reach fsType.
            reader.BaseStream.Position += 2L;
            fsType = reader.ReadUInt16();
            // Skips the subscript, superscript and strikeout fields to reach sFamilyClass.
            reader.BaseStream.Position += 20L;
            familyClass = reader.ReadUInt16();
            panose = reader.ReadBytes(10);
            // Skips the four Unicode range words and the vendor tag to reach fsSelection.
            reader.BaseStream.Position += 20L;
            fsSelection = reader.ReadUInt16();
            firstCharIndex = reader.ReadUInt16();
            reader.BaseStream.Position += 2L;
            typoAscender = reader.ReadInt16();
            typoDescender = reader.ReadInt16();
            short typoLineGap = reader.ReadInt16();
            // These OS/2 Windows metrics replace the hhea ascent and descent read earlier.
            winAscent = reader.ReadUInt16();
            winDescent = reader.ReadUInt16();
            // Derives the line gap from the typographic line gap. With typoLineGap 200, winAscent
            // 1800, winDescent 400 and unitsPerEm 2048, it gives 200 - 1800 - 400 + 2048 = 48.
            // Negative results are clamped to 0.
            lineGap = (short)Math.Max(0, typoLineGap - winAscent - winDescent + unitsPerEm);
            // xHeight and capHeight exist only from OS/2 version 2 on, and only if the table is
            // long enough to hold them. The 8 skipped bytes are the two code-page range words.
            if (os2Version > 1 && stream.Length > 86L)
            {
              reader.BaseStream.Position += 8L;
              xHeight = reader.ReadInt16();
              capHeight = reader.ReadInt16();
            }
            else
            {
              // Without those fields, cap height is estimated as 70% of the em and x-height as
              // half of that. For unitsPerEm 1000 this gives 700 and 350.
              capHeight = (short)(0.7 * unitsPerEm);
              xHeight = (short)(capHeight / 2);
            }
          }
        }
      }
      italicAngle = 0f;
      isFixedPitch = false;
      stream = GetFontTableStream("post");
      if (stream != null)
      {
        using (stream)
        {
          using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
          {
            reader.BaseStream.Position = 4L;
            short angleInteger = reader.ReadInt16();
            int angleFraction = reader.ReadUInt16();
            // italicAngle is a 16.16 fixed value: a signed integer part plus an unsigned fraction.
            // For example, -12 with fraction 32768 gives -12 + 0.5 = -11.5 degrees.
            italicAngle = angleInteger + angleFraction / 65536f;
            // Skips underline position and thickness to reach isFixedPitch; any nonzero value
            // means monospaced.
            reader.BaseStream.Position += 4L;
            isFixedPitch = reader.ReadInt32() != 0;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Reads the name table and keeps only family (ID 1), full (ID 4) and PostScript (ID 6) names.
    /// Each kept name is decoded and then chosen by a three-step preference. A missing table, or no
    /// usable full or family name, marks the font invalid and returns false.
    /// </summary>
    private bool LoadNameTable()
    {
      Stream stream = GetFontTableStream("name");
      if (stream == null)
      {
        MarkInvalid();
        return false;
      }
      List<NameRecord> fullNames = new List<NameRecord>();
      List<NameRecord> familyNames = new List<NameRecord>();
      List<NameRecord> postScriptNames = new List<NameRecord>();
      using (stream)
      {
        using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
        {
          reader.BaseStream.Position = 2L;
          int recordCount = reader.ReadUInt16();
          int storageOffset = reader.ReadUInt16();
          for (int recordIndex = 0; recordIndex < recordCount; recordIndex++)
          {
            int platformId = reader.ReadUInt16();
            int encodingId = reader.ReadUInt16();
            int languageId = reader.ReadUInt16();
            int nameId = reader.ReadUInt16();
            int length = reader.ReadUInt16();
            int stringOffset = reader.ReadUInt16();
            if (nameId != 1 && nameId != 4 && nameId != 6)
              continue;
            // The string lives in the storage area, so the record cursor is saved and restored
            // after decoding; otherwise the next record header would be misread.
            long nextRecordPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = (long)(storageOffset + stringOffset);
            string text;
            byte[] data = reader.ReadBytes(length);
            // Unicode-platform and Windows-platform names, and platform 2 with encoding 1, are
            // decoded as UTF-16 big-endian.
            if (platformId == 0 || platformId == 3 || (platformId == 2 && encodingId == 1))
            {
              text = Encoding.BigEndianUnicode.GetString(data, 0, data.Length);
            }
            else if (platformId == 1)
            {
              text = DecodeMacName(0, data);
            }
            else
            {
              // For other platforms, decoding is first tried with the record's language ID. If
              // that throws, it is retried with 0.
              try
              {
                text = DecodeMacName(languageId, data);
              }
              catch (Exception)
              {
                text = DecodeMacName(0, data);
              }
            }
            // Strips spaces and NUL padding, then keeps only the text before the first line break.
            text = text.Trim(new char[] { ' ', '\0' }).Split(new char[] { '\n', '\r' })[0];
            switch (nameId)
            {
              case 1:
                familyNames.Add(new NameRecord(platformId, encodingId, languageId, text));
                break;
              case 4:
                fullNames.Add(new NameRecord(platformId, encodingId, languageId, text));
                break;
              case 6:
                postScriptNames.Add(new NameRecord(platformId, encodingId, languageId, text));
                break;
            }
            reader.BaseStream.Position = nextRecordPosition;
          }
        }
      }
      Predicate<NameRecord> firstMatch = NameSelector.NameMatchers.a;
      Predicate<NameRecord> secondMatch = NameSelector.NameMatchers.b;
      Predicate<NameRecord> thirdMatch = NameSelector.NameMatchers.c;
      // Each name kind is looked up with the predicates a, b and c in that order. A record whose e
      // flag is set moves on to the next predicate.
      NameRecord fullNameRecord = fullNames.Find(firstMatch);
      if (fullNameRecord.e)
      {
        fullNameRecord = fullNames.Find(secondMatch);
      }
      if (fullNameRecord.e)
      {
        fullNameRecord = fullNames.Find(thirdMatch);
      }
      if (!fullNameRecord.e)
      {
        fullName = fullNameRecord.Text;
      }
      else
      {
        // Without a full name the font cannot be used, so it is marked invalid and loading stops
        // here.
        MarkInvalid();
        return false;
      }
      NameRecord familyNameRecord = familyNames.Find(firstMatch);
      if (familyNameRecord.e)
      {
        familyNameRecord = familyNames.Find(secondMatch);
      }
      if (familyNameRecord.e)
      {
        familyNameRecord = familyNames.Find(thirdMatch);
      }
      if (!familyNameRecord.e)
      {
        familyName = familyNameRecord.Text;
      }
      else
      {
        MarkInvalid();
        return false;
      }
      NameRecord postScriptNameRecord = postScriptNames.Find(firstMatch);
      if (postScriptNameRecord.e)
      {
        postScriptNameRecord = postScriptNames.Find(secondMatch);
      }
      if (postScriptNameRecord.e)
      {
        postScriptNameRecord = postScriptNames.Find(thirdMatch);
      }
      // The PostScript name is optional; if no predicate yields one, postScriptName is left as it
      // was and loading still succeeds.
      if (!postScriptNameRecord.e)
      {
        postScriptName = postScriptNameRecord.Text;
      }
      return true;
    }

    /// <summary>
    /// Only checks that the loca table exists; the stream is disposed right away.
    /// </summary>
    private bool CheckLocaTable()
    {
      Stream stream = GetFontTableStream("loca");
      if (stream == null)
      {
        MarkInvalid();
        return false;
      }
      stream.Dispose();
      return true;
    }

    /// <summary>
    /// Only checks that the glyf table exists, marking the font invalid if it is missing.
    /// </summary>
    private bool CheckGlyfTable()
    {
      Stream stream = GetFontTableStream("glyf");
      if (stream == null)
      {
        MarkInvalid();
        return false;
      }
      stream.Dispose();
      return true;
    }

    /// <summary>
    /// Packs a table tag into an int with the first character in the lowest byte. For example,
    /// "head" gives 0x64616568: 'h' 0x68 is the low byte and 'd' 0x64 the high byte.
    /// </summary>
    protected static int GetTableCode(string tableName)
    {
      int code = 0;
      for (int index = tableName.Length - 1; index >= 0; index--)
      {
        code <<= 8;
        code += tableName[index];
      }
      return code;
    }

    /// <summary>
    /// Initializes an instance of <see cref="FontSubSet"/>.
    /// </summary>
    protected virtual void Init()
    {
      // Metrics must load before the name table and cmap, and maxp's numGlyphs must be known
      // before GDEF sizes its class array. Any step returning false leaves the remaining tables
      // unread.
      if (!LoadFontMetrics())
        return;
      if (!LoadNameTable())
        return;
      if (!ReadCMap())
        return;
      if (!ReadAdvanceMetrics())
        return;
      if (!CheckLocaTable())
        return;
      if (!CheckGlyfTable())
        return;
      if (!LoadKernTable())
        return;
      if (!LoadGdefTable())
        return;
      LoadGposTable();
    }

    /// <summary>
    /// Gets a stream for the specified font table.
    /// </summary>
    /// <param name="name">The name of the font table.</param>
    /// <returns>The <see cref="Stream"/> for the specified font table.</returns>
    public virtual Stream GetFontTableStream(string name)
    {
      // The base class has no font source. Derived classes override this and return null for a
      // table the font lacks, which the loaders treat as "missing".
      throw new NotSupportedException();
    }

    /// <summary>
    /// Checks whether the specified character is supported by the font.
    /// </summary>
    /// <param name="ch">The character to check.</param>
    /// <returns>A Boolean value indicating whether the character is supported by the font.</returns>
    public bool IsCharSupported(char ch)
    {
      // The fallback map is consulted only when the cmap is not a symbol cmap or there is no
      // symbol map.
      if (!isSymbolCmap || symbolMap == null)
      {
        if (fallbackMap != null && fallbackMap.ContainsKey((ushort)ch))
          return true;
      }
      if (symbolMap != null)
      {
        if (symbolMap.ContainsKey((ushort)ch))
          return true;
        // Symbol fonts map single-byte codes into the 0xF000 private range. For example, 'A'
        // (0x41) is also tried as 0xF041.
        if (isSymbolCmap && ch <= 0xFF)
        {
          ushort symbolCode = (ushort)(ch | 0xF000);
          if (symbolMap.ContainsKey(symbolCode))
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Returns -1 when the two fonts cannot be compared: either is invalid, their pitch differs, a
    /// panose is missing or empty, the lengths differ, or the family-kind byte differs. Otherwise
    /// it returns the summed byte differences of the remaining panose digits, so lower means
    /// closer. For example, a difference of 2 in byte 1 and 1 in byte 3 gives 3.
    /// </summary>
    public int GetPanoseIndex(FontSubSet fss)
    {
      if (IsInvalid || fss.IsInvalid)
        return -1;
      if (IsFixedPitch != fss.IsFixedPitch)
        return -1;
      if (panose == null || fss.panose == null)
        return -1;
      if (panose.Length == 0 || panose.Length != fss.panose.Length)
        return -1;
      if (panose[0] != fss.panose[0])
        return -1;
      int distance = 0;
      for (int index = 1; index < panose.Length; index++)
      {
        distance += Math.Abs(panose[index] - fss.panose[index]);
      }
      return distance;
    }

    public int GetGlyphWidth(int glyphIndex)
    {
      if (advanceWidths == null)
        return 0;
      // Scales the advance to a 1000-unit em with integer division. For example, advance 1024 with
      // unitsPerEm 2048 gives 500.
      return 1000 * GetAdvanceWidth(glyphIndex) / unitsPerEm;
    }

    internal ushort GetAdvanceWidth(int glyphIndex)
    {
      if (advanceWidths == null)
        return 0;
      // Glyphs past the last hmtx entry share its advance. With lastHMetricIndex 9, glyph 15
      // returns advanceWidths[9].
      if (glyphIndex <= lastHMetricIndex)
        return advanceWidths[glyphIndex];
      return advanceWidths[lastHMetricIndex];
    }

    internal ushort GetAdvanceHeight(int glyphIndex)
    {
      // Vertical advances follow the same rule: glyphs beyond the last vmtx entry reuse the last
      // height.
      if (glyphIndex <= lastVMetricIndex)
        return advanceHeights[glyphIndex];
      return advanceHeights[lastVMetricIndex];
    }

    public GlyphMetrics GetMetrics(char highSurrogate, char lowSurrogate)
    {
      if (unicodeMap != null)
      {
        ushort glyphIndex;
        // The surrogate pair is combined into one code point so that characters outside the BMP
        // can be looked up in unicodeMap.
        int character = CodeRange.ToUtf32(highSurrogate, lowSurrogate);
        if (unicodeMap.TryGetValue(character, out glyphIndex))
          return new GlyphMetrics() { CharCode = character, Index = (char)glyphIndex, Width = GetGlyphWidth(glyphIndex) };
      }
      // Returned when there is no Unicode map or the code point has no glyph.
      return GlyphMetrics.Empty;
    }
  }
}
