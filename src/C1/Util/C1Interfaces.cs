using System.Drawing;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Text;
using AlignmentType = GrapeCity.Documents.Text.AlignmentType;

namespace C1.Util
{
    /// <summary>
    /// Provides a FrameworkElement with access to a Tooltip.
    /// </summary>
    public interface IToolTipElement
    {
        /// <summary>
        /// Gets the tooltip text.
        /// </summary>
        /// <returns>
        /// A string that represents the tooltip-text.
        /// </returns>
        string ToolTipText
        {
            get;
        }
    }

    /// <summary>
    /// Interface for processing keyboard mnemonics.
    /// </summary>
    public interface IMnemonicElement
    {
        /// <summary>
        /// Processes mnemonics that might be triggered by the keyboard.
        /// </summary>
        /// <returns>
        /// True if the mnemonic event is handled, otherwise it returns false.
        /// </returns>
        bool HandleMnemonic();
    }

    /// <summary>
    /// Defines the clipping contract of a drawing surface.
    /// </summary>
    public interface IRendering
    {
        /// <summary>
        /// Pushes a new clipping rectangle.
        /// </summary>
        void PushClipRect(double x, double y, double width, double height);

        /// <summary>
        /// Restores the clipping region in force before the last push.
        /// </summary>
        void PopClip();
    }

    /// <summary>
    /// Defines contract for creating flowing documents.
    /// </summary>
    public interface IFlowDocument : IRendering
    {
        /// <summary>
        /// Gets or sets the rotation angle of drawing, in degree.
        /// The angle should be less than 90.
        /// </summary>
        float RotateAngle { get; set; }
        /// <summary>
        /// Gets or sets the paper kind of the page.
        /// </summary>
        GrapeCity.Documents.Common.PaperKind PaperKind { get; set; }
        /// <summary>
        /// Gets or sets whether the page is rotated.
        /// </summary>
        bool Landscape { get; set; }

        /// <summary>
        /// Gets or sets the document page size, in device-independent units (1/96-inch).
        /// </summary>
        SizeF PageSize { get; set; }

        /// <summary>
        /// Gets the number of pages in the document.
        /// </summary>
        int PageCount { get; }

        /// <summary>
        /// Gets or sets the current page number.
        /// </summary>
        int CurrentPage { get; set; }

        /// <summary>
        /// Gets the drawing area of the current page.
        /// </summary>
        RectangleF ClipRect { get; }

        /// <summary>
        /// Clears the document.
        /// </summary>
        void Clear();

        /// <summary>
        /// Ends the current page and causes a new page to be created.
        /// </summary>
        void NewPage();

        /// <summary>
        /// Pushes a new clipping rectangle.
        /// </summary>
        /// <param name="rc">Clipping rectangle to set.</param>
        /// <remarks>
        /// Call <b>PopClipRect</b> to restore the previous clipping region.
        /// </remarks>
        void PushClipRect(RectangleF rc);

        /// <summary>
        /// Saves the document to a file using the file extension to determine the type.
        /// </summary>
        /// <param name="fileName">A file name to save the document.</param>
        /// <remarks>
        /// <para>Fonts will be embedded in new PDF.</para>
        /// <para>Clipboard-paste or IE-embed will be used if file extension is
        /// missing or is not supported.</para>
        /// </remarks>
        void Save(string fileName);

        /// <summary>
        /// Saves the document to a stream using the specified file extension.
        /// </summary>
        /// <param name="stream">The stream to which you want to save.</param>
        /// <param name="ext">The file extension (".pdf") for PDF.</param>
        /// <remarks>
        /// Clipboard-paste or IE-embed will be used if ext is missing or is not supported.
        /// </remarks>
        void Save(System.IO.Stream stream, string ext);

