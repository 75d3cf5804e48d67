/*
 * The data types of FontSubSet's text shaping: the glyph chain (GlyphInfo), glyph metrics,
 * per-code-point flags, the text format of a run with its features, OpenType tags (values are the
 * big-endian 4-byte tags, as read from the font), and the UBA bracket records.
 */
using System;
using System.Drawing;
using GrapeCity.Documents.Text;

namespace C1.Util
{
    /// <summary>
    /// A shaped glyph; glyphs form a doubly linked list in logical order.
    /// </summary>
    public class GlyphInfo
    {
        /// <summary>Gets or sets the next glyph in the chain.</summary>
        public GlyphInfo NextGlyph { get; set; }

        /// <summary>Gets or sets the previous glyph in the chain.</summary>
        public GlyphInfo PrevGlyph { get; set; }

        /// <summary>Gets or sets the glyph id in the font.</summary>
        public ushort GlyphIndex { get; set; }

        /// <summary>Gets or sets the glyph's flags.</summary>
        public GlyphFlags Flags { get; set; }

        /// <summary>Gets or sets the index of the glyph's first code point in the text.</summary>
        public int CodePointIndex { get; set; }

        /// <summary>Gets or sets the number of code points after the first that the glyph covers (a variation selector).</summary>
        public int ExtraCodePointCount { get; set; }

        /// <summary>Gets or sets the bidi embedding level; odd levels are right to left.</summary>
        public byte BidiLevel { get; set; }

        /// <summary>Gets or sets the advance of the glyph, in font design units.</summary>
        public int GlyphAdvance { get; set; }

        /// <summary>Gets or sets the horizontal offset of the glyph, in font design units.</summary>
        public int XPlacement { get; set; }

        /// <summary>Gets or sets the vertical offset of the glyph, in font design units.</summary>
        public int YPlacement { get; set; }

        /// <summary>Gets or sets an advance added to the glyph, in font design units.</summary>
        public int ExtraAdvance { get; set; }

        /// <summary>Gets or sets the first glyph of the cursive attachment chain this glyph belongs to.</summary>
        public GlyphInfo CursiveChainStart { get; set; }

        /// <summary>Gets or sets the ligature this glyph is a component of.</summary>
        public GlyphInfo LigatureGlyph { get; set; }

        /// <summary>Gets or sets the glyph id of the ligature this glyph is a component of.</summary>
        public ushort LigatureGlyphIndex { get; set; }

        /// <summary>Gets or sets the ligature component this glyph belongs to.</summary>
        public int ComponentIndex { get; set; }

        /// <summary>Gets or sets the base glyph of a mark.</summary>
        public GlyphInfo MarkBase { get; set; }

        /// <summary>
        /// The language system of the run this glyph starts (substitution, then positioning).
        /// </summary>
        internal GlyphFeatureSet FeatureSet { get; set; }

        internal GlyphFeatureSet FontRunInfo
        {
            get { return FeatureSet; }
        }

        /// <summary>Gets whether the glyph starts a positioning run.</summary>
        public bool GPosRunStart
        {
            get { return (Flags & GlyphFlags.GPosRunStart) != 0; }
        }

        /// <summary>Gets whether positioning context does not reach back over this glyph.</summary>
        public bool BreakGPosContext
        {
            get { return (Flags & GlyphFlags.BreakGPosContext) != 0; }
        }

        /// <summary>Gets whether the glyph is not kerned.</summary>
        public bool NoKerning
        {
            get { return (Flags & GlyphFlags.NoKerning) != 0; }
        }

        /// <summary>Gets whether the glyph is upright in vertical text.</summary>
        public bool Vertical
        {
            get { return (Flags & GlyphFlags.Vertical) != 0; }
        }

        /// <summary>Gets whether the glyph is turned sideways in vertical text.</summary>
        public bool Sideways
        {
            get { return (Flags & GlyphFlags.Sideways) != 0; }
        }

