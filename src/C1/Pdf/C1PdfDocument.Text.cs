using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C1.Util;

namespace C1.Pdf
{
    public partial class C1PdfDocument
    {
        // Control characters become spaces, so each character still has one code.
        internal static string GetCorrected(string s)
        {
            return new string(s.Select(c => c < ' ' ? ' ' : c).ToArray());
        }

        // The distance between two lines of text.
        internal float MeasureStringHeight(Font f)
        {
            return f.Height;
        }

        // Wraps the text from start into lines: one (start, length) pair per line. Lines break at line
        // feeds and, unless the width is 0 or NoWrap is set, before words that would exceed the width;
        // the spaces at a wrapping break belong to no line.
        internal List<KeyValuePair<int, int>> GetSplittedStringInfo(string text, Font f, RectangleF rc, StringFormat sf, int start)
        {
            bool wrap = rc.Width > 0 && (sf == null || (sf.FormatFlags & StringFormatFlags.NoWrap) == 0);
            return SplitLines(text, Advances(FontEntry(f), text).Select(a => a * f.Size / 1000).ToArray(), wrap ? rc.Width : 0, start);
        }

        // The lines of the text from start, as above, for characters advancing by adv (in points); a width of 0 does not wrap.
        private static List<KeyValuePair<int, int>> SplitLines(string text, float[] adv, float width, int start)
        {
            List<KeyValuePair<int, int>> lines = new List<KeyValuePair<int, int>>();
            for (int i = start; i <= text.Length; )
            {
                int end = text.IndexOf('\n', i);
                end = end < 0 ? text.Length : end;
                int lineEnd = end > i && text[end - 1] == '\r' ? end - 1 : end, s = i;
                do
                {
                    int e = lineEnd, space = -1;
                    float w = 0;
                    for (int j = s; width > 0 && j < lineEnd; j++)
                    {
                        space = text[j] == ' ' ? j : space;
                        w += adv[j];
                        if (w > width && j > s && text[j] != ' ')
                        {
                            e = space > s ? space : j;
                            break;
                        }
                    }
                    int len = e - s;
                    while (e < lineEnd && len > 0 && text[s + len - 1] == ' ')
                    {
                        len--;
                    }
                    lines.Add(new KeyValuePair<int, int>(s, len));
                    for (s = e; s < lineEnd && e < lineEnd && text[s] == ' '; s++)
                    {
                    }
                }
                while (s < lineEnd);
                i = end + 1;
            }
            return lines;
        }

        // The width of a line of text, in points.
        private float LineWidth(string line, Font f)
        {
            return Advances(FontEntry(f), line).Sum() * f.Size / 1000;
        }

        // Fits the last visible line into the width: if it is cut (or more text follows and the
        // trimming is an ellipsis), characters go from its end until it fits with the ellipsis.
        internal string TruncateLine(string line, bool isLast, Font f, float width, StringFormat sf)
        {
            string e = sf != null && sf.Trimming >= StringTrimming.EllipsisCharacter ? "\u2026" : "";
            if (LineWidth(line, f) <= width && (isLast || e.Length == 0))
            {
                return line;
            }
            while (line.Length > 0 && LineWidth(line.TrimEnd() + e, f) > width)
            {
                line = line.Substring(0, line.Length - 1);
            }
            return line.TrimEnd() + e;
        }

        // A text object showing the text in the current font from a point on its baseline.
        private string TextOp(float x, float baseline, string text)
        {
            return "BT\r\n" + currentFontName + "1 0 0 1 " + Pt(x, baseline) + " Tm\r\n<" + Convert.ToHexString(GetCorrectedUTF(text, false)) + "> Tj\r\nET\r\n";
        }

        /// <summary>
        /// Measures a text drawn in a font, without wrapping.
        /// </summary>
        public SizeF MeasureString(string text, Font font)
        {
            return MeasureString(text, font, 0, null);
        }

        /// <summary>
        /// Measures a text drawn in a font, wrapped to a width.
        /// </summary>
        public SizeF MeasureString(string text, Font font, float width)
        {
            return MeasureString(text, font, width, null);
        }

        /// <summary>
        /// Measures a text drawn in a font, wrapped to a width with a string format.
        /// </summary>
        public SizeF MeasureString(string text, Font font, float width, StringFormat sf)
        {
            List<KeyValuePair<int, int>> lines = GetSplittedStringInfo(text, font, new RectangleF(0, 0, width, 0), sf, 0);
            bool trailing = sf != null && (sf.FormatFlags & StringFormatFlags.MeasureTrailingSpaces) != 0;
            return new SizeF(lines.Max(l => LineWidth(trailing ? text.Substring(l.Key, l.Value) : text.Substring(l.Key, l.Value).TrimEnd(' '), font)), lines.Count * MeasureStringHeight(font));
        }

        /// <summary>
        /// Draws a text wrapped in a rectangle, at its top-left.
        /// </summary>
        /// <returns>The index of the first character not drawn (the text length when all is drawn).</returns>
        public int DrawString(string text, Font font, Color color, RectangleF rc)
        {
            return DrawString(text, font, color, rc, null);
        }

        /// <summary>
        /// Draws a text from a point, without wrapping.
        /// </summary>
        /// <returns>The number of characters drawn.</returns>
        public int DrawString(string text, Font font, Color color, PointF pt)
        {
            return DrawString(text, font, color, new RectangleF(pt, SizeF.Empty), null);
        }

        /// <summary>
        /// Draws a text wrapped in a rectangle and aligned by a string format. A rectangle width of 0 does not
        /// wrap, a height of 0 does not limit the lines; otherwise the lines that fit are drawn (at least one).
        /// </summary>
        /// <returns>The index of the first character not drawn (the text length when all is drawn).</returns>
        public int DrawString(string text, Font font, Color color, RectangleF rc, StringFormat sf)
        {
            List<KeyValuePair<int, int>> lines = GetSplittedStringInfo(text, font, rc, sf, 0);
            float lh = MeasureStringHeight(font), size = font.Size;
            int n = rc.Height > 0 ? Math.Max(1, Math.Min(lines.Count, (int)(rc.Height / lh + 0.001f))) : lines.Count;
            float y = rc.Y;
            if (rc.Height > 0 && sf != null)
            {
                y += sf.LineAlignment == VerticalAlignment.Center ? (rc.Height - n * lh) / 2 : sf.LineAlignment == VerticalAlignment.Bottom ? rc.Height - n * lh : 0;
            }
            SetFont(font);
            RegisterColorState(color);
            Begin(rc.Location);
            Op(ColorOps(color, false));
            string decorations = "";
            for (int i = 0; i < n; i++)
            {
                string line = GetCorrected(text.Substring(lines[i].Key, lines[i].Value));
                float w = LineWidth(line, font), x = rc.X, baseline = y + i * lh + size * FontEntry(font).ascender / 1000;
                if (rc.Width > 0 && sf != null)
                {
                    x += sf.Alignment == HorizontalAlignment.Center ? (rc.Width - w) / 2 : sf.Alignment == HorizontalAlignment.Right ? rc.Width - w : 0;
                }
                Op(TextOp(x, baseline, line));
                if (font.Underline)
                {
                    decorations += Rect(new RectangleF(x, baseline + size * 0.1f, w, size * 0.06f));
                }
                if (font.Strikeout)
                {
                    decorations += Rect(new RectangleF(x, baseline - size * 0.3f, w, size * 0.06f));
                }
            }
            Op(decorations + (decorations.Length > 0 ? "f\r\n" : "") + "Q\r\n");
            return n < lines.Count ? lines[n].Key : text.Length;
        }
    }
}