        /// <summary>
        /// Draws a rectangle on the document.
        /// </summary>
        /// <param name="pen">Pen to draw the rectangle.</param>
        /// <param name="x">X coordinate of the rectangle.</param>
        /// <param name="y">Y coordinate of the rectangle.</param>
        /// <param name="width">Width of the rectangle.</param>
        /// <param name="height">Height of the rectangle.</param>
        void DrawRectangle(Pen pen, float x, float y, float width, float height);

        /// <summary>
        /// Draws a rectangle on the document.
        /// </summary>
        /// <param name="pen">Pen to draw the rectangle.</param>
        /// <param name="rc">Rectangle to draw.</param>
        void DrawRectangle(Pen pen, RectangleF rc);

        /// <summary>
        /// Draws a filled rectangle on the document.
        /// </summary>
        /// <param name="color">Color to fill the rectangle.</param>
        /// <param name="x">X coordinate of the rectangle.</param>
        /// <param name="y">Y coordinate of the rectangle.</param>
        /// <param name="width">Width of the rectangle.</param>
        /// <param name="height">Height of the rectangle.</param>
        void FillRectangle(Color color, float x, float y, float width, float height);

        /// <summary>
        /// Draws a filled rectangle on the document.
        /// </summary>
        /// <param name="color">Color to fill the rectangle.</param>
        /// <param name="rc">Rectangle to draw and fill.</param>
        void FillRectangle(Color color, RectangleF rc);

        /// <summary>
        /// Draws a rectangle with rounded corners.
        /// </summary>
        /// <param name="pen">Pen to draw the rectangle.</param>
        /// <param name="rc">The rectangle to draw.</param>
        /// <param name="corners">The height (<see cref="SizeF.Height"/>) and the width (<see cref="SizeF.Width"/>) of the ellipse used to draw the rounded corners.</param>
        void DrawRectangle(Pen pen, RectangleF rc, SizeF corners);

        /// <summary>
        /// Draws a filled rectangle with rounded corners.
        /// </summary>
        /// <param name="color">Color to fill the rectangle.</param>
        /// <param name="rc">The rectangle to draw and fill.</param>
        /// <param name="corners">The height (<see cref="SizeF.Height"/>) and the width (<see cref="SizeF.Width"/>) of the ellipse used to draw the rounded corners.</param>
        void FillRectangle(Color color, RectangleF rc, SizeF corners);

        /// <summary>
        /// Draws a line on the document.
        /// </summary>
        /// <param name="pen">Pen to draw the line.</param>
        /// <param name="x1">X coordinate of the first point.</param>
        /// <param name="y1">Y coordinate of the first point.</param>
        /// <param name="x2">X coordinate of the second point.</param>
        /// <param name="y2">Y coordinate of the second point.</param>
        void DrawLine(Pen pen, float x1, float y1, float x2, float y2);

        /// <summary>
        /// Draws a line on the document.
        /// </summary>
        /// <param name="pen">Pen to draw the line.</param>
        /// <param name="pt1">The first point.</param>
        /// <param name="pt2">The second point.</param>
        void DrawLine(Pen pen, PointF pt1, PointF pt2);

        /// <summary>
        /// Draws a series of line segments that connect an array of points.
        /// </summary>
        /// <param name="pen">The pen to draw the line.</param>
        /// <param name="points">The points to draw the line.</param>
        void DrawLines(Pen pen, PointF[] points);

        /// <summary>
        /// Draws a polygon defined by an array of points.
        /// </summary>
        /// <param name="pen">The pen to draw the polgon.</param>
        /// <param name="points">The points of the polygon to draw.</param>
        void DrawPolygon(Pen pen, PointF[] points);

        /// <summary>
        /// Fills the interior of a polygon that is defined by an array of points.
        /// </summary>
        /// <param name="color">The color to fill the polygon.</param>
        /// <param name="points">The points of the polygon to fill.</param>
        /// <param name="fillMode">The fill mode.</param>
        void FillPolygon(Color color, PointF[] points, FillMode fillMode = FillMode.Alternate);