        /// <summary>Gets whether the glyph stands for a tab.</summary>
        public bool IsTab
        {
            get { return (Flags & GlyphFlags.IsTab) != 0; }
        }

        /// <summary>Gets whether the glyph is a mark.</summary>
        public bool MarkClass
        {
            get { return (Flags & GlyphFlags.ClassMask) == GlyphFlags.MarkClass; }
        }

        /// <summary>Gets whether the glyph is right to left (odd bidi level).</summary>
        public bool RightToLeft
        {
            get { return (BidiLevel & 1) != 0; }
        }

        // Adds a positioning value; the advance is the vertical one for upright vertical glyphs.
        internal void ApplyValue(ValueRecord value)
        {
            if (value == null)
                return;
            XPlacement += value.XPlacement;
            YPlacement += value.YPlacement;
            GlyphAdvance += Vertical ? value.YAdvance : value.XAdvance;
        }

        // Ends shaping of the glyph: a mark takes up no space of its own.
        internal void Structize()
        {
            if (MarkClass)
                GlyphAdvance = 0;
        }
    }

    /// <summary>
    /// The glyph a character maps to in a font, and its width.
    /// </summary>
    public struct GlyphMetrics
    {
        /// <summary>No glyph.</summary>
        public static readonly GlyphMetrics Empty;

        /// <summary>Gets or sets the character (BMP).</summary>
        public char Char { get; set; }

        /// <summary>Gets or sets the code point (outside the BMP).</summary>
        public int CharCode { get; set; }

        /// <summary>Gets or sets the glyph id.</summary>
        public char Index { get; set; }

        /// <summary>Gets or sets the advance width, in thousandths of an em.</summary>
        public int Width { get; set; }

        /// <summary>Gets whether this is <see cref="Empty"/>.</summary>
        public bool IsEmpty
        {
            get { return Char == '\0' && CharCode == 0 && Index == '\0' && Width == 0; }
        }
    }

    /// <summary>
    /// Properties of a code point found while shaping.
    /// </summary>
    [Flags]
    public enum CodePointFlags
    {
        /// <summary>None.</summary>
        None = 0,
        /// <summary>Starts a grapheme cluster.</summary>
        GraphemeStart = 0x1,
        /// <summary>Starts a word.</summary>
        WordStart = 0x2,
        /// <summary>East Asian narrow.</summary>
        Narrow = 0x4,
        /// <summary>East Asian wide.</summary>
        Wide = 0x8,
        /// <summary>East Asian neutral; also the mask of the width flags.</summary>
        NeutralWidth = Narrow | Wide,
        /// <summary>White space.</summary>
        Whitespace = 0x10,
        /// <summary>A tab.</summary>
        Tabulation = 0x20,
        /// <summary>A soft hyphen.</summary>
        SoftHyphen = 0x40,
        /// <summary>An inline object.</summary>
        InlineObject = 0x80,
        /// <summary>Turned sideways in vertical text.</summary>
        Sideways = 0x100,
        /// <summary>Upright in vertical text when the font has a vertical form.</summary>
        UprightIfTransformed = 0x200,
        /// <summary>Sideways unless the font has a vertical form; also the mask of the two flags above.</summary>
        SidewaysIfNotTransformed = Sideways | UprightIfTransformed,
        /// <summary>A line may break after this code point.</summary>
        AllowBreak = 0x400,
        /// <summary>A line must break after this code point.</summary>
        MustBreak = 0x800,
        /// <summary>The mask of the break-after values.</summary>
        BreakAfterMask = AllowBreak | MustBreak,
    }

    // An open bracket on the UBA N0 stack: its paired bracket and its code-point index.
    internal struct ShapingRecord
    {
        public int Bracket;
        public int Index;
    }

    // A UBA N0 bracket pair: code-point indices of the opening and closing bracket.
    internal struct ShapingLigature
    {
        public int Open;
        public int Close;
    }

