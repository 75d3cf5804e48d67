/*
 * Renders HTML markup with DrawStringHtml into PDF and Word documents. It reads the PDFs back with
 * PdfPig to check text order, fonts, colours, images and box geometry. DrawStringHtml returns
 * float.MaxValue once all markup is drawn, and otherwise an offset to pass to the next call. The
 * pagination test relies on this, adding a page before each continued call. Markup writes a PNG to
 * a temp file and also embeds the same bytes as a data: URI, so both image sources are exercised
 * with identical pictures.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using C1.Pdf;
using C1.Util;
using GrapeCity.Documents.Drawing;
using UglyToad.PdfPig;
using Xunit;
using Font = C1.Util.Font;

namespace C1.Word.Tests
{
    public class HtmlTests
    {
        private static readonly Font Sans = new Font("Arial", 11);

        /// <summary>
        /// List markers appear as text ("1.", "2." and "l" for bullets), while the rule and the
        /// pictures add none.
        /// </summary>
        private const string Expected = "Heading One Plain bold and italic and green words. Heading Two Styled by class " +
            "1. first 2. second l apple l pear spanned cell left right File and data pictures";

        // Markup with headings, inline styles, a style sheet, lists, a table, a rule and two pictures (a file and a data: URI).
        private static string Markup()
        {
            byte[] png = WordTests.Picture(40, 30).Data;
            // The file path is fixed, so every call overwrites the same temp file.
            string file = Path.Combine(Path.GetTempPath(), "htmltests-picture.png");
            File.WriteAllBytes(file, png);
            return "<style>.note { color: red; font-style: italic }</style>" +
                "<h1>Heading One</h1><p>Plain <b>bold</b> and <i>italic</i> and <font color=green>green</font> words.</p>" +
                "<h2>Heading Two</h2><p class=note>Styled by class</p>" +
                "<ol><li>first</li><li>second</li></ol><ul><li>apple</li><li>pear</li></ul>" +
                "<table border=1 cellpadding=6><tr><td colspan=2>spanned cell</td></tr><tr><td>left</td><td>right</td></tr></table>" +
                "<hr><p>File <img src=\"" + file + "\"> and data <img src=\"data:image/png;base64," + Convert.ToBase64String(png) + "\"> pictures</p>";
        }

        [Fact]
        public void DrawStringHtmlRendersMarkupInOrder()
        {
            var pdf = new C1PdfDocument();
            // MaxValue means everything fit in the 400×650 box.
            Assert.Equal(float.MaxValue, pdf.DrawStringHtml(Markup(), Sans, Color.Black, new RectangleF(72, 72, 400, 650), 0));
            byte[] data = PdfTests.Save(pdf);
            Assert.Equal(Expected, PdfTests.PageTexts(data)[0]);
            using (var doc = PdfDocument.Open(data))
            {
                var page = doc.GetPage(1);
                // Keyed by word text, each entry holds the first letter of that word's first
                // occurrence.
                var words = page.GetWords().GroupBy(w => w.Text).ToDictionary(g => g.Key, g => g.First().Letters[0]);
                // The h1 text is bold at 22 pt, twice the 11-pt base font.
                Assert.Equal(("Arial,Bold", 22d), (words["One"].FontName, words["One"].PointSize));
                Assert.Equal("Arial,Bold", words["bold"].FontName);
                Assert.Equal("Arial,Italic", words["italic"].FontName);
                // "green" is RGB 0,128,0, and 128/255 is read back as 0.502.
                Assert.Equal("RGB: (0, 0.502, 0)", words["green"].Color.ToString());
                Assert.Equal(("Arial,Italic", "RGB: (1, 0, 0)"), (words["class"].FontName, words["class"].Color.ToString()));
                Assert.Equal(2, page.GetImages().Count(i => i.WidthInSamples == 40 && i.HeightInSamples == 30));
            }
            // Letters go on past z, and an entity in preformatted text with a tab is decoded once.
            pdf = new C1PdfDocument();
            // With type=a and start=26, the first item is "z" and the next is "aa". In pre, the
            // tab becomes white space and "&amp;lt;" is decoded once to the literal text "&lt;".
            pdf.DrawStringHtml("<ol type=a start=26><li>zed</li><li>next</li></ol><pre>a\tb &amp;lt;c&amp;gt;</pre>", Sans, Color.Black, new RectangleF(72, 72, 400, 650), 0);
            Assert.Equal("z. zed aa. next a b &lt;c&gt;", PdfTests.PageTexts(PdfTests.Save(pdf))[0]);

            // A table of full width fills the box it is in: the box's padding and border are taken once from each side.
            double End(string markup)
            {
                var one = new C1PdfDocument();
                one.DrawStringHtml(markup, Sans, Color.Black, new RectangleF(72, 72, 400, 650), 0);
                using (var read = PdfDocument.Open(PdfTests.Save(one)))
                    return read.GetPage(1).GetWords().Single().BoundingBox.Right;
            }
            string full = "<table width=\"100%\" border=1><tr><td align=right>end</td></tr></table>";
            // End gives the right edge of the only word. Wrapping the table in a div with 20 pt
            // padding and a 2 pt border must pull that edge in by 22, to one decimal place.
            Assert.Equal(End(full) - 22, End("<div style=\"padding:20pt;border:2pt solid black\">" + full + "</div>"), 1);
        }

        [Fact]
        public void DrawStringHtmlContinuesOnNextPages()
        {
            string[] paragraphs = Enumerable.Range(1, 30).Select(i => $"Paragraph {i} of the long markup.").ToArray();
            string markup = string.Concat(paragraphs.Select(p => "<p>" + p + "</p>"));
            var pdf = new C1PdfDocument();
            float offset = 0;
            var offsets = new System.Collections.Generic.List<float>();
            // The loop stops at MaxValue or after ten calls. A new page is added before every call
            // except the first.
            while (offset != float.MaxValue && offsets.Count < 10)
            {
                if (offsets.Count > 0)
                    pdf.NewPage();
                offset = pdf.DrawStringHtml(markup, Sans, Color.Black, new RectangleF(72, 72, 300, 200), offset);
                offsets.Add(offset);
            }
            string[] pages = PdfTests.PageTexts(PdfTests.Save(pdf));
            Assert.Equal(4, pages.Length);
            // Zip pairs each of the first three offsets with the next. Each must be positive and
            // smaller than its successor, so every page moves forward.
            Assert.True(offsets.Take(3).Zip(offsets.Skip(1)).All(p => p.First > 0 && p.First < p.Second), string.Join(",", offsets));
            Assert.Equal(float.MaxValue, offsets.Last());
            // The pages' texts, joined, must equal the paragraphs in order, with nothing lost or
            // repeated at page breaks.
            Assert.Equal(string.Join(" ", paragraphs), string.Join(" ", pages));
        }

        [Fact]
        public void MeasureStringHtmlGrowsWithParagraphsAndNarrowerWidth()
        {
            var pdf = new C1PdfDocument();
            string text = "<p>Some words that wrap onto more lines when the width is narrow.</p>";
            SizeF one = pdf.MeasureStringHtml(text, Sans, 300), two = pdf.MeasureStringHtml(text + text, Sans, 300);
            SizeF narrow = pdf.MeasureStringHtml(text, Sans, 100);
            Assert.True(one.Height > 0 && two.Height > one.Height && narrow.Height > one.Height, $"{one} {two} {narrow}");
            // The measured width equals the requested 100, not the text's own width.
            Assert.Equal(100, narrow.Width);
        }

        [Fact]
        public void DrawStringHtmlIntoWordKeepsTextOrder()
        {
            var word = new C1WordDocument();
            Assert.Equal(float.MaxValue, word.DrawStringHtml(Markup(), Sans, Color.Black, new RectangleF(word.ClientRectangle.Location, new SizeF(400, 650)), 0));
            // The round trip saves as RTF, loads it back and saves as plain text. Whitespace runs
            // are collapsed before comparing.
            string text = WordTests.SaveAs(RtfLoadTests.Load(WordTests.SaveAs(word, ".rtf")), ".txt");
            Assert.Equal(Expected, string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
        }

        [Fact]
        public void FormTagsDrawAsPicturesWithValues()
        {
            var pdf = new C1PdfDocument();
            pdf.DrawStringHtml("<form>Name <input type=text value=\"Ann Smith\"><input type=password value=abc>" +
                "<input type=checkbox checked> agree <input type=radio checked> yes <input type=radio> no <input type=submit value=\"Send it\">" +
                "<select><option>red</option><option selected>blue</option></select><textarea rows=3 cols=20>Some notes</textarea></form>",
                Sans, Color.Black, new RectangleF(72, 72, 400, 400), 0);
            byte[] data = PdfTests.Save(pdf);
            // The password shows one asterisk per character, the select shows its selected option,
            // and the submit label adds no text.
            Assert.Equal("Name Ann Smith *** agree yes no blue Some notes", PdfTests.PageTexts(data)[0]);
            using (var doc = PdfDocument.Open(data))
            {
                var images = doc.GetPage(1).GetImages().Select(i => (i.WidthInSamples, i.HeightInSamples, Convert.ToBase64String(i.RawBytes.ToArray()))).ToArray();
                // The first three images are the 13×13 checkbox and two 12×12 radios. The checked
                // and unchecked radios must differ in bytes, and the fourth image is the button.
                Assert.Equal(new[] { (13, 13), (12, 12), (12, 12) }, images.Take(3).Select(i => (i.Item1, i.Item2)));
                Assert.NotEqual(images[1].Item3, images[2].Item3);
                Assert.True(images[3].Item1 > 40 && images[3].Item2 > 10, "button " + images[3]);
            }
        }

        [Fact]
        public void ResourceLoaderReadsEmbeddedImage()
        {
            var assembly = typeof(HtmlTests).Assembly;
            Image image = ResourceLoader.GetImage(assembly, "badge.png");
            Assert.Equal((24, 16), (image.Width, image.Height));
            byte[] rgba = image.ToRgba32();
            // Offset 24×4×8 = 768 is pixel (0,8), and +48 is pixel (12,8). Each is compared as
            // four RGBA bytes.
            Assert.Equal(new byte[] { 0, 0, 160, 255, 220, 40, 40, 255 }, rgba.Skip(24 * 4 * 8).Take(4).Concat(rgba.Skip(24 * 4 * 8 + 4 * 12).Take(4)));
            // A full resource name in different case must return the same cached instance.
            Assert.Same(image, ResourceLoader.GetImage(assembly, "C1.Word.Tests.BADGE.png"));
            using (Stream stream = ResourceLoader.GetStream(assembly, "Badge.PNG"))
                Assert.Equal(16, Image.FromStream(stream).Height);
            // A name matching no resource gives null rather than throwing.
            Assert.Null(ResourceLoader.GetImage(assembly, "missing.png"));
        }
    }
}