        /// <summary>
        /// Draws a series of Bezier splines, Unlike the PDF drawing method, this method draw single 2, 3 or 4 points.
        /// </summary>
        /// <param name="pen">The pen to draw the Bezier splines.</param>
        /// <param name="points">The points to draw the Bezier splines.</param>
        void DrawBeziers(Pen pen, PointF[] points);

        /// <summary>
        /// Draws a path.
        /// </summary>
        /// <param name="pen">The pen to draw the path.</param>
        /// <param name="points">The points to draw the path.</param>
        /// <param name="types">The point types. See <see cref="GraphicsPath.PointTypes"/>.</param>
        /// <param name="close">Indicates whether the path should be closed.</param>
        void DrawPath(Pen pen, PointF[] points, byte[] types, bool close);

        /// <summary>
        /// Draws a filled path.
        /// </summary>
        /// <param name="color">The color to fill the path.</param>
        /// <param name="points">The points to draw the path.</param>
        /// <param name="types">The point types. See <see cref="GraphicsPath.PointTypes"/>.</param>
        /// <param name="winding">Indicates whether to fill with winding rule or alternate rule.</param>
        void FillPath(Color color, PointF[] points, byte[] types, bool winding);

        /// <summary>
        /// Draws an ellipse on the document.
        /// </summary>
        /// <param name="pen">Pen to draw the ellipse.</param>
        /// <param name="x">X coordinate of the ellipse.</param>
        /// <param name="y">Y coordinate of the ellipse.</param>
        /// <param name="width">Width of the ellipse.</param>
        /// <param name="height">Height of the ellipse.</param>
        void DrawEllipse(Pen pen, float x, float y, float width, float height);

        /// <summary>
        /// Draws an ellipse on the document.
        /// </summary>
        /// <param name="pen">Pen to draw the ellipse.</param>
        /// <param name="rc">Ellipse area to draw.</param>
        void DrawEllipse(Pen pen, RectangleF rc);

        /// <summary>
        /// Draws a filled ellipse on the document.
        /// </summary>
        /// <param name="color">Color to fill the ellipse.</param>
        /// <param name="x">X coordinate of the ellipse.</param>
        /// <param name="y">Y coordinate of the ellipse.</param>
        /// <param name="width">Width of the ellipse.</param>
        /// <param name="height">Height of the ellipse.</param>
        void FillEllipse(Color color, float x, float y, float width, float height);

        /// <summary>
        /// Draws a filled ellipse on the document.
        /// </summary>
        /// <param name="color">Color to fill the ellipse.</param>
        /// <param name="rc">Ellipse area to drw and fill.</param>
        void FillEllipse(Color color, RectangleF rc);

        /// <summary>
        /// Draws a pie on the document.
        /// </summary>
        /// <param name="pen">The pen to draw the pie.</param>
        /// <param name="rc">The rectangle that bounds the pie.</param>
        /// <param name="startAngle">The start angle of the pie, in degrees. Zero degree is 3-o' clock direction, 90 is 12-o' clock direction, and 180 degrees is 9-o' clock direction.</param>
        /// <param name="sweepAngle">The angle to sweep to draw the pie, in degrees. Positive values for the sweepAngle measure clockwise, and negative values measure counterclockwise.</param>
        void DrawPie(Pen pen, RectangleF rc, float startAngle, float sweepAngle);

        /// <summary>
        /// Draws a filled pie on the document.
        /// </summary>
        /// <param name="color">The color to fill the pie.</param>
        /// <param name="rc">The rectangle that bounds the pie.</param>
        /// <param name="startAngle">The start angle of the pie, in degrees. Zero degree is 3-o' clock direction, 90 is 12-o' clock direction, and 180 degrees is 9-o' clock direction.</param>
        /// <param name="sweepAngle">The angle to sweep to draw the pie, in degrees. Positive values for the sweepAngle measure clockwise, and negative values measure counterclockwise.</param>
        void FillPie(Color color, RectangleF rc, float startAngle, float sweepAngle);

