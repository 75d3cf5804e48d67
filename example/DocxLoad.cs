/*
 * Writes a .docx package by hand from XML strings, loads it into a C1WordDocument and prints
 * counts and properties of what was read, with Single demanding exactly one table, one drawing
 * canvas and one hyperlink. It then saves the document from BuildWordDocument as .docx, loads that
 * file into a new document and saves it again, so the two file sizes can be compared.
 * WriteHandMadeDocx must run before Load, because Load reads the file it writes. It takes the
 * picture bytes from MakeImage.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using C1.Word;
using C1.Word.Objects;

namespace Example
{
    internal static partial class Program
    {
        // Loading a .docx (OpenXml) file into a C1WordDocument.
        private static void DocxLoad(string outDir)
        {
            string path = Path.Combine(outDir, "handmade.docx");
            // The package is rebuilt on every run, so the loaded content always comes from the
            // parts listed in WriteHandMadeDocx.
            WriteHandMadeDocx(path);
            var doc = new C1WordDocument();
            doc.Load(path);
            // The body is turned into an array once so it can be queried several times. Each
            // Single below throws if the loaded body holds no item of that kind or more than one.
            // The picture is looked for as a top-level RtfDrawingCanvas, and the hyperlink among
            // the content of top-level paragraphs.
            var body = doc.MainSection.Content.Cast<RtfObject>().ToArray();
            var table = body.OfType<RtfTable>().Single();
            var picture = body.OfType<RtfDrawingCanvas>().Single();
            var link = body.OfType<RtfParagraph>().SelectMany(p => p.Content.OfType<RtfHyperlink>()).Single();
            // List items are counted as paragraphs whose content holds an RtfListText. The header
            // text is the last RtfString of the header's paragraph, and Single throws if the
            // header holds more than one paragraph.
            Console.WriteLine($"docx load: read {path}: {body.OfType<RtfParagraph>().Count()} paragraphs, " +
                $"{body.OfType<RtfParagraph>().Count(p => p.Content.OfType<RtfListText>().Any())} list items, " +
                $"table {table.Rows.Count}x{table.Rows[0].Cells.Count}, picture {picture.Width}x{picture.Height}pt, " +
                $"link {link.Target}, header \"{doc.MainSection.Header.Content.Cast<RtfParagraph>().Single().Content.OfType<RtfString>().Last().Text}\", title \"{doc.Info.Title}\"");

            // Round trip: the document of the DOCX save job saved, loaded and saved again.
            string first = Path.Combine(outDir, "roundtrip-1.docx"), second = Path.Combine(outDir, "roundtrip-2.docx");
            // BuildWordDocument is the same builder the RTF and DOCX save jobs use. The first
            // printed size is therefore the builder's own output, and the second is that output
            // after one load and save.
            BuildWordDocument().Save(first);
            // A new document object is used for the reload, so nothing from the hand-made file
            // stays in it.
            doc = new C1WordDocument();
            doc.Load(first);
            doc.Save(second);
            Console.WriteLine($"docx round trip: {first} loaded and saved as {second}: {doc.MainSection.Content.OfType<RtfTable>().Count()} table, " +
                $"{doc.MainSection.Content.OfType<RtfDrawingCanvas>().Single().Shapes.Count} canvas shapes, {new FileInfo(first).Length} -> {new FileInfo(second).Length} bytes");
        }

        // A .docx written by hand as XML parts: runs in two fonts and colours, a numbered list, a 2x2 table,
        // a PNG picture, a hyperlink, a header and the core properties.
        private static void WriteHandMadeDocx(string path)
        {
            // This declares the w prefix for wordprocessingml and the r prefix for relationships.
            // It is spliced into every root element that uses w: tags, and r is what the r:id and
            // r:embed attributes need.
            const string w = "xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" " +
                "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"";
            // This is the common start of relationship Type URIs. Appending officeDocument,
            // header, image or hyperlink gives the full type.
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
            const string rels = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">";
            // run wraps text in a w:r with optional run properties. xml:space="preserve" keeps
            // leading and trailing spaces, such as the one ending "Bold red Arial, ". para wraps
            // content in a w:p and cell wraps one run in a w:tc. Text is inserted as it is, so it
            // must not contain < or &.
            string run(string text, string props = "") => $"<w:r><w:rPr>{props}</w:rPr><w:t xml:space=\"preserve\">{text}</w:t></w:r>";
            string para(string content, string props = "") => $"<w:p><w:pPr>{props}</w:pPr>{content}</w:p>";
            string cell(string text) => $"<w:tc>{para(run(text))}</w:tc>";
            // The numbering properties point at level 0 of numId 1, which numbering.xml maps to
            // abstractNum 0: a decimal list starting at 1 with the level text "%1.". Both list
            // paragraphs share these properties, so they form one list.
            string item = "<w:numPr><w:ilvl w:val=\"0\"/><w:numId w:val=\"1\"/></w:numPr>";
            // The inline drawing is sized in EMUs at 12700 per point, so 508000 x 254000 is 40 x
            // 20 pt. r:embed="rId3" must match the image relationship in document.xml.rels.
            string picture = "<w:r><w:drawing><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\">" +
                "<wp:extent cx=\"508000\" cy=\"254000\"/><wp:docPr id=\"1\" name=\"Picture 1\"/>" +
                "<a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">" +
                "<pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:nvPicPr><pic:cNvPr id=\"1\" name=\"image1.png\"/></pic:nvPicPr>" +
                "<pic:blipFill><a:blip r:embed=\"rId3\"/></pic:blipFill><pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"508000\" cy=\"254000\"/></a:xfrm></pic:spPr>" +
                "</pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing></w:r>";
            // Each tuple is a zip entry name and its XML text, and a null text marks the one
            // binary entry, which is filled with PNG bytes. The relationship ids must agree across
            // parts: rId1 names the main part, rId2 the header used by sectPr, rId3 the picture
            // and rId4 the external hyperlink.
            var parts = new (string, string)[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/><Default Extension=\"png\" ContentType=\"image/png\"/></Types>"),
                ("_rels/.rels", rels + $"<Relationship Id=\"rId1\" Type=\"{rel}officeDocument\" Target=\"word/document.xml\"/></Relationships>"),
                ("word/_rels/document.xml.rels", rels + $"<Relationship Id=\"rId2\" Type=\"{rel}header\" Target=\"header1.xml\"/>" +
                    $"<Relationship Id=\"rId3\" Type=\"{rel}image\" Target=\"media/image1.png\"/>" +
                    $"<Relationship Id=\"rId4\" Type=\"{rel}hyperlink\" Target=\"https://example.com/\" TargetMode=\"External\"/></Relationships>"),
                ("docProps/core.xml", "<cp:coreProperties xmlns:cp=\"http://schemas.openxmlformats.org/package/2006/metadata/core-properties\" " +
                    "xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:title>Hand made</dc:title><dc:creator>Example</dc:creator></cp:coreProperties>"),
                ("word/styles.xml", $"<w:styles {w}><w:docDefaults><w:rPrDefault><w:rPr><w:rFonts w:ascii=\"Times New Roman\"/><w:sz w:val=\"24\"/>" +
                    "</w:rPr></w:rPrDefault></w:docDefaults></w:styles>"),
                ("word/fontTable.xml", $"<w:fonts {w}><w:font w:name=\"Arial\"/><w:font w:name=\"Courier New\"/></w:fonts>"),
                ("word/numbering.xml", $"<w:numbering {w}><w:abstractNum w:abstractNumId=\"0\"><w:lvl w:ilvl=\"0\"><w:start w:val=\"1\"/>" +
                    "<w:numFmt w:val=\"decimal\"/><w:lvlText w:val=\"%1.\"/></w:lvl></w:abstractNum><w:num w:numId=\"1\"><w:abstractNumId w:val=\"0\"/></w:num></w:numbering>"),
                ("word/header1.xml", $"<w:hdr {w}>{para(run("Header text"))}</w:hdr>"),
                ("word/document.xml", $"<w:document {w}><w:body>" +
                    para(run("Bold red Arial, ", "<w:rFonts w:ascii=\"Arial\"/><w:b/><w:color w:val=\"FF0000\"/><w:sz w:val=\"28\"/>") +
                        run("italic blue Courier", "<w:rFonts w:ascii=\"Courier New\"/><w:i/><w:color w:val=\"0000FF\"/><w:sz w:val=\"20\"/>")) +
                    para(run("First item"), item) + para(run("Second item"), item) +
                    $"<w:tbl><w:tr>{cell("a1")}{cell("b1")}</w:tr><w:tr>{cell("a2")}{cell("b2")}</w:tr></w:tbl>" +
                    para(picture) + para($"<w:hyperlink r:id=\"rId4\">{run("a link")}</w:hyperlink>") +
                    "<w:sectPr><w:headerReference w:type=\"default\" r:id=\"rId2\"/></w:sectPr></w:body></w:document>"),
                ("word/media/image1.png", null),
            };
            // ZipArchiveMode.Create needs a file that does not exist yet, so earlier output is
            // deleted first. File.Delete does nothing if the file is absent.
            File.Delete(path);
            // Entries are written in array order. Each entry stream is closed by its using block
            // before the next entry is created, because an archive in Create mode allows only one
            // open entry at a time.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                foreach (var (name, xml) in parts)
                    using (var s = zip.CreateEntry(name).Open())
                        s.Write(xml == null ? MakeImage().Data : Encoding.UTF8.GetBytes(xml));
        }
    }
}
