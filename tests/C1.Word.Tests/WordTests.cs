/*
 * Holds helpers shared by the save tests together with tests of RTF, text and page setup output.
 * SaveAs writes a document to memory and decodes it as UTF-8. Document builds one sample document
 * that is rich in features. Tests here and in other files save it and pick the output apart with
 * regular expressions or XML queries. Picture makes a small generated bitmap for the image tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using C1.Util;
using C1.Word.Canvas;
using C1.Word.Objects;
using GrapeCity.Documents.Common;
using GrapeCity.Documents.Imaging;
using Xunit;
using Font = C1.Util.Font;
using Image = GrapeCity.Documents.Drawing.Image;

namespace C1.Word.Tests
{
    public class WordTests
    {
        internal static string SaveAs(C1WordDocument doc, string ext)
        {
            var ms = new MemoryStream();
            doc.Save(ms, ext);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        internal static RtfParagraph Para(RtfObject owner, string text)
        {
            // The owner is only passed to the constructor; the caller still has to add the
            // paragraph to a collection.
            var p = new RtfParagraph(owner);
            p.Add(new RtfString(text));
            return p;
        }

        // A picture made in code, its left half red and the rest transparent; PNG, or JPEG.
        internal static Image Picture(int width, int height, bool jpeg = false)
        {
            var bitmap = new GcBitmap(width, height);
            using (var g = new GrapeCity.Documents.Drawing.GcGraphics(bitmap))
                g.FillRectangle(new RectangleF(0, 0, width / 2, height), Color.Red);
            if (!jpeg)
                return bitmap.ToImage();
            var ms = new MemoryStream();
            // The JPEG path encodes at quality 90 and reloads the bytes, so the returned image is
            // backed by JPEG data rather than by the bitmap.
            bitmap.SaveAsJpeg(ms, null, 90);
            return Image.FromBytes(ms.ToArray(), 0);
        }

        // The document of the RTF-save job: runs in two fonts, sizes and colours with bold, italic and underline,
        // alignment and an indent, a bookmark, a header and a footer, a page break, a table with a merged cell,
        // a picture, a canvas of shapes, a second section and the document information.
        internal static C1WordDocument Document(bool vml = false)
        {
            // The vml flag only sets ShapesWord2007Compatible, so other tests can save the same
            // content with either shape setting.
            var doc = new C1WordDocument { ShapesWord2007Compatible = vml };
            doc.Info.Title = "The title";
            doc.Info.Author = "An author";
            doc.Info.Subject = "A subject";
            doc.Info.Keywords = new[] { "one", "two" };
            doc.Info.CreationTime = new DateTime(2024, 5, 6, 7, 8, 0);
            RtfSection body = doc.MainSection;
            // An indent of 36 is written as \li720, at 20 twips per unit.
            var p = new RtfParagraph(body) { Alignment = RtfHorizontalAlignment.Center, LeftIndent = 36 };
            p.Add(new RtfBookmarkStart("mark"));
            p.Add(new RtfString("Red Arial", new Font("Arial", 14, FontStyle.Bold)) { ForeColor = Color.Red });
            p.Add(new RtfString("Blue Courier", new Font("Courier New", 10, FontStyle.Italic)) { ForeColor = Color.Blue });
            p.Add(new RtfString("Underlined", new Font("Arial", 12), RtfUnderlineStyle.Single));
            p.Add(new RtfBookmarkEnd("mark"));
            body.Add(p);
            body.Header.Add(Para(body, "Head"));
            body.Footer.Add(Para(body, "Foot"));
            // NewPage falls between the first paragraph and the table; the RTF test expects \page
            // ahead of the section break.
            doc.NewPage();
            var table = new RtfTable(2, 3);
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 3; c++)
                    table[r, c].Content.Add(Para(body, $"c{r}{c}"));
            // Cell [0,0] is merged across two columns of its row. The text save shows c01 dropped,
            // leaving an empty field, and the RTF marks the row with \clmgf and \clmrg.
            table[0, 0].SetMerged(1, 2);
            body.Add(table);
            // A 32×16 picture, so the saved width-to-height ratio is 2.
            body.Add(new RtfPicture(Picture(32, 16)));
            var canvas = new RtfDrawingCanvas(body) { Rectangle = new RectangleF(0, 0, 300, 150) };
            // Shape coordinates are written unchanged as relLeft: 200, 2400, 200 and 4200 appear
            // in the canvas test.
            canvas.AddShape(new RectangleShape(200, 200, 2000, 1200));
            canvas.AddShape(new EllipseShape(2400, 200, 4000, 1400));
            canvas.AddShape(new LineShape(200, 1600, 4000, 2600));
            canvas.AddShape(new TextBoxShape("Boxed", 4200, 200, 1600, 800));
            body.Add(canvas);
            // The second section is built with the main section as its owner and added to it; its
            // text is expected after \sect.
            var second = new RtfSection(body);
            body.Add(second);
            second.Add(Para(second, "Second"));
            return doc;
        }

        [Fact]
        public void RunsKeepTheirFontSizeColourAndStyleInRtf()
        {
            string rtf = SaveAs(Document(), ".rtf");
            // A font entry may hold an optional nested group before the name and may end without a
            // semicolon. Arial is expected as \f1 and Courier New as \f2.
            Assert.Matches(@"\{\\f1\\fswiss\\fcharset0(\{[^}]*\})?Arial;?\}", rtf);
            Assert.Matches(@"\{\\f2\\fmodern\\fcharset0(\{[^}]*\})?Courier New;?\}", rtf);
            Assert.Contains(@"\red255\green0\blue0;", rtf);
            // \fs is in half-points, so 14 pt is \fs28, and the colour index is captured but not
            // checked against the table.
            Assert.Matches(@"\{\\b\\f1\\fs28\\cf(\d)[^ ]* Red Arial\}", rtf);
            Assert.Matches(@"\{\\i\\f2\\fs20\\cf\d[^ ]* Blue Courier\}", rtf);
            Assert.Matches(@"\{\\ul\\f1\\fs24[^ ]* Underlined\}", rtf);
            Assert.Contains(@"\qc", rtf);
            Assert.Contains(@"\li720", rtf);
            Assert.Matches(@"\{\\header .*Head\}\\par\}", rtf);
            Assert.Matches(@"\{\\footer .*Foot\}\\par\}", rtf);
            // "\sect " with its trailing space avoids matching longer control words such as
            // \sectd.
            Assert.True(rtf.IndexOf(@"\page") < rtf.IndexOf(@"\sect "), "page break before the second section");
            Assert.True(rtf.IndexOf(@"\sect ") < rtf.IndexOf("Second}"));
        }

        [Fact]
        public void TableWritesRowsCellEdgesAndMergedCells()
        {
            string rtf = SaveAs(Document(), ".rtf");
            // The lazy match takes each \trowd…\row row separately, so exactly two rows are
            // expected.
            var rows = Regex.Matches(rtf, @"\\trowd(.*?)\\row").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(2, rows.Length);
            var edges = Regex.Matches(rows[1], @"\\cellx(\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(3, edges.Length);
            // \cellx gives cumulative right edges, so three equal columns put them at one, two and
            // three times the first.
            Assert.True(edges[0] > 0 && edges[1] == 2 * edges[0] && edges[2] == 3 * edges[0]);
            Assert.Contains(@"\clmgf", rows[0]);
            Assert.Contains(@"\clmrg", rows[0]);
            // The $ anchor requires c12's cell to close the row, so the cells must appear in
            // column order with nothing after them.
            Assert.Matches(@"c10\}\\cell.*c11\}\\cell.*c12\}\\cell$", rows[1]);
        }

        [Fact]
        public void PictureIsWrittenWithItsSizeAndBytesInHex()
        {
            // The hex picture data starts after the first space following the control words.
            Match pict = Regex.Match(SaveAs(Document(), ".rtf"), @"\{\\pict\\picw(\d+)\\pich(\d+)[^ ]* ([0-9A-F]+)\}");
            Assert.True(pict.Success);
            // Integer division of the width by the height gives 2 for the 32×16 picture.
            Assert.Equal(2, int.Parse(pict.Groups[1].Value) / int.Parse(pict.Groups[2].Value));
            // The hex starts with the PNG signature, so the picture's bytes are written as PNG
            // data.
            Assert.StartsWith("89504E470D0A1A0A", pict.Groups[3].Value);
        }

        [Fact]
        public void CanvasWritesOneShapeGroupPerObject()
        {
            string rtf = SaveAs(Document(), ".rtf");
            // For each shape, its relLeft and the first shapeType after it are captured by a lazy
            // match.
            var shapes = Regex.Matches(rtf, @"\{\\shp\{\\\*\\shpinst\\shplid\d+\{\\sp\{\\sn relLeft\}\{\\sv (\d+)\}\}.*?shapeType\}\{\\sv (\d+)\}")
                .Select(m => (left: int.Parse(m.Groups[1].Value), type: int.Parse(m.Groups[2].Value))).ToArray();
            // The background frame (75) comes first at left 0, followed by the four canvas objects
            // in the order they were added; the text box is type 202.
            Assert.Equal(new[] { (0, 75), (200, 1), (2400, 3), (200, 20), (4200, 202) }, shapes);
            Assert.Matches(@"\{\\shptxt [^}]*Boxed\}", rtf);
        }

        [Fact]
        public void BookmarkAndDocumentInfoAreWritten()
        {
            string rtf = SaveAs(Document(), ".rtf");
            Assert.Matches(@"\{\\\*\\bkmkstart mark\}.*Red Arial.*\{\\\*\\bkmkend mark\}", rtf);
            // The info group is taken up to the first "}}", which closes the last property and the
            // group.
            Match info = Regex.Match(rtf, @"\{\\info(.*?)\}\}");
            Assert.Contains(@"{\title The title}", info.Value);
            Assert.Contains(@"{\author An author}", info.Value);
            Assert.Contains(@"{\subject A subject}", info.Value);
            Assert.Contains(@"{\keywords one,two}", info.Value);
            // The creation time is split into year, month, day, hour and minute fields, with no
            // seconds.
            Assert.Contains(@"{\creatim\yr2024\mo5\dy6\hr7\min8}", info.Value);

            // A bookmark put in place of another by index takes the old name with it.
            RtfBookmarkCollection marks = new C1WordDocument().Bookmarks;
            marks.Add(new RtfBookmarkStart("old"));
            // Replacing an entry by index also drops the old name from lookup by name.
            marks[0] = new RtfBookmarkStart("new");
            Assert.Equal((false, "new"), (marks.Contains("old"), marks["new"].Name));
        }

        [Fact]
        public void TextSaveHasParagraphsAndTabSeparatedCells()
        {
            // Runs are joined without separators, cells are separated by tabs (the merged cell
            // leaves an empty field), and the text box's text is included. Nothing is written for
            // the picture or the other shapes.
            string[] lines = SaveAs(Document(), ".txt").Split(Environment.NewLine).Where(l => l.Length > 0).ToArray();
            Assert.Equal(new[] { "Red ArialBlue CourierUnderlined", "c00\t\tc02", "c10\tc11\tc12", "Boxed", "Second" }, lines);
        }

        [Fact]
        public void PageSetupAndNewPage()
        {
            var doc = new C1WordDocument();
            int added = 0;
            doc.PageAdded += (s, e) => added++;
            doc.PaperKind = PaperKind.Letter;
            // Letter is 8.5 × 11 inches, which is 816 × 1056 at 96 units per inch.
            Assert.Equal(new SizeF(816, 1056), doc.PageSize); // 1/96 inch
            doc.Landscape = true;
            Assert.Equal(new SizeF(1056, 816), doc.PageSize);
            doc.MainSection.Add(Para(doc.MainSection, "One"));
            doc.NewPage();
            doc.MainSection.Add(Para(doc.MainSection, "Two"));
            string rtf = SaveAs(doc, ".rtf");
            // Only NewPage raises PageAdded; setting the paper size, orientation or content does
            // not.
            Assert.Equal(1, added);
            // Landscape swaps the sides, so the width is 11 inches at 1440 twips per inch, which
            // is 15840.
            Assert.Contains(@"\paperw15840\paperh12240", rtf);
            Assert.Matches(@"One\}\\par.*\\page.*Two", rtf);
        }

        [Fact]
        public void UnknownExtensionFailsAndEmptyDocumentSaves()
        {
            var doc = new C1WordDocument();
            // ThrowsAny also accepts exceptions derived from ArgumentException, and StartsWith
            // allows text to be added after the resource message.
            var ex = Assert.ThrowsAny<ArgumentException>(() => doc.Save(new MemoryStream(), ".xyz"));
            Assert.StartsWith(Strings.Errors.UnknownFileFormat, ex.Message);
            string rtf = SaveAs(doc, ".rtf");
            Assert.StartsWith(@"{\rtf1", rtf);
            Assert.EndsWith("}", rtf.TrimEnd());
            // Equal counts of { and } are a rough check that the groups are balanced.
            Assert.Equal(rtf.Count(c => c == '{'), rtf.Count(c => c == '}'));
        }
    }
}
