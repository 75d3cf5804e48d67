using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using C1.Util;
using C1.Word.Canvas;
using C1.Word.Objects;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using Xunit;
using Font = C1.Util.Font;

namespace C1.Word.Tests
{
    public class DocxSaveTests
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace Rel = "http://schemas.openxmlformats.org/package/2006/relationships";
        private static readonly XNamespace CT = "http://schemas.openxmlformats.org/package/2006/content-types";

        // Reads the package: every XML part must be well formed, every part must have a content type and
        // every internal relationship must point at a part of the package.
        private static Dictionary<string, XDocument> ReadPackage(byte[] data, out Dictionary<string, byte[]> media)
        {
            var parts = new Dictionary<string, XDocument>();
            media = new Dictionary<string, byte[]>();
            using (var zip = new ZipArchive(new MemoryStream(data)))
            {
                foreach (var entry in zip.Entries)
                {
                    var ms = new MemoryStream();
                    using (var s = entry.Open())
                        s.CopyTo(ms);
                    if (entry.FullName.EndsWith(".xml") || entry.FullName.EndsWith(".rels"))
                        parts[entry.FullName] = XDocument.Load(new MemoryStream(ms.ToArray()));
                    else
                        media[entry.FullName] = ms.ToArray();
                }
            }
            XElement types = parts["[Content_Types].xml"].Root;
            var defaults = types.Elements(CT + "Default").Select(e => (string)e.Attribute("Extension")).ToList();
            var overrides = types.Elements(CT + "Override").Select(e => ((string)e.Attribute("PartName")).TrimStart('/')).ToList();
            foreach (string name in parts.Keys.Concat(media.Keys))
                Assert.True(name == "[Content_Types].xml" || overrides.Contains(name) || defaults.Contains(Path.GetExtension(name).TrimStart('.')), name);
            foreach (var rels in parts.Where(p => p.Key.EndsWith(".rels")))
            {
                string dir = Path.GetDirectoryName(Path.GetDirectoryName(rels.Key)).Replace('\\', '/');
                foreach (XElement r in rels.Value.Root.Elements(Rel + "Relationship").Where(r => (string)r.Attribute("TargetMode") != "External"))
                {
                    string target = (dir.Length > 0 ? dir + "/" : "") + (string)r.Attribute("Target");
                    Assert.True(parts.ContainsKey(target) || media.ContainsKey(target), rels.Key + " -> " + target);
                }
            }
            return parts;
        }

        // The relationship target of an r:id in word/document.xml.
        private static string Target(Dictionary<string, XDocument> parts, string id)
        {
            return (string)parts["word/_rels/document.xml.rels"].Root.Elements(Rel + "Relationship").Single(r => (string)r.Attribute("Id") == id).Attribute("Target");
        }

        internal static C1WordDocument MakeDocument(bool vml)
        {
            var doc = new C1WordDocument { ShapesWord2007Compatible = vml };
            doc.Info.Title = "Docx test";
            doc.Info.Author = "Tester";
            RtfSection body = doc.MainSection;
            var p = new RtfParagraph(body) { Alignment = RtfHorizontalAlignment.Center };
            p.Add(new RtfBookmarkStart("top"));
            p.Add(new RtfString("Big blue ", new Font("Arial", 16, FontStyle.Bold)) { ForeColor = Color.Blue });
            p.Add(new RtfString("small red", new Font("Courier New", 10)) { ForeColor = Color.Red });
            p.Add(new RtfBookmarkEnd("top"));
            body.Add(p);
            doc.NewPage();

            var table = new RtfTable(2, 3);
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 3; c++)
                {
                    var cp = new RtfParagraph(table[r, c].Content);
                    cp.Add(new RtfString($"c{r}{c}"));
                    table[r, c].Content.Add(cp);
                }
            table[0, 0].SetMerged(1, 2);
            body.Add(table);

            var bitmap = new GcBitmap(20, 10);
            using (var g = new GcGraphics(bitmap))
                g.FillRectangle(new RectangleF(0, 0, 10, 10), Color.Green);
            body.Add(new RtfPicture(bitmap.ToImage()));

            var canvas = new RtfDrawingCanvas(body) { Rectangle = new RectangleF(0, 0, 200, 100) };
            canvas.AddShape(new RectangleShape(100, 100, 1000, 800));
            canvas.AddShape(new EllipseShape(1200, 100, 2000, 900));
            canvas.AddShape(new LineShape(100, 1000, 3000, 1500));
            body.Add(canvas);

