using System.Drawing;
using C1.Util;

namespace C1.Pdf
{
    public partial class C1PdfDocument
    {
        /// <summary>
        /// Draws an SVG (its rect, circle, ellipse, line, polyline, polygon and path shapes) stretched to the rectangle.
        /// </summary>
        public void DrawSvg(string text, RectangleF rc)
        {
            DrawSvg(text, rc, rc);
        }

        /// <summary>
        /// Draws an SVG stretched to <paramref name="rcImage"/> and clipped to <paramref name="rcClip"/>.
        /// </summary>
        public void DrawSvg(string text, RectangleF rcImage, RectangleF rcClip)
        {
            SvgReader.Draw(this, text, rcImage, rcClip);
        }

        /// <summary>
        /// Draws an SVG in a rectangle, sized by <paramref name="mode"/> and aligned by <paramref name="align"/>, clipped to the rectangle.
        /// </summary>
        public void DrawSvg(string text, RectangleF rc, ContentAlignment align, ImageSizeMode mode)
        {
            SvgReader.Draw(this, text, rc, align, mode);
        }
    }
}
