using System;
using System.Drawing;
using System.IO;
using C1.Zip;

namespace C1.Word
{
	public partial class C1WordDocument
	{
		/// <summary>
		/// Clears the document and loads it from a file in the format given by the file extension (".docx").
		/// </summary>
		/// <param name="fileName">The name of the file.</param>
		public void Load(string fileName)
		{
			FileFormat format = GetFormat(Path.GetExtension(fileName));
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				Load(stream, format);
		}

		/// <summary>
		/// Clears the document and loads it from a stream in the given format.
		/// </summary>
		/// <param name="stream">The stream to read from.</param>
		/// <param name="format">The file format.</param>
		public void Load(Stream stream, FileFormat format)
		{
			if (format != FileFormat.OpenXml)
				throw new ArgumentException(Strings.Errors.UnknownFileFormat, "format");
			LoadDocx(stream);
		}

		// Reads an OpenXml package; a stream that isn't one (not a zip, a part missing or broken) gives IncorrectDocx.
		internal void LoadDocx(Stream stream)
		{
			Clear();
			try
			{
				using (C1ZipFile zip = new C1ZipFile(stream, false))
					new DocxImporter(this).LoadPackage(zip);
			}
			catch (Exception ex) when (!(ex is FormatException))
			{
				throw new FormatException(Strings.Errors.IncorrectDocx, ex);
			}
		}

		// Cell margins (w:tblCellMar left/right) of the last table read.
		internal float LeftIndent { get; set; }

		internal float RightIndent { get; set; }

		// Hanging indent of list levels, carried from the numbering into the paragraphs.
		internal float ListLevelIndent { get; set; }

		// The default theme colours: lt1, dk1, lt2, dk2, accent1..6, hlink, folHlink.
		internal static Color[] bc =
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

		// Scheme colour name -> index into bc (unknown names give dk1).
		internal static int av(string schemeName)
		{
			int i = Array.IndexOf(s_schemeNames, schemeName);
			return i < 0 ? 1 : i < 12 ? i : i - 12;
		}

		// Applies lumMod (a positive factor) or shade (a negative one) to a scheme colour.
		internal static Color ax(Color c, double tint)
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
	}
}
