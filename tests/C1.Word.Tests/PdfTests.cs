/*
 * Tests of C1PdfDocument drawing: text, shapes, measuring, images, compression, SVG and RTF. Save
 * writes the document to memory, checks a temp copy with qpdf twice, and returns the bytes.
 * PageTexts reads the words back per page with PdfPig. Other files call both helpers too. Tests
 * then check extracted text, positions and colours, and look for raw PDF operators in uncompressed
 * output.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using C1.Pdf;
using C1.Util;
using UglyToad.PdfPig;
using Xunit;
using Font = C1.Util.Font;

namespace C1.Word.Tests
{
    public class PdfTests
    {
        // Saves the document and checks the file with qpdf --check (.ci/run installs qpdf).
        internal static byte[] Save(C1PdfDocument pdf)
        {
            var ms = new MemoryStream();
            pdf.Save(ms, ".pdf");
            byte[] data = ms.ToArray();
            // qpdf reads a file path, so the bytes go to a temp file first.
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, data);
            // The file's structure, then every stream decoded to its end.
            foreach (string check in new[] { "--check ", "--json --json-stream-data=inline " })
            {
                var p = Process.Start(new ProcessStartInfo("qpdf", check + file) { RedirectStandardOutput = true, RedirectStandardError = true });
                // Both outputs are read to their end before waiting for the exit.
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                // Only the last 2000 characters of qpdf's output go into the failure message.
                Assert.True(p.ExitCode == 0, output.Substring(Math.Max(0, output.Length - 2000)));
            }
            File.Delete(file);
            return data;
        }

        internal static string[] PageTexts(byte[] data)
        {
            using (var doc = PdfDocument.Open(data))
                return doc.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
        }

        [Fact]
        public void TwoPagesOfTextAndShapesAreValidAndTextExtracts()
        {
            var pdf = new C1PdfDocument();
            // A 120-point-wide box forces the sentence onto several lines.
            pdf.DrawString("Wrapped text that runs over several lines of the box", new Font("Arial", 12), Color.Navy, new RectangleF(72, 72, 120, 200));
            pdf.DrawString("Centred", new Font("Times New Roman", 20, FontStyle.Bold), Color.DarkRed,
                new RectangleF(72, 300, 400, 40), new StringFormat { Alignment = HorizontalAlignment.Center });
            pdf.NewPage();
            var pen = new Pen(Color.Black, 2);
            pdf.DrawLine(pen, 72, 72, 300, 72);
            pdf.FillEllipse(Color.FromArgb(128, Color.Red), new RectangleF(200, 100, 100, 60));
            pdf.FillPolygon(Color.Green, new[] { new PointF(72, 200), new PointF(150, 260), new PointF(72, 260) });
            pdf.DrawBeziers(pen, new[] { new PointF(200, 200), new PointF(240, 150), new PointF(280, 300), new PointF(320, 200) });
            pdf.FillPie(Color.Orange, new RectangleF(350, 100, 100, 100), 0, 90);
            byte[] data = Save(pdf);

            string[] pages = PageTexts(data);
            Assert.Equal(2, pages.Length);
            // Both strings are on page 1; page 2 holds only shapes, which give no words.
            Assert.Equal("Wrapped text that runs over several lines of the box Centred", pages[0]);
            using (var doc = PdfDocument.Open(data))
            {
                var words = doc.GetPage(1).GetWords().ToArray();
                // More than three distinct word baselines show the text wrapped.
                Assert.True(words.Select(w => Math.Round(w.BoundingBox.Bottom)).Distinct().Count() > 3, "wrapped onto lines");
                var centred = words.Last().BoundingBox;
                // The box spans x 72 to 472, so centred text has its midpoint near 272, allowing 5
                // points either side.
                Assert.InRange((centred.Left + centred.Right) / 2, 267, 277);
                // The embedded font must be written as a CID TrueType font.
                Assert.Contains("CIDFontType2", Encoding.ASCII.GetString(data));
            }
        }

        [Fact]
        public void MeasureStringGrowsWithTextAndSizeAndWraps()
        {
            var pdf = new C1PdfDocument();
            var font = new Font("Arial", 12);
            SizeF one = pdf.MeasureString("Hello world", font);
            Assert.True(pdf.MeasureString("Hello world, hello", font).Width > one.Width);
            // Doubling the font size must roughly double the width, allowing some rounding.
            Assert.True(pdf.MeasureString("Hello world", new Font("Arial", 24)).Width > one.Width * 1.9);
            SizeF wrapped = pdf.MeasureString("Hello world hello world hello world", font, 80);
            // An 80-point limit forces the six words onto at least three lines.
            Assert.True(wrapped.Height >= 3 * one.Height);
            Assert.True(wrapped.Width <= 80);
        }

        [Fact]
        public void ImagesAreAlignedAndScaled()
        {
            var pdf = new C1PdfDocument();
            pdf.DrawImage(WordTests.Picture(40, 20), new RectangleF(100, 100, 200, 200), ContentAlignment.MiddleCenter, ImageSizeMode.Scale);
            pdf.DrawImage(WordTests.Picture(40, 20, true), new RectangleF(100, 400, 200, 100), ContentAlignment.BottomRight, ImageSizeMode.Clip);
            byte[] data = Save(pdf);
            using (var doc = PdfDocument.Open(data))
            {
                var page = doc.GetPage(1);
                // Sorting by descending top puts the upper image first.
                var images = page.GetImages().OrderBy(i => -i.BoundingBox.Top).ToArray();
                Assert.Equal(2, images.Length);
                // Scaled 40x20 into 200x200: 200x100, centred vertically (user y 150..250).
                Assert.Equal(200, images[0].BoundingBox.Width, 1);
                Assert.Equal(100, images[0].BoundingBox.Height, 1);
                Assert.Equal(page.Height - 150, images[0].BoundingBox.Top, 1);
                // Natural size (40x20 pixels at 96 dpi is 30x15 points) at the bottom right.
                Assert.Equal(300, images[1].BoundingBox.Right, 1);
                Assert.Equal(page.Height - 500, images[1].BoundingBox.Bottom, 1);
                // The raw file must hold a soft mask and a DCT-encoded image.
                Assert.Contains("/SMask", Encoding.ASCII.GetString(data));
                Assert.Contains("/DCTDecode", Encoding.ASCII.GetString(data));
            }
        }

        [Fact]
        public void CompressionKeepsTextAndOpacityStatesAreShared()
        {
            byte[] Make(bool compress)
            {
                var pdf = new C1PdfDocument();
                pdf.Compression = compress ? CompressionLevel.BestCompression : CompressionLevel.NoCompression;
                pdf.DrawString("Same text", new Font("Arial", 12), Color.Black, new PointF(72, 72));
                pdf.FillRectangle(Color.FromArgb(100, Color.Red), new RectangleF(72, 100, 50, 50));
                pdf.FillRectangle(Color.FromArgb(100, Color.Blue), new RectangleF(72, 200, 50, 50));
                pdf.FillRectangle(Color.FromArgb(200, Color.Blue), new RectangleF(72, 300, 50, 50));
                return Save(pdf);
            }
            // The same drawing is saved once without and once with compression.
            byte[] plain = Make(false), packed = Make(true);
            Assert.Equal(PageTexts(plain), PageTexts(packed));
            Assert.True(packed.Length < plain.Length);
            string s = Encoding.ASCII.GetString(plain);
            // The three fills use two alpha values, 100 twice and 200 once, so a shared opacity
            // state per value gives two ExtGState objects regardless of colour.
            Assert.Equal(2, s.Split("/Type /ExtGState").Length - 1);
        }

        [Fact]
        public void SvgShapesAndRtfRunsAreDrawnInTheirColoursAndFonts()
        {
            const string rtf = @"{\rtf1{\fonttbl{\f0 Arial;}}{\colortbl;\red255\green0\blue0;}\f0 plain {\b bold} {\cf1 red}\par second}";
            var pdf = new C1PdfDocument();
            // Without compression the content stream operators can be searched in the raw bytes.
            pdf.Compression = CompressionLevel.NoCompression;
            var font = new Font("Arial", 12);
            pdf.DrawSvg("<svg viewBox='0 0 100 100'><rect x='0' y='0' width='50' height='50' fill='blue'/>" +
                "<circle cx='75' cy='75' r='20' fill='#ffff00' stroke='black'/><path d='M0 100 L50 60 Q70 90 100 100 Z' fill='lime'/></svg>",
                new RectangleF(100, 100, 200, 200));
            pdf.DrawStringRtf(rtf, font, Color.Black, new RectangleF(72, 400, 300, 200));
            byte[] data = Save(pdf);
            string s = Encoding.ASCII.GetString(data);
            // Blue, #ffff00 and lime give these fill colour operators.
            Assert.Contains("0 0 1 rg", s);
            Assert.Contains("1 1 0 rg", s);
            Assert.Contains("0 1 0 rg", s);
            // The 50x50 rect of the 100x100 view box fills the top-left quarter of the 200pt square.
            Assert.Contains("100 692 m\n200 692 l\n200 592 l", s.Replace("\r\n", "\n"));
            using (var doc = PdfDocument.Open(data))
            {
                var letters = doc.GetPage(1).Letters.ToList();
                string text = string.Concat(letters.Select(l => l.Value));
                // The paragraph break adds no letter, so "red" runs straight into "second".
                Assert.Equal("plain bold redsecond", text);
                Assert.Contains("Bold", letters[text.IndexOf("bold")].FontName);
                Assert.DoesNotContain("Bold", letters[0].FontName);
                // \cf1 picks the colour table's first entry, red.
                Assert.Equal((1.0, 0.0, 0.0), letters[text.IndexOf("red")].Color.ToRGBValues());
                Assert.Equal((0.0, 0.0, 0.0), letters[text.IndexOf("second")].Color.ToRGBValues());
                // The text after \par sits on a lower line than the first letter.
                Assert.True(letters[text.IndexOf("second")].BoundingBox.Bottom < letters[0].BoundingBox.Bottom);
            }
            // An extra paragraph must make the measured RTF taller.
            Assert.True(pdf.MeasureStringRtf(rtf.Replace("second", @"second\par third"), font).Height > pdf.MeasureStringRtf(rtf, font).Height);
        }

        [Fact]
        public void BadBeziersAndUnknownExtensionGiveTheLibraryError()
        {
            var pdf = new C1PdfDocument();
            // Five points do not form whole cubic segments, which need a start point plus three
            // per segment, as in 4 or 7.
            var ex = Assert.Throws<ArgumentException>(() => pdf.DrawBeziers(new Pen(Color.Black), new PointF[5]));
            Assert.Equal(Strings.Errors.BeziersRequires, ex.Message);
            // The .docx extension is not a format this document can save.
            Assert.Throws<NotSupportedException>(() => pdf.Save(new MemoryStream(), ".docx"));
        }
    }
}
