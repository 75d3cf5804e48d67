using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using C1.Word.Objects;
using Xunit;

namespace C1.Word.Tests
{
    public class DocxLoadTests
    {
        private const string W = "xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" " +
            "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"";
        private const string Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";

        private static string Run(string text, string props = "") =>
            $"<w:r><w:rPr>{props}</w:rPr><w:t xml:space=\"preserve\">{text}</w:t></w:r>";

        private static string Para(string content, string props = "") => $"<w:p><w:pPr>{props}</w:pPr>{content}</w:p>";

        // A .docx written by hand: runs in two fonts and colours, a numbered list, a 2x2 table, a PNG picture,
        // a hyperlink, a header and the core properties. A body given in its place comes with no numbering part unless asked.
        internal static byte[] HandMadeDocx(bool withDocument = true, string body = null, bool numbering = false)
        {
            string item = "<w:numPr><w:ilvl w:val=\"0\"/><w:numId w:val=\"1\"/></w:numPr>";
            string cells(string a, string b) => $"<w:tr><w:tc>{Para(Run(a))}</w:tc><w:tc>{Para(Run(b))}</w:tc></w:tr>";
            string picture = "<w:r><w:drawing><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\">" +
                "<wp:extent cx=\"508000\" cy=\"254000\"/><wp:docPr id=\"1\" name=\"Picture 1\"/>" +
                "<a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">" +
                "<pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:nvPicPr><pic:cNvPr id=\"1\" name=\"dot.png\"/><pic:cNvPicPr/></pic:nvPicPr>" +
                "<pic:blipFill><a:blip r:embed=\"rId5\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill>" +
                "<pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"508000\" cy=\"254000\"/></a:xfrm><a:prstGeom prst=\"rect\"/></pic:spPr></pic:pic>" +
                "</a:graphicData></a:graphic></wp:inline></w:drawing></w:r>";
            var parts = new[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/><Default Extension=\"png\" ContentType=\"image/png\"/></Types>"),
                ("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    $"<Relationship Id=\"rId1\" Type=\"{Rel}officeDocument\" Target=\"word/document.xml\"/></Relationships>"),
                ("word/_rels/document.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    $"<Relationship Id=\"rId1\" Type=\"{Rel}styles\" Target=\"styles.xml\"/>" +
                    $"<Relationship Id=\"rId4\" Type=\"{Rel}header\" Target=\"header1.xml\"/>" +
                    $"<Relationship Id=\"rId5\" Type=\"{Rel}image\" Target=\"media/image1.png\"/>" +
                    $"<Relationship Id=\"rId6\" Type=\"{Rel}hyperlink\" Target=\"https://example.com/\" TargetMode=\"External\"/></Relationships>"),
                ("docProps/core.xml", "<cp:coreProperties xmlns:cp=\"http://schemas.openxmlformats.org/package/2006/metadata/core-properties\" " +
                    "xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:dcterms=\"http://purl.org/dc/terms/\"><dc:title>Hand made</dc:title>" +
                    "<dc:creator>A writer</dc:creator><cp:keywords>docx;load</cp:keywords><dcterms:created>2024-05-06T07:08:00Z</dcterms:created></cp:coreProperties>"),
                ("word/styles.xml", $"<w:styles {W}><w:docDefaults><w:rPrDefault><w:rPr><w:rFonts w:ascii=\"Times New Roman\"/><w:sz w:val=\"24\"/></w:rPr>" +
                    "</w:rPrDefault></w:docDefaults><w:style w:type=\"paragraph\" w:styleId=\"Normal\"><w:name w:val=\"Normal\"/></w:style></w:styles>"),
                ("word/fontTable.xml", $"<w:fonts {W}><w:font w:name=\"Arial\"><w:family w:val=\"swiss\"/></w:font><w:font w:name=\"Courier New\"/></w:fonts>"),
                ("word/numbering.xml", $"<w:numbering {W}><w:abstractNum w:abstractNumId=\"0\"><w:lvl w:ilvl=\"0\"><w:start w:val=\"1\"/>" +
                    "<w:numFmt w:val=\"decimal\"/><w:lvlText w:val=\"%1.\"/><w:pPr><w:ind w:left=\"720\" w:hanging=\"360\"/></w:pPr></w:lvl></w:abstractNum>" +
                    "<w:num w:numId=\"1\"><w:abstractNumId w:val=\"0\"/></w:num></w:numbering>"),
                ("word/header1.xml", $"<w:hdr {W}>{Para(Run("Header ") + $"<w:hyperlink r:id=\"rId1\">{Run("home")}</w:hyperlink>")}</w:hdr>"),
                ("word/_rels/header1.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    $"<Relationship Id=\"rId1\" Type=\"{Rel}hyperlink\" Target=\"https://example.org/\" TargetMode=\"External\"/></Relationships>"),
                ("word/document.xml", $"<w:document {W}><w:body>" +
                    Para(Run("Bold red Arial ", "<w:rFonts w:ascii=\"Arial\"/><w:b/><w:color w:val=\"FF0000\"/><w:sz w:val=\"28\"/>") +
                        Run("italic blue Courier", "<w:rFonts w:ascii=\"Courier New\"/><w:i/><w:color w:val=\"0000FF\"/><w:sz w:val=\"20\"/>")) +
                    Para(Run("First item"), item) + Para(Run("Second item"), item) +
                    $"<w:tbl><w:tblPr/><w:tblGrid><w:gridCol w:w=\"2000\"/><w:gridCol w:w=\"2000\"/></w:tblGrid>{cells("a1", "b1")}{cells("a2", "b2")}</w:tbl>" +
                    Para(picture) + Para($"<w:hyperlink r:id=\"rId6\">{Run("a link")}</w:hyperlink>") +
                    "<w:sectPr><w:headerReference w:type=\"default\" r:id=\"rId4\"/><w:pgSz w:w=\"11906\" w:h=\"16838\"/></w:sectPr></w:body></w:document>"),
            };
            if (body != null)
                parts = parts.Where(p => numbering || p.Item1 != "word/numbering.xml")
                    .Select(p => p.Item1 == "word/document.xml" ? (p.Item1, $"<w:document {W}><w:body>{body}</w:body></w:document>") : p).ToArray();
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (var (name, xml) in parts.Where(p => withDocument || p.Item1 != "word/document.xml"))
                    using (var s = zip.CreateEntry(name).Open())
                        s.Write(Encoding.UTF8.GetBytes(xml));
                using (var s = zip.CreateEntry("word/media/image1.png").Open())
                    s.Write(WordTests.Picture(40, 20).Data);
            }
            return ms.ToArray();
        }

        [Fact]
        public void HandMadeDocxLoadsIntoTheObjectModel()
        {
            var doc = new C1WordDocument();
            doc.MainSection.Add(new RtfParagraph(doc.MainSection));
            doc.Load(new MemoryStream(HandMadeDocx()), FileFormat.OpenXml);

            var body = doc.MainSection.Content.Cast<RtfObject>().ToArray();
            var runs = ((RtfParagraph)body[0]).Content.OfType<RtfString>().Where(s => s.Text.Length > 0).ToArray();
            Assert.Equal(new[] { "Bold red Arial ", "italic blue Courier" }, runs.Select(r => r.Text));
            Assert.Equal(("Arial", 14f, true, false), (runs[0].Font.Name, runs[0].Font.Size, runs[0].Font.Bold, runs[0].Font.Italic));
            Assert.Equal(("Courier New", 10f, false, true), (runs[1].Font.Name, runs[1].Font.Size, runs[1].Font.Bold, runs[1].Font.Italic));
            Assert.Equal(Color.Red.ToArgb(), runs[0].ForeColor.ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), runs[1].ForeColor.ToArgb());

            var list = ((RtfParagraph)body[1]).Content.OfType<RtfListText>().Single();
            Assert.Equal((1, 0), (list.ListId, list.ListLevel));
            var level = doc.DocumentSection.ListTable.Cast<RtfListTemplate>().Single().Cast<RtfListLevel>().Single();
            Assert.Equal((RtfListType.ArabicNumeral, "%1.", 18f), (level.ListType, level.LevelText, level.LevelParagraph.MeasuredWidth));

            var table = (RtfTable)body[3];
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("b2", ((RtfParagraph)table[1, 1].Content[0]).Content.OfType<RtfString>().Last().Text);

            var canvas = (RtfDrawingCanvas)body[4];
            var picture = canvas.Shapes.Cast<RtfShape>().Single().Picture;
            Assert.Equal((40, 20, "dot.png"), (picture.Image.Width, picture.Image.Height, picture.Title));

            var link = ((RtfParagraph)body[6]).Content.OfType<RtfHyperlink>().Single();
            Assert.Equal("https://example.com/", link.Target);
            Assert.Equal("a link", link.Content.OfType<RtfString>().Single().Text);

            var header = (RtfParagraph)doc.MainSection.Header.Content[0];
            Assert.Equal("Header ", header.Content.OfType<RtfString>().Last().Text);
            Assert.Equal("https://example.org/", header.Content.OfType<RtfHyperlink>().Single().Target);
            Assert.Equal(("Hand made", "A writer", "load"), (doc.Info.Title, doc.Info.Author, doc.Info.Keywords[1]));
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 0), doc.Info.CreationTime);
        }

        [Fact]
        public void SectionEndingParagraphKeepsItsTextAndListItemWithoutNumberingSaves()
        {
            // Word ends a section in the properties of its last paragraph, whose runs stay in that section.
            var doc = new C1WordDocument();
            doc.Load(new MemoryStream(HandMadeDocx(body: Para(Run("One"), "<w:sectPr/>") + Para(Run("Two")) + "<w:sectPr/>")), FileFormat.OpenXml);
            var first = (RtfParagraph)doc.MainSection.Content[0];
            var second = (RtfSection)doc.MainSection.Content[1];
            Assert.Equal("One", first.Content.OfType<RtfString>().Last().Text);
            Assert.Equal("Two", ((RtfParagraph)second.Content[0]).Content.OfType<RtfString>().Last().Text);

            // List items whose numbering part is missing are saved without a number.
            string item = "<w:numPr><w:ilvl w:val=\"0\"/><w:numId w:val=\"1\"/></w:numPr>";
            doc.Load(new MemoryStream(HandMadeDocx(body: Para(Run("Item"), item) + Para(Run("Next"), item))), FileFormat.OpenXml);
            Assert.Contains("Next", WordTests.SaveAs(doc, ".rtf"));
            // An item is numbered after one with no level, counted at the first level, and one past its list's levels.
            doc.Load(new MemoryStream(HandMadeDocx(body: Para(Run("A"), "<w:numPr><w:numId w:val=\"1\"/></w:numPr>") +
                Para(Run("B"), item.Replace("\"0\"", "\"3\"")) + Para(Run("C"), item), numbering: true)), FileFormat.OpenXml);
            Assert.Equal("2.", ((RtfParagraph)doc.MainSection.Content[2]).Content.OfType<RtfListText>().Single().ListText);
        }

        [Fact]
        public void VerticalMergeContinuesItsColumnAndOnlyTheDefaultHeaderIsRead()
        {
            string cell(string props, string text) => $"<w:tc><w:tcPr>{props}</w:tcPr>{Para(Run(text))}</w:tc>";
            string body = "<w:tbl><w:tblPr/><w:tblGrid><w:gridCol w:w=\"2000\"/><w:gridCol w:w=\"2000\"/><w:gridCol w:w=\"2000\"/></w:tblGrid>" +
                $"<w:tr>{cell("<w:gridSpan w:val=\"2\"/>", "a")}{cell("<w:vMerge w:val=\"restart\"/>", "b")}</w:tr>" +
                $"<w:tr>{cell("", "c")}{cell("", "d")}{cell("<w:vMerge/>", "")}</w:tr></w:tbl>" + Para(Run("end")) +
                "<w:sectPr><w:headerReference w:type=\"first\" r:id=\"rId4\"/><w:headerReference w:type=\"default\" r:id=\"rId4\"/></w:sectPr>";
            var doc = new C1WordDocument();
            doc.Load(new MemoryStream(HandMadeDocx(body: body)), FileFormat.OpenXml);
            var cells = ((RtfTable)doc.MainSection.Content[0]).Rows[0].Cells.Cast<RtfCell>().Where(c => c.IsVisible);
            Assert.Equal(new[] { (1, 2), (2, 1) }, cells.Select(c => (c.MergedRows, c.MergedColumns)));
            Assert.Single(doc.MainSection.Header.Content);
        }

        // What a round trip must keep, read from a saved package: the alignment and the runs (text, font, size, colour)
        // of each paragraph with text or a break, the tables' rows, header and footer, media, canvas extent and shapes.
        private static string[] Kept(C1WordDocument doc)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            var parts = DocxSaveTests.ReadPackage(doc, out var media);
            XElement body = parts["word/document.xml"].Root;
            return body.Descendants(w + "p").Where(p => p.Descendants(w + "t").Concat(p.Descendants(w + "br")).Any())
                .Select(p => p.Element(w + "pPr")?.Element(w + "jc") + string.Concat(p.Elements(w + "r").Where(r => r.Element(w + "t") != null).Select(r => r.Element(w + "rPr") + r.Value)))
                .Concat(body.Descendants(w + "tr").Select(tr => string.Join(",", tr.Elements(w + "tc").Select(tc => tc.Descendants(w + "gridSpan").SingleOrDefault()))))
                .Concat(parts.Where(p => p.Key.StartsWith("word/header") || p.Key.StartsWith("word/footer")).Select(p => p.Value.Root.Value))
                .Concat(media.Values.Select(Convert.ToBase64String))
                .Concat(body.Descendants().Where(e => e.Name.LocalName == "imagedata" || e.Name.LocalName == "extent" || e.Name.LocalName == "spPr").Select(e => e.Name.LocalName == "imagedata" ? (string)e.Parent.Attribute("style") : e.ToString()))
                .ToArray();
        }

        [Fact]
        public void SavedDocxLoadsAndSavesAgainWithItsContent()
        {
            var ms = new MemoryStream();
            WordTests.Document().Save(ms, FileFormat.OpenXml);
            var doc = new C1WordDocument();
            doc.Load(new MemoryStream(ms.ToArray()), FileFormat.OpenXml);
            string[] saved = Kept(WordTests.Document());
            Assert.Equal(4, saved.Count(s => s.Contains("prstGeom")));
            Assert.Equal(saved, Kept(doc));
        }

        [Fact]
        public void NotAPackageGivesIncorrectDocx()
        {
            var doc = new C1WordDocument();
            var noDocument = Assert.Throws<FormatException>(() => doc.Load(new MemoryStream(HandMadeDocx(false)), FileFormat.OpenXml));
            var notZip = Assert.Throws<FormatException>(() => doc.Load(new MemoryStream(Encoding.ASCII.GetBytes("{\\rtf1 not a zip}")), FileFormat.OpenXml));
            Assert.Equal(Strings.Errors.IncorrectDocx, noDocument.Message);
            Assert.Equal(Strings.Errors.IncorrectDocx, notZip.Message);
        }
    }
}