            var section = new RtfSection(body);
            body.Add(section);
            var sp = new RtfParagraph(section);
            sp.Add(new RtfString("second section"));
            section.Add(sp);
            var hp = new RtfParagraph(section.Header);
            hp.Add(new RtfString("the header"));
            section.Header.Add(hp);
            var fp = new RtfParagraph(section.Footer);
            fp.Add(new RtfString("the footer"));
            section.Footer.Add(fp);
            return doc;
        }

        [Fact]
        public void DocumentSavesAsDocxPackage()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            MakeDocument(false).Save(file);
            byte[] data = File.ReadAllBytes(file);
            File.Delete(file);
            var parts = ReadPackage(data, out var media);

            foreach (string name in new[] { "_rels/.rels", "docProps/core.xml", "docProps/app.xml", "word/document.xml", "word/styles.xml",
                "word/settings.xml", "word/fontTable.xml", "word/theme/theme1.xml", "word/_rels/document.xml.rels" })
                Assert.True(parts.ContainsKey(name), name);
            Assert.Equal("Docx test", parts["docProps/core.xml"].Root.Elements().First(e => e.Name.LocalName == "title").Value);

            XElement body = parts["word/document.xml"].Root.Element(W + "body");
            var runs = body.Descendants(W + "r").Where(r => r.Element(W + "t") != null).ToList();
            XElement big = runs.Single(r => r.Element(W + "t").Value == "Big blue ");
            Assert.Equal("Arial", (string)big.Descendants(W + "rFonts").Single().Attribute(W + "ascii"));
            Assert.Equal("32", (string)big.Descendants(W + "sz").Single().Attribute(W + "val"));
            Assert.Equal("0000FF", (string)big.Descendants(W + "color").Single().Attribute(W + "val"));
            XElement small = runs.Single(r => r.Element(W + "t").Value == "small red");
            Assert.Equal("Courier New", (string)small.Descendants(W + "rFonts").Single().Attribute(W + "ascii"));
            Assert.Equal("20", (string)small.Descendants(W + "sz").Single().Attribute(W + "val"));
            Assert.Equal("FF0000", (string)small.Descendants(W + "color").Single().Attribute(W + "val"));
            Assert.Equal("center", (string)body.Element(W + "p").Descendants(W + "jc").Single().Attribute(W + "val"));
            Assert.Equal("top", (string)body.Descendants(W + "bookmarkStart").Single().Attribute(W + "name"));
            Assert.Equal("page", (string)body.Elements(W + "p").Elements(W + "r").Elements(W + "br").Single().Attribute(W + "type"));

            var rows = body.Element(W + "tbl").Elements(W + "tr").ToList();
            Assert.Equal(new[] { 2, 3 }, rows.Select(r => r.Elements(W + "tc").Count()));
            Assert.Equal("2", (string)rows[0].Element(W + "tc").Descendants(W + "gridSpan").Single().Attribute(W + "val"));
            Assert.Equal(new[] { "c00", "c02", "c10", "c11", "c12" }, rows.Descendants(W + "t").Select(t => t.Value));

            XNamespace v = "urn:schemas-microsoft-com:vml";
            XElement imageData = body.Descendants(v + "imagedata").Single();
            Assert.Equal(W + "r", imageData.Ancestors(W + "pict").Single().Parent.Name);
            string image = Target(parts, (string)imageData.Attribute(R + "id"));
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, media["word/" + image].Take(4));

            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            Assert.NotNull(body.Descendants().SingleOrDefault(e => e.Name.LocalName == "wpc"));
            Assert.Equal(new[] { "rect", "ellipse", "line" }, body.Descendants(a + "prstGeom").Select(g => (string)g.Attribute("prst")));
            XElement line = body.Descendants(a + "prstGeom").Last().Parent;
            Assert.Null(line.Element(a + "xfrm").Attribute("flipH"));
            Assert.DoesNotContain(body.Descendants(W + "r"), r => r.Parent.Name == W + "r");

            // The second section (the last sectPr) has the header and the footer.
            XElement sect = body.Element(W + "sectPr");
            Assert.Equal("the header", parts["word/" + Target(parts, (string)sect.Element(W + "headerReference").Attribute(R + "id"))].Root.Value);
            Assert.Equal("the footer", parts["word/" + Target(parts, (string)sect.Element(W + "footerReference").Attribute(R + "id"))].Root.Value);
            Assert.Equal(2, body.Descendants(W + "sectPr").Count());
        }

        [Fact]
        public void ShapesWord2007CompatibleWritesVml()
        {
            var ms = new MemoryStream();
            MakeDocument(true).Save(ms, "docx");
            XElement body = ReadPackage(ms.ToArray(), out _)["word/document.xml"].Root.Element(W + "body");
            XNamespace v = "urn:schemas-microsoft-com:vml";
            XElement group = body.Descendants(v + "group").Single();
            Assert.Equal("canvas", (string)group.Attribute("editas"));
            Assert.Equal(W + "r", group.Parent.Parent.Name);
            Assert.Single(group.Elements(v + "rect"));
            Assert.Single(group.Elements(v + "oval"));
            Assert.Equal("100,1000", (string)group.Element(v + "line").Attribute("from"));
            Assert.DoesNotContain(body.Descendants(), e => e.Name.LocalName == "wpc" || e.Name.LocalName == "AlternateContent");
        }

        [Fact]
        public void EmptyDocumentGivesValidPackageWithEmptyBody()
        {
            var ms = new MemoryStream();
            new C1WordDocument().Save(ms, FileFormat.OpenXml);
            XElement body = ReadPackage(ms.ToArray(), out var media)["word/document.xml"].Root.Element(W + "body");
            Assert.Equal(new[] { "sectPr" }, body.Elements().Select(e => e.Name.LocalName));
            Assert.Empty(media);
        }
    }
}
