/*
 * The state of FontSubSet: the font facts read by Init from head, hhea, maxp, vhea, OS/2, post,
 * name, cmap, hmtx/vmtx, GDEF and GPOS, and the per-code-point arrays that Shaping fills. Also
 * the table readers Init calls that are not in FontSubSet.cs (cmap, hmtx/vmtx, Macintosh names)
 * and the shaping passes that RecalculateGlyphs names and no other file declares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace C1.Util
{
    public partial class FontSubSet
    {
        // head, hhea, maxp and vhea.
        private int unitsPerEm;
        private short xMin, yMin, xMax, yMax;
        private ushort macStyle;
        private bool isShortLoca;
        private ushort winAscent, winDescent;
        private short lineGap;
        private int hMetricCount;
        // maxp numGlyphs; glyphCount is the number of shaped glyphs.
        private int numGlyphs;
        private int vAdvanceHeightUnused, vOriginUnused;
        private short vLineGap;
        private int vMetricCount;

        // OS/2 and post.
        private int fsType;
        private int familyClass;
        private byte[] panose;
        private int os2Version;
        private int avgCharWidth;
        private int weightClass;
        private int fsSelection;
        private int firstCharIndex;
        private short typoAscender, typoDescender;
        private short xHeight, capHeight;
        private float italicAngle;
        private bool isFixedPitch;

        // name.
        private string fullName, familyName, postScriptName;

        // GDEF, GPOS and GSUB (GSUB is not read, so gsubScripts stays null).
        private GlyphClass[] glyphClasses;
        private ScriptTable[] gposLookups;
        private ScriptTable[] gsubScripts;
        private bool useDefaultScript;

        // hmtx and vmtx.
        private ushort[] advanceWidths, advanceHeights;
        private int lastHMetricIndex, lastVMetricIndex;

        // cmap: every code point, the Unicode BMP map, the (3,0) symbol map; aez (a map read before
        // all others) and afd (glyph to vertical glyph) are not filled by any reader.
        private Dictionary<int, ushort> unicodeMap;
        private Dictionary<ushort, ushort> fallbackMap, symbolMap, aez, afd;
        private bool isSymbolCmap;

        // Shaping: per-code-point arrays indexed up to codePointTotal.
        private int[] codePointBuffer;
        private int codePointTotal;
        private TextFormat currentFormat;
        private BidiClass[] bidiClasses;
        private byte[] embeddingLevels;
        private uint[] lineBreakBits, reserveBits;
        private GeneralCategory[] generalCategories;
        private CodePointFlags[] codePointFlags;
        // Line-breaking classes.
        private byte[] lineBreakClasses;
        private ScriptCode[] scriptCodes;
        private ScriptExtension[] scriptExtensions;
        private ScriptTag[] scriptTags;
        private int glyphCount;
        private bool isRightToLeft;
        // The explicit-level stack (UBA X1-X8), the bracket stack and the bracket pairs (N0).
        private short[] embeddingStack;
        private ShapingRecord[] shapingRecords;
        private List<ShapingLigature> pendingLigatures;

        /// <summary>
        /// Gets a value indicating whether the font could not be read.
        /// </summary>
        public bool IsInvalid { get; private set; }

        /// <summary>
        /// Gets a value indicating whether all glyphs of the font have the same width.
        /// </summary>
        public bool IsFixedPitch
        {
            get { return isFixedPitch; }
        }

        /// <summary>
        /// Gets a value indicating whether the font's license allows embedding it in a document.
        /// </summary>
        public bool CanEmbed
        {
            get { return (fsType & 0x000E) != 0x0002; }
        }

        /// <summary>
        /// Gets a value indicating whether the font's license allows embedding a subset of it.
        /// </summary>
        public bool CanSubset
        {
            get { return (fsType & 0x0100) == 0; }
        }

        /// <summary>
        /// Gets a value indicating whether the font is a symbol font (it has a symbol character map).
        /// </summary>
        public bool IsFontSpecific
        {
            get { return isSymbolCmap; }
        }

        /// <summary>
        /// Gets a value indicating whether the font is bold.
        /// </summary>
        public bool FontBold
        {
            get { return (macStyle & 1) != 0; }
        }

        /// <summary>
        /// Gets the IBM font family class and subclass of the font (0 when unknown).
        /// </summary>
        public int FamilyClass
        {
            get { return familyClass; }
        }

        /// <summary>
        /// Gets the 10-byte PANOSE classification of the font, or null when the font has none.
        /// </summary>
        public byte[] Panose
        {
            get { return panose; }
        }

        /// <summary>
        /// Gets the average width of the font's glyphs, in font design units.
        /// </summary>
        public int AveCharWidth
        {
            get { return avgCharWidth; }
        }

        /// <summary>
        /// Gets the ascent of the font, in thousandths of an em.
        /// </summary>
        public int Ascent
        {
            get { return 1000 * winAscent / unitsPerEm; }
        }

        /// <summary>
        /// Gets the height (ascent plus descent) of the font, in thousandths of an em.
        /// </summary>
        public int Height
        {
            get { return 1000 * (winAscent + winDescent) / unitsPerEm; }
        }

        /// <summary>
        /// Gets the part of <see cref="Height"/> above the em square, in thousandths of an em.
        /// </summary>
        public int InternalLeading
        {
            get { return Height - 1000; }
        }

        /// <summary>
        /// Gets the extra space the font asks for between lines, in thousandths of an em.
        /// </summary>
        public int ExternalLeading
        {
            get { return 1000 * lineGap / unitsPerEm; }
        }

        /// <summary>
        /// Gets the height of the lowercase letters, in thousandths of an em.
        /// </summary>
        public int XHeight
        {
            get { return 1000 * xHeight / unitsPerEm; }
        }

        /// <summary>
        /// Marks the font as invalid.
        /// </summary>
        private void MarkInvalid()
        {
            IsInvalid = true;
        }

        /// <summary>
        /// Reads the cmap table: the (3,10) or (0,x) format 12 subtable into unicodeMap, the (3,1)
        /// or (0,x) format 4 subtable into fallbackMap, and the (3,0) symbol subtable into
        /// symbolMap. Without a format 4 Unicode subtable, fallbackMap takes the BMP part of
        /// unicodeMap.
        /// </summary>
        private bool ReadCMap()
        {
            Stream stream = GetFontTableStream("cmap");
            if (stream == null)
            {
                MarkInvalid();
                return false;
            }
            using (stream)
            {
                using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
                {
                    reader.BaseStream.Position = 2L;
                    int tableCount = reader.ReadUInt16();
                    for (int tableIndex = 0; tableIndex < tableCount; tableIndex++)
                    {
                        int platformId = reader.ReadUInt16();
                        int encodingId = reader.ReadUInt16();
                        long offset = reader.ReadUInt32();
                        if (platformId != 0 && (platformId != 3 || (encodingId != 0 && encodingId != 1 && encodingId != 10)))
                            continue;
                        long nextRecordPosition = reader.BaseStream.Position;
                        reader.BaseStream.Position = offset;
                        int format = reader.ReadUInt16();
                        Dictionary<int, ushort> map = format == 4 ? ReadCMapFormat4(reader) : format == 12 ? ReadCMapFormat12(reader) : null;
                        reader.BaseStream.Position = nextRecordPosition;
                        if (map == null)
                            continue;
                        if (platformId == 3 && encodingId == 0)
                        {
                            symbolMap = ToBmpMap(map);
                            isSymbolCmap = true;
                        }
                        else if (format == 12)
                            unicodeMap = map;
                        else
                            fallbackMap = ToBmpMap(map);
                    }
                }
            }
            if (fallbackMap == null && unicodeMap != null)
                fallbackMap = ToBmpMap(unicodeMap);
            if (fallbackMap == null && symbolMap == null)
            {
                MarkInvalid();
                return false;
            }
            return true;
        }

        private static Dictionary<ushort, ushort> ToBmpMap(Dictionary<int, ushort> map)
        {
            Dictionary<ushort, ushort> bmpMap = new Dictionary<ushort, ushort>();
            foreach (KeyValuePair<int, ushort> entry in map)
            {
                if (entry.Key <= 0xFFFF)
                    bmpMap[(ushort)entry.Key] = entry.Value;
            }
            return bmpMap;
        }

        // Segment mapping to delta values; the reader stands after the format field.
        private static Dictionary<int, ushort> ReadCMapFormat4(BinaryReader reader)
        {
            reader.BaseStream.Position += 4L;
            int segmentCount = reader.ReadUInt16() / 2;
            reader.BaseStream.Position += 6L;
            int[] endCodes = new int[segmentCount], startCodes = new int[segmentCount], deltas = new int[segmentCount], rangeOffsets = new int[segmentCount];
            for (int index = 0; index < segmentCount; index++)
                endCodes[index] = reader.ReadUInt16();
            reader.BaseStream.Position += 2L;
            for (int index = 0; index < segmentCount; index++)
                startCodes[index] = reader.ReadUInt16();
            for (int index = 0; index < segmentCount; index++)
                deltas[index] = reader.ReadInt16();
            long rangeOffsetsPosition = reader.BaseStream.Position;
            for (int index = 0; index < segmentCount; index++)
                rangeOffsets[index] = reader.ReadUInt16();
            Dictionary<int, ushort> map = new Dictionary<int, ushort>();
            for (int segment = 0; segment < segmentCount; segment++)
            {
                for (int code = startCodes[segment]; code <= endCodes[segment] && code != 0xFFFF; code++)
                {
                    int glyph;
                    if (rangeOffsets[segment] == 0)
                        glyph = (code + deltas[segment]) & 0xFFFF;
                    else
                    {
                        reader.BaseStream.Position = rangeOffsetsPosition + 2 * segment + rangeOffsets[segment] + 2 * (code - startCodes[segment]);
                        glyph = reader.ReadUInt16();
                        if (glyph != 0)
                            glyph = (glyph + deltas[segment]) & 0xFFFF;
                    }
                    if (glyph != 0)
                        map[code] = (ushort)glyph;
                }
            }
            return map;
        }

        // Segmented coverage; the reader stands after the format field.
        private static Dictionary<int, ushort> ReadCMapFormat12(BinaryReader reader)
        {
            reader.BaseStream.Position += 10L;
            long groupCount = reader.ReadUInt32();
            Dictionary<int, ushort> map = new Dictionary<int, ushort>();
            for (long group = 0; group < groupCount; group++)
            {
                int startCode = reader.ReadInt32();
                int endCode = reader.ReadInt32();
                int glyph = reader.ReadInt32();
                for (int code = startCode; code <= endCode; code++, glyph++)
                    map[code] = (ushort)glyph;
            }
            return map;
        }

        /// <summary>
        /// Reads the advance widths from hmtx and, when the font has vertical metrics, the advance
        /// heights from vmtx.
        /// </summary>
        private bool ReadAdvanceMetrics()
        {
            advanceWidths = ReadAdvances("hmtx", hMetricCount);
            if (advanceWidths == null)
            {
                MarkInvalid();
                return false;
            }
            lastHMetricIndex = advanceWidths.Length - 1;
            advanceHeights = vMetricCount > 0 ? ReadAdvances("vmtx", vMetricCount) : null;
            lastVMetricIndex = advanceHeights == null ? -1 : advanceHeights.Length - 1;
            return true;
        }

        // The advances of the first count long metrics (advance, side bearing) of a metrics table.
        private ushort[] ReadAdvances(string tableName, int count)
        {
            Stream stream = count > 0 ? GetFontTableStream(tableName) : null;
            if (stream == null)
                return null;
            using (stream)
            {
                using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
                {
                    ushort[] advances = new ushort[count];
                    for (int index = 0; index < count; index++)
                    {
                        advances[index] = reader.ReadUInt16();
                        reader.ReadInt16();
                    }
                    return advances;
                }
            }
        }

        /// <summary>
        /// Decodes a Macintosh-platform name with the Macintosh code page of its language
        /// (Roman, code page 10000, for language 0 and any language not listed).
        /// </summary>
        private string DecodeMacName(int macLanguageId, byte[] data)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int codePage;
            switch (macLanguageId)
            {
                case 10: codePage = 10005; break; // Hebrew
                case 11: codePage = 10001; break; // Japanese
                case 12: codePage = 10004; break; // Arabic
                case 14: codePage = 10006; break; // Greek
                case 19: codePage = 10002; break; // Traditional Chinese
                case 23: codePage = 10003; break; // Korean
                case 32: codePage = 10007; break; // Russian
                case 33: codePage = 10008; break; // Simplified Chinese
                default: codePage = 10000; break;
            }
            return Encoding.GetEncoding(codePage).GetString(data);
        }

        /// <summary>
        /// Sets the break-after flags of each code point from its line-breaking class: a mandatory
        /// break after BK, CR, LF and NL (none between CR and LF), and a break opportunity after
        /// spaces and zero width spaces that no other space follows.
        /// </summary>
        private void OnAnalyzeLineBreaking()
        {
            int count = this.codePointTotal;
            for (int i = 0; i < count; i++)
                this.lineBreakClasses[i] = (byte)UnicodeTables.GetLineBreakingClass(this.codePointBuffer[i]);
            for (int i = 0; i < count; i++)
            {
                CodePointFlags flags = this.codePointFlags[i] & ~CodePointFlags.BreakAfterMask;
                LineBreakingClass next = i + 1 < count ? (LineBreakingClass)this.lineBreakClasses[i + 1] : LineBreakingClass.XX;
                switch ((LineBreakingClass)this.lineBreakClasses[i])
                {
                    case LineBreakingClass.CR:
                        if (next != LineBreakingClass.LF)
                            flags |= CodePointFlags.MustBreak;
                        break;
                    case LineBreakingClass.BK:
                    case LineBreakingClass.LF:
                    case LineBreakingClass.NL:
                        flags |= CodePointFlags.MustBreak;
                        break;
                    case LineBreakingClass.SP:
                    case LineBreakingClass.ZW:
                        if (next != LineBreakingClass.SP && i + 1 < count)
                            flags |= CodePointFlags.AllowBreak;
                        break;
                }
                this.codePointFlags[i] = flags;
            }
        }

        // Script extensions are used only while resolving Common and Inherited code points.
        private void OnIsolateScriptExtensions()
        {
        }

        // Default-ignorable code points keep their glyphs.
        private void OnIsolateFdlIgnorables()
        {
        }

        // Emoji presentation sequences are shaped as their single code points.
        private void OnResolveGeneralEmojiPresentationCombinations()
        {
        }
    }
}
