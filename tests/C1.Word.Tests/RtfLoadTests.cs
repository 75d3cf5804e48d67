using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using C1.Word;
using C1.Word.Objects;
using Xunit;
using Font = C1.Util.Font;
using FontStyle = C1.Util.FontStyle;

namespace C1.Word.Tests
{
	public class RtfLoadTests
	{
		internal static C1WordDocument Load(string rtf)
		{
			C1WordDocument doc = new C1WordDocument();
			doc.Load(new MemoryStream(Encoding.ASCII.GetBytes(rtf)), FileFormat.Rtf);
			return doc;
		}

		// Every object of the content, tables' cells included.
		private static IEnumerable<object> All(IEnumerable content)
		{
			foreach (object o in content)
			{
				yield return o;
				IEnumerable inner = o is RtfTable t ? t.Rows.Cast<RtfRow>().SelectMany(r => r.Cells.Cast<RtfCell>()).Select(c => c.Content)
					: o as IEnumerable;
				if (inner != null)
					foreach (object x in All(inner))
						yield return x;
			}
		}

		private static string Text(IEnumerable content)
		{
			return string.Concat(All(content).OfType<RtfString>().Select(s => s.Text));
		}

		// The tables (cell texts), pictures (size and pixels), sections and header/footer texts of a document.
		private static string Describe(C1WordDocument doc)
		{
			IEnumerable<string> items = All(doc.MainSection).Select(o =>
				o is RtfTable t ? "table " + string.Join("|", t.Rows.Cast<RtfRow>().Select(r => string.Join(",", r.Cells.Cast<RtfCell>().Select(c => Text(c.Content))))) :
				o is RtfPicture p ? $"picture {p.Width:0.#}x{p.Height:0.#} {p.Image.Width}x{p.Image.Height}" :
				o is RtfSection ? "section" : o is RtfPageBreak ? "page" : o is RtfHyperlink h ? "link " + h.Target + " " + h.ValueText : null).Where(s => s != null);
			return string.Join("; ", items) + "; header " + Text(doc.MainSection.Header) + "; footer " + Text(doc.MainSection.Footer);
		}

		[Fact]
		public void LoadsHandWrittenRtf()
		{
			C1WordDocument doc = Load(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\froman Times New Roman;}{\f1\fswiss Arial;}}
{\colortbl;\ctint255\red255\green0\blue0;\red0\green0\blue255;}
\pard\plain\f0\fs24 Plain \b bold\b0  and \i italic\i0  text.\par
\pard\plain\f1\fs20\cf1 Arial caf\'e9 \u8364? red.\par
\pard\plain{\*\bkmkstart intro}Marked{\*\bkmkend intro}\par
\pard\plain{\field{\*\fldinst HYPERLINK ""https://example.com/""}{\fldrslt\cf2\ul Example}}\par
\pard\plain Page {\field{\*\fldinst PAGE}{\fldrslt 1}}\par
\trowd\cellx2000\cellx4000\pard\intbl A1\cell B1\cell\row
\trowd\cellx2000\cellx4000\pard\intbl A2\cell B2\cell\row
\pard{\pict\pngblip\picwgoal240\pichgoal120 " + Convert.ToHexString(WordTests.Picture(16, 8).Data) + @"}\par}");
			List<object> all = All(doc.MainSection).ToList();

			Assert.Equal(new[] { "Plain bold and italic text.", "Arial café € red.", "Marked", "Example", "Page ", "" },
				doc.MainSection.Content.OfType<RtfParagraph>().Select(p => Text(p)));
			Dictionary<string, RtfString> runs = all.OfType<RtfString>().Where(s => s.Text.Length > 0).ToDictionary(s => s.Text);
			Assert.True(runs["bold"].Font.Bold && !runs["bold"].Font.Italic && runs["italic"].Font.Italic);
			Assert.Equal("Times New Roman", runs["bold"].Font.Name);
			Assert.Equal(("Arial", 10f, Color.Red.ToArgb()), (runs["Arial café € red."].Font.Name, runs["Arial café € red."].Font.Size, runs["Arial café € red."].ForeColor.ToArgb()));
			// \plain and the bookmark group give the default font and colour back
			Assert.Equal("Times New Roman", runs["Marked"].Font.Name);
			Assert.NotEqual(Color.Red.ToArgb(), runs["Marked"].ForeColor.ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), runs["Example"].ForeColor.ToArgb());
			Assert.Equal("table A1,B1|A2,B2; picture 12x6 16x8", string.Join("; ", Describe(doc).Split("; ").Where(s => s.StartsWith("table") || s.StartsWith("picture"))));
			Assert.Equal("intro", all.OfType<RtfBookmarkStart>().Single().Name);
			RtfHyperlink link = all.OfType<RtfHyperlink>().Single();
			Assert.Equal(("https://example.com/", "Example"), (link.Target, link.ValueText));
			Assert.Single(all.OfType<RtfPageField>());
			// A second load into the same document keeps nothing of the first, such as its list table.
			doc = Load(@"{\rtf1{\*\listtable{\list\listtemplateid1{\listlevel{\leveltext\'01\u8226 ?;}}\listid5}}\pard\ls1 item\par}");
			Assert.Contains("listtable", WordTests.SaveAs(doc, ".rtf"));
			doc.Load(new MemoryStream(Encoding.ASCII.GetBytes(@"{\rtf1\pard plain\par}")), FileFormat.Rtf);
			Assert.DoesNotContain("listtable", WordTests.SaveAs(doc, ".rtf"));
			// A list text with no list table is written as it was read.
			doc = Load(@"{\rtf1\pard{\listtext 1.\tab}\ls1\ilvl0 Item\par}");
			Assert.Contains("Item", WordTests.SaveAs(doc, ".rtf"));
			Assert.Contains("Item", WordTests.SaveAs(doc, ".txt"));
			// A later row's cell edge between earlier ones makes a column in order: A1 and B2 span two, A2 one.
			RtfTable table = Load(@"{\rtf1\trowd\cellx2000\cellx4000\pard\intbl A1\cell B1\cell\row
\trowd\cellx1000\cellx4000\pard\intbl A2\cell B2\cell\row}").MainSection.Content.OfType<RtfTable>().Single();
			Assert.Equal(new[] { 2, 1, 2 }, new[] { table[0, 0].MergedColumns, table[1, 0].MergedColumns, table[1, 1].MergedColumns });
		}

