using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using C1.Word;
using C1.Word.Objects;
using GrapeCity.Documents.Imaging;
using Xunit;
using Font = C1.Util.Font;
using FontStyle = C1.Util.FontStyle;
using Image = GrapeCity.Documents.Drawing.Image;

namespace C1.Word.Tests
{
	public class RtfLoadTests
	{
		private static byte[] Png(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			new GcBitmap(width, height).SaveAsPng(png);
			return png.ToArray();
		}

		private static C1WordDocument Load(string rtf)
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

		private static string SaveText(C1WordDocument doc)
		{
			MemoryStream text = new MemoryStream();
			doc.Save(text, FileFormat.Text);
			return Encoding.UTF8.GetString(text.ToArray());
		}

		// The tables (cell texts), pictures (size and pixels), sections and header/footer texts of a document.
		private static string Describe(C1WordDocument doc)
		{
			IEnumerable<string> items = All(doc.MainSection).Select(o =>
				o is RtfTable t ? "table " + string.Join("|", t.Rows.Cast<RtfRow>().Select(r => string.Join(",", r.Cells.Cast<RtfCell>().Select(c => Text(c.Content))))) :
				o is RtfPicture p ? $"picture {p.Width:0.#}x{p.Height:0.#} {p.Image.Width}x{p.Image.Height}" :
				o is RtfSection ? "section" : o is RtfPageBreak ? "page" : o is RtfHyperlink h ? "link " + h.Target + " " + h.ValueText :
				o is RtfPageField ? "PAGE" : null).Where(s => s != null);
			return string.Join("; ", items) + "; header " + Text(doc.MainSection.Header) + "; footer " + Text(doc.MainSection.Footer);
		}

		[Fact]
		public void LoadsHandWrittenRtf()
		{
			C1WordDocument doc = Load(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\froman Times New Roman;}{\f1\fswiss Arial;}}
{\colortbl;\red255\green0\blue0;\red0\green0\blue255;}
\pard\plain\f0\fs24 Plain \b bold\b0  and \i italic\i0  text.\par
\pard\plain\f1\fs20\cf1 Arial caf\'e9 \u8364? red.\par
\pard\plain{\*\bkmkstart intro}Marked{\*\bkmkend intro}\par
\pard\plain{\field{\*\fldinst HYPERLINK ""https://example.com/""}{\fldrslt\cf2\ul Example}}\par
\pard\plain Page {\field{\*\fldinst PAGE}{\fldrslt 1}}\par
\trowd\cellx2000\cellx4000\pard\intbl A1\cell B1\cell\row
\trowd\cellx2000\cellx4000\pard\intbl A2\cell B2\cell\row
\pard{\pict\pngblip\picwgoal240\pichgoal120 " + Convert.ToHexString(Png(16, 8)) + @"}\par}");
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
		}