        /// <summary>
        /// Draws an arc.
        /// </summary>
        /// <param name="pen">The pen to draw the arc.</param>
        /// <param name="rc">The rectangle that bounds the arc.</param>
        /// <param name="startAngle">The start angle of the arc, in degrees. Zero degree is 3-o' clock direction, 90 is 12-o' clock direction, and 180 degrees is 9-o' clock direction.</param>
        /// <param name="sweepAngle">The angle to sweep to draw the arc, in degrees. Positive values for the sweepAngle measure clockwise, and negative values measure counterclockwise.</param>
        void DrawArc(Pen pen, RectangleF rc, float startAngle, float sweepAngle);

        /// <summary>
        /// Draws a filled arc.
        /// </summary>
        /// <param name="color">The color to fill the arc.</param>
        /// <param name="rc">The rectangle that bounds the arc.</param>
        /// <param name="startAngle">The start angle of the arc, in degrees. Zero degree is 3-o' clock direction, 90 is 12-o' clock direction, and 180 degrees is 9-o' clock direction.</param>
        /// <param name="sweepAngle">The angle to sweep to draw the arc, in degrees. Positive values for the sweepAngle measure clockwise, and negative values measure counterclockwise.</param>
        void FillArc(Color color, RectangleF rc, float startAngle, float sweepAngle);

        /// <summary>
        /// Draws an image.
        /// </summary>
        /// <param name="image">The image to draw.</param>
        /// <param name="rc">Rectangle to draw the image.</param>
        void DrawImage(Image image, RectangleF rc);

        /// <summary>
        /// Draws an image.
        /// </summary>
        /// <param name="image">The image to draw.</param>
        /// <param name="rcImage">Rectangle to draw the image.</param>
        /// <param name="rcClip">Rectangle to clip the image.</param>
        void DrawImage(Image image, RectangleF rcImage, RectangleF rcClip);

        /// <summary>
        /// Draws an image within rectangle with alignment.
        /// </summary>
        /// <param name="img">The image to draw.</param>
        /// <param name="rc">Rectangle to draw the image.</param>
        /// <param name="align">Image alignment in rectangle.</param>
        /// <param name="mode">Output image size.</param>
        void DrawImage(Image img, RectangleF rc, ContentAlignment align, ImageSizeMode mode);

        /// <summary>
        /// Draws an SVG.
        /// </summary>
        /// <param name="text">The text content of SVG.</param>
        /// <param name="rc">Rectangle to draw the image.</param>
        void DrawSvg(string text, RectangleF rc);

        /// <summary>
        /// Draws an SVG.
        /// </summary>
        /// <param name="text">The text content of SVG.</param>
        /// <param name="rcImage">Rectangle to draw the image.</param>
        /// <param name="rcClip">Rectangle to clip the image.</param>
        void DrawSvg(string text, RectangleF rcImage, RectangleF rcClip);

        /// <summary>
        /// Draws an SVG within rectangle with alignment.
        /// </summary>
        /// <param name="text">The text content of SVG.</param>
        /// <param name="rc">Rectangle to draw the image.</param>
        /// <param name="align">Image alignment in rectangle.</param>
        /// <param name="mode">Output image size.</param>
        void DrawSvg(string text, RectangleF rc, ContentAlignment align, ImageSizeMode mode);

        /// <summary>
        /// Calculates the size of a particular text string when drawn in its current font.
        /// </summary>
        /// <param name="text">The text to measure.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <returns>The size of the text string.</returns>
        SizeF MeasureString(string text, Font font);

        /// <summary>
        /// Calculates the size of a particular text string when drawn in its current font using specified width.
        /// </summary>
        /// <param name="text">The text to measure.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="width">Text wrapping width.</param>
        /// <returns>The size of the text string.</returns>
        SizeF MeasureString(string text, Font font, float width);

