using System.Collections;

namespace C1.Word.Objects
{
	/// <summary>
	/// Represents an RTF object that holds a list of content objects (a section, paragraph, header or footer, text box...).
	/// </summary>
	public interface IRtfContent : IEnumerable
	{
		/// <summary>Gets the last object added, or the owner when nothing was added.</summary>
		RtfObject Current { get; }
		/// <summary>Gets the number of objects in the content.</summary>
		int Count { get; }
		/// <summary>Adds an object to the end of the content.</summary>
		/// <param name="item">The object to add.</param>
		void Add(RtfObject item);
	}

	/// <summary>Marks an object that can be part of a content list.</summary>
	public interface IContent
	{
	}

	/// <summary>Marks an object that can be placed in the document body (paragraph, table, section...).</summary>
	public interface IDocumentContent
	{
	}

	/// <summary>Marks an object that can be placed inside a paragraph (string, break, field, picture...).</summary>
	public interface IParagraphContent
	{
	}

	/// <summary>Marks a list definition of the list table.</summary>
	public interface IRtfList
	{
	}

	/// <summary>
	/// Represents a part that lays out a table of contents (a section or structured content).
	/// </summary>
	public interface IRtfLayoutTarget
	{
		/// <summary>Gets or sets the TOC field of the part.</summary>
		RtfTocField TocField { get; set; }
	}
}
