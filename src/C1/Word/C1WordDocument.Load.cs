using System;
using System.IO;
using System.Text;

namespace C1.Word
{
	public partial class C1WordDocument
	{
		/// <summary>
		/// Clears the document and loads it from a file in the format given by the file extension (".rtf", ".docx").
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
			switch (format)
			{
				case FileFormat.Rtf:
					LoadRtf(stream);
					break;
				case FileFormat.OpenXml:
					LoadDocx(stream);
					break;
				default:
					throw new ArgumentException(Strings.Errors.UnknownFileFormat, "format");
			}
		}

		private void LoadRtf(Stream stream)
		{
			// The reader seeks back and forth and closes its stream: it reads a copy in memory.
			MemoryStream copy = new MemoryStream();
			stream.CopyTo(copy);
			copy.Position = 0;
			byte[] head = new byte[5];
			if (copy.Read(head, 0, 5) != 5 || Encoding.ASCII.GetString(head) != "{\\rtf")
				throw new RtfException(Strings.Errors.IncorrectRtf, null);
			copy.Position = 0;
			Clear();
			try
			{
				using (RtfReader reader = new RtfReader(this, copy))
					_section.ReadRtf(reader);
			}
			catch (Exception ex) when (!(ex is RtfException))
			{
				throw new RtfException(Strings.Errors.IncorrectRtf, ex);
			}
		}
	}
}
