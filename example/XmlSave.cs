using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using C1.Util;
using C1.Word;
using C1.Word.Objects;
using Font = C1.Util.Font;

namespace Example
{
    internal static partial class Program
    {
        // A Word document saved as Word 2003 XML (C1.Word.C1WordDocument.Save with ".xml").
        private static void XmlSave(string outDir)
        {
            var doc = new C1WordDocument();
            doc.Info.Title = "Quarterly note";
            doc.Info.Author = "Ann Writer";
            var title = new RtfParagraph { Alignment = RtfHorizontalAlignment.Center };
            title.Add(new RtfString("Quarterly note ", new Font("Arial", 16, FontStyle.Bold)) { ForeColor = Color.DarkRed });
            title.Add(new RtfString("(draft)", new Font("Times New Roman", 12, FontStyle.Italic), RtfUnderlineStyle.Single) { ForeColor = Color.Navy });
            doc.MainSection.Add(title);
            var table = new RtfTable(2, 2);
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 2; c++)
                {
                    var cell = new RtfParagraph();
                    cell.Add(new RtfString("cell " + r + c));
                    table.Rows[r].Cells[c].Content.Add(cell);
                }
            doc.MainSection.Add(table);
            doc.NewPage();
            var body = new RtfParagraph { Alignment = RtfHorizontalAlignment.Right };
            body.Add(new RtfString("Second page.", new Font("Arial", 11)));
            doc.MainSection.Add(body);
            string path = Path.Combine(outDir, "document.xml");
            doc.Save(path);
            XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml";
            XElement root = XDocument.Load(path).Root;
            Console.WriteLine("xml: wrote {0}, {1} bytes, {2} paragraphs, {3} runs", path, new FileInfo(path).Length,
                root.Descendants(w + "p").Count(), root.Descendants(w + "r").Count());
        }
    }
}
