/*
 * Builds a two-page PDF with annotations, outline bookmarks, a link to a named target, form fields
 * and viewer preferences. It then builds a separate one-page PDF and signs it with a self-signed
 * certificate made on the spot. The link on page 1 names "#part2", which AddTarget registers on
 * page 2 before Save.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using C1.Pdf;
using C1.Util;
using Font = C1.Util.Font;

namespace Example
{
    internal static partial class Program
    {
        // PDF notes, outline, named targets and links, form fields, viewer preferences and signatures.
        private static void PdfNotes(string outDir)
        {
            var pdf = new C1PdfDocument();
            var font = new Font("Arial", 12);
            pdf.DrawString("Notes, fields and a link to page 2", font, Color.Black, new PointF(72, 40));
            // Most notes are placed by the rectangle passed to AddNote. The line note takes its
            // two end points in its constructor and is added without a rectangle.
            pdf.AddNote(new PdfTextNote { Contents = "A free-text note", Font = font, ForeColor = Color.Navy }, new RectangleF(72, 72, 160, 60));
            pdf.AddNote(new PdfLineNote(new PointF(260, 80), new PointF(400, 130)) { ForeColor = Color.Green, Thickness = 3 });
            pdf.AddNote(new PdfSquareNote { FillColor = Color.FromArgb(128, Color.Yellow), Opacity = 50 }, new RectangleF(72, 160, 100, 60));
            pdf.AddNote(new PdfCircleNote { ForeColor = Color.Blue, Thickness = 2 }, new RectangleF(200, 160, 100, 60));
            Console.WriteLine("pdf notes: a text, a line, a square and a circle note on page 1");

            // The second argument is the outline level. The level 1 entries "Notes" and "Fields"
            // follow "Chapter 1", and "Chapter 2" is added after NewPage at level 0. The positions
            // 40, 72, 260 and 100 match where the related content is drawn.
            pdf.AddBookmark("Chapter 1", 0, 40);
            pdf.AddBookmark("Notes", 1, 72);
            pdf.AddBookmark("Fields", 1, 260);
            // The link rectangle covers the heading drawn at (72, 40). The leading # refers to a
            // name inside the document, which AddTarget defines below.
            pdf.AddLink("#part2", new RectangleF(72, 40, 200, 14));
            pdf.AddField(new PdfTextBox { Name = "name", Text = "Jane Doe" }, new RectangleF(72, 260, 160, 20));
            pdf.AddField(new PdfPushButton { Name = "ok", Text = "OK", Image = MakeImage() }, new RectangleF(250, 260, 60, 30));
            // Both radio buttons have the Name "size", which puts them in one group. Only "Large"
            // is Checked.
            pdf.AddField(new PdfRadioButton { Name = "size", Text = "Small" }, new RectangleF(72, 300, 14, 14));
            pdf.AddField(new PdfRadioButton { Name = "size", Text = "Large", Checked = true }, new RectangleF(100, 300, 14, 14));
            // The combo box and the list box each start with a Text that is one of their Items.
            var combo = new PdfComboBox { Name = "colour", Text = "Red" };
            combo.Items.AddRange(new[] { "Red", "Green", "Blue" });
            pdf.AddField(combo, new RectangleF(72, 330, 100, 20));
            var list = new PdfListBox { Name = "fruit", Text = "Pear" };
            list.Items.AddRange(new[] { "Apple", "Pear", "Plum" });
            pdf.AddField(list, new RectangleF(200, 330, 100, 50));
            pdf.NewPage();
            pdf.AddBookmark("Chapter 2", 0, 100);
            pdf.AddTarget("part2", new RectangleF(72, 100, 200, 20));
            pdf.DrawString("Part 2", font, Color.Black, new PointF(72, 100));
            // These values are written into the file as preferences for the viewer. PrintPageRange
            // "1-2" covers both pages.
            pdf.ViewerPreferences.PageLayout = PageLayout.TwoPageLeft;
            pdf.ViewerPreferences.PageMode = PageMode.UseOutlines;
            pdf.ViewerPreferences.HideToolBar = true;
            pdf.ViewerPreferences.Duplex = Duplex.DuplexFlipLongEdge;
            pdf.ViewerPreferences.PrintPageRange = "1-2";
            string file = Path.Combine(outDir, "notes.pdf");
            pdf.Save(file);
            Console.WriteLine($"pdf outline: 4 bookmarks on 2 levels across 2 pages in {file}");
            Console.WriteLine("pdf links: a link on page 1 to the named target 'part2' on page 2");
            Console.WriteLine("pdf fields: a text box, a push button with an image, 2 radio buttons in one group, a combo box and a list box");
            Console.WriteLine($"pdf viewer preferences: two pages, outline shown, no toolbar, duplex, pages 1-2 printed, {new FileInfo(file).Length} bytes");

            // Save happens inside the using block, while the generated key is not yet disposed.
            // The certificate made from the request is paired with this key.
            using (RSA key = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=Example signer", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var signed = new C1PdfDocument();
                signed.DrawString("Signed document", font, Color.Black, new PointF(72, 72));
                // The certificate is valid from one day before now to one day after, so it is
                // valid at the moment of signing.
                var signature = new PdfSignature { Certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)), Handler = SignatureHandler.PPKLite, Reason = "Example" };
                signed.AddField(signature, new RectangleF(72, 100, 150, 40));
                file = Path.Combine(outDir, "signed.pdf");
                signed.Save(file);
                Console.WriteLine($"pdf signature: signed {file} ({new FileInfo(file).Length} bytes) with a self-signed certificate");
            }
        }
    }
}