		[Fact]
		public void RoundTripKeepsTextTablesAndPictures()
		{
			C1WordDocument doc = new C1WordDocument();
			Font arial = new Font("Arial", 14, FontStyle.Bold), times = new Font("Times New Roman", 11);
			RtfParagraph title = new RtfParagraph();
			title.Add(new RtfString("Title", arial) { ForeColor = Color.Blue });
			title.Add(new RtfString(" and café text", times) { ForeColor = Color.DarkRed });
			RtfHyperlink link = new RtfHyperlink(title) { Target = "https://example.com/" };
			link.Add(new RtfString("a link", times));
			title.Add(link);
			doc.MainSection.Add(title);
			RtfTable table = new RtfTable(2, 2);
			for (int r = 0; r < 2; r++)
				for (int c = 0; c < 2; c++)
				{
					RtfParagraph cell = new RtfParagraph();
					cell.Add(new RtfString($"R{r}C{c}", times));
					table.Rows[r].Cells[c].Content.Add(cell);
				}
			doc.MainSection.Add(table);
			RtfParagraph picture = new RtfParagraph();
			picture.Add(new RtfPicture(Image.FromStream(new MemoryStream(Png(20, 10)))));
			doc.MainSection.Add(picture);
			doc.NewPage();
			RtfParagraph second = new RtfParagraph();
			second.Add(new RtfString("Second page", times));
			doc.MainSection.Add(second);
			RtfParagraph header = new RtfParagraph(), footer = new RtfParagraph();
			header.Add(new RtfString("Header", times));
			footer.Add(new RtfString("Page ", times));
			footer.Add(new RtfPageField(footer));
			doc.MainSection.Header.Add(header);
			doc.MainSection.Footer.Add(footer);
			RtfSection section = new RtfSection(doc.MainSection);
			doc.MainSection.Add(section);
			RtfParagraph last = new RtfParagraph();
			last.Add(new RtfString("Second section", arial));
			section.Add(last);

			MemoryStream first = new MemoryStream();
			doc.Save(first, FileFormat.Rtf);
			C1WordDocument loaded = Load(Encoding.ASCII.GetString(first.ToArray()));
			MemoryStream again = new MemoryStream();
			loaded.Save(again, FileFormat.Rtf);
			C1WordDocument reloaded = Load(Encoding.ASCII.GetString(again.ToArray()));

			Assert.Equal("table R0C0,R0C1|R1C0,R1C1; picture 15x7.5 20x10; page; section; header Header; footer Page ",
				Describe(doc).Replace("link https://example.com/ a link; ", "").Replace("PAGE; ", ""));
			Assert.Equal(Describe(doc), Describe(loaded));
			Assert.Equal(Describe(doc), Describe(reloaded));
			Assert.Equal(SaveText(doc), SaveText(loaded));
			Assert.Equal(SaveText(doc), SaveText(reloaded));
		}

		[Fact]
		public void KeepsSpacesAndParagraphsOfEachPar()
		{
			// Spaces between and after groups; a \par under no \pard ends its paragraph.
			C1WordDocument doc = Load(@"{\rtf1{\fonttbl{\f0 Arial;}}{\colortbl;\red255\green0\blue0;}\f0 plain {\b bold} {\cf1 red} and\par second}");
			Assert.Equal("plain bold red and" + Environment.NewLine + "second" + Environment.NewLine, SaveText(doc));

			// Runs that start or end with spaces: the writer puts its delimiter space before a run's own.
			C1WordDocument spaced = new C1WordDocument();
			RtfParagraph para = new RtfParagraph();
			para.Add(new RtfString(" lead", new Font("Arial", 10)));
			para.Add(new RtfString(" mid ", new Font("Arial", 10, FontStyle.Bold)));
			para.Add(new RtfString("tail  ", new Font("Times New Roman", 12)));
			spaced.MainSection.Add(para);
			MemoryStream rtf = new MemoryStream();
			spaced.Save(rtf, FileFormat.Rtf);
			C1WordDocument loaded = Load(Encoding.ASCII.GetString(rtf.ToArray()));
			Assert.Equal(new[] { " lead", " mid ", "tail  " }, All(loaded.MainSection).OfType<RtfString>().Select(s => s.Text).Where(s => s.Length > 0));
		}

		[Fact]
		public void NotRtfGivesIncorrectRtf()
		{
			string file = Path.Combine(Path.GetTempPath(), "rtfload-" + Guid.NewGuid() + ".rtf");
			File.WriteAllText(file, "Just a line of text.");
			try
			{
				Exception ex = Assert.ThrowsAny<Exception>(() => new C1WordDocument().Load(file));
				Assert.Equal(Strings.Errors.IncorrectRtf, ex.Message);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void SkipsUnknownWordsAndIgnorableGroups()
		{
			C1WordDocument doc = Load("{\\rtf1{\\fonttbl{\\f0 Arial;}}{\\*\\foo head}\\unknown\\pard A {\\*\\bar junk}\\bogus7 B\tC\\par}");
			Assert.Equal("A B\tC", Text(doc.MainSection));
		}
	}
}