		[Fact]
		public void RoundTripKeepsTextTablesAndPictures()
		{
			C1WordDocument doc = WordTests.Document();
			RtfParagraph first = (RtfParagraph)doc.MainSection.Content[0];
			RtfHyperlink link = new RtfHyperlink(first) { Target = "https://example.com/" };
			link.Add(new RtfString("a café link"));
			first.Add(link);
			C1WordDocument loaded = Load(WordTests.SaveAs(doc, ".rtf"));
			C1WordDocument reloaded = Load(WordTests.SaveAs(loaded, ".rtf"));

			// The merged-away cell's text is not written.
			Assert.Equal("link https://example.com/ a café link; page; table c00,,c02|c10,c11,c12; picture 24x12 32x16; section; header Head; footer Foot", Describe(loaded));
			Assert.Equal(Describe(loaded), Describe(reloaded));
			Assert.Equal(WordTests.SaveAs(doc, ".txt"), WordTests.SaveAs(loaded, ".txt"));
			Assert.Equal(WordTests.SaveAs(doc, ".txt"), WordTests.SaveAs(reloaded, ".txt"));
		}

		[Fact]
		public void KeepsSpacesAndParagraphsOfEachPar()
		{
			// Spaces between and after groups; a \par under no \pard ends its paragraph.
			C1WordDocument doc = Load(@"{\rtf1{\fonttbl{\f0 Arial;}}{\colortbl;\red255\green0\blue0;}\f0 plain {\b bold} {\cf1 red} and\par second}");
			Assert.Equal("plain bold red and" + Environment.NewLine + "second" + Environment.NewLine, WordTests.SaveAs(doc, ".txt"));
			// Quotes and dashes are saved as their characters, a tab as it is.
			doc = Load(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\pard \ldblquote Hi\rdblquote  \endash  it\rquote s\tab ok\par}");
			Assert.Equal("“Hi” – it’s\tok" + Environment.NewLine, WordTests.SaveAs(doc, ".txt"));

			// Runs that start or end with spaces: the writer puts its delimiter space before a run's own.
			C1WordDocument spaced = new C1WordDocument();
			RtfParagraph para = new RtfParagraph();
			para.Add(new RtfString(" lead", new Font("Arial", 10)));
			para.Add(new RtfString(" mid ", new Font("Arial", 10, FontStyle.Bold)));
			para.Add(new RtfString("tail  ", new Font("Times New Roman", 12)));
			spaced.MainSection.Add(para);
			C1WordDocument loaded = Load(WordTests.SaveAs(spaced, ".rtf"));
			Assert.Equal(new[] { " lead", " mid ", "tail  " }, Runs(loaded));
		}

		[Fact]
		public void ReadsUnicodeEscapesWithoutTheirFallbacks()
		{
			// A \uN after a control word's delimiter space is read; its fallback, a ? or a \'hh, is skipped.
			Assert.Equal(new[] { "От", " xОy" }, Runs(Load(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\pard{\b \u1054 ?\u1090 ?} x\u1054 ?y\par}")));
			Assert.Equal(new[] { "Zoë!" }, Runs(Load(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\pard Zo\u235\'eb!\par}")));
			// A 16-bit value above 32767 is read in its unsigned form as in its negative one.
			foreach (string n in new[] { "35486", "-30050" })
				Assert.Equal(new[] { "日本語 text" }, Runs(Load(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\pard \u26085 ?\u26412 ?\u" + n + @" ? text\par}")));

			C1WordDocument doc = new C1WordDocument();
			RtfParagraph para = new RtfParagraph();
			para.Add(new RtfString("Отчёт за квартал", new Font("DejaVu Serif", 14, FontStyle.Bold)));
			para.Add(new RtfString("Ελληνικά και", new Font("Arial", 10)));
			para.Add(new RtfString(" русский", new Font("Arial", 10, FontStyle.Italic)));
			doc.MainSection.Add(para);
			Assert.Equal(Runs(doc), Runs(Load(WordTests.SaveAs(doc, ".rtf"))));
		}

		private static IEnumerable<string> Runs(C1WordDocument doc)
		{
			return All(doc.MainSection).OfType<RtfString>().Select(s => s.Text).Where(s => s.Length > 0);
		}

		[Fact]
		public void NotRtfFailsAndUnknownWordsAndIgnorableGroupsAreSkipped()
		{
			Assert.Equal(Strings.Errors.IncorrectRtf, Assert.ThrowsAny<Exception>(() => Load("Just a line of text.")).Message);
			C1WordDocument doc = Load("{\\rtf1\\deflang1024{\\fonttbl{\\f0 Arial;}}{\\*\\foo head}\\unknown\\pard A {\\*\\bar junk}\\bogus7 B\tC\\par}");
			Assert.Equal("A B\tC", Text(doc.MainSection));
		}
	}
}