    /// <summary>
    /// The format of a run of text for shaping: font, size, style, colors, features, language and script.
    /// </summary>
    public class TextFormat
    {
        // Script codes whose OpenType tag is not their lower-case ISO 15924 code; the first entry
        // of a tag is the script code it converts back to.
        private static readonly (ScriptCode, string)[] s_tagExceptions =
        {
            (ScriptCode.Kana, "kana"), (ScriptCode.Hira, "kana"), (ScriptCode.Hrkt, "kana"),
            (ScriptCode.Hani, "hani"), (ScriptCode.Hans, "hani"), (ScriptCode.Hant, "hani"),
            (ScriptCode.Laoo, "lao "), (ScriptCode.Yiii, "yi  "), (ScriptCode.Nkoo, "nko "),
            (ScriptCode.Vaii, "vai "), (ScriptCode.Zmth, "math"),
        };

        /// <summary>
        /// Initializes a new format for the given font.
        /// </summary>
        /// <param name="font">The font.</param>
        public TextFormat(Font font)
        {
            Font = font;
            FontSizeInGraphicUnits = font.Size;
        }

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; }

        /// <summary>Gets the font size, in points.</summary>
        public float FontSize
        {
            get { return Font.Size; }
        }

        /// <summary>Gets or sets the font size in the units of the drawing surface.</summary>
        public float FontSizeInGraphicUnits { get; set; }

        /// <summary>Gets or sets the offset of the text across the line (raised or lowered text).</summary>
        public float TransverseOffset { get; set; }

        /// <summary>Gets the font style.</summary>
        public FontStyle FontStyle
        {
            get { return Font.Style; }
        }

        /// <summary>Gets whether the text is bold.</summary>
        public bool FontBold
        {
            get { return Font.Bold; }
        }

        /// <summary>Gets or sets the lines drawn with the text.</summary>
        public TextDecorations TextDecorations { get; set; }

        /// <summary>Gets or sets the text color.</summary>
        public Color ForeColor { get; set; }

        /// <summary>Gets or sets the background color.</summary>
        public Color BackColor { get; set; }

        /// <summary>Gets or sets the extra space between lines.</summary>
        public float LineGap { get; set; }

        /// <summary>Gets or sets the OpenType features turned on or off; a later entry for a tag wins.</summary>
        public FontFeature[] FontFeatures { get; set; }

        /// <summary>Gets or sets the language system of the text.</summary>
        public Language Language { get; set; }

        /// <summary>Gets or sets the script of the text; <see cref="ScriptTag.Unknown"/> finds it from the characters.</summary>
        public ScriptTag Script { get; set; }

        /// <summary>Gets or sets the factor applied to the average glyph advance (1 is normal).</summary>
        public float GlyphAdvanceFactor { get; set; } = 1f;

        /// <summary>
        /// Gets whether the line gap equals another.
        /// </summary>
        /// <param name="lineGap">The other line gap.</param>
        public bool LineGapEquals(float lineGap)
        {
            return LineGap == lineGap;
        }

        /// <summary>
        /// Converts an OpenType script tag to its Unicode script code.
        /// </summary>
        /// <param name="tag">The script tag.</param>
        /// <returns>The script code, or <see cref="ScriptCode.Unknown"/>.</returns>
        public static ScriptCode ToScriptCode(ScriptTag tag)
        {
            uint value = (uint)tag;
            string name = new string(new char[] { (char)(value >> 24), (char)((value >> 16) & 0xFF), (char)((value >> 8) & 0xFF), (char)(value & 0xFF) });
            foreach ((ScriptCode code, string exceptionTag) in s_tagExceptions)
            {
                if (exceptionTag == name)
                    return code;
            }
            ScriptCode result;
            if (name.Trim().Length == 4 && Enum.TryParse(name, true, out result) && (int)result < 993)
                return result;
            return ScriptCode.Unknown;
        }

