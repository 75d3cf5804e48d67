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
	}
}
