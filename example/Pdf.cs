/*
 * Draws text, pictures, vector shapes, SVG and an RTF fragment onto two PDF pages, saves the file
 * and measures text. It then saves the same document again with compression turned off, so the two
 * file sizes can be compared. MakeImage builds the small picture used here and by the Word, DOCX,
 * HTML and notes jobs, as PNG by default or JPEG on request.
 */
using System;
using System.Drawing;
using System.IO;
using C1.Pdf;
using C1.Util;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using Font = C1.Util.Font;
using Image = GrapeCity.Documents.Drawing.Image;

namespace Example
{
    internal static partial class Program
    {
        // PDF documents (C1.Pdf.C1PdfDocument).
        private static void Pdf(string outDir)
        {
            var pdf = new C1PdfDocument();
            string text = "The quick brown fox jumps over the lazy dog. ";
            var sans = new Font("Arial", 12);
            // Three copies of the sentence are drawn in a 200pt-wide rectangle, so they wrap over
            // several lines.
            pdf.DrawString(text + text + text, sans, Color.Navy, new RectangleF(72, 72, 200, 200));
            var sf = new StringFormat { Alignment = HorizontalAlignment.Center };
            pdf.DrawString("Centred title", new Font("Times New Roman", 20, FontStyle.Bold), Color.DarkRed, new RectangleF(72, 300, 450, 40), sf);
            Image png = MakeImage();
            // The same 40x30 picture is placed two ways: Scale with MiddleCenter, and Clip with
            // BottomRight on the JPEG copy.
            pdf.DrawImage(png, new RectangleF(72, 400, 200, 100), ContentAlignment.MiddleCenter, ImageSizeMode.Scale);
            pdf.DrawImage(MakeImage(true), new RectangleF(300, 400, 200, 100), ContentAlignment.BottomRight, ImageSizeMode.Clip);
            // Everything drawn after NewPage goes on page 2.
            pdf.NewPage();
            var pen = new Pen(Color.Black, 2);
            pdf.DrawLine(pen, 72, 72, 300, 72);
            pdf.DrawRectangle(pen, new RectangleF(72, 100, 100, 60));
            // Alpha 128 of 255 draws the ellipse about half transparent.
            pdf.FillEllipse(Color.FromArgb(128, Color.Red), new RectangleF(200, 100, 100, 60));
            pdf.FillPolygon(Color.Green, new[] { new PointF(72, 200), new PointF(150, 260), new PointF(72, 260) });
            // Four points make one cubic Bezier: a start point, two control points and an end
            // point.
            pdf.DrawBeziers(pen, new[] { new PointF(200, 200), new PointF(240, 150), new PointF(280, 300), new PointF(320, 200) });
            // A start angle of 0 and a sweep of 90 degrees give a quarter of the circle.
            pdf.FillPie(Color.Orange, new RectangleF(350, 100, 100, 100), 0, 90);
            // The viewBox of 100 units is mapped into the 150pt square, 1.5pt per unit.
            pdf.DrawSvg("<svg viewBox='0 0 100 100'><rect x='0' y='0' width='60' height='40' fill='blue'/>" +
                "<circle cx='70' cy='70' r='25' fill='yellow' stroke='black'/><path d='M10 90 L40 60 Q60 90 90 90 Z' fill='none' stroke='red'/></svg>",
                new RectangleF(72, 320, 150, 150));
            pdf.DrawStringRtf(@"{\rtf1{\colortbl;\red255\green0\blue0;}Plain, {\b bold}, {\cf1 red}.\par A second paragraph.}", sans, Color.Black, new RectangleF(300, 320, 250, 100));
            string file = Path.Combine(outDir, "drawing.pdf");
            pdf.Save(file);
            Console.WriteLine($"pdf: wrote {file}, {pdf.PageCount} pages (text in two fonts, then shapes), {new FileInfo(file).Length} bytes");

            SizeF line = pdf.MeasureString(text, sans);
            // The first measure is on a single line with no width limit. The second wraps three
            // sentences to 150pt, so its height covers several lines.
            SizeF wrapped = pdf.MeasureString(text + text + text, sans, 150);
            Console.WriteLine($"pdf: measured {line.Width:0.#}x{line.Height:0.#}pt on one line, {wrapped.Width:0.#}x{wrapped.Height:0.#}pt wrapped to 150pt");
            Console.WriteLine($"pdf: drew a {png.Width}x{png.Height} PNG with transparency scaled and centred, and a JPEG at its natural size bottom right");

            // Changing Compression after the first Save and saving again writes the same content
            // uncompressed to a second file.
            pdf.Compression = CompressionLevel.NoCompression;
            string plain = Path.Combine(outDir, "drawing-uncompressed.pdf");
            pdf.Save(plain);
            Console.WriteLine($"pdf: wrote {plain} without compression, {new FileInfo(plain).Length} bytes");
            Console.WriteLine("pdf: drew an SVG (a rect, a circle and a path) and an RTF fragment with bold and red text on page 2");
        }

        // A small picture with transparent corners, as PNG, or as JPEG.
        private static Image MakeImage(bool jpeg = false)
        {
            // The filled rectangle covers x 5 to 35 and y 5 to 25 of the 40x30 bitmap, leaving a
            // 5-pixel margin unpainted. The white line runs across the rectangle from corner to
            // corner.
            var bitmap = new GcBitmap(40, 30);
            using (var g = new GcGraphics(bitmap))
            {
                g.FillRectangle(new RectangleF(5, 5, 30, 20), Color.SteelBlue);
                g.DrawLine(5, 5, 34, 24, Color.White);
            }
            if (!jpeg)
                return bitmap.ToImage();
            var ms = new MemoryStream();
            // JPEG has no alpha channel, so the unpainted margin is not kept transparent in this
            // form. ToArray copies the encoded bytes out of the stream for Image.FromBytes.
            bitmap.SaveAsJpeg(ms, null, 90);
            return Image.FromBytes(ms.ToArray(), 0);
        }
    }
}
