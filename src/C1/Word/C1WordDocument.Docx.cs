using System;
using System.Collections;
using System.Drawing;
using System.IO;
using C1.Word.Objects;
using C1.Zip;

namespace C1.Word
{
	public partial class C1WordDocument
	{
		/// <summary>
		/// Gets or sets whether shapes are saved to DOCX in the Word 2007 form (VML) rather than as DrawingML.
		/// </summary>
		public bool ShapesWord2007Compatible { get; set; }

		/// <summary>
		/// Gets the name of the application that creates the document.
		/// </summary>
		public string Creator
		{
			get { return _section.Generator; }
		}

		/// <summary>
		/// Gets the bookmarks of the document.
		/// </summary>
		public RtfBookmarkCollection Bookmarks
		{
			get { return _section.Bookmarks; }
		}

		internal RtfFontCollection Fonts
		{
			get { return _section.FontTable; }
		}

		// Hanging indent of list levels, carried from the numbering into the paragraphs.
		internal float ListLevelIndent { get; set; }

		// The default theme colours: lt1, dk1, lt2, dk2, accent1..6, hlink, folHlink.
		internal static Color[] DefaultThemeColors =
		{
			Color.FromArgb(0xFF, 0xFF, 0xFF), Color.FromArgb(0, 0, 0), Color.FromArgb(0xEE, 0xEC, 0xE1), Color.FromArgb(0x1F, 0x49, 0x7D),
			Color.FromArgb(0x4F, 0x81, 0xBD), Color.FromArgb(0xC0, 0x50, 0x4D), Color.FromArgb(0x9B, 0xBB, 0x59), Color.FromArgb(0x80, 0x64, 0xA2),
			Color.FromArgb(0x4B, 0xAC, 0xC6), Color.FromArgb(0xF7, 0x96, 0x46), Color.FromArgb(0, 0, 0xFF), Color.FromArgb(0x80, 0, 0x80)
		};

		private static readonly string[] s_schemeNames =
		{
			"bg1", "tx1", "bg2", "tx2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink",
			"lt1", "dk1", "lt2", "dk2"
		};

		// Scheme colour name -> index into DefaultThemeColors (unknown names give dk1).
		internal static int SchemeColorIndex(string schemeName)
		{
			int i = Array.IndexOf(s_schemeNames, schemeName);
			return i < 0 ? 1 : i < 12 ? i : i - 12;
		}

		// Applies lumMod (a positive factor) or shade (a negative one) to a scheme colour.
		internal static Color ApplyLuminance(Color c, double tint)
		{
			if (tint < 0)
				return Color.FromArgb(c.A, (int)(c.R * -tint), (int)(c.G * -tint), (int)(c.B * -tint));
			float h = c.GetHue() / 360f, s = c.GetSaturation(), l = Math.Min(1f, c.GetBrightness() * (float)tint);
			float q = l < 0.5f ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
			Func<float, int> hue = t =>
			{
				t = t < 0 ? t + 1 : t > 1 ? t - 1 : t;
				float v = t < 1 / 6f ? p + (q - p) * 6 * t : t < 0.5f ? q : t < 2 / 3f ? p + (q - p) * (2 / 3f - t) * 6 : p;
				return (int)Math.Round(v * 255);
			};
			return Color.FromArgb(c.A, hue(h + 1 / 3f), hue(h), hue(h - 1 / 3f));
		}

		internal Color[] GetThemeColors(string themeName)
		{
			return DefaultThemeColors;
		}

		private static readonly string[] s_highlightNames =
		{
			"black", "000000", "blue", "0000FF", "cyan", "00FFFF", "green", "00FF00", "magenta", "FF00FF", "red", "FF0000",
			"yellow", "FFFF00", "white", "FFFFFF", "darkBlue", "000080", "darkCyan", "008080", "darkGreen", "008000",
			"darkMagenta", "800080", "darkRed", "800000", "darkYellow", "808000", "darkGray", "808080", "lightGray", "C0C0C0"
		};

		// The w:highlight name of the colour, else its hex value ("#RRGGBB" when sharp).
		internal static string GetHighlightName(Color c, bool sharp)
		{
			int i = Array.IndexOf(s_highlightNames, ColorToHtmlHEX(c));
			return i > 0 ? s_highlightNames[i - 1] : ColorToHtmlHEX(c, sharp);
		}

		// Counts for docProps/app.xml: words and characters from the text, paragraphs and page breaks from the content.
		internal void GetStatistics(out int pages, out int words, out int chars, out int charsWithSpaces, out int lines, out int paragraphs)
		{
			StringWriter text = new StringWriter();
			_section.WriteText(text);
			pages = 1;
			paragraphs = words = chars = charsWithSpaces = lines = 0;
			CountContent(_section, ref pages, ref paragraphs);
			foreach (string line in text.ToString().Split('\n'))
			{
				string s = line.TrimEnd('\r');
				if (s.Trim().Length == 0)
					continue;
				lines++;
				charsWithSpaces += s.Length;
				foreach (string word in s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
				{
					words++;
					chars += word.Length;
				}
			}
		}

		private static void CountContent(IEnumerable content, ref int pages, ref int paragraphs)
		{
			foreach (object obj in content)
			{
				if (obj is RtfPageBreak)
					pages++;
				else if (obj is RtfParagraph)
					paragraphs++;
				if (obj is RtfTable)
				{
					foreach (RtfRow row in ((RtfTable)obj).Rows)
						foreach (RtfCell cell in row.Cells)
							CountContent(cell.Content, ref pages, ref paragraphs);
				}
				else if (obj is IEnumerable)
					CountContent((IEnumerable)obj, ref pages, ref paragraphs);
			}
		}

		// Writes the OpenXml package (Save has filled the font and colour tables).
		private void SaveDocx(Stream stream)
		{
			using (C1ZipFile zip = new C1ZipFile(stream, true))
				new DocxWriter(this).WriteParts(zip);
		}
	}
}
