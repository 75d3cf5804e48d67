/*
 * The OpenType layout tables FontSubSet reads from GPOS, GDEF and kern. Every reader that is given
 * an offset seeks there and puts BaseStream.Position back before it returns, so the caller carries
 * on reading its own header; offsets inside a table count from that table's start.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace C1.Util
{
    /// <summary>
    /// Reads the big-endian 16- and 32-bit integers of a font file.
    /// </summary>
    internal class BigEndianBinaryReader : BinaryReader
    {
        public BigEndianBinaryReader(Stream stream) : base(stream) { }

        public override short ReadInt16() => BinaryPrimitives.ReverseEndianness(base.ReadInt16());
        public override ushort ReadUInt16() => BinaryPrimitives.ReverseEndianness(base.ReadUInt16());
        public override int ReadInt32() => BinaryPrimitives.ReverseEndianness(base.ReadInt32());
        public override uint ReadUInt32() => BinaryPrimitives.ReverseEndianness(base.ReadUInt32());

        // Reads count 16-bit values at the current position.
        internal static ushort[] ReadUInt16s(BinaryReader reader, int count)
        {
            ushort[] values = new ushort[count];
            for (int n = 0; n < count; n++)
                values[n] = reader.ReadUInt16();
            return values;
        }
    }

    /// <summary>
    /// The GPOS lookup types.
    /// </summary>
    internal enum LookupType
    {
        SingleAdjustment = 1,
        PairAdjustment = 2,
        CursiveAttachment = 3,
        MarkToBaseAttachment = 4,
        MarkToLigatureAttachment = 5,
        MarkToMarkAttachment = 6,
        ContextPositioning = 7,
        ChainedContextPositioning = 8,
        ExtensionPositioning = 9,
    }

    /// <summary>
    /// The glyph classes a lookup skips, from its lookup flag.
    /// </summary>
    internal class LookupFilter(ushort lookupFlag)
    {
        protected readonly ushort flag = lookupFlag;
        public bool IgnoreBaseGlyphs => (flag & 0x2) != 0;
        public bool IgnoreLigatures => (flag & 0x4) != 0;
        public bool IgnoreMarks => (flag & 0x8) != 0;
    }

    /// <summary>
    /// A GPOS lookup: its type, flags and subtables. Compared by reference.
    /// </summary>
    internal class Lookup(LookupType lookupType, ushort lookupFlag) : LookupFilter(lookupFlag)
    {
        public LookupType LookupType = lookupType;
        public readonly List<LookupSubtable> Subtables = new List<LookupSubtable>();
        /// <summary>The mark filtering set, read when <see cref="UseMarkFilteringSet"/> is set.</summary>
        public ushort MarkFilteringSet;
        public bool RightToLeftFlag => (flag & 0x1) != 0;
        public bool UseMarkFilteringSet => (flag & 0x10) != 0;
    }

    /// <summary>
    /// A lookup subtable; Format tells the subclasses of one lookup type apart.
    /// </summary>
    internal class LookupSubtable(int format)
    {
        public readonly int Format = format;
    }

    /// <summary>
    /// GPOS single adjustment, format 1: one value for every covered glyph.
    /// </summary>
    internal class SingleAdjustmentSubtable(CoverageTable coverage, ValueRecord value) : LookupSubtable(1)
    {
        public readonly CoverageTable Coverage = coverage;
        public readonly ValueRecord Value = value;
    }

    /// <summary>
    /// GPOS single adjustment, format 2: one value per coverage index.
    /// </summary>
    internal class SingleAdjustmentListSubtable(CoverageTable coverage, ValueRecord[] values) : LookupSubtable(2)
    {
        public readonly CoverageTable Coverage = coverage;
        public readonly ValueRecord[] Values = values;
    }

    /// <summary>
    /// Pair adjustment, format 1: a pair set, sorted by second glyph, per covered first glyph.
    /// </summary>
    internal class PairAdjustmentSubtable(CoverageTable coverage, GlyphValuePair[][] glyphValuePairSets) : LookupSubtable(1)
    {
        public readonly CoverageTable Coverage = coverage;
        public readonly GlyphValuePair[][] GlyphValuePairSets = glyphValuePairSets;
    }

    /// <summary>
    /// Pair adjustment, format 2: values by the classes of the first and second glyph.
    /// </summary>
    internal class PairAdjustmentClassSubtable : LookupSubtable
    {
        public readonly CoverageTable Coverage;
        public readonly ClassDefTable Class1Def, Class2Def;
        public readonly ValuePair[][] Records;

        public PairAdjustmentClassSubtable(CoverageTable coverage, ClassDefTable class1Def, ClassDefTable class2Def, int class1Count, int class2Count, ValuePair[][] records) : base(2)
        {
            Coverage = coverage;
            Class1Def = class1Def;
            Class2Def = class2Def;
            Records = records;
        }
    }

    /// <summary>
    /// Cursive attachment: entry and exit anchors (or null) per coverage index.
    /// </summary>
    internal class CursiveAttachmentSubtable(CoverageTable coverage, AnchorTable[] entryAnchorTables, AnchorTable[] exitAnchorTables) : LookupSubtable(1)
    {
        public readonly CoverageTable Coverage = coverage;
        public readonly AnchorTable[] EntryAnchorTables = entryAnchorTables, ExitAnchorTables = exitAnchorTables;
    }

    /// <summary>
    /// Mark-to-base attachment: base anchors by base coverage index and mark class.
    /// </summary>
    internal class MarkToBaseSubtable : LookupSubtable
    {
        public readonly CoverageTable MarkCoverage, BaseCoverage;
        public readonly MarkArray MarkAttachmentSet;
        public readonly AnchorTable[][] BaseAnchorTables;

        public MarkToBaseSubtable(CoverageTable markCoverage, CoverageTable baseCoverage, int markClassCount, MarkArray markArray, AnchorTable[][] baseAnchorTables) : base(1)
        {
            MarkCoverage = markCoverage;
            BaseCoverage = baseCoverage;
            MarkAttachmentSet = markArray;
            BaseAnchorTables = baseAnchorTables;
        }
    }

    /// <summary>
    /// Mark-to-ligature attachment: component anchors per ligature coverage index.
    /// </summary>
    internal class MarkToLigatureSubtable : LookupSubtable
    {
        public readonly CoverageTable MarkCoverage, LigatureCoverage;
        public readonly MarkArray MarkAttachmentSet;
        public readonly LigatureAttach[] LigatureAttaches;

        public MarkToLigatureSubtable(CoverageTable markCoverage, CoverageTable ligatureCoverage, int markClassCount, MarkArray markArray, LigatureAttach[] ligatureAttaches) : base(1)
        {
            MarkCoverage = markCoverage;
            LigatureCoverage = ligatureCoverage;
            MarkAttachmentSet = markArray;
            LigatureAttaches = ligatureAttaches;
        }
    }

    /// <summary>
    /// Mark-to-mark attachment: anchors of the mark attached to (mark 2) by its coverage index and
    /// the class of the attaching mark (mark 1).
    /// </summary>
    internal class MarkToMarkSubtable : LookupSubtable
    {
        public readonly CoverageTable Mark1Coverage, Mark2Coverage;
        public readonly MarkArray Mark1ClassSet;
        public readonly AnchorTable[][] Mark2AnchorTables;

        public MarkToMarkSubtable(CoverageTable mark1Coverage, CoverageTable mark2Coverage, int markClassCount, MarkArray mark1Array, AnchorTable[][] mark2AnchorTables) : base(1)
        {
            Mark1Coverage = mark1Coverage;
            Mark2Coverage = mark2Coverage;
            Mark1ClassSet = mark1Array;
            Mark2AnchorTables = mark2AnchorTables;
        }
    }

    /// <summary>
    /// Context positioning, format 1: glyph sequence rules per covered first glyph.
    /// </summary>
    internal class ContextFormat1(CoverageTable glyphCoverage, ContextRule[][] sequenceRuleSets) : LookupSubtable(1)
    {
        public readonly CoverageTable GlyphCoverage = glyphCoverage;
        public readonly ContextRule[][] SequenceRuleSets = sequenceRuleSets;
    }

    /// <summary>
    /// Context positioning, format 2: class sequence rules per class of the first glyph (null
    /// for a class without rules).
    /// </summary>
    internal class ClassContextSubtable(CoverageTable glyphCoverage, ClassContextRule[][] classSequenceRuleSets, ClassDefTable input) : LookupSubtable(2)
    {
        public readonly CoverageTable GlyphCoverage = glyphCoverage;
        public readonly ClassContextRule[][] ClassSequenceRuleSets = classSequenceRuleSets;
        public readonly ClassDefTable Input = input;
    }

    /// <summary>
    /// Context positioning, format 3: one coverage per input position.
    /// </summary>
    internal class ContextFormat3(CoverageTable[] inputCoverageTables, ContextLookupRecord[] lookupRecordArray) : LookupSubtable(3)
    {
        public readonly CoverageTable[] InputCoverageTables = inputCoverageTables;
        public readonly ContextLookupRecord[] LookupRecordArray = lookupRecordArray;
    }

    /// <summary>
    /// Chained context positioning, format 1: glyph rules per covered first glyph.
    /// </summary>
    internal class ChainContextFormat1(CoverageTable glyphCoverage, ChainContextRule[][] chainedSequenceRuleSets) : LookupSubtable(1)
    {
        public readonly CoverageTable GlyphCoverage = glyphCoverage;
        public readonly ChainContextRule[][] ChainedSequenceRuleSets = chainedSequenceRuleSets;
    }

    /// <summary>
    /// Chained context positioning, format 2: class rules per input class of the first glyph,
    /// with separate class definitions for backtrack, input and lookahead.
    /// </summary>
    internal class ChainClassContextSubtable(CoverageTable glyphCoverage, ChainClassContextRule[][] chainedClassSequenceRuleSets, ClassDefTable backtrack, ClassDefTable input, ClassDefTable lookAhead) : LookupSubtable(2)
    {
        public readonly CoverageTable GlyphCoverage = glyphCoverage;
        public readonly ChainClassContextRule[][] ChainedClassSequenceRuleSets = chainedClassSequenceRuleSets;
        public readonly ClassDefTable Backtrack = backtrack, Input = input, LookAhead = lookAhead;
    }

    /// <summary>
    /// Chained context positioning, format 3: one coverage per backtrack, input and lookahead
    /// position.
    /// </summary>
    internal class ChainContextFormat3(CoverageTable[] backtrackCoverageTables, CoverageTable[] inputCoverageTables, CoverageTable[] lookAheadCoverageTables, ContextLookupRecord[] lookupRecordArray) : LookupSubtable(3)
    {
        public readonly CoverageTable[] BacktrackCoverageTables = backtrackCoverageTables, InputCoverageTables = inputCoverageTables, LookAheadCoverageTables = lookAheadCoverageTables;
        public readonly ContextLookupRecord[] LookupRecordArray = lookupRecordArray;
    }

    /// <summary>
    /// A coverage table: the covered glyphs in ascending order, so a glyph's position in the
    /// array is its coverage index.
    /// </summary>
    internal class CoverageTable(ushort[] glyphs)
    {
        /// <summary>The number of covered glyphs.</summary>
        public int GlyphCount => glyphs.Length;

        /// <summary>The glyph at a coverage index.</summary>
        public ushort GlyphAt(int coverageIndex) => glyphs[coverageIndex];

        /// <summary>The coverage index of a glyph, or -1.</summary>
        public int IndexOf(ushort glyph)
        {
            int index = Array.BinarySearch(glyphs, glyph);
            return index < 0 ? -1 : index;
        }

        public bool Contains(ushort glyph) => IndexOf(glyph) >= 0;
    }

    /// <summary>
    /// A class definition table: format 1 (a class per glyph from firstGlyph on, starts null) or
    /// format 2 (ranges sorted by glyph, with a class each).
    /// </summary>
    internal class ClassDefTable(int firstGlyph, ushort[] starts, ushort[] ends, ushort[] classes)
    {
        /// <summary>The record holding a glyph (format 1: glyph - firstGlyph; format 2: the range index), or -1.</summary>
        public int GetGlyphIndexClass(ushort glyph)
        {
            if (starts == null)
                return glyph >= firstGlyph && glyph - firstGlyph < classes.Length ? glyph - firstGlyph : -1;
            int index = Array.BinarySearch(ends, glyph);
            if (index < 0)
                index = ~index;
            return index < ends.Length && starts[index] <= glyph ? index : -1;
        }

        /// <summary>The class value of a record.</summary>
        public int GetClass(ushort recordIndex) => classes[recordIndex];
    }

    /// <summary>
    /// A GPOS value record in font design units; the fields absent from its value format are 0.
    /// </summary>
    internal class ValueRecord
    {
        public short XPlacement, YPlacement, XAdvance, YAdvance;
    }

    /// <summary>
    /// The values of the first and second glyph of a class pair.
    /// </summary>
    internal struct ValuePair(ValueRecord value1, ValueRecord value2)
    {
        public readonly ValueRecord Value1 = value1, Value2 = value2;
    }

    /// <summary>
    /// A second glyph and the values of a glyph pair.
    /// </summary>
    internal struct GlyphValuePair(ushort secondGlyph, ValueRecord value1, ValueRecord value2)
    {
        public readonly ushort SecondGlyph = secondGlyph;
        public readonly ValueRecord Value1 = value1, Value2 = value2;
    }

    /// <summary>
    /// Reads a PairSet table.
    /// </summary>
    internal static class GlyphValuePairSet
    {
        public static GlyphValuePair[] a(long offset, BinaryReader reader, int valueFormat1, int valueFormat2)
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset;
            GlyphValuePair[] pairs = new GlyphValuePair[reader.ReadUInt16()];
            for (int n = 0; n < pairs.Length; n++)
                pairs[n] = new GlyphValuePair(reader.ReadUInt16(), FontSubSet.ReadValueRecord(reader, valueFormat1), FontSubSet.ReadValueRecord(reader, valueFormat2));
            reader.BaseStream.Position = savedPosition;
            return pairs;
        }
    }

    /// <summary>
    /// An anchor point in font design units.
    /// </summary>
    internal class AnchorTable(short x, short y)
    {
        public readonly short XCoordinate = x, YCoordinate = y;
    }

    /// <summary>
    /// An anchor of format 2, which also names a contour point; the coordinates are used.
    /// </summary>
    internal class AnchorTableAP : AnchorTable
    {
        public AnchorTableAP(short x, short y, int point) : base(x, y) { }
    }

    /// <summary>
    /// A MarkArray table: the class and anchor of each mark by coverage index.
    /// </summary>
    internal class MarkArray
    {
        public int[] Classes;
        public AnchorTable[] Anchors;

        public static MarkArray a(long offset, BinaryReader reader)
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset;
            int count = reader.ReadUInt16();
            MarkArray marks = new MarkArray { Classes = new int[count], Anchors = new AnchorTable[count] };
            for (int n = 0; n < count; n++)
            {
                marks.Classes[n] = reader.ReadUInt16();
                marks.Anchors[n] = FontSubSet.ReadAnchor(offset + reader.ReadUInt16(), reader);
            }
            reader.BaseStream.Position = savedPosition;
            return marks;
        }
    }

    /// <summary>
    /// A LigatureAttach table: per component, an anchor (or null) per mark class.
    /// </summary>
    internal class LigatureAttach
    {
        public int ComponentCount;
        public AnchorTable[][] ComponentAnchors;

        public static LigatureAttach Read(long offset, BinaryReader reader, int classCount)
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset;
            LigatureAttach ligature = new LigatureAttach { ComponentCount = reader.ReadUInt16() };
            ligature.ComponentAnchors = new AnchorTable[ligature.ComponentCount][];
            for (int component = 0; component < ligature.ComponentCount; component++)
            {
                AnchorTable[] anchors = ligature.ComponentAnchors[component] = new AnchorTable[classCount];
                for (int markClass = 0; markClass < classCount; markClass++)
                {
                    int anchorOffset = reader.ReadUInt16();
                    if (anchorOffset != 0)
                        anchors[markClass] = FontSubSet.ReadAnchor(offset + anchorOffset, reader);
                }
            }
            reader.BaseStream.Position = savedPosition;
            return ligature;
        }
    }

    /// <summary>
    /// A sequence rule of context format 1: the input glyphs, the first one included.
    /// </summary>
    internal class ContextRule
    {
        public ushort[] InputGlyphArray;
        public ContextLookupRecord[] LookupRecordArray;

        public static ContextRule a(long offset, BinaryReader reader, ushort first) => Read(new ContextRule(), offset, reader, first);

        // Reads a (chained) sequence rule into rule; first is the glyph or class the rule set was chosen by.
        protected static T Read<T>(T rule, long offset, BinaryReader reader, ushort first) where T : ContextRule
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset;
            ChainContextRule chain = rule as ChainContextRule;
            if (chain != null)
                chain.BacktrackGlyphArray = BigEndianBinaryReader.ReadUInt16s(reader, reader.ReadUInt16());
            ushort[] input = new ushort[reader.ReadUInt16()];
            int lookupCount = chain == null ? reader.ReadUInt16() : 0;
            input[0] = first;
            for (int n = 1; n < input.Length; n++)
                input[n] = reader.ReadUInt16();
            rule.InputGlyphArray = input;
            if (chain != null)
            {
                chain.LookAheadGlyphArray = BigEndianBinaryReader.ReadUInt16s(reader, reader.ReadUInt16());
                lookupCount = reader.ReadUInt16();
            }
            rule.LookupRecordArray = new ContextLookupRecord[lookupCount];
            for (int n = 0; n < lookupCount; n++)
                rule.LookupRecordArray[n] = ContextLookupRecord.a(reader);
            reader.BaseStream.Position = savedPosition;
            return rule;
        }
    }

    /// <summary>
    /// A class sequence rule of context format 2: InputGlyphArray holds classes.
    /// </summary>
    internal class ClassContextRule : ContextRule
    {
        public static new ClassContextRule a(long offset, BinaryReader reader, ushort first) => Read(new ClassContextRule(), offset, reader, first);
    }

    /// <summary>
    /// A chained sequence rule of chained context format 1.
    /// </summary>
    internal class ChainContextRule : ContextRule
    {
        public ushort[] BacktrackGlyphArray, LookAheadGlyphArray;

        public static new ChainContextRule a(long offset, BinaryReader reader, ushort first) => Read(new ChainContextRule(), offset, reader, first);
    }

    /// <summary>
    /// A chained class sequence rule of chained context format 2: the arrays hold classes.
    /// </summary>
    internal class ChainClassContextRule : ChainContextRule
    {
        public static new ChainClassContextRule a(long offset, BinaryReader reader, ushort first) => Read(new ChainClassContextRule(), offset, reader, first);
    }

    /// <summary>
    /// A nested lookup of a context rule: the input position and the lookup-list index.
    /// </summary>
    internal struct ContextLookupRecord
    {
        public ushort SequenceIndex, LookupListIndex;

        public static ContextLookupRecord a(BinaryReader reader) => new ContextLookupRecord { SequenceIndex = reader.ReadUInt16(), LookupListIndex = reader.ReadUInt16() };
    }

    /// <summary>
    /// A feature of the FeatureList: its tag and lookup-list indices.
    /// </summary>
    internal class FeatureTable
    {
        public FeatureTag Tag;
        public ushort[] LookupIndices;

        public static FeatureTable[] b(long offset, BinaryReader reader)
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset;
            FeatureTable[] features = new FeatureTable[reader.ReadUInt16()];
            for (int n = 0; n < features.Length; n++)
            {
                FeatureTable feature = features[n] = new FeatureTable { Tag = (FeatureTag)reader.ReadUInt32() };
                long featureOffset = offset + reader.ReadUInt16();
                long nextRecord = reader.BaseStream.Position;
                reader.BaseStream.Position = featureOffset + 2;
                feature.LookupIndices = BigEndianBinaryReader.ReadUInt16s(reader, reader.ReadUInt16());
                reader.BaseStream.Position = nextRecord;
            }
            reader.BaseStream.Position = savedPosition;
            return features;
        }
    }

    /// <summary>
    /// A script of the ScriptList (GPOS or GSUB): its tag and language systems.
    /// </summary>
    internal class ScriptTable
    {
        public ScriptTag Script;
        public GlyphFeatureSet[] LangSysList;
        public GlyphFeatureSet DefaultLangSys;

        public static ScriptTable[] b(long offset, BinaryReader reader)
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset;
            ScriptTable[] scripts = new ScriptTable[reader.ReadUInt16()];
            for (int n = 0; n < scripts.Length; n++)
            {
                ScriptTable script = scripts[n] = new ScriptTable { Script = (ScriptTag)reader.ReadUInt32() };
                long scriptOffset = offset + reader.ReadUInt16();
                long nextRecord = reader.BaseStream.Position;
                reader.BaseStream.Position = scriptOffset;
                int defaultOffset = reader.ReadUInt16();
                script.LangSysList = new GlyphFeatureSet[reader.ReadUInt16()];
                for (int l = 0; l < script.LangSysList.Length; l++)
                    script.LangSysList[l] = ReadLangSys((Language)reader.ReadUInt32(), scriptOffset + reader.ReadUInt16(), reader);
                if (defaultOffset != 0)
                    script.DefaultLangSys = ReadLangSys(Language.Default, scriptOffset + defaultOffset, reader);
                reader.BaseStream.Position = nextRecord;
            }
            reader.BaseStream.Position = savedPosition;
            return scripts;
        }

        private static GlyphFeatureSet ReadLangSys(Language language, long offset, BinaryReader reader)
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset;
            GlyphFeatureSet langSys = new GlyphFeatureSet { Language = language, FontScriptDirString = reader.ReadUInt16(), ScriptIndex = reader.ReadUInt16() };
            langSys.LookupIndices = BigEndianBinaryReader.ReadUInt16s(reader, reader.ReadUInt16());
            reader.BaseStream.Position = savedPosition;
            return langSys;
        }
    }

    /// <summary>
    /// A language system (LangSys table) of a script.
    /// </summary>
    internal class GlyphFeatureSet
    {
        public Language Language;
        /// <summary>Indices into the FeatureList.</summary>
        public ushort[] LookupIndices;
        /// <summary>The required feature's index into the FeatureList; 0xFFFF for none.</summary>
        public int ScriptIndex;
        /// <summary>The table's lookupOrderOffset, reserved and 0 in current fonts.</summary>
        public int FontScriptDirString;
    }

    /// <summary>
    /// A format 0 subtable of the kern table: pairs sorted by left and right glyph.
    /// </summary>
    internal class KernSubtable
    {
        private uint[] pairs = Array.Empty<uint>();
        public short[] KerningValues = Array.Empty<short>();

        /// <summary>The index of a pair into KerningValues, or a negative number.</summary>
        public int IndexOfPair(ushort left, ushort right) => Array.BinarySearch(pairs, (uint)(left << 16 | right));

        public static KernSubtable a(long offset, BinaryReader reader)
        {
            long savedPosition = reader.BaseStream.Position;
            reader.BaseStream.Position = offset + 4;
            KernSubtable table = new KernSubtable();
            if (reader.ReadUInt16() >> 8 == 0)
            {
                int count = reader.ReadUInt16();
                reader.BaseStream.Position += 6;
                table.pairs = new uint[count];
                table.KerningValues = new short[count];
                for (int n = 0; n < count; n++)
                {
                    table.pairs[n] = reader.ReadUInt32();
                    table.KerningValues[n] = reader.ReadInt16();
                }
            }
            reader.BaseStream.Position = savedPosition;
            return table;
        }
    }

    /// <summary>
    /// A record of the name table.
    /// </summary>
    internal struct NameRecord
    {
        public readonly int Platform, LanguageId;
        /// <summary>The text.</summary>
        public readonly string Text;

        public NameRecord(int platform, int encoding, int language, string text)
        {
            Platform = platform;
            LanguageId = language;
            Text = text;
        }

        /// <summary>True for the default record (List.Find found nothing).</summary>
        public bool e => Text == null;
    }

    /// <summary>
    /// Chooses among name records.
    /// </summary>
    internal static class NameSelector
    {
        /// <summary>
        /// The tests in order of preference: Windows English (US), then Windows or Unicode in any
        /// language, then any record.
        /// </summary>
        internal static class NameMatchers
        {
            public static bool a(NameRecord record) => record.Platform == 3 && record.LanguageId == 0x409;
            public static bool b(NameRecord record) => record.Platform == 3 || record.Platform == 0;
            public static bool c(NameRecord record) => true;
        }
    }
}
