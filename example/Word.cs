/*
 * Builds the shared sample Word document and saves it as RTF and as text. It then checks page
 * setup by counting PageAdded events on a Letter landscape document. BuildWordDocument is also
 * used by the DOCX save, DOCX load and RTF load jobs. Changing its content changes their printed
 * results, and the DOCX round trip expects exactly one drawing canvas.
 */
using System;
using System.Drawing;
using System.IO;
using C1.Util;
using C1.Word;
using C1.Word.Canvas;
using C1.Word.Objects;
using GrapeCity.Documents.Common;
using Font = C1.Util.Font;

namespace Example
{
    internal static partial class Program
    {
        // Word documents built in code (C1.Word.C1WordDocument), saved as RTF and as text.
        private static void Word(string outDir)
        {
            C1WordDocument doc = BuildWordDocument();
            string rtf = Path.Combine(outDir, "document.rtf");
            doc.Save(rtf);
            Console.WriteLine($"word: wrote {rtf}, {new FileInfo(rtf).Length} bytes: runs, a table, a picture, a canvas, a bookmark and the document info");
            string text = Path.Combine(outDir, "document.txt");
            doc.Save(text);
            // Newlines in the text file are replaced by " | " so its whole content prints on one
            // console line.
            Console.WriteLine($"word: wrote {text}: {File.ReadAllText(text).Replace(Environment.NewLine, " | ").Trim()}");
            var setup = new C1WordDocument { PaperKind = PaperKind.Letter, Landscape = true };
            int pages = 0;
            // The handler counts only pages added after it is attached, so the printed count
            // covers the NewPage call alone.
            setup.PageAdded += (s, e) => pages++;
            setup.NewPage();
            Console.WriteLine($"word: Letter landscape page {setup.PageSize.Width}x{setup.PageSize.Height} (1/96 inch), {pages} page added by NewPage");
        }

        // The document of the RTF-save job: runs in two fonts and colours with bold, italic and underline,
        // alignment and indents, a bookmark, Cyrillic and Greek text, a header and a footer, a page break, a table with a merged cell,
        // a picture, a canvas of shapes, a second section and the document information.
        private static C1WordDocument BuildWordDocument(bool vml = false)
        {
            // vml sets ShapesWord2007Compatible. The DOCX save job passes true to get its shapes
            // written as VML.
            var doc = new C1WordDocument { ShapesWord2007Compatible = vml };
            doc.Info.Title = "Example document";
            doc.Info.Author = "Example author";
            doc.Info.Subject = "Jobs";
            doc.Info.Keywords = new[] { "word", "rtf" };
            // body is the main section. Every paragraph is built with an owner passed in and then
            // added to a content collection.
            RtfSection body = doc.MainSection;

            // Alignment and the indents apply to the whole paragraph, while each RtfString carries
            // its own font, colour or underline.
            var p = new RtfParagraph(body) { Alignment = RtfHorizontalAlignment.Center, LeftIndent = 36, RightIndent = 18 };
            p.Add(new RtfString("Bold red Arial, ", new Font("Arial", 14, FontStyle.Bold)) { ForeColor = Color.Red });
            p.Add(new RtfString("italic blue Courier, ", new Font("Courier New", 10, FontStyle.Italic)) { ForeColor = Color.Blue });
            p.Add(new RtfString("underlined.", new Font("Arial", 12), RtfUnderlineStyle.Single));
            body.Add(p);
            // The bookmark start and end are separate body items placed around the paragraph they
            // mark, and they share the name "intro".
            body.Add(new RtfBookmarkStart("intro"));
            body.Add(Para(body, "A bookmarked paragraph."));
            body.Add(new RtfBookmarkEnd("intro"));
            body.Add(Para(body, "Отчёт за квартал, Ελληνικά."));
            // The header and footer paragraphs are created with body as owner, but they are added
            // to the header and footer content instead of the body.
            body.Header.Content.Add(Para(body, "Header text"));
            body.Footer.Content.Add(Para(body, "Footer text"));

            doc.NewPage();
            // The table has 2 rows and 3 columns, which matches the loop bounds that fill all six
            // cells.
            var table = new RtfTable(2, 3);
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 3; c++)
                    table[r, c].Content.Add(Para(body, $"cell {r},{c}"));
            table[0, 0].SetMerged(1, 2);
            body.Add(table);

            var picture = new RtfParagraph(body);
            picture.Add(new RtfPicture(MakeImage()));
            body.Add(picture);

            // The canvas is 300x150, while the shape coordinates below lie in a much larger number
            // range. Shapes are added in the order they are drawn.
            var canvas = new RtfDrawingCanvas(body) { Rectangle = new RectangleF(0, 0, 300, 150) };
            canvas.AddShape(new RectangleShape(200, 200, 2000, 1200));
            canvas.AddShape(new EllipseShape(2400, 200, 4000, 1400));
            canvas.AddShape(new LineShape(200, 1600, 4000, 2600));
            canvas.AddShape(new TextBoxShape("In a box", 4200, 200, 1600, 800));
            body.Add(canvas);

            // The second section is added to body's content and holds its own paragraph, owned by
            // that section.
            var second = new RtfSection(body);
            body.Add(second);
            second.Add(Para(second, "The second section."));
            return doc;
        }

        /// <summary>
        /// Builds a paragraph holding one run. The run is made without a font argument, and owner
        /// is passed to the paragraph constructor.
        /// </summary>
        private static RtfParagraph Para(RtfObject owner, string text)
        {
            var p = new RtfParagraph(owner);
            p.Add(new RtfString(text));
            return p;
        }
    }
}
