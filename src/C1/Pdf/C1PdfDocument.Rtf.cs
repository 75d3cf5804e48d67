using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using C1.Util;
using C1.Word;
using C1.Word.Objects;

namespace C1.Pdf
{
    public partial class C1PdfDocument
    {
        // The text of an RTF string: its runs one after another, an empty run (a paragraph mark) and the end of each
        // paragraph but the last a line feed; fonts and colors get those of each character and one more for the end.
        private static string ReadRtf(string rtf, Font font, Color color, List<Font> fonts, List<Color> colors)
        {
            StringBuilder sb = new StringBuilder();
            Action<string, Font, Color> add = (s, f, c) =>
            {
                sb.Append(s);
                fonts.AddRange(Enumerable.Repeat(f, s.Length));
                colors.AddRange(Enumerable.Repeat(c, s.Length));
            };
            foreach (RtfParagraph p in C1WordDocument.ReadRtfText(rtf, font, color).OfType<RtfParagraph>())
            {
                foreach (RtfString r in p.Content.OfType<RtfString>())
                {
                    add(r.Text.Length > 0 ? r.Text : "\n", r.Font, r.ForeColor);
                }
                if (sb.Length == 0 || sb[sb.Length - 1] != '\n')
                {
                    add("\n", fonts.Count > 0 ? fonts[fonts.Count - 1] : font, colors.Count > 0 ? colors[colors.Count - 1] : color);
                }
            }
            if (sb.Length == 0)
            {
                add("\n", font, color);
            }
            return sb.ToString(0, sb.Length - 1);
        }

        // The lines of the text from start, wrapped to a width (none when not above 0), and the advance of each character in points.
        private List<KeyValuePair<int, int>> SplitRtf(string text, List<Font> fonts, float width, int start, out float[] adv)
        {
            adv = new float[text.Length];
            for (int i = 0, e; i < text.Length; i = e)
            {
                for (e = i + 1; e < text.Length && fonts[e] == fonts[i]; e++)
                {
                }
                int[] a = Advances(FontEntry(fonts[i]), text.Substring(i, e - i));
                for (int k = 0; k < a.Length; k++)
                {
                    adv[i + k] = a[k] * fonts[i].Size / 1000;
                }
            }
            return SplitLines(text, adv, width, start);
        }

        // The height of a line and the distance from its top to its baseline: those of its tallest font.
        private float[] LineMetrics(KeyValuePair<int, int> line, List<Font> fonts)
        {
            IEnumerable<Font> fs = fonts.Skip(line.Key).Take(Math.Max(1, line.Value));
            return new[] { fs.Max(f => MeasureStringHeight(f)), fs.Max(f => f.Size * FontEntry(f).ascender / 1000) };
        }

        /// <summary>
        /// Measures an RTF text whose unformatted parts are in the font, wrapped to a width (none when not above 0).
        /// </summary>
        public SizeF MeasureStringRtf(string text, Font font, float width = -1)
        {
            List<Font> fonts = new List<Font>();
            string s = ReadRtf(text, font, Color.Black, fonts, new List<Color>());
            List<KeyValuePair<int, int>> lines = SplitRtf(s, fonts, width, 0, out float[] adv);
            return new SizeF(lines.Max(l => adv.Skip(l.Key).Take(l.Value).Sum()), lines.Sum(l => LineMetrics(l, fonts)[0]));
        }

        /// <summary>
        /// Draws an RTF text in a rectangle, each run in its font and colour (the parts the RTF does not format in the font
        /// and colour given), wrapped to the rectangle's width unless it is 0; a height of 0 does not limit the lines,
        /// otherwise the lines that fit are drawn (at least one).
        /// </summary>
        /// <param name="offset">Where to start: a position in the text the RTF holds (its paragraphs ending in a line feed), as returned.</param>
        /// <returns>The position in the RTF's text of the first line not drawn; the length of the RTF string when all is drawn.</returns>
        public float DrawStringRtf(string text, Font font, Color color, RectangleF rc, float offset = 0)
        {
            List<Font> fonts = new List<Font>();
            List<Color> colors = new List<Color>();
            string s = ReadRtf(text, font, color, fonts, colors);
            List<KeyValuePair<int, int>> lines = SplitRtf(s, fonts, rc.Width, (int)offset, out float[] adv);
            colors.Distinct().ToList().ForEach(RegisterColorState);
            Begin(rc.Location);
            float y = rc.Y;
            int n = 0;
            for (; n < lines.Count; n++)
            {
                float[] m = LineMetrics(lines[n], fonts);
                if (n > 0 && rc.Height > 0 && y + m[0] > rc.Bottom + 0.001f)
                {
                    break;
                }
                float x = rc.X;
                for (int i = lines[n].Key, e, end = i + lines[n].Value; i < end; i = e)
                {
                    for (e = i + 1; e < end && fonts[e] == fonts[i] && colors[e] == colors[i]; e++)
                    {
                    }
                    SetFont(fonts[i]);
                    Op(ColorOps(colors[i], false) + TextOp(x, y + m[1], GetCorrected(s.Substring(i, e - i))));
                    x += adv.Skip(i).Take(e - i).Sum();
                }
                y += m[0];
            }
            Op("Q\r\n");
            return n < lines.Count ? lines[n].Key : text.Length;
        }
    }
}
