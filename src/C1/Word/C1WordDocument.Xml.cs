using System.IO;
using System.Text;
using System.Xml;

namespace C1.Word
{
	public partial class C1WordDocument
	{
		/// <summary>
		/// Writes the document to the stream as Word 2003 XML (a w:wordDocument), leaving the stream open.
		/// </summary>
		private void SaveXml(Stream stream)
		{
			XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false };
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
				_section.WriteXml(writer);
		}
	}
}