        /// <summary>
        /// Calculates the size of a particular text string when drawn in its current font using specified width and string format.
        /// </summary>
        /// <param name="text">The text to measure.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="width">Text wrapping width.</param>
        /// <param name="sf">String format specifying text alignment and line spacing.</param>
        /// <returns>The size of the text string.</returns>
        SizeF MeasureString(string text, Font font, float width, StringFormat sf);

        /// <summary>
        /// Draws a string on the document.
        /// </summary>
        /// <param name="text">The text string to draw.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="color">Text color.</param>
        /// <param name="rc">Rectangle to contain the text.</param>
        /// <returns>Number of drawn characters.</returns>
        int DrawString(string text, Font font, Color color, RectangleF rc);

        /// <summary>
        /// Draws a string on the document.
        /// </summary>
        /// <param name="text">The text string to draw.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="color">Text color.</param>
        /// <param name="rc">Rectangle to contain the text.</param>
        /// <param name="sf">String format specifying text alignment and line spacing.</param>
        /// <returns>Number of drawn characters.</returns>
        int DrawString(string text, Font font, Color color, RectangleF rc, StringFormat sf);

        /// <summary>
        /// Draws a string on the document.
        /// </summary>
        /// <param name="text">The text string to draw.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="color">Text color.</param>
        /// <param name="pt">The location to draw the text, this is the starting posttion (left-top) of text.</param>
        /// <returns>Number of drawn characters.</returns>
        int DrawString(string text, Font font, Color color, PointF pt);

        /// <summary>
        /// Calculates the size of a particular RTF string when drawn in its current font using specified width and string format.
        /// </summary>
        /// <param name="text">The text to measure.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="width">Text wrapping width.</param>
        /// <returns>The size of the text string.</returns>
        SizeF MeasureStringRtf(string text, Font font, float width = -1);

        /// <summary>
        /// Draws an RTF formatted string on the document.
        /// </summary>
        /// <param name="text">The text string to draw.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="color">Text color.</param>
        /// <param name="rc">Rectangle to contain the text.</param>
        /// <param name="offset">RTF string position to start drawing.</param>
        /// <returns>RTF string position to continue drawing when text was truncated.</returns>
        float DrawStringRtf(string text, Font font, Color color, RectangleF rc, float offset = 0);

        /// <summary>
        /// Calculates the size of a particular HTML string when drawn in its current font using specified width.
        /// </summary>
        /// <param name="text">The text to measure.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="width">Text wrapping width.</param>
        /// <returns>The size of the text string.</returns>
        SizeF MeasureStringHtml(string text, Font font, float width);

        /// <summary>
        /// Draws an HTML formatted string on the document.
        /// </summary>
        /// <param name="text">The text string to draw.</param>
        /// <param name="font">The font to use to draw the text.</param>
        /// <param name="clr">Text color.</param>
        /// <param name="rc">Rectangle to contain the text.</param>
        /// <param name="offset">HTML string position to start drawing.</param>
        /// <returns>HTML string position to continue drawing when text was truncated.</returns>
        float DrawStringHtml(string text, Font font, Color clr, RectangleF rc, float offset);
    }

    public enum ContentAlignment : short
    {
        TopLeft = 1,
        TopCenter = 1 << 1,
        TopRight = 1 << 2,
        MiddleLeft = 1 << 4,
        MiddleCenter = 1 << 5,
        MiddleRight = 1 << 6,
        BottomLeft = 1 << 8,
        BottomCenter = 1 << 9,
        BottomRight = 1 << 10,
    }

    public enum ImageSizeMode
    {
        /// <summary>
        /// The image is placed in the upper-left corner of the PictureBox.
        /// The image is clipped if it is larger than the PictureBox it is contained in.
        /// </summary>
        Clip = 0,
        /// <summary>
        /// The image is stretched or shrunk to fit the PictureBox.
        /// </summary>
        Stretch = 1,
        /// <summary>
        /// The image is stretched or shrunk to fit the PictureBox in proportion.
        /// </summary>
        Scale = 2
    }
}
