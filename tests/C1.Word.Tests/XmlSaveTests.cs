/*
 * Saves the shared sample document as Word 2003 XML and reads it back with LINQ to XML. It checks
 * the root element, the title and author properties, the text, font, size, colour, bold, italic
 * and underline of the three runs, a page break inside a run, and the paragraph carried over from
 * the second section.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace C1.Word.Tests
{
    public class XmlSaveTests
    {
        [Fact]
        public void SavesRunsTableBreakAndInfoAsWord2003Xml()
        {
            // The extension is passed without a leading dot and is still accepted.
            XElement root = XDocument.Parse(WordTests.SaveAs(WordTests.Document(), "xml")).Root;
            XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml", o = "urn:schemas-microsoft-com:office:office";
            Assert.Equal(w + "wordDocument", root.Name);
            XElement props = root.Element(o + "DocumentProperties");
            Assert.Equal("The title", (string)props.Element(o + "Title"));
            Assert.Equal("An author", (string)props.Element(o + "Author"));
            XElement[] paras = root.Element(w + "body").Descendants(w + "p").ToArray();
            // A missing formatting element gives null through ?. instead of throwing, but a run
            // without rPr would still throw.
            string Val(XElement run, string name, string attr = "val") => (string)run.Element(w + "rPr").Element(w + name)?.Attribute(w + attr);
            XElement[] runs = paras[0].Elements(w + "r").ToArray();
            Assert.Equal(new[] { "Red Arial", "Blue Courier", "Underlined" }, runs.Select(r => (string)r.Element(w + "t")));
            // sz is in half-points, so 14 pt is 28, and a run that is not underlined has no u
            // element.
            Assert.Equal(new[] { "Arial", "28", "FF0000", null }, new[] { Val(runs[0], "rFonts", "ascii"), Val(runs[0], "sz"), Val(runs[0], "color"), Val(runs[0], "u") });
            Assert.Equal(new[] { "Courier New", "20", "0000FF", null }, new[] { Val(runs[1], "rFonts", "ascii"), Val(runs[1], "sz"), Val(runs[1], "color"), Val(runs[1], "u") });
            Assert.Equal(new[] { "Arial", "24", "single" }, new[] { Val(runs[2], "rFonts", "ascii"), Val(runs[2], "sz"), Val(runs[2], "u") });
            Assert.NotNull(runs[0].Element(w + "rPr").Element(w + "b"));
            Assert.NotNull(runs[1].Element(w + "rPr").Element(w + "i"));
            // Run colours are written as w:color only; no highlight is emitted.
            Assert.Empty(root.Descendants(w + "highlight"));
            XElement br = root.Descendants(w + "br").Single();
            Assert.Equal("page", (string)br.Attribute(w + "type"));
            // The break sits inside a run (w:r), so its grandparent must be the paragraph.
            Assert.Equal(w + "p", br.Parent.Parent.Name);
            // The last paragraph in the body comes from the second section.
            Assert.Equal("Second", (string)paras.Last().Element(w + "r").Element(w + "t"));
        }
    }
}
