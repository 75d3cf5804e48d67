/*
 * Uses FontSubSet for three things: metrics of a bold face, a measurement of "AV", and shaping of
 * two strings. Each Shaping call refills ClusterMap, so its first CodePointCount entries are read
 * right after the call that produced them.
 */
using System;
using System.Linq;
using C1.Util;

namespace Example
{
    internal static partial class Program
    {
        // Fonts and text shaping (C1.Util.FontSubSet).
        private static void Fonts()
        {
            FontSubSet bold = FontSubSet.GetFontSubSet(new FontKey("DejaVu Sans", true, false));
            Font arial = new Font("Arial", 12);
            Console.WriteLine($"font: DejaVu Sans bold ascent {bold.Ascent} height {bold.Height} fixed pitch {bold.IsFixedPitch} " +
                $"panose {BitConverter.ToString(bold.Panose)} width of 'W' {bold.GetMetrics('W', false).Width}; Arial falls back, {arial.Height:0.##}pt line at 12pt");

            FontSubSet sans = FontSubSet.GetFontSubSet(new FontKey("DejaVu Sans", false, false));
            sans.MeasureText("AV", false, out int width, out int height);
            sans.Shaping("AV", false, false, new TextFormat(new Font("DejaVu Sans", 12)));
            // Glyph advances are summed in font units and converted to thousandths of an em by
            // multiplying by 1000 before the integer division. For example, a sum of 1300 units at
            // 2048 UnitsPerEm gives 634. Dividing first would lose that precision.
            int kerned = sans.ClusterMap.Take(sans.CodePointCount).Sum(g => g.GlyphAdvance) * 1000 / sans.UnitsPerEm;
            Console.WriteLine($"measure: \"AV\" {width}x{height} per mille em apart, {kerned} shaped with kerning");

            // The string mixes Latin letters, escaped non-Latin characters and digits. The printed
            // BidiLevel digits show how shaping assigns levels across them.
            string mixed = "abc \u05E9\u05DC\u05D5\u05DD \u0639\u0631\u0628\u064A 123";
            sans.Shaping(mixed, false, false, new TextFormat(new Font("DejaVu Sans", 12)));
            // Shaping overwrote ClusterMap, so these entries belong to the mixed string. glyphs is
            // a deferred query and is read twice below, once for the levels and once for the glyph
            // list.
            var glyphs = sans.ClusterMap.Take(sans.CodePointCount);
            Console.WriteLine("shape: levels " + string.Concat(glyphs.Select(g => g.BidiLevel)) +
                ", glyphs " + string.Join(" ", glyphs.Select(g => g.GlyphIndex + "+" + g.GlyphAdvance)));
        }
    }
}
