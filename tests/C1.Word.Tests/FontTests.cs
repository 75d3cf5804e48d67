/*
 * Tests FontSubSet against fonts installed by family name: style selection, vertical and width
 * metrics, fixed pitch, and fallback for a missing family. They also cover text measurement across
 * tabs and line breaks, shaping results, and the base-14 name index. Widths from MeasureText and
 * GetMetrics are compared against shaped advances converted to thousandths of an em, so all of
 * these share that scale.
 */
using System.Linq;
using C1.Util;
using Xunit;

namespace C1.Word.Tests
{
    public class FontTests
    {
        [Fact]
        public void OpensFontByFamilyAndStyleWithMetricsOrFallsBack()
        {
            FontSubSet bold = FontSubSet.GetFontSubSet(new FontKey("DejaVu Sans", true, false));
            FontSubSet regular = FontSubSet.GetFontSubSet(new FontKey("DejaVu Sans", false, false));
            Assert.NotNull(bold);
            Assert.True(bold.FontBold);
            Assert.False(regular.FontBold);
            Assert.False(bold.IsInvalid);
            // In the thousandths-of-an-em scale, an ascent must fall between 700 and 1000. Height,
            // which adds the descent and gap, must exceed it.
            Assert.InRange(bold.Ascent, 700, 1000);
            Assert.True(bold.Height > bold.Ascent);
            Assert.False(bold.IsFixedPitch);
            // A PANOSE classification is ten bytes.
            Assert.Equal(10, bold.Panose.Length);
            Assert.True(bold.GetMetrics('W', false).Width > bold.GetMetrics('i', false).Width);
            // This compares a bold wide letter with a regular narrow letter, across two subsets.
            Assert.True(bold.GetMetrics('a', false).Width > regular.GetMetrics('i', false).Width);
            // A family that isn't installed falls back to an installed one; the font keeps its name.
            Font font = new Font("Arial", 12, FontStyle.Italic);
            Assert.NotNull(font.GetSubSet());
            Assert.Equal("Arial", font.Name);
            Assert.True(font.Height > font.Size);
            FontSubSet mono = FontSubSet.GetFontSubSet(new FontKey("Courier New", false, false));
            Assert.True(mono.IsFixedPitch);
            // In a fixed-pitch font, a narrow and a wide letter share one advance.
            Assert.Equal(mono.GetMetrics('i', false).Width, mono.GetMetrics('W', false).Width);
        }

        [Fact]
        public void MeasureTextGrowsWithTextAndLinesAndKerningNarrowsAPair()
        {
            FontSubSet fs = FontSubSet.GetFontSubSet(new FontKey("DejaVu Serif", false, false));
            fs.MeasureText("abc", false, out int w1, out int h1);
            fs.MeasureText("abcabc", false, out int w2, out int h2);
            fs.MeasureText("abc\r\nabc", false, out int w3, out int h3);
            Assert.True(w2 > w1);
            Assert.Equal(h1, h2);
            // A line break starts a new line. Width is that of the widest line, so two "abc" lines
            // measure as wide as one, and height grows with each line.
            Assert.Equal(w1, w3);
            Assert.True(h3 > h1);
            fs.MeasureText("\t", false, out int tab, out _);
            fs.MeasureText(" ", false, out int space, out _);
            // A tab measures as exactly eight spaces.
            Assert.Equal(8 * space, tab);
            // A kerned pair shapes narrower than its letters apart.
            fs = FontSubSet.GetFontSubSet(new FontKey("DejaVu Sans", false, false));
            fs.MeasureText("A", false, out int a, out _);
            fs.MeasureText("V", false, out int v, out _);
            fs.Shaping("AV", false, false, new TextFormat(new Font("DejaVu Sans", 10)));
            // ClusterMap can hold more entries than there are code points, hence the Take.
            // Advances are in font units and scaled to thousandths: with UnitsPerEm 2048, an
            // advance of 1400 gives 683.
            int shaped = fs.ClusterMap.Take(fs.CodePointCount).Sum(g => g.GlyphAdvance) * 1000 / fs.UnitsPerEm;
            Assert.True(shaped < a + v, $"{shaped} vs {a + v}");
        }

        [Fact]
        public void ShapingResolvesLevelsScriptsAndMarks()
        {
            FontSubSet fs = FontSubSet.GetFontSubSet(new FontKey("DejaVu Sans", false, false));
            // Indices: "ab " is 0–2, Hebrew is 3–6, space is 7, Arabic is 8–10, space is 11, "123"
            // is 12–14, space is 15, "e" is 16 and the combining acute is 17. The first strong
            // letter is Latin, so the paragraph level is 0. The digits after Arabic rise to level
            // 2.
            string text = "ab \u05E9\u05DC\u05D5\u05DD \u0639\u0631\u0628 123 e\u0301";
            fs.Shaping(text, false, false, new TextFormat(new Font("DejaVu Sans", 10)));
            GlyphInfo[] glyphs = fs.ClusterMap.Take(fs.CodePointCount).ToArray();
            Assert.Equal(text.Length, glyphs.Length);
            Assert.Equal(0, glyphs[0].BidiLevel);
            Assert.True(glyphs[3].RightToLeft);
            Assert.True(glyphs[8].RightToLeft);
            Assert.Equal(2, glyphs[12].BidiLevel);
            GlyphInfo mark = glyphs[glyphs.Length - 1];
            // The combining acute must be classed as a mark and get a nonzero horizontal placement
            // offset.
            Assert.True(mark.MarkClass);
            Assert.NotEqual(0, mark.XPlacement);
        }

        [Fact]
        public void BuiltInIndexMapsBase14Names()
        {
            // Expected indices follow Courier 0–3, Helvetica 4–7, Times 8–11 and Symbol 12. "Times
            // New Roman" maps to the Times slot, and an unknown family gives -1.
            Assert.Equal(0, FontSubSet.GetBuiltInIndex("Courier", false, false, false, false, false));
            Assert.Equal(5, FontSubSet.GetBuiltInIndex("Helvetica", true, false, false, false, false));
            Assert.Equal(11, FontSubSet.GetBuiltInIndex("Times New Roman", true, true, false, false, false));
            Assert.Equal(12, FontSubSet.GetBuiltInIndex("Symbol", false, false, false, false, false));
            Assert.Equal(-1, FontSubSet.GetBuiltInIndex("Nonesuch", false, false, false, false, false));
        }
    }
}
