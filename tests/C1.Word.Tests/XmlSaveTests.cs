using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using C1.Util;
using C1.Word.Objects;
using Xunit;
using Font = C1.Util.Font;

namespace C1.Word.Tests
{
    public class XmlSaveTests
    {
        [Fact]
        public void SavesRunsTableBreakAndInfoAsWord2003Xml()
        {
            var doc = new C1WordDocument();
            doc.Info.Title = "Quarterly note";
            doc.Info.Author = "Ann Writer";
            var p = new RtfParagraph { Alignment = RtfHorizontalAlignment.Center };
            p.Add(new RtfString("Bold red ", new Font("Arial", 14, FontStyle.Bold)) { ForeColor = Color.Red });
            p.Add(new RtfString("italic blue", new Font("Courier New", 10, FontStyle.Italic), RtfUnderlineStyle.Single) { ForeColor = Color.Blue });
            doc.MainSection.Add(p);
            var table = new RtfTable(1, 2);
            table.Rows[0].Cells[0].Content.Add(new RtfParagraph());
            doc.MainSection.Add(table);
            doc.NewPage();
            var last = new RtfParagraph();
            last.Add(new RtfString("after the break", new Font("Arial", 12)));
            doc.MainSection.Add(last);
            var ms = new MemoryStream();
            doc.Save(ms, "xml");

            XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml", o = "urn:schemas-microsoft-com:office:office";
            XElement root = XDocument.Parse(System.Text.Encoding.UTF8.GetString(ms.ToArray())).Root;
            Assert.Equal(w + "wordDocument", root.Name);
            XElement props = root.Element(o + "DocumentProperties");
            Assert.Equal("Quarterly note", (string)props.Element(o + "Title"));
            Assert.Equal("Ann Writer", (string)props.Element(o + "Author"));
            XElement[] paras = root.Element(w + "body").Descendants(w + "p").ToArray();
            string Val(XElement run, string name, string attr = "val") => (string)run.Element(w + "rPr").Element(w + name)?.Attribute(w + attr);
            XElement[] runs = paras[0].Elements(w + "r").ToArray();
            Assert.Equal(new[] { "Bold red ", "italic blue" }, runs.Select(r => (string)r.Element(w + "t")));
            Assert.Equal(new[] { "Arial", "28", "FF0000", null }, new[] { Val(runs[0], "rFonts", "ascii"), Val(runs[0], "sz"), Val(runs[0], "color"), Val(runs[0], "u") });
            Assert.Equal(new[] { "Courier New", "20", "0000FF", "single" }, new[] { Val(runs[1], "rFonts", "ascii"), Val(runs[1], "sz"), Val(runs[1], "color"), Val(runs[1], "u") });
            Assert.NotNull(runs[0].Element(w + "rPr").Element(w + "b"));
            Assert.NotNull(runs[1].Element(w + "rPr").Element(w + "i"));
            Assert.Empty(root.Descendants(w + "highlight"));
            XElement br = root.Descendants(w + "br").Single();
            Assert.Equal("page", (string)br.Attribute(w + "type"));
            Assert.Equal(w + "p", br.Parent.Parent.Name);
            Assert.Equal("after the break", (string)paras.Last().Element(w + "r").Element(w + "t"));
        }
    }
}
