/*
 * Draws one HTML markup string into a PDF and into a Word document, which is saved as RTF and as
 * .docx. It pages a long markup over several PDF pages and measures markup height at two widths.
 * It also draws a form and a picture taken from an embedded resource. The PNG written at the start
 * is referenced from the markup by its path, so it must exist before DrawStringHtml runs.
 */
using System;
using System.Drawing;
using System.IO;
using C1.Pdf;
using C1.Util;
using C1.Word;
using GrapeCity.Documents.Drawing;
using Font = C1.Util.Font;

namespace Example
{
    internal static partial class Program
    {
        // Markup (HTML) drawn into documents and measured: DrawStringHtml and MeasureStringHtml.
        private static void Html(string outDir)
        {
            var font = new Font("Arial", 11);
            byte[] png = MakeImage().Data;
            string picture = Path.Combine(outDir, "html-picture.png");
            File.WriteAllBytes(picture, png);
            // The markup includes a style block with a class rule, headings, inline formatting,
            // both kinds of list, a table with a spanned cell and a rule. It also holds two
            // pictures: one by file path and one as a base64 data URI of the same PNG bytes.
            string markup = "<style>.note { color: red; font-style: italic }</style>" +
                "<h1>Markup</h1><p>Plain <b>bold</b>, <i>italic</i> and <font color=green>green</font> words.</p>" +
                "<h2>Lists and a table</h2><p class=note>Styled by a class.</p>" +
                "<ol><li>first</li><li>second</li></ol><ul><li>apple</li><li>pear</li></ul>" +
                "<table border=1 cellpadding=6><tr><td colspan=2>spanned cell</td></tr><tr><td>left</td><td>right</td></tr></table>" +
                "<hr><p>A file <img src=\"" + picture + "\"> and a data URI <img src=\"data:image/png;base64," +
                Convert.ToBase64String(png) + "\"> picture.</p>";

            var pdf = new C1PdfDocument();
            // The last argument is the offset in the markup to start drawing from, and 0 starts at
            // the beginning.
            pdf.DrawStringHtml(markup, font, Color.Black, new RectangleF(72, 72, 400, 650), 0);
            string file = Path.Combine(outDir, "html.pdf");
            pdf.Save(file);
            Console.WriteLine($"html: wrote {file}, {new FileInfo(file).Length} bytes");

            string text = "";
            for (int i = 1; i <= 30; i++)
                text += $"<p>Paragraph {i} of a long markup.</p>";
            pdf = new C1PdfDocument();
            string offsets = "";
            // Each call draws what fits in the 200pt-high box and returns the offset to resume
            // from, and the loop ends when that offset is float.MaxValue. The for increment runs
            // after each call and appends the returned offset, or " end" for float.MaxValue, so
            // offsets gets one entry per call.
            for (float offset = 0; offset != float.MaxValue; offsets += offset == float.MaxValue ? " end" : $" {offset:0.#}")
            {
                // offsets is empty only before the first call. The first chunk therefore goes on
                // the document's initial page, and every later chunk gets a new page.
                if (offsets.Length > 0)
                    pdf.NewPage();
                offset = pdf.DrawStringHtml(text, font, Color.Black, new RectangleF(72, 72, 300, 200), offset);
            }
            file = Path.Combine(outDir, "html-pages.pdf");
            pdf.Save(file);
            Console.WriteLine($"html: wrote {file}, {pdf.Pages.Count} pages, offsets returned:{offsets}");

            // The width of 300 matches the box used for paging above. The 100pt width shows the
            // height of the same markup when it wraps into a narrower column.
            SizeF one = pdf.MeasureStringHtml("<p>Paragraph one.</p>", font, 300), all = pdf.MeasureStringHtml(text, font, 300);
            SizeF narrow = pdf.MeasureStringHtml(text, font, 100);
            Console.WriteLine($"html: measured one paragraph {one.Height:0.#}pt, thirty {all.Height:0.#}pt high at 300pt, {narrow.Height:0.#}pt at 100pt");

            // ShapesWord2007Compatible is set so that the .docx save writes text boxes as VML, as
            // the printed message notes.
            var word = new C1WordDocument { ShapesWord2007Compatible = true };
            // The box starts at the location of the Word document's ClientRectangle rather than at
            // fixed coordinates.
            word.DrawStringHtml(markup, font, Color.Black, new RectangleF(word.ClientRectangle.Location, new SizeF(400, 650)), 0);
            file = Path.Combine(outDir, "html.rtf");
            word.Save(file);
            string docx = Path.Combine(outDir, "html.docx");
            // The same document is saved twice, and each path's extension picks the format.
            word.Save(docx);
            Console.WriteLine($"html: wrote {file}, {new FileInfo(file).Length} bytes, and {docx} (text boxes as VML), {new FileInfo(docx).Length} bytes");

            pdf = new C1PdfDocument();
            pdf.DrawStringHtml("<form>Name <input type=text value=\"Ann Smith\"><input type=checkbox checked> agree" +
                "<input type=radio checked> yes <input type=radio> no <input type=submit value=\"Send it\">" +
                "<select><option>red</option><option selected>blue</option></select><textarea rows=3 cols=20>Some notes</textarea></form>",
                font, Color.Black, new RectangleF(72, 72, 400, 400), 0);
            file = Path.Combine(outDir, "html-form.pdf");
            pdf.Save(file);
            Console.WriteLine($"html: wrote {file}, a form's controls as pictures");

            Image badge = ResourceLoader.GetImage(typeof(Program).Assembly, "badge.png");
            pdf = new C1PdfDocument();
            pdf.DrawStringHtml("<p>An embedded picture <img src=\"res://badge.png\"> drawn from markup.</p>", font, Color.Black, new RectangleF(72, 72, 400, 100), 0);
            file = Path.Combine(outDir, "html-resource.pdf");
            pdf.Save(file);
            Console.WriteLine($"html: read the resource badge.png ({badge.Width}x{badge.Height} pixels) and wrote {file}");
        }
    }
}
