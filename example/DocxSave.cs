using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using C1.Word;
using C1.Util;
using C1.Word.Canvas;
using C1.Word.Objects;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using Font = C1.Util.Font;

namespace Example
{
    internal static partial class Program
    {
        // Saving a C1WordDocument as DOCX (OpenXml).
        private static void DocxSave(string outDir)
        {
            string file = Path.Combine(outDir, "document.docx");
            MakeDocxDocument(false).Save(file);
            using (var zip = ZipFile.OpenRead(file))
                Console.WriteLine($"docx: wrote {file}, {zip.Entries.Count} parts, {new FileInfo(file).Length} bytes");

            string vml = Path.Combine(outDir, "document-vml.docx");
            MakeDocxDocument(true).Save(vml);
            using (var zip = ZipFile.OpenRead(vml))
            using (var reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
                Console.WriteLine($"docx: wrote {vml}, shapes as VML: {reader.ReadToEnd().Contains("<v:group")}");
        }

        // Runs in two fonts and colours, alignment, a page break, a second section with header and footer,
        // a table with a merged cell, a picture, a canvas with shapes, a bookmark and document info.
        private static C1WordDocument MakeDocxDocument(bool vml)
        {
            var doc = new C1WordDocument { ShapesWord2007Compatible = vml };
            doc.Info.Title = "DOCX sample";
            doc.Info.Author = "Example";
            doc.Info.Subject = "Saving as DOCX";
            doc.Info.Keywords = new[] { "word", "docx" };
            RtfSection body = doc.MainSection;

            var p = new RtfParagraph(body) { Alignment = RtfHorizontalAlignment.Center };
            p.Add(new RtfBookmarkStart("start"));
            p.Add(new RtfString("Bold title ", new Font("Arial", 16, FontStyle.Bold)) { ForeColor = Color.DarkBlue });
            p.Add(new RtfString("and a red run", new Font("Courier New", 10)) { ForeColor = Color.Red });
            p.Add(new RtfBookmarkEnd("start"));
            body.Add(p);
            doc.NewPage();

            var table = new RtfTable(2, 3);
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 3; c++)
                {
                    var cp = new RtfParagraph(table[r, c].Content);
                    cp.Add(new RtfString($"cell {r}.{c}"));
                    table[r, c].Content.Add(cp);
                }
            table[0, 0].SetMerged(1, 2);
            body.Add(table);

            var bitmap = new GcBitmap(40, 30);
            using (var g = new GcGraphics(bitmap))
                g.FillRectangle(new RectangleF(5, 5, 30, 20), Color.SteelBlue);
            body.Add(new RtfPicture(bitmap.ToImage()));

            var canvas = new RtfDrawingCanvas(body) { Rectangle = new RectangleF(0, 0, 300, 150) };
            canvas.AddShape(new RectangleShape(200, 200, 2000, 1200));
            canvas.AddShape(new EllipseShape(2400, 200, 4000, 1600));
            canvas.AddShape(new LineShape(200, 2000, 5000, 2800));
            canvas.AddShape(new TextBoxShape("in a box", 3000, 1800, 1800, 600));
            body.Add(canvas);

            var section = new RtfSection(body);
            body.Add(section);
            var sp = new RtfParagraph(section) { Alignment = RtfHorizontalAlignment.Right };
            sp.Add(new RtfString("Second section"));
            section.Add(sp);
            var hp = new RtfParagraph(section.Header);
            hp.Add(new RtfString("Header text"));
            section.Header.Add(hp);
            var fp = new RtfParagraph(section.Footer);
            fp.Add(new RtfString("Footer text"));
            section.Footer.Add(fp);
            return doc;
        }
    }
}