        /// <summary>
        /// Converts a Unicode script code to its OpenType script tag.
        /// </summary>
        /// <param name="code">The script code.</param>
        /// <param name="useDefault">Whether a code without a tag (Common, Inherited, Unknown) gives <see cref="ScriptTag.DFLT"/> rather than <see cref="ScriptTag.Unknown"/>.</param>
        /// <returns>The script tag.</returns>
        public static ScriptTag ToScriptTag(ScriptCode code, bool useDefault)
        {
            if ((int)code >= 993 && code != ScriptCode.Zmth)
                return useDefault ? ScriptTag.DFLT : ScriptTag.Unknown;
            string name = code.ToString().ToLowerInvariant();
            foreach ((ScriptCode exceptionCode, string exceptionTag) in s_tagExceptions)
            {
                if (exceptionCode == code)
                {
                    name = exceptionTag;
                    break;
                }
            }
            return (ScriptTag)((uint)name[0] << 24 | (uint)name[1] << 16 | (uint)name[2] << 8 | name[3]);
        }
    }

    /// <summary>
    /// An OpenType feature turned on or off.
    /// </summary>
    public class FontFeature
    {
        /// <summary>
        /// Initializes a new feature setting.
        /// </summary>
        /// <param name="featureTag">The feature.</param>
        /// <param name="enabled">Whether the feature is on.</param>
        public FontFeature(FeatureTag featureTag, bool enabled = true)
        {
            FeatureTag = featureTag;
            Enabled = enabled;
        }

        /// <summary>Gets the feature.</summary>
        public FeatureTag FeatureTag { get; }

        /// <summary>Gets whether the feature is on.</summary>
        public bool Enabled { get; }

        /// <summary>
        /// Gets whether two feature lists set the same features in the same order (null equals empty).
        /// </summary>
        public static bool AreEqual(FontFeature[] first, FontFeature[] second)
        {
            if (ReferenceEquals(first, second))
                return true;
            int count = first == null ? 0 : first.Length;
            if (count != (second == null ? 0 : second.Length))
                return false;
            for (int i = 0; i < count; i++)
            {
                if (first[i]?.FeatureTag != second[i]?.FeatureTag || first[i]?.Enabled != second[i]?.Enabled)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// OpenType layout feature tags.
    /// </summary>
    public enum FeatureTag : uint
    {
        /// <summary>Above-base mark positioning.</summary>
        abvm = 0x6162766D,
        /// <summary>Below-base mark positioning.</summary>
        blwm = 0x626C776D,
        /// <summary>Mark positioning.</summary>
        mark = 0x6D61726B,
        /// <summary>Mark-to-mark positioning.</summary>
        mkmk = 0x6D6B6D6B,
        /// <summary>Cursive positioning.</summary>
        curs = 0x63757273,
        /// <summary>Kerning.</summary>
        kern = 0x6B65726E,
        /// <summary>Alternate vertical metrics.</summary>
        valt = 0x76616C74,
        /// <summary>Vertical kerning.</summary>
        vkrn = 0x766B726E,
        /// <summary>Proportional alternate vertical metrics.</summary>
        vpal = 0x7670616C,
        /// <summary>Proportional alternate widths.</summary>
        palt = 0x70616C74,
    }

    /// <summary>
    /// OpenType script tags (the value of each is the big-endian tag, e.g. 'latn' = 0x6C61746E).
    /// </summary>
    public enum ScriptTag : uint
    {
        /// <summary>Not set.</summary>
        Unknown = 0,
        /// <summary>The default script.</summary>
        DFLT = 0x44464C54,
    }

    /// <summary>
    /// OpenType language system tags (the value of each is the big-endian tag).
    /// </summary>
    public enum Language : uint
    {
        /// <summary>The default language system.</summary>
        Default = 0,
    }

    // GDEF glyph classes.
    internal enum GlyphClass : byte
    {
        Base = 1,
        Ligature = 2,
        Mark = 3,
    }

    // UTF-16 helpers.
    internal static class CodeRange
    {
        public static int ToUtf32(char highSurrogate, char lowSurrogate)
        {
            return char.ConvertToUtf32(highSurrogate, lowSurrogate);
        }

        public static bool IsSurrogatePair(string text, int index)
        {
            return char.IsSurrogatePair(text, index);
        }
    }
}
