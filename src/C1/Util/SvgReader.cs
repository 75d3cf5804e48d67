/*
 * Parses SVG text with LINQ to XML and redraws its basic shapes as calls on an IFlowDocument. Draw
 * reads the viewBox, builds a function mapping SVG user units into the target rectangle, and
 * pushes the clip. SvgShapes then walks the child elements, recursing into groups, and resolves
 * fill, stroke and stroke width from attributes, style and inherited values. It draws ellipses and
 * lines directly and turns other shapes into point and GraphicsPath point-type arrays, with
 * SvgPath building those for path data. Place computes where an item of a natural size lands in a
 * rectangle for a sizing mode and alignment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace C1.Util
{
    /// <summary>
    /// Reads the basic shapes of an SVG (rect, circle, ellipse, line, polyline, polygon, path) and draws them on a document.
    /// </summary>
    internal static class SvgReader
    {
        /// <summary>
        /// Draws an SVG stretched to <paramref name="rcImage"/> and clipped to <paramref name="rcClip"/>.
        /// </summary>
        public static void Draw(IFlowDocument doc, string text, RectangleF rcImage, RectangleF rcClip)
        {
            XElement svg = XDocument.Parse(text).Root;
            RectangleF vb = ViewBox(svg, out SizeF size);
            // Scale per axis from user units to the target. For example, a viewBox 100 wide and 50
            // high drawn into a 200 by 200 rectangle gives sx 2 and sy 4.
            float sx = rcImage.Width / vb.Width, sy = rcImage.Height / vb.Height;
            // The clip is pushed only while the shapes are drawn and popped afterwards, so the
            // caller's clip stack is left as it was.
            doc.PushClipRect(rcClip);
            // Points are offset by the viewBox origin and then scaled; stroke widths use the mean
            // scale (2 and 4 give 3). Black fill, no stroke and width 1 are the SVG defaults.
            SvgShapes(doc, svg, p => new PointF(rcImage.X + (p.X - vb.X) * sx, rcImage.Y + (p.Y - vb.Y) * sy), (sx + sy) / 2, "black", "none", 1);
            doc.PopClip();
        }

        /// <summary>
        /// Draws an SVG in a rectangle, sized by <paramref name="mode"/> and aligned by <paramref name="align"/>, clipped to the rectangle.
        /// </summary>
        public static void Draw(IFlowDocument doc, string text, RectangleF rc, ContentAlignment align, ImageSizeMode mode)
        {
            // Only the natural size is needed here; the other overload parses the text again for
            // the viewBox.
            ViewBox(XDocument.Parse(text).Root, out SizeF size);
            Draw(doc, text, Place(size, rc, align, mode), rc);
        }

        // The rectangle of an item of a natural size placed in rc: as is (Clip), stretched, or scaled keeping its aspect, then aligned.
        internal static RectangleF Place(SizeF size, RectangleF rc, ContentAlignment align, ImageSizeMode mode)
        {
            // The smaller ratio keeps the scaled item inside rc. A 200 by 100 item in a 100 by 100
            // rectangle gives scale 0.5 and size 100 by 50.
            float scale = Math.Min(rc.Width / size.Width, rc.Height / size.Height);
            SizeF s = mode == ImageSizeMode.Stretch ? rc.Size : mode == ImageSizeMode.Scale ? new SizeF(size.Width * scale, size.Height * scale) : size;
            int a = (int)align;
            // ContentAlignment values are bit flags, one per cell of a 3 by 3 grid (TopLeft 0x1
            // through BottomRight 0x400). Masks 0x222 and 0x444 select the centre and right
            // columns, and 0x70 and 0x700 the middle and bottom rows. MiddleCenter (0x20) gives
            // 0.5 and 0.5, so the 100 by 50 item above sits 25 down.
            float fx = (a & 0x222) != 0 ? 0.5f : (a & 0x444) != 0 ? 1 : 0, fy = (a & 0x70) != 0 ? 0.5f : (a & 0x700) != 0 ? 1 : 0;
            return new RectangleF(rc.X + (rc.Width - s.Width) * fx, rc.Y + (rc.Height - s.Height) * fy, s.Width, s.Height);
        }

        private static float[] Numbers(string s)
        {
            // Takes every number in the string with the invariant culture, skipping separators and
            // units ("10px, 5" gives 10 and 5). Null gives an empty array.
            return Regex.Matches(s ?? "", @"[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
        }

        private static float Number(XElement e, string name)
        {
            float[] v = Numbers((string)e.Attribute(name));
            // A missing or numberless attribute reads as 0.
            return v.Length > 0 ? v[0] : 0;
        }

        // The viewBox, and the natural size in points (width and height in px, else the viewBox size).
        private static RectangleF ViewBox(XElement svg, out SizeF size)
        {
            float[] vb = Numbers((string)svg.Attribute("viewBox"));
            float w = Number(svg, "width"), h = Number(svg, "height");
            // The viewBox is used only when it has exactly four numbers; otherwise the box comes
            // from width and height, each defaulting to 100.
            RectangleF box = vb.Length == 4 ? new RectangleF(vb[0], vb[1], vb[2], vb[3]) : new RectangleF(0, 0, w > 0 ? w : 100, h > 0 ? h : 100);
            // 0.75 converts CSS pixels (96 per inch) to points (72 per inch), so 200 becomes 150.
            // Units are not read; the number is taken as pixels.
            size = w > 0 && h > 0 ? new SizeF(w * 0.75f, h * 0.75f) : new SizeF(box.Width * 0.75f, box.Height * 0.75f);
            return box;
        }

        private static Color SvgColor(string s)
        {
            s = s.Trim();
            if (s.StartsWith("#"))
            {
                // Three-digit shorthand doubles each digit, so "#abc" becomes "aabbcc".
                string hex = s.Length == 4 ? string.Concat(s.Skip(1).Select(c => new string(c, 2))) : s.Substring(1);
                // A six-digit value parses with alpha 0, so alpha is set to 255.
                return Color.FromArgb(255, Color.FromArgb(int.Parse(hex, NumberStyles.HexNumber)));
            }
            if (s.StartsWith("rgb"))
            {
                float[] v = Numbers(s);
                // The first three numbers of rgb(...) are red, green and blue.
                return Color.FromArgb((int)v[0], (int)v[1], (int)v[2]);
            }
            return s == "none" ? Color.Transparent : s == "currentColor" ? Color.Black : Color.FromName(s);
        }

        // Draws the shapes among the children of e, with the fill, stroke and stroke width inherited from e.
        private static void SvgShapes(IFlowDocument doc, XElement e, Func<PointF, PointF> map, float scale, string fill, string stroke, float width)
        {
            foreach (XElement c in e.Elements())
            {
                // Attributes go in first; style declarations are written after them, so fill="red"
                // with style="fill:blue" gives blue.
                Dictionary<string, string> st = c.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
                foreach (string[] kv in ((string)c.Attribute("style") ?? "").Split(';').Select(d => d.Split(':')).Where(d => d.Length == 2))
                {
                    st[kv[0].Trim()] = kv[1].Trim();
                }
                // Inherited values apply only when neither attribute nor style sets the property.
                // The resolved values are passed down when groups recurse.
                string f = st.GetValueOrDefault("fill", fill), s = st.GetValueOrDefault("stroke", stroke);
                float w = st.ContainsKey("stroke-width") ? Numbers(st["stroke-width"])[0] : width;
                Color fc = SvgColor(f), sc = SvgColor(s);
                // A transparent stroke, including "none", gives no pen. The width is converted
                // from user units by the mean scale.
                Pen pen = sc.A == 0 ? null : new Pen(sc, w * scale);
                PointF[] pts = null;
                byte[] types = null;
                switch (c.Name.LocalName)
                {
                    case "g":
                    case "a":
                        SvgShapes(doc, c, map, scale, f, s, w);
                        continue;
                    case "rect":
                        float x = Number(c, "x"), y = Number(c, "y"), rw = Number(c, "width"), rh = Number(c, "height");
                        pts = new[] { new PointF(x, y), new PointF(x + rw, y), new PointF(x + rw, y + rh), new PointF(x, y + rh) };
                        break;
                    case "circle":
                    case "ellipse":
                        float cx = Number(c, "cx"), cy = Number(c, "cy"), rx = Number(c, c.Name.LocalName == "circle" ? "r" : "rx"), ry = Number(c, c.Name.LocalName == "circle" ? "r" : "ry");
                        // Because the map only scales and translates each axis, mapping two
                        // opposite corners gives the bounding rectangle.
                        PointF p0 = map(new PointF(cx - rx, cy - ry)), p1 = map(new PointF(cx + rx, cy + ry));
                        RectangleF rc = RectangleF.FromLTRB(p0.X, p0.Y, p1.X, p1.Y);
                        if (fc.A > 0)
                        {
                            doc.FillEllipse(fc, rc);
                        }
                        if (pen != null)
                        {
                            doc.DrawEllipse(pen, rc);
                        }
                        continue;
                    case "line":
                        if (pen != null)
                        {
                            doc.DrawLine(pen, map(new PointF(Number(c, "x1"), Number(c, "y1"))), map(new PointF(Number(c, "x2"), Number(c, "y2"))));
                        }
                        continue;
                    case "polyline":
                    case "polygon":
                        float[] v = Numbers((string)c.Attribute("points"));
                        // Numbers are taken in x, y pairs; an odd last number is dropped.
                        pts = Enumerable.Range(0, v.Length / 2).Select(i => new PointF(v[2 * i], v[2 * i + 1])).ToArray();
                        break;
                    case "path":
                        SvgPath((string)c.Attribute("d"), out pts, out types);
                        break;
                    default:
                        continue;
                }
                // Shapes with fewer than two points draw nothing.
                if (pts.Length < 2)
                {
                    continue;
                }
                // A rect or polygon is stroked closed. A path closes only where its own Z flags
                // say so.
                bool closed = c.Name.LocalName != "polyline" && c.Name.LocalName != "path";
                // Shapes other than paths get a start type (0) followed by line types (1).
                types = types ?? pts.Select((p, i) => (byte)(i == 0 ? 0 : 1)).ToArray();
                pts = pts.Select(map).ToArray();
                if (fc.A > 0)
                {
                    // An evenodd fill rule passes false for winding; anything else passes true.
                    doc.FillPath(fc, pts, types, st.GetValueOrDefault("fill-rule", "nonzero") != "evenodd");
                }
                if (pen != null)
                {
                    doc.DrawPath(pen, pts, types, closed);
                }
            }
        }

        // The points and GraphicsPath point types of path data with M, L, C, Q and Z commands (upper case
        // absolute, lower case relative); quadratic curves become cubic ones.
        private static void SvgPath(string d, out PointF[] points, out byte[] types)
        {
            List<PointF> pts = new List<PointF>();
            List<byte> t = new List<byte>();
            // Tokens are command letters and numbers; commas and spaces between them are dropped.
            List<string> tok = Regex.Matches(d ?? "", @"[A-Za-z]|[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Select(m => m.Value).ToList();
            PointF cur = PointF.Empty, start = PointF.Empty;
            char cmd = ' ';
            for (int k = 0; k < tok.Count; )
            {
                // A number where a letter could be repeats the previous command, as SVG allows.
                if (char.IsLetter(tok[k][0]))
                {
                    cmd = tok[k++][0];
                    if (cmd == 'Z' || cmd == 'z')
                    {
                        if (t.Count > 0)
                        {
                            // 0x80 is the GraphicsPath close-subpath flag on a subpath's last
                            // point. Z before any point only resets the current point.
                            t[t.Count - 1] |= 0x80;
                        }
                        cur = start;
                        continue;
                    }
                }
                // Relative coordinates are offset from the point where the command began, so all
                // three points of a relative C share one origin.
                PointF origin = char.IsLower(cmd) ? cur : PointF.Empty;
                Func<PointF> next = () =>
                {
                    float x = float.Parse(tok[k++], CultureInfo.InvariantCulture), y = float.Parse(tok[k++], CultureInfo.InvariantCulture);
                    return new PointF(origin.X + x, origin.Y + y);
                };
                switch (char.ToUpperInvariant(cmd))
                {
                    case 'M':
                        cur = start = next();
                        pts.Add(cur);
                        t.Add(0);
                        // Further pairs after a moveto are linetos, absolute or relative like the
                        // M.
                        cmd = char.IsLower(cmd) ? 'l' : 'L';
                        break;
                    case 'L':
                        pts.Add(cur = next());
                        t.Add(1);
                        break;
                    case 'C':
                        pts.AddRange(new[] { next(), next(), cur = next() });
                        t.AddRange(new byte[] { 3, 3, 3 });
                        break;
                    case 'Q':
                        PointF q = next(), e = next();
                        // A quadratic curve becomes a cubic with controls two thirds of the way
                        // from each end toward q. Current point (0,0), q (3,3) and e (6,0) give
                        // (2,2), (4,2) and (6,0).
                        pts.AddRange(new[] { new PointF(cur.X + (q.X - cur.X) * 2 / 3, cur.Y + (q.Y - cur.Y) * 2 / 3), new PointF(e.X + (q.X - e.X) * 2 / 3, e.Y + (q.Y - e.Y) * 2 / 3), cur = e });
                        t.AddRange(new byte[] { 3, 3, 3 });
                        break;
                    default:
                        // Any other command (H, V, A, S, T and so on) ends parsing, keeping the
                        // points read so far.
                        k = tok.Count;
                        break;
                }
            }
            points = pts.ToArray();
            types = t.ToArray();
        }
    }
}
