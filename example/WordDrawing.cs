/*
 * Draws text, RTF, shapes, pictures and SVG directly onto the page of four separate C1WordDocument
 * objects and saves each one as RTF. The text and shapes documents are also saved as .docx. Each
 * part starts with a new document, so drawing never lands in an earlier file. The text part also
 * prints MeasureString results at 12pt, at 24pt and wrapped to 250pt.
 */
using System;
using System.Drawing;
using System.IO;
using C1.Util;
using C1.Word;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using Font = C1.Util.Font;

namespace Example
{
    internal static partial class Program
    {
        // Drawing and measuring on a Word document (C1.Word.C1WordDocument).
        private static void WordDrawing(string outDir)
        {
            // ShapesWord2007Compatible is set so that the .docx save of this document writes its
            // text boxes as VML.
            var doc = new C1WordDocument { ShapesWord2007Compatible = true };
            string text = "The quick brown fox jumps over the lazy dog. ";
            var sans = new Font("Arial", 12);
            // client.X is used as the left edge of the drawn boxes, while their y values are fixed
            // numbers.
            RectangleF client = doc.ClientRectangle;
            doc.DrawString(text + text, sans, Color.Navy, new RectangleF(client.X, 72, 250, 100));
            // The rectangle overload above wraps text within 250pt. This point overload draws from
            // a position with no box width.
            doc.DrawString("Drawn text at a point", new Font("Times New Roman", 18, FontStyle.Bold), Color.DarkRed, new PointF(client.X + 36, 200));
            doc.DrawStringRtf(@"{\rtf1\ansi{\colortbl;\red0\green128\blue0;}Plain, {\b bold} and {\cf1 green} text.\par}", sans, Color.Black, new RectangleF(client.X, 260, 300, 60));
            string file = Path.Combine(outDir, "word-text.rtf");
            doc.Save(file);
            doc.Save(Path.ChangeExtension(file, ".docx"));
            // The 24pt measure doubles the font size for comparison, and the 250 width matches the
            // first text box so its wrapped height can be checked.
            SizeF line = doc.MeasureString(text, sans), big = doc.MeasureString(text, new Font("Arial", 24)), wrapped = doc.MeasureString(text + text, sans, 250);
            Console.WriteLine($"word text: wrote {file} and word-text.docx (VML), three text boxes; measured {line.Width:0.#}x{line.Height:0.#}pt, {big.Width:0.#}x{big.Height:0.#}pt at 24pt, {wrapped.Width:0.#}x{wrapped.Height:0.#}pt wrapped to 250pt");

            doc = new C1WordDocument();
            var pen = new Pen(Color.Red, 2);
            doc.DrawLine(pen, 72, 72, 300, 72);
            doc.DrawRectangle(pen, new RectangleF(72, 100, 100, 60));
            doc.FillEllipse(Color.Yellow, new RectangleF(200, 100, 100, 60));
            doc.DrawRectangle(pen, new RectangleF(330, 100, 100, 60), new SizeF(20, 20));
            // A sweep from 0 to 180 degrees draws half of the 100x100 circle.
            doc.DrawArc(pen, new RectangleF(72, 200, 100, 100), 0, 180);
            doc.FillPie(Color.Orange, new RectangleF(200, 200, 100, 100), 0, 90);
            doc.DrawPolygon(pen, new[] { new PointF(330, 200), new PointF(430, 200), new PointF(380, 300) });
            // Four points make one Bezier segment: a start, two control points and an end.
            doc.DrawBeziers(pen, new[] { new PointF(72, 350), new PointF(120, 300), new PointF(200, 420), new PointF(250, 350) });
            file = Path.Combine(outDir, "word-shapes.rtf");
            doc.Save(file);
            string error = "";
            // Five points are not a start point plus whole groups of three, which chained cubic
            // Beziers need. If the call throws ArgumentException, its message is printed;
            // otherwise error stays empty.
            try { doc.DrawBeziers(pen, new PointF[5]); } catch (ArgumentException e) { error = e.Message; }
            Console.WriteLine($"word shapes: wrote {file} with 8 shapes; 5 Bezier points: {error}");
            file = Path.Combine(outDir, "word-shapes.docx");
            doc.Save(file);
            Console.WriteLine($"word shapes: wrote {file}, the same 8 shapes on the page's canvas in word/document.xml, {new FileInfo(file).Length} bytes");

            doc = new C1WordDocument();
            Image image = MakeImage();
            // One picture is placed three ways: scaled and centred, clipped to the bottom right,
            // and with the overload that takes no alignment or size mode.
            doc.DrawImage(image, new RectangleF(72, 72, 300, 100), ContentAlignment.MiddleCenter, ImageSizeMode.Scale);
            doc.DrawImage(image, new RectangleF(72, 200, 300, 100), ContentAlignment.BottomRight, ImageSizeMode.Clip);
            doc.DrawImage(image, new RectangleF(72, 320, 300, 100));
            file = Path.Combine(outDir, "word-images.rtf");
            doc.Save(file);
            Console.WriteLine($"word images: wrote {file}: a {image.Width}x{image.Height} PNG scaled and centred, at natural size bottom right, stretched");

            doc = new C1WordDocument();
            // The viewBox of 100 units is mapped into the 200pt square, 2pt per unit.
            doc.DrawSvg("<svg viewBox='0 0 100 100'><rect x='0' y='0' width='60' height='40' fill='blue'/>" +
                "<circle cx='70' cy='70' r='25' fill='yellow' stroke='black'/><path d='M10 90 L40 60 Q60 90 90 90 Z' fill='none' stroke='red'/></svg>",
                new RectangleF(72, 72, 200, 200));
            file = Path.Combine(outDir, "word-svg.rtf");
            doc.Save(file);
            Console.WriteLine($"word svg: wrote {file}, a rect, a circle and a path scaled into 200x200pt");
        }
    }
}
