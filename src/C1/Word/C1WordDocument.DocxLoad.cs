using System;
using System.IO;
using C1.Zip;

namespace C1.Word
{
	public partial class C1WordDocument
	{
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
