/*
 * Tests that notes, bookmarks, links, form fields, viewer preferences and signatures made by
 * C1PdfDocument read back correctly through PdfPig. Each test builds a document, saves it with
 * PdfTests.Save, which also runs the qpdf checks, and reopens the bytes with PdfPig. It then
 * inspects the annotations, outline, form or raw catalog tokens. Get reaches catalog entries that
 * PdfPig only exposes as tokens. The signature test instead finds /ByteRange in the raw bytes and
 * verifies the CMS blob against the bytes it covers.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using C1.Pdf;
using UglyToad.PdfPig;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Actions;
using UglyToad.PdfPig.Annotations;
using UglyToad.PdfPig.Outline;
using UglyToad.PdfPig.Tokens;
using Xunit;
using Font = C1.Util.Font;

namespace C1.Word.Tests
{
    public class PdfNotesTests
    {
        // A catalog entry, or an entry of a dictionary it refers to, following indirect references.
        private static IToken Get(PdfDocument doc, params string[] path)
        {
            // Each key is looked up in the current token, starting at the catalog, so every key
            // but the last must name a dictionary or the cast on the next pass fails.
            IToken t = doc.Structure.Catalog.CatalogDictionary;
            foreach (string key in path)
            {
                ((DictionaryToken)t).TryGet(NameToken.Create(key), out t);
                // Entries are often indirect references, so the referenced object is fetched here;
                // without this the next key would be looked up on a reference token and the cast
                // would fail.
                t = t is IndirectReferenceToken r ? doc.Structure.GetObject(r.Data).Data : t;
            }
            return t;
        }

        [Fact]
        public void NotesShowAsAnnotationsWithPopupsAndAppearances()
        {
            var pdf = new C1PdfDocument();
            // A combining accent is a zero-width character in the note's text layout.
            pdf.AddNote(new PdfTextNote { Contents = "Cafe\u0301 note", Font = new Font("Arial", 10), ForeColor = Color.Navy }, new RectangleF(72, 72, 150, 50));
            pdf.AddNote(new PdfLineNote(new PointF(250, 80), new PointF(400, 150)) { ForeColor = Color.Green });
            pdf.AddNote(new PdfSquareNote { FillColor = Color.FromArgb(128, Color.Yellow), Opacity = 50 }, new RectangleF(72, 200, 100, 50));
            pdf.AddNote(new PdfCircleNote { ForeColor = Color.Blue, Thickness = 3 }, new RectangleF(200, 200, 100, 50));
            byte[] data = PdfTests.Save(pdf);
            using (var doc = PdfDocument.Open(data))
            {
                var annots = doc.GetPage(1).GetAnnotations().ToArray();
                // Each note also yields a separate Popup annotation, so dropping those leaves the
                // four notes in the order they were added.
                var notes = annots.Where(a => a.Type != AnnotationType.Popup).ToArray();
                Assert.Equal(new[] { AnnotationType.FreeText, AnnotationType.Line, AnnotationType.Square, AnnotationType.Circle }, notes.Select(a => a.Type));
                // Four popups means each note got its own popup.
                Assert.Equal(4, annots.Count(a => a.Type == AnnotationType.Popup));
                Assert.All(notes, a => Assert.True(a.HasNormalAppearance && a.AnnotationDictionary.Data.ContainsKey("Popup")));
                Assert.Equal("Cafe\u0301 note", notes[0].Content);
                // The text colour in /DA; an opaque line has no /CA; the square's opacity; the circle's border.
                Assert.StartsWith("0 0 0.502 rg", ((StringToken)notes[0].AnnotationDictionary.Data["DA"]).Data);
                Assert.False(notes[1].AnnotationDictionary.Data.ContainsKey("CA"));
                Assert.Equal(0.5, ((NumericToken)notes[2].AnnotationDictionary.Data["CA"]).Double);
                Assert.True(notes[3].AnnotationDictionary.Data.ContainsKey("BS"));
                // Rectangles are given with a top-left origin, but PDF measures from the bottom,
                // so on a 792-point-high page a note at y 72 has its top at 792 - 72 = 720.
                Assert.Equal(72, notes[0].Rectangle.Left, 1);
                Assert.Equal(792 - 72, notes[0].Rectangle.Top, 1);
            }
        }

        [Fact]
        public void BookmarksOnTwoLevelsMakeAnOutlineInOrder()
        {
            var pdf = new C1PdfDocument();
            // The third argument is the y position on the current page, and the second is the
            // nesting level.
            pdf.AddBookmark("Chapter 1", 0, 72);
            pdf.AddBookmark("Section 1.1", 1, 300);
            pdf.NewPage();
            pdf.AddBookmark("Chapter 2", 0, 100);
            pdf.AddBookmark("Section 2.1", 1, 200);
            pdf.AddBookmark("Section 2.2", 1, 400);
            byte[] data = PdfTests.Save(pdf);
            using (var doc = PdfDocument.Open(data))
            {
                Assert.True(doc.TryGetBookmarks(out Bookmarks bookmarks));
                var nodes = bookmarks.GetNodes().Cast<DocumentBookmarkNode>().ToArray();
                Assert.Equal(new[] { "Chapter 1", "Section 1.1", "Chapter 2", "Section 2.1", "Section 2.2" }, nodes.Select(n => n.Title));
                Assert.Equal(new[] { 0, 1, 0, 1, 1 }, nodes.Select(n => n.Level));
                // Bookmarks added after NewPage point to page 2.
                Assert.Equal(new[] { 1, 1, 2, 2, 2 }, nodes.Select(n => n.PageNumber));
                // Each top is 792 minus the y given: 792-72=720, 792-300=492, 792-100=692,
                // 792-200=592, 792-400=392.
                Assert.Equal(new double?[] { 720, 492, 692, 592, 392 }, nodes.Select(n => n.Destination.Coordinates.Top));
                // The root's last item is the last top-level one.
                Assert.Equal("Chapter 2", ((StringToken)((DictionaryToken)Get(doc, "Outlines", "Last")).Data["Title"]).Data);
            }
            // Texts that end in digits, with their levels and positions, stay two bookmarks.
            pdf = new C1PdfDocument();
            pdf.AddBookmark("Step 1", 0, 420);
            pdf.AddBookmark("Step 101", 0, 20);
            using (var doc = PdfDocument.Open(PdfTests.Save(pdf)))
            {
                Assert.True(doc.TryGetBookmarks(out Bookmarks bookmarks));
                Assert.Equal(2, bookmarks.GetNodes().Count());
            }
        }

        [Fact]
        public void LinkGoesToNamedTargetOnAnotherPage()
        {
            var pdf = new C1PdfDocument();
            pdf.AddLink("#part2", new RectangleF(72, 72, 100, 20));
            // This link has no matching target, and Single below expects exactly one link
            // annotation, so an unresolved link must produce none.
            pdf.AddLink("#missing", new RectangleF(72, 120, 100, 20));
            pdf.NewPage();
            pdf.AddTarget("part2", new RectangleF(50, 300, 100, 20));
            byte[] data = PdfTests.Save(pdf);
            using (var doc = PdfDocument.Open(data))
            {
                var link = Assert.Single(doc.GetPage(1).GetAnnotations(), a => a.Type == AnnotationType.Link);
                var dest = ((AbstractGoToAction)link.Action).Destination;
                Assert.Equal(2, dest.PageNumber);
                // The target at y 300 on page 2 lands at 792 - 300 = 492.
                Assert.Equal(792 - 300, dest.Coordinates.Top);
                Assert.Equal(72, link.Rectangle.Left, 1);
                // The named target must also be registered in the catalog's /Dests dictionary.
                Assert.True(((DictionaryToken)Get(doc, "Dests")).Data.ContainsKey("part2"));
            }
        }

        [Fact]
        public void FieldsReadBackWithNamesValuesAndFlags()
        {
            var pdf = new C1PdfDocument();
            pdf.AddField(new PdfTextBox { Name = "name", Text = "Jane" }, new RectangleF(72, 72, 150, 20));
            pdf.AddField(new PdfTextBox { Name = "secret", Text = "pw", Password = true }, new RectangleF(72, 100, 150, 20));
            pdf.AddField(new PdfPushButton { Name = "ok", Text = "OK", Image = WordTests.Picture(20, 10) }, new RectangleF(250, 72, 60, 30));
            pdf.AddField(new PdfRadioButton { Name = "size", Text = "Small" }, new RectangleF(72, 140, 14, 14));
            pdf.AddField(new PdfRadioButton { Name = "size", Text = "Large", Checked = true }, new RectangleF(100, 140, 14, 14));
            var combo = new PdfComboBox { Name = "colour", Text = "Green" };
            combo.Items.AddRange(new[] { "Red", "Green" });
            pdf.AddField(combo, new RectangleF(72, 170, 100, 20));
            var list = new PdfListBox { Name = "fruit", Text = "Pear" };
            list.Items.AddRange(new[] { "Apple", "Pear" });
            pdf.AddField(list, new RectangleF(200, 170, 100, 40));
            // A second field with an existing name throws at AddField, and the six keys checked
            // below show it was not added.
            var error = Assert.Throws<ArgumentException>(() => pdf.AddField(new PdfTextBox { Name = "name" }, new RectangleF(0, 0, 10, 10)));
            Assert.Equal(C1.Pdf.Strings.Errors.DuplicateAcroFieldName, error.Message);
            byte[] data = PdfTests.Save(pdf);
            using (var doc = PdfDocument.Open(data))
            {
                Assert.True(doc.TryGetForm(out var form));
                // ToDictionary would throw on a repeated partial name, so this also checks that
                // the two "size" radio buttons became one field.
                var fields = form.Fields.ToDictionary(f => f.Information.PartialName);
                Assert.Equal(new[] { "name", "secret", "ok", "size", "colour", "fruit" }, fields.Keys);
                Assert.Equal("Jane", ((AcroTextField)fields["name"]).Value);
                // The password field carries that flag and no other.
                Assert.Equal((uint)PdfAcrofieldFlags.Password, fields["secret"].FieldFlags);
                Assert.IsType<AcroPushButtonField>(fields["ok"]);
                var radios = Assert.IsType<AcroRadioButtonsField>(fields["size"]);
                // The children keep their add order: Small unchecked, then Large checked.
                Assert.Equal(new[] { false, true }, radios.Children.Cast<AcroRadioButtonField>().Select(r => r.IsSelected));
                Assert.Equal(new[] { "Red", "Green" }, ((AcroComboBoxField)fields["colour"]).Options.Select(o => o.Name));
                Assert.Equal("Green", ((AcroComboBoxField)fields["colour"]).SelectedOptions.Single());
                Assert.Equal("Pear", ((AcroListBoxField)fields["fruit"]).SelectedOptions.Single());
                // A radio group has no page of its own, so its first child's page is used; every
                // field was placed on page 1.
                Assert.All(fields.Values, f => Assert.Equal(1, f is AcroRadioButtonsField r ? r.Children[0].PageNumber : f.PageNumber));
                // The fonts named by the fields' /DA are in the form's /DR.
                var da = ((StringToken)fields["name"].Dictionary.Data["DA"]).Data.Split(' ')[0].TrimStart('/');
                Assert.True(((DictionaryToken)Get(doc, "AcroForm", "DR", "Font")).Data.ContainsKey(da));
            }
        }

        [Fact]
        public void ViewerPreferencesGoIntoTheCatalogAndRaiseTheVersion()
        {
            var pdf = new C1PdfDocument();
            var prefs = new PdfViewerPreferences { PageLayout = PageLayout.TwoPageLeft, PageMode = PageMode.UseThumbs, HideToolBar = true };
            prefs.Duplex = Duplex.DuplexFlipLongEdge;
            prefs.PrintPageRange = "1-2";
            pdf.ViewerPreferences = prefs;
            pdf.NewPage();
            byte[] data = PdfTests.Save(pdf);
            using (var doc = PdfDocument.Open(data))
            {
                Assert.Equal("TwoPageLeft", ((NameToken)Get(doc, "PageLayout")).Data);
                Assert.Equal("UseThumbs", ((NameToken)Get(doc, "PageMode")).Data);
                // Setting viewer preferences requires the catalog /Version to be 1.7.
                Assert.Equal("1.7", ((NameToken)Get(doc, "Version")).Data);
                Assert.True(((BooleanToken)Get(doc, "ViewerPreferences", "HideToolbar")).Data);
                Assert.Equal("DuplexFlipLongEdge", ((NameToken)Get(doc, "ViewerPreferences", "Duplex")).Data);
                // The range "1-2" is written as the zero-based page pair 0, 1.
                Assert.Equal(new[] { 0.0, 1.0 }, ((ArrayToken)Get(doc, "ViewerPreferences", "PrintPageRange")).Data.Select(t => ((NumericToken)t).Double));
            }
        }

        [Fact]
        public void SignatureValidatesOverTheWholeFile()
        {
            X509Certificate2 cert;
            // A self-signed certificate with its RSA private key, valid from yesterday to
            // tomorrow.
            using (RSA key = RSA.Create(2048))
                cert = new CertificateRequest("CN=Test signer", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                    .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            // The same document is signed once with each handler.
            foreach (SignatureHandler handler in new[] { SignatureHandler.PPKLite, SignatureHandler.PPKMS })
            {
                var pdf = new C1PdfDocument();
                pdf.AddNote(new PdfSquareNote(), new RectangleF(72, 72, 50, 50));
                pdf.AddField(new PdfTextBox { Name = "name", Text = "Jane" }, new RectangleF(72, 150, 150, 20));
                pdf.AddField(new PdfSignature { Certificate = cert, Handler = handler, Reason = "Test" }, new RectangleF(72, 200, 150, 40));
                byte[] data = PdfTests.Save(pdf);
                // Latin-1 maps each byte to one char, so string offsets equal byte offsets in
                // data.
                string text = Encoding.Latin1.GetString(data);
                // /ByteRange holds offset and length of the first signed span, then those of the
                // second; Skip(1) drops the whole-match group.
                int[] range = Regex.Match(text, @"/ByteRange \[(\d+) (\d+) (\d+) (\d+)\]").Groups.Values.Skip(1).Select(g => int.Parse(g.Value)).ToArray();
                // The second signed span must run to the end of the file.
                Assert.Equal(data.Length, range[2] + range[3]);
                // The signed bytes are the whole file minus the gap between the spans, which holds
                // the /Contents value.
                byte[] signedBytes = data.Skip(range[0]).Take(range[1]).Concat(data.Skip(range[2]).Take(range[3])).ToArray();
                // The gap holds the hex string with its angle brackets, so +1 and -2 strip them;
                // with spans ending at 1000 and restarting at 9194, 8192 hex digits are read from
                // offset 1001.
                byte[] contents = Convert.FromHexString(text.Substring(range[1] + 1, range[2] - range[1] - 2));
                bool detached = handler == SignatureHandler.PPKLite;
                // PPKLite stores a detached signature, so the signed bytes are given as content;
                // PPKMS embeds its content in the blob.
                var cms = detached ? new SignedCms(new ContentInfo(signedBytes), true) : new SignedCms();
                cms.Decode(contents);
                // Passing true checks only the signature, not a chain, since the certificate is
                // self-signed.
                cms.CheckSignature(true);
                if (!detached)
                {
                    // adbe.pkcs7.sha1: the SHA-1 digest of the ranges, signed with SHA-1.
                    Assert.Equal(SHA1.HashData(signedBytes), cms.ContentInfo.Content);
                    Assert.Equal("1.3.14.3.2.26", cms.SignerInfos[0].DigestAlgorithm.Value);
                }
            }
            // Loading only the raw certificate bytes gives a certificate without its private key,
            // which PdfSignature refuses.
            var noKey = X509CertificateLoader.LoadCertificate(cert.RawData);
            Assert.Throws<ArgumentException>(() => new PdfSignature { Certificate = noKey });
        }
    }
}
