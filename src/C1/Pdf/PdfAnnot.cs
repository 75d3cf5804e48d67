/*
 * Models markup notes whose settings (color, fill, thickness, opacity, text, popup state) sit in
 * internal fields behind clamping public properties. Each concrete note gives its PDF subtype name
 * and passes its colors to the document in WriteResources. In WriteAppearance it writes
 * content-stream operators that draw its shape inside the bounds of the NoteAnnotation it
 * receives. The free-text note paints a filled, bordered box, then clips to it and draws its text.
 * Square and circle notes stroke an outline and fill only when the fill color has nonzero alpha,
 * while the line note strokes one segment. Line, square and circle notes whose stored opacity is
 * not exactly 100 also select the graphics state named R0.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using C1.Util;

namespace C1.Pdf
{
    /// <summary>
    /// Defines the base class for PDF markups and notes.
    /// </summary>
    public abstract class PdfNoteBase
    {
        /// <summary>
        /// May be null; Contents then reports an empty string, and the free-text appearance draws
        /// no text.
        /// </summary>
        internal string ContentText;

        /// <summary>
        /// Kept in 1..12 by Thickness; appearances write a w operator only above 1 and otherwise
        /// leave the PDF default line width of 1.
        /// </summary>
        internal int ThicknessValue;

        /// <summary>
        /// Stroke color for shapes and text color for the free-text note; red by default, black for
        /// the free-text note.
        /// </summary>
        internal Color Color;

        /// <summary>
        /// Stays 0 unless a subclass constructor or the Opacity setter changes it; rect and line
        /// notes start at 100.
        /// </summary>
        internal float OpacityPercent;

        internal bool PopupIsOpen;

        internal abstract string SubtypeName
        {
            get;
        }

        /// <summary>
        /// Each override decides which of the note's colors are passed to o.
        /// </summary>
        internal abstract void WriteResources(C1PdfDocumentBase document);

        /// <summary>
        /// Overrides write operators that paint the note inside note.Bounds, writing any width or
        /// graphics-state change before the path is painted.
        /// </summary>
        internal abstract void WriteAppearance(C1PdfDocumentBase document, NoteAnnotation note);

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected PdfNoteBase()
        {
            // Opaque red: alpha 255, red 255.
            Color = Color.FromArgb(255, 255, 0, 0);
            ThicknessValue = 1;
        }

        /// <summary>
        /// Gets or sets the line thickness for note.
        /// </summary>
        public int Thickness
        {
            get
            {
                return ThicknessValue;
            }
            set
            {
                // Clamps to 1..12, so 0 becomes 1 and 20 becomes 12.
                ThicknessValue = Math.Max(1, Math.Min(value, 12));
            }
        }

        /// <summary>
        /// Gets or sets the color for note.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return Color;
            }
            set
            {
                Color = value;
            }
        }

        /// <summary>
        /// Gets or sets the opacity for note.
        /// </summary>
        public virtual float Opacity
        {
            get
            {
                // Clamps again on read because constructors write the field directly.
                return Math.Max(0f, Math.Min(OpacityPercent, 100f));
            }
            set
            {
                // Clamps to 0..100, so -5 is stored as 0 and 150 as 100.
                OpacityPercent = Math.Max(0f, Math.Min(value, 100f));
            }
        }

        /// <summary>
        /// Gets or sets the text contents of the note.
        /// </summary>
        public virtual string Contents
        {
            get
            {
                if (ContentText == null)
                {
                    return string.Empty;
                }
                return ContentText;
            }
            set
            {
                ContentText = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the note appears in open state.
        /// </summary>
        public virtual bool PopupOpen
        {
            get
            {
                return PopupIsOpen;
            }
            set
            {
                PopupIsOpen = value;
            }
        }

        /// <summary>
        /// Square and text notes replace this with friendlier names, and the circle note switches
        /// back to its subtype.
        /// </summary>
        internal virtual string DisplayName => SubtypeName;
    }

    /// <summary>
    /// Defines the base class for PDF square and circle notes.
    /// </summary>
    public abstract class PdfRectNote : PdfNoteBase
    {
        /// <summary>
        /// An alpha of 0 means square and circle notes are stroked but not filled.
        /// </summary>
        internal Color Fill;

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected PdfRectNote()
        {
            // Fully transparent white, so square and circle notes stay unfilled until FillColor
            // gets a nonzero alpha.
            Fill = Color.FromArgb(0, 255, 255, 255);
            // Full opacity, so square and circle appearances skip the /R0 gs step by default.
            OpacityPercent = 100f;
        }

        /// <summary>
        /// Gets or sets the fill color for note.
        /// </summary>
        public Color FillColor
        {
            get
            {
                return Fill;
            }
            set
            {
                Fill = value;
            }
        }
    }

    /// <summary>
    /// Defines the object representing a FreeText note annotation.
    /// </summary>
    public class PdfTextNote : PdfRectNote
    {
        internal C1.Util.Font TextFont;

        internal Color BorderColorValue;

        internal HorizontalAlignment TextAlignment;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:C1.Pdf.PdfTextNote" /> class.
        /// </summary>
        public PdfTextNote()
        {
            // Black text and border over an opaque yellow fill, which this appearance always
            // paints.
            Color = Color.FromArgb(255, 0, 0, 0);
            BorderColorValue = Color.FromArgb(255, 0, 0, 0);
            Fill = Color.FromArgb(255, 255, 255, 0);
            TextAlignment = HorizontalAlignment.Left;
        }

        /// <summary>
        /// Gets or sets the font for the note text.
        /// </summary>
        public C1.Util.Font Font
        {
            get
            {
                return TextFont;
            }
            set
            {
                TextFont = value;
            }
        }

        /// <summary>
        /// Gets or sets the border color for note.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return BorderColorValue;
            }
            set
            {
                BorderColorValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the alignment for the note text.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get
            {
                return TextAlignment;
            }
            set
            {
                TextAlignment = value;
            }
        }

        internal override string SubtypeName => "FreeText";

        internal override string DisplayName => "Text Box";

        internal override void WriteResources(C1PdfDocumentBase document)
        {
            // Only the border and fill colors are passed; the text color in Color is not.
            document.RegisterColorState(BorderColorValue);
            document.RegisterColorState(Fill);
        }

        internal override void WriteAppearance(C1PdfDocumentBase document, NoteAnnotation note)
        {
            // RectangleF is a struct, so shrinking this copy leaves note.Bounds unchanged.
            RectangleF bounds = note.Bounds;
            // Inflate takes twice the amount off each size, so a 100-wide box becomes 97.999388
            // wide and its Left moves right by 1.000306.
            bounds.Inflate(-1.000306f, -1.000306f);
            document.WriteColorFor(BorderColorValue, true, "0");
            document.WriteColor(Fill, false);
            if (ThicknessValue > 1)
            {
                document.Write("{0} w\r\n", ThicknessValue);
            }
            document.Write("{0} {1} {2} {3} re\r\n", document.FmtDouble(bounds.Left), document.FmtDouble(bounds.Top), document.FmtDouble(bounds.Width), document.FmtDouble(bounds.Height));
            // B fills and strokes the box in one paint operation.
            document.Write("B\r\n");
            // Saves the graphics state so the clip set below lasts only until the matching Q.
            document.Write("q\r\n");
            // Concatenates the identity matrix, which leaves coordinates unchanged.
            document.Write("1 0 0 1 0 0 cm\r\n");
            document.Write("{0} {1} {2} {3} re\r\n", document.FmtDouble(bounds.Left), document.FmtDouble(bounds.Top), document.FmtDouble(bounds.Width), document.FmtDouble(bounds.Height));
            // W followed by n makes the rectangle the clipping path without painting it, so text
            // that overflows the box is cut off.
            document.Write("W\r\n");
            document.Write("n\r\n");
            // Runs after the box is painted and inside the saved state, so whatever aw changes for
            // Color is undone at Q.
            document.WriteColorFor(Color, false, "0");
            // Null or empty text skips the BT/ET text block, but the state is still restored.
            if (!string.IsNullOrEmpty(ContentText))
            {
                document.Write("BT\r\n");
                note.DrawText(document as C1PdfDocument, bounds, ContentText, true);
                document.Write("ET\r\n");
            }
            // Restores the state saved by q, which also removes the clip.
            document.Write("Q\r\n");
        }
    }

    /// <summary>
    /// Defines the object representing a line note annotation.
    /// </summary>
    public class PdfLineNote : PdfNoteBase
    {
        private PointF beginPoint;

        private PointF endPoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:C1.Pdf.PdfLineNote" /> class.
        /// </summary>
        /// <param name="pt1">A starting point of the line note.</param>
        /// <param name="pt2">An ending point of the line note.</param>
        public PdfLineNote(PointF pt1, PointF pt2)
        {
            OpacityPercent = 100f;
            beginPoint = pt1;
            endPoint = pt2;
        }

        /// <summary>
        /// Gets or sets a starting point of the line note.
        /// </summary>
        public PointF Begin
        {
            get
            {
                return beginPoint;
            }
            // The setter is internal, so outside callers fix the points through the constructor.
            internal set
            {
                beginPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets an ending point of the line note.
        /// </summary>
        public PointF End
        {
            get
            {
                return endPoint;
            }
            internal set
            {
                endPoint = value;
            }
        }

        /// <summary>
        /// Gets the bounding rectangle of the line note.
        /// </summary>
        public RectangleF Rectangle => NoteAnnotation.GetBoundsFromLine(beginPoint, endPoint);

        /// <summary>
        /// Gets or sets the opacity for note.
        /// </summary>
        public override float Opacity
        {
            get
            {
                return base.Opacity;
            }
            set
            {
                base.Opacity = value;
            }
        }

        internal override string SubtypeName => "Line";

        internal override void WriteResources(C1PdfDocumentBase document)
        {
            // Only the stroke color is passed, because a line has no fill.
            document.RegisterColorState(Color);
        }

        internal override void WriteAppearance(C1PdfDocumentBase document, NoteAnnotation note)
        {
            document.WriteColor(Color, true);
            if (ThicknessValue > 1)
            {
                document.Write("{0} w\r\n", ThicknessValue);
            }
            if (OpacityPercent != 100f)
            {
                document.Write("/R0 gs\r\n");
            }
            PointF begin = Begin;
            PointF end = End;
            // GetPoint converts the points only for a C1PdfDocument; any other document gets the
            // raw coordinates.
            if (document is C1PdfDocument)
            {
                begin = (document as C1PdfDocument).GetPoint(begin);
                end = (document as C1PdfDocument).GetPoint(end);
            }
            // m moves to the start point, l adds a segment to the end point, and S strokes it
            // without closing the path.
            document.Write("{0} {1} m\r\n", document.FmtDouble(begin.X), document.FmtDouble(begin.Y));
            document.Write("{0} {1} l\r\n", document.FmtDouble(end.X), document.FmtDouble(end.Y));
            document.Write("S\r\n");
        }
    }

    /// <summary>
    /// Defines the object representing a square note annotation.
    /// </summary>
    public class PdfSquareNote : PdfRectNote
    {
        internal const float ControlPointFactor = 0.500153f;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:C1.Pdf.PdfSquareNote" /> class.
        /// </summary>
        public PdfSquareNote()
        {
        }

        internal override string SubtypeName => "Square";

        /// <summary>
        /// Shown in place of the PDF subtype name "Square".
        /// </summary>
        internal override string DisplayName => "Rectangle";

        internal override void WriteResources(C1PdfDocumentBase document)
        {
            // Both colors are passed even when the fill is transparent; the circle note inherits
            // this.
            document.RegisterColorState(Color);
            document.RegisterColorState(Fill);
        }

        internal override void WriteAppearance(C1PdfDocumentBase document, NoteAnnotation note)
        {
            RectangleF bounds = note.Bounds;
            bounds.Inflate(-1.000306f, -1.000306f);
            document.WriteColor(Color, true);
            // Fill goes to av only when its alpha is nonzero, which matches the B or S choice
            // below.
            if (Fill.A != 0)
            {
                document.WriteColor(Fill, false);
            }
            if (ThicknessValue > 1)
            {
                document.Write("{0} w\r\n", ThicknessValue);
            }
            if (OpacityPercent != 100f)
            {
                document.Write("/R0 gs\r\n");
            }
            document.Write("{0} {1} {2} {3} re\r\n", document.FmtDouble(bounds.Left), document.FmtDouble(bounds.Top), document.FmtDouble(bounds.Width), document.FmtDouble(bounds.Height));
            // B fills and strokes, while S only strokes, so a transparent fill leaves the inside
            // unpainted.
            if (Fill.A != 0)
            {
                document.Write("B\r\n\r\n");
            }
            else
            {
                document.Write("S\r\n\r\n");
            }
        }
    }

    /// <summary>
    /// Defines the object representing a circle note annotation.
    /// </summary>
    public class PdfCircleNote : PdfSquareNote
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:C1.Pdf.PdfCircleNote" /> class.
        /// </summary>
        public PdfCircleNote()
        {
        }

        internal override string SubtypeName => "Circle";

        /// <summary>
        /// Overrides the square note's "Rectangle" so that circles report their own subtype.
        /// </summary>
        internal override string DisplayName => SubtypeName;

        internal override void WriteAppearance(C1PdfDocumentBase document, NoteAnnotation note)
        {
            RectangleF bounds = note.Bounds;
            bounds.Inflate(-1.000306f, -1.000306f);
            document.WriteColor(Color, true);
            if (Fill.A != 0)
            {
                document.WriteColor(Fill, false);
            }
            if (ThicknessValue > 1)
            {
                document.Write("{0} w\r\n", ThicknessValue);
            }
            if (OpacityPercent != 100f)
            {
                document.Write("/R0 gs\r\n");
            }
            // Center and half-sizes of the shrunk box: Left 0, Top 0, Right 100 and Bottom 50 give
            // center (50, 25) with radii 50 and 25.
            float centerX = (bounds.Left + bounds.Right) / 2f;
            float centerY = (bounds.Top + bounds.Bottom) / 2f;
            float radiusX = (bounds.Right - bounds.Left) / 2f;
            float radiusY = (bounds.Bottom - bounds.Top) / 2f;
            // Starts at the rightmost point of the ellipse, which is (100, 25) in that example.
            document.Write("{0} {1} m\r\n", document.FmtDouble(centerX + radiusX), document.FmtDouble(centerY));
            // Four cubic Bézier quarters go round the ellipse, with control points placed 0.5523
            // of a radius from each end, the usual circle approximation; in the example the first
            // quarter ends at (50, 50) with controls (100, 38.8075) and (77.615, 50).
            WriteCurve(document, centerX + radiusX, centerY + radiusY * 0.5523f, centerX + radiusX * 0.5523f, centerY + radiusY, centerX, centerY + radiusY);
            WriteCurve(document, centerX - radiusX * 0.5523f, centerY + radiusY, centerX - radiusX, centerY + radiusY * 0.5523f, centerX - radiusX, centerY);
            WriteCurve(document, centerX - radiusX, centerY - radiusY * 0.5523f, centerX - radiusX * 0.5523f, centerY - radiusY, centerX, centerY - radiusY);
            WriteCurve(document, centerX + radiusX * 0.5523f, centerY - radiusY, centerX + radiusX, centerY - radiusY * 0.5523f, centerX + radiusX, centerY);
            // h closes the path back to the start point before it is painted.
            document.Write("h\r\n");
            if (Fill.A != 0)
            {
                document.Write("B\r\n\r\n");
            }
            else
            {
                document.Write("S\r\n\r\n");
            }
        }

        /// <summary>
        /// Writes one c operator with two control points followed by the end point, each formatted
        /// by FmtDouble.
        /// </summary>
        private static void WriteCurve(C1PdfDocumentBase document, double x1, double y1, double x2, double y2, double x3, double y3)
        {
            document.Write("{0} {1} {2} {3} {4} {5} c\r\n", document.FmtDouble(x1), document.FmtDouble(y1), document.FmtDouble(x2), document.FmtDouble(y2), document.FmtDouble(x3), document.FmtDouble(y3));
        }
    }
}
