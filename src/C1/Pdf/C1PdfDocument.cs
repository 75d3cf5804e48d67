using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using C1.Util;
using C1.Word;
using GrapeCity.Documents.Common;
using Image = GrapeCity.Documents.Drawing.Image;

namespace C1.Pdf
{
    /// <summary>
    /// A PDF document drawn page by page, in points (1/72 inch) from the top-left corner of the page.
    /// </summary>
    public partial class C1PdfDocument : C1PdfDocumentBase
    {
        private PaperKind _paperKind = PaperKind.Letter;
        private bool _landscape;
        private SizeF _pageSize = C1WordDocument.toSize(PaperKind.Letter);

        /// <summary>
        /// Initializes a new instance of the <see cref="C1PdfDocument"/> class with one empty Letter page.
        /// </summary>
        public C1PdfDocument()
        {
            Clear();
        }

        /// <summary>
        /// Gets or sets the rotation angle of drawing, in degrees, counterclockwise about the top-left point of what is drawn.
        /// </summary>
        public float RotateAngle { get; set; }

        /// <summary>
        /// Gets or sets the paper kind of new pages (and of the current page while it is empty).
        /// </summary>
        public PaperKind PaperKind
        {
            get { return _paperKind; }
            set
            {
                _paperKind = value;
                if (value != PaperKind.Custom)
                {
                    SizeF s = C1WordDocument.toSize(value);
                    SetPageSize(_landscape ? new SizeF(s.Height, s.Width) : s);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether new pages (and the current page while it is empty) are in landscape orientation.
        /// </summary>
        public bool Landscape
        {
            get { return _landscape; }
            set
            {
                if (value != _landscape)
                {
                    _landscape = value;
                    SetPageSize(new SizeF(_pageSize.Height, _pageSize.Width));
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of new pages (and of the current page while it is empty), in 1/96 inch.
        /// </summary>
        public SizeF PageSize
        {
            get { return new SizeF(_pageSize.Width * 96 / 72, _pageSize.Height * 96 / 72); }
            set
            {
                _paperKind = PaperKind.Custom;
                SetPageSize(new SizeF(value.Width * 72 / 96, value.Height * 72 / 96));
            }
        }

        /// <summary>
        /// Gets the number of pages in the document.
        /// </summary>
        public int PageCount
        {
            get { return Pages.Count; }
        }

        /// <summary>
        /// Gets or sets the index of the page drawn on.
        /// </summary>
        public int CurrentPage
        {
            get { return _currPage; }
            set
            {
                _currPage = value;
                _currObj = _objects.IndexOf(Pages[value].Surface);
            }
        }

        /// <summary>
        /// Gets the current clipping rectangle, or the page rectangle when no clipping rectangle is pushed.
        /// </summary>
        public RectangleF ClipRect
        {
            get { return Surface.clips.Count > 0 ? Surface.clips[Surface.clips.Count - 1] : PageRectangle; }
        }

        private void SetPageSize(SizeF size)
        {
            _pageSize = size;
            if (Surface.content.Length == 0)
            {
                Pages[_currPage].Size = size;
            }
        }

        /// <summary>
        /// Clears the document, leaving one empty page.
        /// </summary>
        public void Clear()
        {
            Pages.Clear();
            _objects.Clear();
            xObjects.Clear();
            _images.DisposeImages();
            gsDict.Clear();
            ClearNotes();
            NewPage();
        }

        /// <summary>
        /// Adds a page of the current <see cref="PageSize"/> and makes it current.
        /// </summary>
        public void NewPage()
        {
            PdfPage page = new PdfPage(_pageSize);
            Pages.Add(page);
            _objects.Add(page.Surface);
            CurrentPage = Pages.Count - 1;
        }

        /// <summary>
        /// Saves the document to a PDF file.
        /// </summary>
        /// <param name="fileName">The file name; its extension must be ".pdf" or missing.</param>
        public void Save(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            CheckExtension(ext);
            using (FileStream fs = File.Create(fileName))
            {
                Save(fs, ext);
            }
        }

        /// <summary>
        /// Saves the document to a stream.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        /// <param name="ext">".pdf" (or null or empty).</param>
        public void Save(Stream stream, string ext)
        {
            CheckExtension(ext);
            WriteTo(stream);
        }

        private static void CheckExtension(string ext)
        {
            if (!string.IsNullOrEmpty(ext) && !string.Equals(ext.TrimStart('.'), "pdf", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException(string.Format("Cannot save a PDF document as '{0}': the file extension must be .pdf.", ext));
            }
        }

        // User space (top-down, points) to PDF space.
        internal PointF GetPoint(PointF p)
        {
            return new PointF(p.X, PageRectangle.Height - p.Y);
        }

        private AppearanceStream Surface
        {
            get { return _objects[_currObj]; }
        }

        private void Op(string s)
        {
            Surface.content.Append(s);
        }

        // A point as PDF coordinates.
        private string Pt(double x, double y)
        {
            return FmtDouble(x) + " " + FmtDouble(PageRectangle.Height - y);
        }

        private string Pt(PointF p)
        {
            return Pt(p.X, p.Y);
        }

        private string Rect(RectangleF rc)
        {
            return Pt(rc.X, rc.Bottom) + " " + FmtDouble(rc.Width) + " " + FmtDouble(rc.Height) + " re\r\n";
        }

        // Saves the graphics state and applies RotateAngle about the origin given.
        private void Begin(PointF origin)
        {
            Op("q\r\n");
            if (RotateAngle != 0)
            {
                double a = RotateAngle * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a), x = origin.X, y = PageRectangle.Height - origin.Y;
                Op(string.Join(" ", new[] { c, s, -s, c, x - x * c + y * s, y - x * s - y * c }.Select(v => FmtDouble(v))) + " cm\r\n");
            }
        }

        // Strokes the path (nothing when the pen's colour is fully transparent).
        private void Stroke(Pen pen, string path, PointF origin)
        {
            if (pen.Color.A == 0)
            {
                return;
            }
            RegisterColorState(pen.Color);
            Begin(origin);
            Op(ColorOps(pen.Color, true) + FmtDouble(pen.Width) + " w\r\n" + path + "S\r\nQ\r\n");
        }

        // Fills the path (nothing when the colour is fully transparent).
        private void Fill(Color color, string path, PointF origin, bool evenOdd)
        {
            if (color.A == 0)
            {
                return;
            }
            RegisterColorState(color);
            Begin(origin);
            Op(ColorOps(color, false) + path + (evenOdd ? "f*" : "f") + "\r\nQ\r\n");
        }

        // Move or line to the first point, then lines through the others.
        private string Lines(PointF[] points, bool close)
        {
            return string.Concat(points.Select((p, i) => Pt(p) + (i == 0 ? " m\r\n" : " l\r\n"))) + (close ? "h\r\n" : "");
        }

        // An elliptical arc in Bezier segments of at most 90 degrees; angles clockwise from 3 o'clock.
        private string Arc(RectangleF rc, float start, float sweep, string first)
        {
            double rx = rc.Width / 2, ry = rc.Height / 2, cx = rc.X + rx, cy = rc.Y + ry;
            int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / 90 - 1e-4));
            double d = sweep / n * Math.PI / 180, a = start * Math.PI / 180, k = 4.0 / 3 * Math.Tan(d / 4);
            StringBuilder sb = new StringBuilder(Pt(cx + rx * Math.Cos(a), cy + ry * Math.Sin(a)) + " " + first + "\r\n");
            for (int i = 0; i < n; i++, a += d)
            {
                double b = a + d;
                sb.Append(Pt(cx + rx * (Math.Cos(a) - k * Math.Sin(a)), cy + ry * (Math.Sin(a) + k * Math.Cos(a))) + " "
                    + Pt(cx + rx * (Math.Cos(b) + k * Math.Sin(b)), cy + ry * (Math.Sin(b) - k * Math.Cos(b))) + " "
                    + Pt(cx + rx * Math.Cos(b), cy + ry * Math.Sin(b)) + " c\r\n");
            }
            return sb.ToString();
        }

        private string Pie(RectangleF rc, float start, float sweep)
        {
            return Pt(rc.X + rc.Width / 2, rc.Y + rc.Height / 2) + " m\r\n" + Arc(rc, start, sweep, "l") + "h\r\n";
        }

        private string RoundRect(RectangleF rc, SizeF corners)
        {
            float w = corners.Width, h = corners.Height;
            return Arc(new RectangleF(rc.X, rc.Y, w, h), 180, 90, "m") + Arc(new RectangleF(rc.Right - w, rc.Y, w, h), 270, 90, "l")
                + Arc(new RectangleF(rc.Right - w, rc.Bottom - h, w, h), 0, 90, "l") + Arc(new RectangleF(rc.X, rc.Bottom - h, w, h), 90, 90, "l") + "h\r\n";
        }

        // Path operators from points and GraphicsPath point types (0 start, 1 line, 3 Bezier; 0x80 closes the figure).
        private string PathOps(PointF[] points, byte[] types)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < points.Length; i++)
            {
                int t = types[i] & 7;
                if (t == 3 && i + 2 < points.Length)
                {
                    sb.Append(Pt(points[i]) + " " + Pt(points[i + 1]) + " " + Pt(points[i + 2]) + " c\r\n");
                    i += 2;
                }
                else
                {
                    sb.Append(Pt(points[i]) + (t == 0 ? " m\r\n" : " l\r\n"));
                }
                sb.Append((types[i] & 0x80) != 0 ? "h\r\n" : "");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Pushes a clipping rectangle; <see cref="PopClip"/> restores the previous one.
        /// </summary>
        /// <param name="rc">Clipping rectangle to set.</param>
        public void PushClipRect(RectangleF rc)
        {
            Surface.clips.Add(RectangleF.Intersect(ClipRect, rc));
            Op("q\r\n" + Rect(rc) + "W n\r\n");
        }

        /// <summary>
        /// Pushes a clipping rectangle; <see cref="PopClip"/> restores the previous one.
        /// </summary>
        public void PushClipRect(double x, double y, double width, double height)
        {
            PushClipRect(new RectangleF((float)x, (float)y, (float)width, (float)height));
        }

        /// <summary>
        /// Restores the clipping region in force before the last push.
        /// </summary>
        public void PopClip()
        {
            if (Surface.clips.Count > 0)
            {
                Surface.clips.RemoveAt(Surface.clips.Count - 1);
                Op("Q\r\n");
            }
        }

        /// <summary>Draws a rectangle.</summary>
        public void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            DrawRectangle(pen, new RectangleF(x, y, width, height));
        }

        /// <summary>Draws a rectangle.</summary>
        public void DrawRectangle(Pen pen, RectangleF rc)
        {
            Stroke(pen, Rect(rc), rc.Location);
        }

        /// <summary>Fills a rectangle.</summary>
        public void FillRectangle(Color color, float x, float y, float width, float height)
        {
            FillRectangle(color, new RectangleF(x, y, width, height));
        }

        /// <summary>Fills a rectangle.</summary>
        public void FillRectangle(Color color, RectangleF rc)
        {
            Fill(color, Rect(rc), rc.Location, false);
        }

        /// <summary>Draws a rectangle with rounded corners; <paramref name="corners"/> is the size of the corner ellipses.</summary>
        public void DrawRectangle(Pen pen, RectangleF rc, SizeF corners)
        {
            Stroke(pen, RoundRect(rc, corners), rc.Location);
        }

        /// <summary>Fills a rectangle with rounded corners; <paramref name="corners"/> is the size of the corner ellipses.</summary>
        public void FillRectangle(Color color, RectangleF rc, SizeF corners)
        {
            Fill(color, RoundRect(rc, corners), rc.Location, false);
        }

        /// <summary>Draws a line.</summary>
        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            DrawLines(pen, new[] { new PointF(x1, y1), new PointF(x2, y2) });
        }

        /// <summary>Draws a line.</summary>
        public void DrawLine(Pen pen, PointF pt1, PointF pt2)
        {
            DrawLines(pen, new[] { pt1, pt2 });
        }

        /// <summary>Draws line segments connecting the points.</summary>
        public void DrawLines(Pen pen, PointF[] points)
        {
            Stroke(pen, Lines(points, false), points[0]);
        }

        /// <summary>Draws a polygon.</summary>
        public void DrawPolygon(Pen pen, PointF[] points)
        {
            Stroke(pen, Lines(points, true), points[0]);
        }

        /// <summary>Fills a polygon.</summary>
        public void FillPolygon(Color color, PointF[] points, FillMode fillMode = FillMode.Alternate)
        {
            Fill(color, Lines(points, true), points[0], fillMode == FillMode.Alternate);
        }

        /// <summary>Draws Bezier splines: a start point, then three points (two control points and an end point) per curve.</summary>
        public void DrawBeziers(Pen pen, PointF[] points)
        {
            if (points.Length < 4 || (points.Length - 1) % 3 != 0)
            {
                throw new ArgumentException(C1.Word.Strings.Errors.BeziersRequires);
            }
            DrawPath(pen, points, points.Select((p, i) => (byte)(i == 0 ? 0 : 3)).ToArray(), false);
        }

        /// <summary>Draws a path given by points and GraphicsPath point types.</summary>
        public void DrawPath(Pen pen, PointF[] points, byte[] types, bool close)
        {
            Stroke(pen, PathOps(points, types) + (close ? "h\r\n" : ""), points[0]);
        }

        /// <summary>Fills a path given by points and GraphicsPath point types.</summary>
        public void FillPath(Color color, PointF[] points, byte[] types, bool winding)
        {
            Fill(color, PathOps(points, types), points[0], !winding);
        }

        /// <summary>Draws an ellipse.</summary>
        public void DrawEllipse(Pen pen, float x, float y, float width, float height)
        {
            DrawEllipse(pen, new RectangleF(x, y, width, height));
        }

        /// <summary>Draws an ellipse.</summary>
        public void DrawEllipse(Pen pen, RectangleF rc)
        {
            Stroke(pen, Arc(rc, 0, 360, "m") + "h\r\n", rc.Location);
        }

        /// <summary>Fills an ellipse.</summary>
        public void FillEllipse(Color color, float x, float y, float width, float height)
        {
            FillEllipse(color, new RectangleF(x, y, width, height));
        }

        /// <summary>Fills an ellipse.</summary>
        public void FillEllipse(Color color, RectangleF rc)
        {
            Fill(color, Arc(rc, 0, 360, "m") + "h\r\n", rc.Location, false);
        }

        /// <summary>Draws a pie; angles in degrees, clockwise from 3 o'clock.</summary>
        public void DrawPie(Pen pen, RectangleF rc, float startAngle, float sweepAngle)
        {
            Stroke(pen, Pie(rc, startAngle, sweepAngle), rc.Location);
        }

        /// <summary>Fills a pie; angles in degrees, clockwise from 3 o'clock.</summary>
        public void FillPie(Color color, RectangleF rc, float startAngle, float sweepAngle)
        {
            Fill(color, Pie(rc, startAngle, sweepAngle), rc.Location, false);
        }

        /// <summary>Draws an arc; angles in degrees, clockwise from 3 o'clock.</summary>
        public void DrawArc(Pen pen, RectangleF rc, float startAngle, float sweepAngle)
        {
            Stroke(pen, Arc(rc, startAngle, sweepAngle, "m"), rc.Location);
        }

        /// <summary>Fills the area between an arc and its chord; angles in degrees, clockwise from 3 o'clock.</summary>
        public void FillArc(Color color, RectangleF rc, float startAngle, float sweepAngle)
        {
            Fill(color, Arc(rc, startAngle, sweepAngle, "m") + "h\r\n", rc.Location, false);
        }

        /// <summary>Draws an image stretched to the rectangle.</summary>
        public void DrawImage(Image image, RectangleF rc)
        {
            DrawImage(image, rc, rc);
        }

        /// <summary>Draws an image stretched to <paramref name="rcImage"/> and clipped to <paramref name="rcClip"/>.</summary>
        public void DrawImage(Image image, RectangleF rcImage, RectangleF rcClip)
        {
            PdfImage img = _images.Find(i => i.Image == image) ?? new PdfImage(image);
            int index = AddImage(img);
            Begin(rcImage.Location);
            Op(Rect(rcClip) + "W n\r\n" + string.Join(" ", FmtDouble(rcImage.Width), "0 0", FmtDouble(rcImage.Height), Pt(rcImage.X, rcImage.Bottom)) + " cm\r\n/I" + index + " Do\r\nQ\r\n");
        }

        /// <summary>Draws an image in a rectangle, sized by <paramref name="mode"/> and aligned by <paramref name="align"/>, clipped to the rectangle.</summary>
        public void DrawImage(Image img, RectangleF rc, ContentAlignment align, ImageSizeMode mode)
        {
            float dx = img.HorizontalResolution > 0 ? img.HorizontalResolution : 96, dy = img.VerticalResolution > 0 ? img.VerticalResolution : 96;
            DrawImage(img, SvgReader.Place(new SizeF(img.Width * 72 / dx, img.Height * 72 / dy), rc, align, mode), rc);
        }
    }
}
