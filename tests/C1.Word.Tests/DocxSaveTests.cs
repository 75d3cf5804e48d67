/*
 * Tests that save C1WordDocument instances as DOCX and check the ZIP package as WordprocessingML
 * XML. ReadPackage is the shared entry point. It saves to memory, splits entries into parsed XML
 * parts and raw bytes, and checks content types and internal relationship targets before returning
 * the parts. Target resolves an r:id through word/_rels/document.xml.rels. The tests use it to go
 * from a body element's attribute to the part it names, which they then read by the "word/"
 * prefixed key.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using C1.Word.Objects;
using Xunit;

namespace C1.Word.Tests
{
    public class DocxSaveTests
    {
        /// <summary>
        /// Element and attribute lookups use these exact namespaces. With a wrong namespace,
        /// Element returns null and Elements/Descendants return nothing, so assertions fail rather
        /// than throw early.
        /// </summary>
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace Rel = "http://schemas.openxmlformats.org/package/2006/relationships";
        private static readonly XNamespace CT = "http://schemas.openxmlformats.org/package/2006/content-types";

        // Saves the document as DOCX and reads the package: every XML part must be well formed, every part must have a content type and
        // every internal relationship must point at a part of the package.
        internal static Dictionary<string, XDocument> ReadPackage(C1WordDocument doc, out Dictionary<string, byte[]> media)
        {
            var parts = new Dictionary<string, XDocument>();
            media = new Dictionary<string, byte[]>();
            var data = new MemoryStream();
            doc.Save(data, ".docx");
            data.Position = 0;
            using (var zip = new ZipArchive(data))
                foreach (var entry in zip.Entries)
                    using (var s = entry.Open())
                        if (entry.FullName.EndsWith(".xml") || entry.FullName.EndsWith(".rels"))
                            parts[entry.FullName] = XDocument.Load(s);
                        else
                            media[entry.FullName] = new BinaryReader(s).ReadBytes((int)entry.Length);
            // Content-type checks run after every entry has been read, so both dictionaries are
            // complete.
            XElement types = parts["[Content_Types].xml"].Root;
            var defaults = types.Elements(CT + "Default").Select(e => (string)e.Attribute("Extension")).ToList();
            // PartName values start with "/" while ZIP entry names do not, so "/word/document.xml"
            // is trimmed to "word/document.xml" to match the keys.
            var overrides = types.Elements(CT + "Override").Select(e => ((string)e.Attribute("PartName")).TrimStart('/')).ToList();
            foreach (string name in parts.Keys.Concat(media.Keys))
                Assert.True(name == "[Content_Types].xml" || overrides.Contains(name) || defaults.Contains(Path.GetExtension(name).TrimStart('.')), name);
            foreach (var rels in parts.Where(p => p.Key.EndsWith(".rels")))
            {
                // A .rels file sits in a "_rels" folder beside its source part, so targets are
                // relative to the grandparent folder. "word/_rels/document.xml.rels" gives
                // "word/_rels" and then "word". "_rels/.rels" gives an empty string, so its
                // targets stay as written.
                string dir = Path.GetDirectoryName(Path.GetDirectoryName(rels.Key)).Replace('\\', '/');
                // External targets such as hyperlinks are not package entries, so they are
                // skipped.
                foreach (XElement r in rels.Value.Root.Elements(Rel + "Relationship").Where(r => (string)r.Attribute("TargetMode") != "External"))
                {
                    // For example, Target "media/image1.png" in the word rels becomes
                    // "word/media/image1.png", which must be a key in one of the two dictionaries.
                    string target = (dir.Length > 0 ? dir + "/" : "") + (string)r.Attribute("Target");
                    Assert.True(parts.ContainsKey(target) || media.ContainsKey(target), rels.Key + " -> " + target);
                }
            }
            return parts;
        }

        // The relationship target of an r:id in word/document.xml.
        private static string Target(Dictionary<string, XDocument> parts, string id)
        {
            // Single throws if the id is absent or repeated. The returned target is relative to
            // "word/", so callers prefix it.
            return (string)parts["word/_rels/document.xml.rels"].Root.Elements(Rel + "Relationship").Single(r => (string)r.Attribute("Id") == id).Attribute("Target");
        }

        [Fact]
        public void DocumentSavesAsDocxPackage()
        {
            // The values asserted below must match what WordTests.Document builds.
            var parts = ReadPackage(WordTests.Document(), out var media);

            foreach (string name in new[] { "_rels/.rels", "docProps/core.xml", "docProps/app.xml", "word/document.xml", "word/styles.xml",
                "word/settings.xml", "word/fontTable.xml", "word/theme/theme1.xml", "word/_rels/document.xml.rels" })
                Assert.True(parts.ContainsKey(name), name);
            // The title is found by local name because core properties put it in the Dublin Core
            // namespace, not W.
            Assert.Equal("The title", parts["docProps/core.xml"].Root.Elements().First(e => e.Name.LocalName == "title").Value);

            XElement body = parts["word/document.xml"].Root.Element(W + "body");
            // A run's font, size and colour.
            (string, string, string) Run(string text)
            {
                // Single requires exactly one run whose w:t equals the text, and exactly one
                // rFonts, sz and color inside it. w:sz is in half-points, so "28" is 14 pt and
                // "20" is 10 pt.
                XElement run = body.Descendants(W + "r").Single(r => (string)r.Element(W + "t") == text);
                return ((string)run.Descendants(W + "rFonts").Single().Attribute(W + "ascii"), (string)run.Descendants(W + "sz").Single().Attribute(W + "val"),
                    (string)run.Descendants(W + "color").Single().Attribute(W + "val"));
            }
            Assert.Equal(("Arial", "28", "FF0000"), Run("Red Arial"));
            Assert.Equal(("Courier New", "20", "0000FF"), Run("Blue Courier"));
            Assert.Equal("center", (string)body.Element(W + "p").Descendants(W + "jc").Single().Attribute(W + "val"));
            Assert.Equal("mark", (string)body.Descendants(W + "bookmarkStart").Single().Attribute(W + "name"));
            Assert.Equal("page", (string)body.Elements(W + "p").Elements(W + "r").Elements(W + "br").Single().Attribute(W + "type"));

            var rows = body.Element(W + "tbl").Elements(W + "tr").ToList();
            // The first row has one cell with gridSpan 2 plus one more, so both rows cover three
            // grid columns. Only the listed cell texts may appear, in row order.
            Assert.Equal(new[] { 2, 3 }, rows.Select(r => r.Elements(W + "tc").Count()));
            Assert.Equal("2", (string)rows[0].Element(W + "tc").Descendants(W + "gridSpan").Single().Attribute(W + "val"));
            Assert.Equal(new[] { "c00", "c02", "c10", "c11", "c12" }, rows.Descendants(W + "t").Select(t => t.Value));

            XNamespace v = "urn:schemas-microsoft-com:vml";
            XElement imageData = body.Descendants(v + "imagedata").Single();
            // The VML image must sit in a w:pict whose parent is a run.
            Assert.Equal(W + "r", imageData.Ancestors(W + "pict").Single().Parent.Name);
            string image = Target(parts, (string)imageData.Attribute(R + "id"));
            // The image target is relative to word/. The first four bytes must be the PNG
            // signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, media["word/" + image].Take(4));

            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            Assert.NotNull(body.Descendants().SingleOrDefault(e => e.Name.LocalName == "wpc"));
            // Preset geometries must appear in this document order. ElementAt(2) below therefore
            // picks the line, and its parent holds the a:xfrm.
            Assert.Equal(new[] { "rect", "ellipse", "line", "rect" }, body.Descendants(a + "prstGeom").Select(g => (string)g.Attribute("prst")));
            XElement line = body.Descendants(a + "prstGeom").ElementAt(2).Parent;
            Assert.Null(line.Element(a + "xfrm").Attribute("flipH"));
            // No run may be nested directly inside another run.
            Assert.DoesNotContain(body.Descendants(W + "r"), r => r.Parent.Name == W + "r");

            // The first section's sectPr has the header and the footer.
            XElement sect = body.Descendants(W + "sectPr").First();
            Assert.Equal("Head", parts["word/" + Target(parts, (string)sect.Element(W + "headerReference").Attribute(R + "id"))].Root.Value);
            Assert.Equal("Foot", parts["word/" + Target(parts, (string)sect.Element(W + "footerReference").Attribute(R + "id"))].Root.Value);
            // A body holds one sectPr per section, so two sections give two. The first in document
            // order belongs to the first section.
            Assert.Equal(2, body.Descendants(W + "sectPr").Count());

            // A simple RTF list (one level) is a single-level list in the numbering part.
            parts = ReadPackage(RtfLoadTests.Load(@"{\rtf1{\*\listtable{\list\listtemplateid1\listsimple1{\listlevel{\leveltext\'01\u8226 ?;}}\listid5}}" +
                @"{\*\listoverridetable{\listoverride\listid5\listoverridecount0\ls1}}\pard\ls1 item\par}"), out _);
            // The RTF \listsimple1 list must produce a single-level list, carried as the only
            // attribute of the one multiLevelType.
            XAttribute type = parts["word/numbering.xml"].Root.Descendants(W + "multiLevelType").Single().Attributes().Single();
            Assert.Equal((W + "val", "singleLevel"), (type.Name, type.Value));

            // Tab stops set again replace the old ones, a copy keeps its own, and a paragraph made alone has the default line spacing.
            var doc = new C1WordDocument();
            // Tab positions are given in points and written in twips (×20): 72, 144 and 216 become
            // 1440, 2880 and 4320, and 36 becomes 720.
            var tabbed = new RtfParagraph { TabIndents = new[] { 72f, 144f, 216f } };
            var copy = (RtfParagraph)tabbed.Clone();
            // The copy gets its own array, so the original's three stops must survive unchanged.
            copy.TabIndents = new[] { 36f };
            doc.MainSection.Add(tabbed);
            doc.MainSection.Add(copy);
            body = ReadPackage(doc, out _)["word/document.xml"].Root.Element(W + "body");
            Assert.Equal(new[] { "1440 2880 4320", "720" }, body.Elements(W + "p").Select(p => string.Join(" ", p.Descendants(W + "tab").Select(t => (string)t.Attribute(W + "pos")))));
            // No w:spacing element anywhere means no line-spacing override was written.
            Assert.Empty(body.Descendants(W + "spacing"));
        }

        [Fact]
        public void ShapesWord2007CompatibleWritesVml()
        {
            // With the true argument, the test expects shapes as a VML group instead of a
            // DrawingML canvas.
            XElement body = ReadPackage(WordTests.Document(true), out _)["word/document.xml"].Root.Element(W + "body");
            XNamespace v = "urn:schemas-microsoft-com:vml";
            XElement group = body.Descendants(v + "group").Single();
            Assert.Equal("canvas", (string)group.Attribute("editas"));
            // The group's grandparent is a run, with a w:pict element in between.
            Assert.Equal(W + "r", group.Parent.Parent.Name);
            Assert.Single(group.Elements(v + "rect"));
            Assert.Single(group.Elements(v + "oval"));
            Assert.Equal("200,1600", (string)group.Element(v + "line").Attribute("from"));
            // The VML output must carry neither a DrawingML canvas nor an AlternateContent
            // fallback.
            Assert.DoesNotContain(body.Descendants(), e => e.Name.LocalName == "wpc" || e.Name.LocalName == "AlternateContent");
        }

        [Fact]
        public void EmptyDocumentGivesValidPackageWithEmptyBody()
        {
            XElement body = ReadPackage(new C1WordDocument(), out var media)["word/document.xml"].Root.Element(W + "body");
            // An empty document's body holds only its closing sectPr, and the package has no media
            // entries.
            Assert.Equal(new[] { "sectPr" }, body.Elements().Select(e => e.Name.LocalName));
            Assert.Empty(media);
        }
    }
}
