/*
 * Reads a Word .docx package into a C1WordDocument. LoadPackage reads the content types,
 * relationship, core property, style, theme, font table and numbering parts first and then walks
 * word/document.xml, so styles, fonts, lists and relationship targets exist before body content
 * refers to them. The body is read by one reader per element kind, dispatched through ReadElement.
 * Each reader starts on its element's start tag, records that depth and returns at the matching
 * end tag, so the caller's loop resumes just after the element. Shared state lives in fields, and
 * malformed input ends in FormatException through Check.
 */
using C1.Word;
using C1.Word.Canvas;
using C1.Word.Objects;
using C1.Zip;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Color = System.Drawing.Color;
using ContentAlignment = C1.Util.ContentAlignment;
using Font = C1.Util.Font;
using FontStyle = C1.Util.FontStyle;
using Image = GrapeCity.Documents.Drawing.Image;
using PointF = System.Drawing.PointF;
using SizeF = System.Drawing.SizeF;

/// <summary>
/// One instance carries state across the parts of one load. zipFile is set by LoadPackage before
/// any reader that opens further entries runs. currentPart starts as "document" and changes only
/// while a header or footer part is read.
/// </summary>
internal class DocxImporter
{
	internal const string RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

	internal const string WordprocessingNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

	/// <summary>
	/// Relationship targets per part. The outer key is the part name: "" for the package-level
	/// _rels/.rels, "document" for the main part, and the file name without extension for a header
	/// or footer part. The inner key is the number taken from the relationship id, so "rId7" is
	/// stored under 7.
	/// </summary>
	private Dictionary<string, Dictionary<int, string>> relationships;

	private Dictionary<string, string> defaultContentTypes;

	private Dictionary<string, string> overrideContentTypes;

	/// <summary>
	/// Colors of the theme's color scheme, keyed by element name without the a: prefix, such as dk1
	/// or accent1. bg1, bg2, tx1 and tx2 are stored as copies of lt1, lt2, dk1 and dk2. ReadTheme
	/// fills the map and ReadThemeColor consults it for schemeClr references.
	/// </summary>
	private Dictionary<string, Color> themeColors;

	/// <summary>
	/// Span of each cell that starts a merge in the table being read. The rows are packed in the
	/// upper 32 bits and the columns in the low bits: gridSpan 3 gives (1 &lt;&lt; 32) + 3, and
	/// each vMerge continuation below adds 1 &lt;&lt; 32. ReadTable swaps in a fresh dictionary for
	/// each table and restores the outer one afterwards.
	/// </summary>
	private Dictionary<RtfCell, long> cellSpans;

	/// <summary>
	/// Names of bookmarkStart elements in the order read. Each bookmarkEnd pops one and uses it as
	/// its name only when no start with the same id can be found nearby.
	/// </summary>
	private Stack<string> bookmarkNames;

	/// <summary>
	/// Package set by LoadPackage. LoadImage and LoadHeaderFooter open further entries from it, so
	/// they work only during or after LoadPackage.
	/// </summary>
	private C1ZipFile zipFile;

	/// <summary>
	/// Font name from the docDefaults run properties. ReadRunProperties uses it before the
	/// document's current font when a run names no font.
	/// </summary>
	private string defaultFontName;

	private CultureInfo culture;

	private C1WordDocument document;

	/// <summary>
	/// Key into relationships used to resolve relationship ids. LoadHeaderFooter switches it to a
	/// header or footer part while that part is read and then sets it back to "document".
	/// </summary>
	private string currentPart;

	/// <summary>
	/// Only sets up empty maps and the starting part; nothing is read until LoadFromFile or
	/// LoadPackage is called.
	/// </summary>
	public DocxImporter(C1WordDocument document)
	{
		this.overrideContentTypes = new Dictionary<string, string>();
		this.defaultContentTypes = new Dictionary<string, string>();
		this.relationships = new Dictionary<string, Dictionary<int, string>>();
		this.themeColors = new Dictionary<string, Color>();
		this.bookmarkNames = new Stack<string>();
		this.cellSpans = new Dictionary<RtfCell, long>();
		this.culture = CultureInfo.CurrentUICulture;
		this.document = document;
		// Matches the key under which LoadPackage stores the main part's relationships.
		this.currentPart = "document";
	}

	/// <summary>
	/// Opens the package from a file and reads it inside the using block. The zip is disposed when
	/// LoadPackage returns, so every entry that is needed, including images and header parts, is
	/// read during LoadPackage.
	/// </summary>
	public void LoadFromFile(string fileName)
	{
		using (C1ZipFile zip = new C1ZipFile(fileName))
		{
			zip.CompressionLevel = CompressionLevelEnum.BestCompression;
			LoadPackage(zip);
		}
	}

	/// <summary>
	/// Reads the parts in a fixed order. The main part's relationships must be in place before
	/// word/document.xml, because images, hyperlinks and header or footer references are resolved
	/// through them while the body is read. Styles, the font table and numbering come first, so
	/// paragraph styles and list ids met in the body already exist.
	/// </summary>
	public void LoadPackage(C1ZipFile zip)
	{
		this.zipFile = zip;
		// [Content_Types].xml, both relationship parts, styles.xml, fontTable.xml and document.xml
		// are opened without a null test. A package lacking any of them fails in XmlReader.Create,
		// which rejects a null stream with ArgumentNullException.
		using (Stream stream = OpenEntry(zip, "[Content_Types].xml"))
		{
			using (XmlReader reader = XmlReader.Create(stream))
			{
				ReadContentTypes(reader);
			}
		}
		using (Stream stream = OpenEntry(zip, "_rels/.rels"))
		{
			using (XmlReader reader = XmlReader.Create(stream))
			{
				ReadRelationships(reader, string.Empty);
			}
		}
		using (Stream stream = OpenEntry(zip, "word/_rels/document.xml.rels"))
		{
			using (XmlReader reader = XmlReader.Create(stream))
			{
				ReadRelationships(reader, "document");
			}
		}
		// Core properties, theme and numbering are optional. OpenEntry returns null for a missing
		// entry, and that part is then skipped.
		Stream optional = OpenEntry(zip, "docProps/core.xml");
		if (optional != null)
		{
			using (optional)
			{
				using (XmlReader reader = XmlReader.Create(optional))
				{
					ReadCoreProperties(reader);
				}
			}
		}
		// ReadStyles clears both the font table and the styles. ReadFontTable, read after it,
		// clears the font table again before filling it.
		using (Stream stream = OpenEntry(zip, "word/styles.xml"))
		{
			using (XmlReader reader = XmlReader.Create(stream))
			{
				ReadStyles(reader);
			}
		}
		// Only the first theme part is read.
		optional = OpenEntry(zip, "word/theme/theme1.xml");
		if (optional != null)
		{
			using (optional)
			{
				using (XmlReader reader = XmlReader.Create(optional))
				{
					ReadTheme(reader);
				}
			}
		}
		using (Stream stream = OpenEntry(zip, "word/fontTable.xml"))
		{
			using (XmlReader reader = XmlReader.Create(stream))
			{
				ReadFontTable(reader);
			}
		}
		optional = OpenEntry(zip, "word/numbering.xml");
		if (optional != null)
		{
			using (optional)
			{
				using (XmlReader reader = XmlReader.Create(optional))
				{
					ReadNumbering(reader);
				}
			}
		}
		// The main body comes last, since its readers depend on everything loaded above.
		using (Stream stream = OpenEntry(zip, "word/document.xml"))
		{
			using (XmlReader reader = XmlReader.Create(stream))
			{
				ReadDocument(reader);
			}
		}
	}

	/// <summary>
	/// Opens an entry when the caller has no use for its size.
	/// </summary>
	private static Stream OpenEntry(C1ZipFile zip, string entryName)
	{
		long size;
		return OpenEntry(zip, entryName, out size);
	}

	/// <summary>
	/// Looks the entry up first with backslashes and then with forward slashes, so
	/// "word/styles.xml" is found whichever separator the archive stores. When neither form exists
	/// it returns null and leaves size at -1.
	/// </summary>
	private static Stream OpenEntry(C1ZipFile zip, string entryName, out long size)
	{
		size = -1L;
		C1ZipEntry entry = zip.Entries[entryName.Replace('/', '\\')];
		if (entry == null)
		{
			entry = zip.Entries[entryName.Replace('\\', '/')];
		}
		if (entry != null)
		{
			size = entry.SizeUncompressed;
			return entry.OpenReader();
		}
		return null;
	}

	/// <summary>
	/// Collects Default entries by extension and Override entries by part name. A repeated key
	/// makes Dictionary.Add throw ArgumentException.
	/// </summary>
	private void ReadContentTypes(XmlReader reader)
	{
		while (reader.Read())
		{
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (reader.Name)
			{
				case "Default":
				{
					string extension = null;
					string contentType = null;
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "Extension":
								extension = reader.Value;
								break;
							case "ContentType":
								contentType = reader.Value;
								break;
						}
					}
					// Check fails only when both attributes are missing.
					Check(extension != null || contentType != null);
					defaultContentTypes.Add(extension, contentType);
					break;
				}
				case "Override":
				{
					string partName = null;
					string contentType = null;
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "PartName":
								partName = reader.Value;
								break;
							case "ContentType":
								contentType = reader.Value;
								break;
						}
					}
					Check(partName != null || contentType != null);
					overrideContentTypes.Add(partName, contentType);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Builds the id-to-target map for one part and stores it under partName before reading,
	/// replacing any earlier map of that name. The key is the id with its first three characters
	/// removed, so "rId12" becomes 12. An id that is missing, not numeric after that cut, or
	/// repeated makes Check throw FormatException.
	/// </summary>
	private void ReadRelationships(XmlReader reader, string partName)
	{
		Dictionary<int, string> targets = new Dictionary<int, string>();
		relationships[partName] = targets;
		while (reader.Read())
		{
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (reader.Name)
			{
				// The root must sit at depth 0 and carry xmlns as its first attribute.
				case "Relationships":
					Check(reader.Depth == 0);
					Check(reader.MoveToNextAttribute());
					Check(reader.Name == "xmlns");
					break;
				case "Relationship":
				{
					string target = null;
					string type = null;
					string id = null;
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "Id":
								id = reader.Value;
								break;
							case "Type":
								type = reader.Value;
								break;
							case "Target":
								target = reader.Value;
								break;
						}
					}
					Check(id != null || type != null);
					try
					{
						int key = Convert.ToInt32(id.Substring(3));
						targets.Add(key, target);
					}
					catch
					{
						Check(false);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Each flag marks that the next text node belongs to that property. A text node is consumed by
	/// the first flag set in the chain and clears it. Any node that is neither an element nor text,
	/// such as whitespace or an end tag, clears every flag, so an empty property element cannot
	/// pass its flag on to a later value.
	/// </summary>
	private void ReadCoreProperties(XmlReader reader)
	{
		bool inTitle = false;
		bool inCreator = false;
		bool inDescription = false;
		bool inSubject = false;
		bool inKeywords = false;
		bool inLastModifiedBy = false;
		bool inModified = false;
		bool inCreated = false;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (reader.Name)
					{
						case "dc:creator":
							inCreator = true;
							break;
						case "dc:title":
							inTitle = true;
							break;
						case "dc:subject":
							inSubject = true;
							break;
						case "cp:keywords":
							inKeywords = true;
							break;
						case "dc:description":
							inDescription = true;
							break;
						case "cp:lastModifiedBy":
							inLastModifiedBy = true;
							break;
						case "dcterms:created":
							inCreated = true;
							break;
						case "dcterms:modified":
							inModified = true;
							break;
					}
					break;
				case XmlNodeType.Text:
					if (inCreator)
					{
						document.Info.Author = reader.Value;
						inCreator = false;
					}
					else if (inTitle)
					{
						document.Info.Title = reader.Value;
						inTitle = false;
					}
					else if (inSubject)
					{
						document.Info.Subject = reader.Value;
						inSubject = false;
					}
					else if (inKeywords)
					{
						// Keywords are split on both commas and semicolons, keeping empty entries
						// and surrounding spaces: "a, b;c" gives "a", " b" and "c".
						document.Info.Keywords = reader.Value.Split(',', ';');
						inKeywords = false;
					}
					else if (inDescription)
					{
						document.Info.Comment = reader.Value;
						inDescription = false;
					}
					else if (inLastModifiedBy)
					{
						document.Info.Operator = reader.Value;
						inLastModifiedBy = false;
					}
					else if (inCreated)
					{
						// ParseDate throws FormatException for a value not in the expected UTC
						// form, which stops the whole load.
						document.Info.CreationTime = ParseDate(reader.Value);
						inCreated = false;
					}
					else if (inModified)
					{
						document.Info.RevisionTime = ParseDate(reader.Value);
						inModified = false;
					}
					break;
				default:
					inCreated = inModified = inLastModifiedBy = inKeywords = inSubject = inDescription = inCreator = inTitle = false;
					break;
			}
		}
	}

	/// <summary>
	/// Resolves a relationship id of the current part to a media entry and decodes it. All digits
	/// of the id are joined into the key, so "rId12" yields 12.
	/// </summary>
	private Image LoadImage(string relationId)
	{
		StringBuilder digits = new StringBuilder();
		foreach (char c in relationId)
		{
			if (char.IsDigit(c))
			{
				digits.Append(c);
			}
		}
		int key = int.Parse(digits.ToString());
		string part = string.Empty;
		// Picks the map to search: the first non-empty part key met, replaced by any key whose
		// lower-case form equals currentPart. The package-level map stored under "" is never used
		// here.
		foreach (string name in relationships.Keys)
		{
			if (string.IsNullOrEmpty(name))
			{
				continue;
			}
			if (string.IsNullOrEmpty(part) || name.ToLower().Equals(currentPart))
			{
				part = name;
			}
		}
		// A key missing from the map makes the dictionary indexer throw KeyNotFoundException.
		Dictionary<int, string> targets = relationships[part];
		// Targets are relative to word. For target media/image1.png the name is
		// word\media/image1.png, and OpenEntry finds it under either separator.
		string entryName = "word\\" + targets[key];
		using (Stream stream = OpenEntry(zipFile, entryName))
		{
			// The entry is copied whole into memory before Image.FromBytes decodes it.
			using (MemoryStream buffer = new MemoryStream())
			{
				stream.CopyTo(buffer);
				return Image.FromBytes(buffer.ToArray(), 0);
			}
		}
	}

	/// <summary>
	/// Reads the color scheme entries into themeColors. Inside an a:clrScheme, which must sit at
	/// depth 2, every a: element is taken as a named color. ReadThemeColor consumes it up to its
	/// end tag, so the color elements nested in it are never seen here as names.
	/// </summary>
	private void ReadTheme(XmlReader reader)
	{
		string schemeName = string.Empty;
		themeColors.Clear();
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					if (reader.Name == "a:clrScheme")
					{
						Check(reader.Depth == 2);
						schemeName = string.Empty;
						while (reader.MoveToNextAttribute())
						{
							if (reader.Name == "name")
							{
								schemeName = reader.Value;
							}
						}
					}
					else if (!string.IsNullOrEmpty(schemeName) && reader.Name.StartsWith("a:"))
					{
						string colorName = reader.Name.Substring(2);
						Color color = ReadThemeColor(reader);
						// Transparent results, which ReadThemeColor gives when it found no color,
						// are left out. A name already stored keeps its first color, so a later
						// scheme cannot overwrite an earlier one.
						if (!RtfColor.IsTransparent(color) && !themeColors.ContainsKey(colorName))
						{
							themeColors.Add(colorName, color);
							// The background and text names that schemeClr references use are
							// stored as copies of the light and dark colors.
							switch (colorName)
							{
								case "lt1":
									themeColors.Add("bg1", color);
									break;
								case "lt2":
									themeColors.Add("bg2", color);
									break;
								case "dk1":
									themeColors.Add("tx1", color);
									break;
								case "dk2":
									themeColors.Add("tx2", color);
									break;
							}
						}
					}
					break;
				case XmlNodeType.EndElement:
					// Leaving the scheme clears its name, so later a: elements, such as the
					// theme's font and format elements, are not read as colors.
					if (reader.Name == "a:clrScheme")
					{
						schemeName = string.Empty;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the style list and the document default font from styles.xml. Each w:style tag
	/// creates a style and makes it current in style, and the later cases attach its name, base
	/// style, and paragraph, run and table properties to it. fontName and fontSize collect the
	/// docDefaults run properties, which are applied when rPrDefault closes.
	/// </summary>
	private void ReadStyles(XmlReader reader)
	{
		string fontName = string.Empty;
		float fontSize = 0f;
		RtfStyle style = null;
		string styleType = string.Empty;
		string styleId = string.Empty;
		document.DocumentSection.FontTable.Clear();
		document.DocumentSection.Styles.Clear();
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						// rPrDefault starts a default of 12 points with no font name.
						case "rPrDefault":
							fontName = string.Empty;
							fontSize = 12f;
							break;
						// docDefaults come before every w:style, so style is still null when their
						// rPr is met. The rPr case below then does nothing, and its rFonts and sz
						// children reach these cases.
						case "rFonts":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "ascii")
								{
									fontName = reader.Value;
								}
							}
							break;
						case "sz":
						case "szCs":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									// Sizes are in half-points: a val of 24 gives 12.
									fontSize = ParseInt(reader.Value) / 2f;
								}
							}
							break;
						case "lang":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									culture = new CultureInfo(reader.Value);
								}
							}
							break;
						case "style":
							styleType = styleId = string.Empty;
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "type":
										styleType = reader.Value;
										break;
									case "default":
										ParseInt(reader.Value);
										break;
									case "styleId":
										styleId = reader.Value;
										break;
								}
							}
							// A style lacking either attribute is passed over. style keeps the
							// previous style, so the properties that follow attach to that one.
							if (string.IsNullOrEmpty(styleType) || string.IsNullOrEmpty(styleId))
							{
								break;
							}
							style = null;
							// A type other than these four leaves style null, and the property
							// cases below then skip it.
							switch (styleType)
							{
								case "paragraph":
									style = new RtfParagraphStyle(document.DocumentSection.Styles);
									break;
								case "character":
									style = new RtfCharacterStyle(document.DocumentSection.Styles);
									break;
								case "table":
									style = new RtfTableStyle(document.DocumentSection.Styles);
									break;
								case "numbering":
									style = new RtfListStyle(document.DocumentSection.Styles);
									break;
							}
							if (style != null)
							{
								// Styles are added as they are read, so basedOn can only find a
								// style that appears earlier in the part.
								document.DocumentSection.Styles.Add(style);
								style.Name = styleId;
							}
							styleType = string.Empty;
							break;
						case "name":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && style != null)
								{
									style.Title = reader.Value;
								}
							}
							break;
						case "uiPriority":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && style != null)
								{
									style.LinkedId = ParseInt(reader.Value);
								}
							}
							break;
						case "basedOn":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && style != null)
								{
									RtfStyle basedOn = document.DocumentSection.Styles[reader.Value];
									style.BasedOnStyle = basedOn;
								}
							}
							break;
						case "pPr":
							if (style is RtfParagraphStyle)
							{
								ReadParagraphProperties(reader, ((RtfParagraphStyle)style).Paragraph);
							}
							break;
						// Each paragraph or character style with run properties overwrites
						// document.DefaultFont, so the last such style in the part decides it.
						case "rPr":
							if (style is RtfParagraphStyle)
							{
								ReadRunProperties(reader, ((RtfParagraphStyle)style).String);
								document.DefaultFont = ((RtfParagraphStyle)style).String.Font;
							}
							else if (style is RtfCharacterStyle)
							{
								ReadRunProperties(reader, ((RtfCharacterStyle)style).String);
								document.DefaultFont = ((RtfCharacterStyle)style).String.Font;
							}
							break;
						case "tblInd":
						{
							float indent = 0f;
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "w")
								{
									indent = ParseLength(reader.Value);
								}
							}
							// Only a positive table indent is kept on the table style.
							if (style is RtfTableStyle && indent > 0f)
							{
								((RtfTableStyle)style).Table.TableIndent = indent;
							}
							break;
						}
						case "tblCellMar":
							if (style is RtfTableStyle)
							{
								ReadCellMargins(reader, ((RtfTableStyle)style).Cell);
							}
							break;
						case "tblBorders":
							if (style is RtfTableStyle)
							{
								ReadBorders(reader, ((RtfTableStyle)style).Table);
							}
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (GetLocalName(reader) == "rPrDefault")
					{
						// When the defaults close, a named font becomes the document font at the
						// parsed size, or 12 when no size was given. A size alone is applied with
						// Times New Roman. defaultFontName is set only in the named case.
						if (!string.IsNullOrEmpty(fontName))
						{
							fontSize = (fontSize == 0f) ? 12f : fontSize;
							document.SetFont(new Font(fontName, fontSize), false);
							defaultFontName = fontName;
						}
						else if (fontSize != 0f)
						{
							document.SetFont(new Font("Times New Roman", fontSize), false);
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// Registers each w:font of the font table with the document. The method returns at the closing
	/// fonts tag.
	/// </summary>
	private void ReadFontTable(XmlReader reader)
	{
		RtfFont font = null;
		document.DocumentSection.FontTable.Clear();
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						case "font":
							font = new RtfFont();
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "name")
								{
									font.FontName = reader.Value;
								}
							}
							break;
						case "panose1":
							Check(font != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									font.PanoseHex = reader.Value;
								}
							}
							break;
						case "charset":
							Check(font != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									// charset is read as hexadecimal: "00" gives 0 and "80" gives
									// 128.
									font.CharSet = Convert.ToByte(reader.Value, 16);
								}
							}
							break;
						case "family":
							Check(font != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									font.FontFamily = reader.Value;
								}
							}
							break;
						case "sig":
							Check(font != null);
							break;
					}
					break;
				case XmlNodeType.EndElement:
					switch (GetLocalName(reader))
					{
						case "font":
						{
							Check(font != null);
							// Each font is set as the document font and the previous one is
							// restored at once, so the current font is unchanged after the call.
							Font currentFont = document.CurrentFont;
							document.SetFont((Font)font, false);
							document.SetFont(currentFont, false);
							font = null;
							break;
						}
						case "fonts":
							return;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Builds the list table from numbering.xml. Each abstractNum becomes a template keyed in
	/// templates by its abstractNumId, and each lvl becomes a level of the current template. Each
	/// num copies its numId onto the template named by its abstractNumId child. template and level
	/// are cleared at their end tags, so a level property met outside them fails Check.
	/// </summary>
	private void ReadNumbering(XmlReader reader)
	{
		int numberId = -1;
		RtfListTable listTable = null;
		RtfListTemplate template = null;
		RtfListLevel level = null;
		Dictionary<int, RtfListTemplate> templates = new Dictionary<int, RtfListTemplate>();
		// The previous list table is dropped even if the part has no numbering root.
		document.DocumentSection.ListTable = null;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						case "numbering":
							listTable = new RtfListTable(document.DocumentSection);
							document.DocumentSection.ListTable = listTable;
							break;
						case "abstractNum":
							Check(listTable != null);
							template = new RtfListTemplate(listTable);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "abstractNumId")
								{
									// ParseNumber reads a value with any non-digit other than a
									// leading minus as hexadecimal: "12" gives 12 and "1A" gives
									// 26.
									template.ListIndex = ParseNumber(reader.Value, true);
									// When two abstractNum elements share an id, templates keeps
									// the first one, but both are added to the list table.
									if (!templates.ContainsKey(template.ListIndex))
									{
										templates.Add(template.ListIndex, template);
									}
									listTable.Add(template);
								}
							}
							break;
						case "multiLevelType":
							Check(listTable != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && listTable != null)
								{
									listTable.IsHybrid = reader.Value.Equals("hybridMultilevel");
								}
							}
							break;
						case "tmpl":
							Check(template != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && template != null)
								{
									template.TemplateId = ParseNumber(reader.Value, true);
								}
							}
							break;
						case "lvl":
							Check(template != null);
							level = new RtfListLevel(template);
							while (reader.MoveToNextAttribute())
							{
								// A level is added to its template, in document order, once an
								// ilvl attribute is seen; the level number itself does not decide
								// its place.
								if (GetLocalName(reader) == "ilvl")
								{
									ParseNumber(reader.Value, true);
									template.Add(level);
								}
							}
							break;
						case "start":
							Check(level != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && level != null)
								{
									level.StartAt = ParseNumber(reader.Value, true);
								}
							}
							break;
						case "numFmt":
							Check(level != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && level != null)
								{
									level.ListType = ParseListType(reader.Value);
								}
							}
							break;
						case "lvlText":
							Check(level != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && level != null)
								{
									level.LevelText = reader.Value;
								}
							}
							break;
						case "lvlJc":
							Check(level != null);
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && level != null)
								{
									level.Alignment = ParseAlignment(reader.Value);
								}
							}
							break;
						case "pPr":
							Check(level != null);
							ReadParagraphProperties(reader, level.LevelParagraph);
							// A positive hanging indent on any level becomes the document's list
							// indent, and the last one read wins.
							if (level.LevelParagraph.MeasuredWidth > 0f)
							{
								document.ListLevelIndent = level.LevelParagraph.MeasuredWidth;
							}
							break;
						case "rPr":
							Check(level != null);
							if (level != null)
							{
								ReadRunProperties(reader, level.LevelString);
							}
							break;
						case "numPicBullet":
							SkipElement(reader);
							break;
						case "num":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "numId")
								{
									numberId = ParseNumber(reader.Value, true);
								}
							}
							break;
						case "abstractNumId":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									int key = ParseNumber(reader.Value, true);
									// A num whose numId is 0 or below, or one that names an
									// unknown abstractNum, changes nothing.
									if (numberId > 0 && templates.ContainsKey(key))
									{
										templates[key].ListKey = numberId;
									}
								}
							}
							break;
					}
					break;
				case XmlNodeType.EndElement:
					switch (GetLocalName(reader))
					{
						case "lvl":
							level = null;
							break;
						case "abstractNum":
							template = null;
							break;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Hands w:body to ReadBody with the main section as the starting section; other elements at
	/// the top are passed over.
	/// </summary>
	private void ReadDocument(XmlReader reader)
	{
		while (reader.Read())
		{
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (GetLocalName(reader))
			{
				case "document":
					Check(reader.Depth <= 1);
					break;
				case "body":
					Check(reader.Depth <= 2);
					ReadBody(reader, document.MainSection);
					break;
			}
		}
	}

	/// <summary>
	/// Loads a header or footer part referenced from a section. The relationship id is resolved in
	/// the current part to a target under word/. The part's own relationships are read under its
	/// file name, and the part is then parsed into the section.
	/// </summary>
	private void LoadHeaderFooter(RtfSection section, string relationId, string kind)
	{
		StringBuilder digits = new StringBuilder();
		foreach (char c in relationId)
		{
			if (char.IsDigit(c))
			{
				digits.Append(c);
			}
		}
		int key = int.Parse(digits.ToString());
		string part = string.Empty;
		foreach (string name in relationships.Keys)
		{
			if (string.IsNullOrEmpty(name))
			{
				continue;
			}
			if (string.IsNullOrEmpty(part) || name.ToLower().Equals(currentPart))
			{
				part = name;
			}
		}
		Dictionary<int, string> targets = relationships[part];
		string entryName = "word/" + targets[key];
		// The part key is the file name without extension: word/header1.xml uses "header1" and the
		// relationships file word/_rels/header1.xml.rels.
		string partName = System.IO.Path.GetFileNameWithoutExtension(entryName);
		Stream relationsStream = OpenEntry(zipFile, string.Format("word/_rels/{0}.xml.rels", partName));
		if (relationsStream != null)
		{
			using (relationsStream)
			{
				using (XmlReader reader = XmlReader.Create(relationsStream))
				{
					ReadRelationships(reader, partName);
				}
			}
			// currentPart switches only when the part has a relationships file. Without one,
			// images inside the part resolve against the current part's map.
			currentPart = partName;
		}
		using (Stream stream = OpenEntry(zipFile, entryName))
		{
			using (XmlReader reader = XmlReader.Create(stream))
			{
				ReadHeaderFooter(reader, section, kind);
			}
		}
		// Reset so that body content read afterwards resolves through the main part again.
		currentPart = "document";
	}

	/// <summary>
	/// Fills section.Header or section.Footer, chosen by whether the root is hdr or ftr. Structured
	/// tags are added whole, and other elements are added only when they are document content.
	/// </summary>
	private void ReadHeaderFooter(XmlReader reader, RtfSection section, string kind)
	{
		RtfHeaderFooter headerFooter = null;
		while (reader.Read())
		{
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (GetLocalName(reader))
			{
				case "hdr":
					headerFooter = section.Header;
					continue;
				case "ftr":
					headerFooter = section.Footer;
					continue;
				case "sdt":
				{
					RtfSdtContent sdt = ReadStructuredDocumentTag(reader, section);
					if (sdt != null && headerFooter != null)
					{
						headerFooter.Add(sdt);
					}
					continue;
				}
			}
			// ReadElement gives null for names other than p, tbl, hyperlink, r, pict, drawing and
			// the bookmark tags. Such elements are dropped here, and their children then reach
			// this loop one by one.
			RtfObject item = ReadElement(reader, headerFooter);
			if (item is IDocumentContent && headerFooter != null)
			{
				headerFooter.Content.Add(item);
			}
		}
	}

	/// <summary>
	/// Collects left-aligned tab stops, in points, until the closing tabs tag: a pos of 720 gives
	/// 36. The val attribute must come before pos, because the kind is tested when pos is met.
	/// Stops of other kinds are left out.
	/// </summary>
	private float[] ReadTabs(XmlReader reader)
	{
		List<float> tabs = new List<float>();
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					if (GetLocalName(reader) == "tab")
					{
						string tabKind = string.Empty;
						while (reader.MoveToNextAttribute())
						{
							switch (GetLocalName(reader))
							{
								case "val":
									tabKind = reader.Value.Trim().ToLower();
									break;
								case "pos":
								{
									float position = (float)(ParseDouble(reader.Value) / 20.0);
									if (tabKind.Equals("left") || tabKind.Equals("start"))
									{
										tabs.Add(position);
									}
									break;
								}
							}
						}
					}
					break;
				case XmlNodeType.EndElement:
					if (GetLocalName(reader) == "tabs")
					{
						return tabs.ToArray();
					}
					break;
			}
		}
		return tabs.ToArray();
	}

	/// <summary>
	/// Overload for callers that do not need the paragraph alignment.
	/// </summary>
	private RtfSection ReadParagraphProperties(XmlReader reader, RtfParagraph paragraph, bool rebuildList = false)
	{
		RtfHorizontalAlignment alignment;
		return ReadParagraphProperties(reader, paragraph, rebuildList, out alignment);
	}

	/// <summary>
	/// Applies a pPr to a paragraph and reports its alignment through the out parameter. When the
	/// pPr carries section properties for a paragraph that lives directly in a section, it returns
	/// a new section; otherwise it returns null. An empty pPr is not read at all.
	/// </summary>
	private RtfSection ReadParagraphProperties(XmlReader reader, RtfParagraph paragraph, bool rebuildList, out RtfHorizontalAlignment alignment)
	{
		alignment = RtfHorizontalAlignment.Undefined;
		if (reader.IsEmptyElement)
		{
			return null;
		}
		int depth = reader.Depth;
		RtfListText listText = null;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						// A numPr adds list text to the paragraph. Its level and list id come from
						// the ilvl and numId children that follow.
						case "numPr":
							listText = new RtfListText(paragraph);
							paragraph.Add(listText);
							break;
						case "ilvl":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && listText != null)
								{
									listText.ListLevel = ParseInt(reader.Value);
								}
							}
							break;
						case "numId":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val" && listText != null)
								{
									listText.ListId = ParseInt(reader.Value);
								}
							}
							break;
						case "spacing":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "before":
										// Spacing values are twips converted to points: 240 gives
										// 12.
										paragraph.SpacesBefore = ParseLength(reader.Value);
										break;
									case "after":
										paragraph.SpacesAfter = ParseLength(reader.Value);
										break;
								}
							}
							break;
						case "pStyle":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									RtfStyle style = document.DocumentSection.Styles[reader.Value];
									if (style is RtfParagraphStyle)
									{
										paragraph.Style = (RtfParagraphStyle)style;
										// The style's paragraph font becomes the document's
										// current font, so a run that sets no size falls back to
										// the style's size.
										document.SetFont(paragraph.Style.Paragraph.Font, false);
									}
								}
							}
							break;
						case "jc":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									alignment = ParseAlignment(reader.Value);
								}
							}
							break;
						case "tabs":
							// ReadTabs consumes the tabs element up to its end tag.
							paragraph.TabIndents = ReadTabs(reader);
							break;
						case "ind":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "leftChars":
										paragraph.LeftChars = ParseInt(reader.Value);
										break;
									case "left":
										// Indents are twips converted to points: 720 gives 36.
										paragraph.LeftIndent = ParseLength(reader.Value);
										break;
									case "right":
										paragraph.RightIndent = ParseLength(reader.Value);
										break;
									case "hanging":
										// The hanging indent is kept in MeasuredWidth, which
										// ReadNumbering reads back as the list indent.
										paragraph.MeasuredWidth = ParseLength(reader.Value);
										break;
								}
							}
							break;
						case "sectPr":
						{
							// Section properties in a paragraph close the section that owns it.
							// They are applied to that section, and a new section owned by the
							// main section is returned for the content that follows.
							RtfSection section = paragraph.Owner as RtfSection;
							if (section != null)
							{
								ReadSectionProperties(reader, section);
								return new RtfSection(paragraph.OwningDocument.MainSection);
							}
							break;
						}
						case "rPr":
						{
							RtfString run = new RtfString(paragraph);
							ReadRunProperties(reader, run);
							// Only run properties that differ from the paragraph's own are copied
							// onto it.
							if (!run.Font.Equals(paragraph.Font))
							{
								paragraph.Font = run.Font;
							}
							if (!run.ForeColor.Equals(paragraph.ForeColor))
							{
								paragraph.ForeColor = run.ForeColor;
							}
							break;
						}
					}
					break;
				case XmlNodeType.EndElement:
					// The list text is rebuilt at the first end tag after numPr. ilvl and numId
					// are normally empty elements, so that tag is numPr's own, by which time both
					// values are set.
					if (listText != null)
					{
						listText.RebuildContent(document, rebuildList);
						listText = null;
					}
					// An end tag at or above the pPr depth ends the properties.
					if (reader.Depth <= depth)
					{
						return null;
					}
					break;
			}
		}
		return null;
	}

	/// <summary>
	/// Reads a w:p into a new paragraph, or returns a new section when its properties end the
	/// section. Runs, hyperlinks, bookmarks and drawings are read through ReadElement. Alignment
	/// and language are applied when the paragraph's end tag is met, so they affect everything read
	/// before.
	/// </summary>
	private RtfObject ReadParagraph(XmlReader reader, RtfObject owner, bool rebuildList = false)
	{
		int depth = reader.Depth;
		RtfParagraph paragraph = new RtfParagraph(owner);
		if (reader.IsEmptyElement)
		{
			return paragraph;
		}
		// Starting from the document culture means only a lang that differs from it triggers
		// stamping at the end.
		CultureInfo paragraphCulture = document.CurrentCulture;
		RtfHorizontalAlignment alignment = RtfHorizontalAlignment.Undefined;
		new RtfString(paragraph);
		RtfListText listText = null;
		RtfSection nextSection = null;
		while (reader.Read())
		{
			// numPr is handled on both its start and end tags. This branch serves a numPr outside
			// pPr, since ReadParagraphProperties consumes the one inside.
			if (GetLocalName(reader) == "numPr")
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					listText = new RtfListText(paragraph);
					paragraph.Add(listText);
				}
				else
				{
					listText.RebuildContent(document, false);
					listText = null;
				}
				continue;
			}
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						// An sdt start tag is passed over; its children are then read by this loop
						// as if they belonged to the paragraph directly.
						case "sdt":
							break;
						case "pPr":
						{
							// Section properties end the paragraph's section; its runs are still read.
							nextSection = ReadParagraphProperties(reader, paragraph, rebuildList, out alignment);
							break;
						}
						case "rPr":
						{
							// Run properties placed directly in the paragraph set only its
							// shading.
							RtfString run = new RtfString(paragraph);
							ReadRunProperties(reader, run);
							paragraph.BackFilling = run.BackColor;
							break;
						}
						case "shd":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "color":
										ParseHexColor(reader.Value, 255);
										break;
									case "fill":
										paragraph.BackFilling = ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "lang":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									paragraphCulture = CultureInfo.GetCultureInfo(reader.Value);
								}
							}
							break;
						case "jc":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									alignment = ParseAlignment(reader.Value);
								}
							}
							break;
						case "ilvl":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									listText.ListLevel = ParseInt(reader.Value);
								}
							}
							break;
						case "numId":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									listText.ListId = ParseInt(reader.Value);
								}
							}
							break;
						case "oMath":
							SkipElement(reader);
							break;
						default:
						{
							// A drawing canvas goes to the paragraph's owner beside the paragraph,
							// and field content is flattened into the paragraph. Any other inline
							// item is added as is, and other results are dropped.
							RtfObject item = ReadElement(reader, paragraph);
							if (item == null)
							{
								break;
							}
							if (item is RtfDrawingCanvas)
							{
								IRtfItemList itemList = paragraph.Owner as IRtfItemList;
								if (itemList != null)
								{
									itemList.Add(item);
								}
							}
							else if (item is RtfParagraphContent)
							{
								foreach (RtfObject child in (RtfParagraphContent)item)
								{
									paragraph.Add(child);
								}
							}
							else if (item is IParagraphContent)
							{
								paragraph.Add(item);
							}
							break;
						}
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						// Alignment is applied only when one was given. In a cell it also sets the
						// cell's horizontal alignment while keeping its vertical band, as
						// CombineAlignment does.
						if (alignment != RtfHorizontalAlignment.Undefined)
						{
							paragraph.Alignment = alignment;
							RtfCell cell = paragraph.Owner as RtfCell;
							if (cell != null)
							{
								cell.Alignment = CombineAlignment(cell.Alignment, alignment);
							}
						}
						// A language differing from the document's is stamped on every string in
						// the paragraph, including those read before the lang element.
						if (paragraphCulture != document.CurrentCulture)
						{
							foreach (object item in paragraph.Content)
							{
								if (item is RtfString)
								{
									((RtfString)item).Culture = paragraphCulture;
								}
							}
						}
						if (nextSection != null)
						{
							// A paragraph with no runs only carries the section break, as this library writes it.
							if (paragraph.Content.Count > 0)
							{
								((RtfSection)paragraph.Owner).Content.Add(paragraph);
							}
							return nextSection;
						}
						return paragraph;
					}
					break;
			}
		}
		// Reaching here means the XML ended before the paragraph closed.
		Check(false);
		return null;
	}

	/// <summary>
	/// Applies an rPr to a run and builds the run's font only when rPr closes. Bold, italic and
	/// strike are switched on by the mere presence of their elements; a val attribute on them is
	/// not read.
	/// </summary>
	private void ReadRunProperties(XmlReader reader, RtfString run)
	{
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		string fontName = string.Empty;
		float fontSize = 0f;
		bool bold = false;
		bool italic = false;
		bool strikeout = false;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						case "rFonts":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "ascii":
										fontName = reader.Value;
										break;
									case "hAnsi":
									case "eastAsia":
										// hAnsi or eastAsia name the font only when no ascii name
										// came before, and an ascii name that comes later still
										// replaces them.
										if (string.IsNullOrEmpty(fontName))
										{
											fontName = reader.Value;
										}
										break;
									case "hint":
										run.IsEastAsia = reader.Value.Equals("eastAsia");
										break;
								}
							}
							break;
						case "sz":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									fontSize = ParseInt(reader.Value) / 2f;
								}
							}
							break;
						case "szCs":
							while (reader.MoveToNextAttribute())
							{
								// szCs counts only if no sz has been read yet, and an sz read
								// afterwards replaces it.
								if (GetLocalName(reader) == "val" && fontSize == 0f)
								{
									fontSize = ParseInt(reader.Value) / 2f;
								}
							}
							break;
						case "b":
						case "bCs":
							bold = true;
							break;
						case "i":
						case "iCs":
							italic = true;
							break;
						case "strike":
							strikeout = true;
							break;
						case "u":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									run.Underline = ParseUnderline(reader.Value);
								}
							}
							break;
						case "vertAlign":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) != "val")
								{
									continue;
								}
								switch (reader.Value.Trim().ToLower())
								{
									case "subscript":
										run.Subscript = true;
										break;
									case "superscript":
										run.Superscript = true;
										break;
								}
							}
							break;
						case "vanish":
							// Hidden text gets a fully transparent fore color.
							run.ForeColor = Color.FromArgb(0, 255, 255, 255);
							break;
						case "color":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									run.ForeColor = ParseHexColor(reader.Value, 255);
								}
							}
							break;
						case "shd":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "fill")
								{
									run.BackColor = ParseHexColor(reader.Value, 255);
								}
							}
							break;
						case "lang":
							while (reader.MoveToNextAttribute())
							{
								// x-none is skipped, and a name that GetCultureInfo rejects leaves
								// the run's culture as it was.
								if (GetLocalName(reader) == "val" && !reader.Value.Equals("x-none"))
								{
									try
									{
										run.Culture = CultureInfo.GetCultureInfo(reader.Value);
									}
									catch
									{
									}
								}
							}
							break;
						case "highlight":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "val")
								{
									run.BackColor = ParseNamedColor(reader.Value);
								}
							}
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						FontStyle fontStyle = FontStyle.Regular;
						if (bold)
						{
							fontStyle |= FontStyle.Bold;
						}
						if (italic)
						{
							fontStyle |= FontStyle.Italic;
						}
						if (strikeout)
						{
							fontStyle |= FontStyle.Strikeout;
						}
						// A run without a font name takes the docDefaults font when styles.xml
						// gave one, and otherwise the document's current font. A run without a
						// size takes the current font's size, or 12 when there is no current font.
						if (string.IsNullOrEmpty(fontName))
						{
							fontName = string.IsNullOrEmpty(defaultFontName) ? document.CurrentFont.Name : defaultFontName;
						}
						if (fontSize == 0f)
						{
							fontSize = (float)((document.CurrentFont != null) ? document.CurrentFont.Size : 12.0);
						}
						run.Font = new Font(fontName, fontSize, fontStyle);
						return;
					}
					break;
			}
		}
		// Reaching here means the XML ended before rPr closed.
		Check(false);
	}

	/// <summary>
	/// Reads a w:r into a text run, or into a break, picture, drawing or field content when the run
	/// holds one. Text, tabs and a symbol are gathered and written to the run at its end tag. A
	/// field code is recognized only when the fldChar begin and the instrText fall within this one
	/// run. Otherwise field starts as the nearest layout target's TOC field, so separate and end
	/// marks update that field.
	/// </summary>
	private RtfObject ReadRun(XmlReader reader, RtfObject owner)
	{
		int depth = reader.Depth;
		RtfString run = new RtfString(owner);
		StringBuilder text = new StringBuilder();
		bool hasBreak = false;
		RtfInnerContent fieldContent = null;
		IRtfLayoutTarget layoutTarget = (IRtfLayoutTarget)owner.FindAncestor(typeof(IRtfLayoutTarget));
		RtfField field = (layoutTarget != null) ? layoutTarget.TocField : null;
		bool fieldStarted = false;
		bool inInstruction = false;
		string symbolFont = string.Empty;
		int symbolChar = -1;
		bool preserveSpace = false;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						// A nested r restarts the gathered text.
						case "r":
							text.Clear();
							break;
						case "rPr":
							ReadRunProperties(reader, run);
							break;
						case "hyperlink":
						{
							if (field == null)
							{
								break;
							}
							RtfHyperlink hyperlink = ReadHyperlink(reader, fieldContent);
							fieldContent.Add(hyperlink);
							return fieldContent;
						}
						case "br":
							hasBreak = true;
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) == "type" && reader.Value == "page")
								{
									// A page break ends the run at once and is returned in its
									// place.
									return new RtfPageBreak(owner);
								}
							}
							break;
						case "tab":
							text.Append('\t');
							break;
						case "sym":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "font":
										symbolFont = reader.Value;
										break;
									case "char":
										// The symbol code is hexadecimal: char 41 gives 0x41,
										// which is 65.
										symbolChar = ParseInt(reader.Value, 16);
										break;
								}
							}
							break;
						case "t":
							preserveSpace = false;
							while (reader.MoveToNextAttribute())
							{
								// xml:space is matched by stripping the xml prefix.
								if (GetLocalNameStripping(reader, "xml") == "space" && reader.Value.ToLower().Equals("preserve"))
								{
									preserveSpace = true;
								}
							}
							break;
						case "fldChar":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) != "fldCharType")
								{
									continue;
								}
								switch (reader.Value)
								{
									case "begin":
										fieldStarted = true;
										break;
									case "separate":
										if (field != null)
										{
											field.FieldData = FieldPart.Separate;
										}
										fieldStarted = false;
										break;
									case "end":
										if (field != null)
										{
											field.FieldData = FieldPart.End;
										}
										inInstruction = false;
										break;
								}
							}
							break;
						case "instrText":
							inInstruction = true;
							preserveSpace = false;
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalNameStripping(reader, "xml") == "space" && reader.Value.ToLower().Equals("preserve"))
								{
									preserveSpace = true;
								}
							}
							break;
						case "pict":
							return ReadVmlPicture(reader, owner);
						case "drawing":
						case "mc:AlternateContent":
						{
							// ReadDrawing stops at the drawing's end, and the loop then reads on
							// to the run's end tag. Whatever else the run holds is skipped, and
							// the caller resumes after the run.
							RtfDrawingCanvas canvas = ReadDrawing(reader, owner);
							do
							{
								reader.Read();
							}
							while (reader.Depth > depth);
							return canvas;
						}
						case "object":
						{
							RtfObject embedded = ReadObject(reader, owner);
							if (embedded != null)
							{
								return embedded;
							}
							break;
						}
					}
					break;
				case XmlNodeType.SignificantWhitespace:
					// Whitespace the reader reports as significant is converted with the preserve
					// flag set.
					text.Append(RtfString.ToRtfText(reader.Value, true));
					break;
				case XmlNodeType.Text:
					if (fieldStarted & inInstruction)
					{
						// The first word of the instruction picks the field type. Fields that
						// accept data through IDataSink receive the whole word list.
						string[] words = reader.Value.Trim().Split(' ');
						switch (words[0])
						{
							case "AUTONUM":
								field = new RtfNumField(owner);
								break;
							case "SEQ":
								field = new RtfSequenceField(owner);
								break;
							case "PAGE":
								field = new RtfPageField(owner);
								break;
							case "NUMPAGES":
								field = new RtfNumPagesField(owner);
								break;
							case "DATE":
								field = new RtfDateField(owner);
								break;
							case "TIME":
								field = new RtfTimeField(owner);
								break;
							case "FILENAME":
								field = new RtfFileNameField(owner);
								break;
							case "PAGEREF":
								field = new RtfPageRefField(owner);
								break;
							case "TOC":
							{
								RtfTocField tocField = new RtfTocField(owner);
								field = tocField;
								if (layoutTarget != null)
								{
									layoutTarget.TocField = tocField;
								}
								break;
							}
							// An unknown instruction clears field, and its text then falls through
							// to be appended as ordinary text.
							default:
								field = null;
								break;
						}
						if (field != null)
						{
							IDataSink sink = field as IDataSink;
							if (sink != null)
							{
								sink.Submit(words);
							}
							field.FieldData = FieldPart.Begin;
							// Text gathered before the instruction stays as a run in front of the
							// field, and a fresh run collects what follows. The break below skips
							// appending the instruction text itself.
							fieldContent = new RtfParagraphContent(owner);
							if (text.Length > 0)
							{
								run.Text = text.ToString();
								text.Clear();
								fieldContent.Add(run);
							}
							if (field.ParagraphOwner != null)
							{
								field.ParagraphOwner.Font = run.Font;
								field.ParagraphOwner.ForeColor = run.ForeColor;
							}
							fieldContent.Add(field);
							run = new RtfString(owner);
							break;
						}
					}
					text.Append(RtfString.ToRtfText(reader.Value, preserveSpace));
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						// A field run returns its field content only once the instruction is over,
						// that is after an end mark.
						if (fieldContent != null && !inInstruction)
						{
							return fieldContent;
						}
						// The symbol is appended after any text, in the symbol's font at the run's
						// size and style.
						if (symbolChar >= 0)
						{
							if (!string.IsNullOrEmpty(symbolFont))
							{
								Font font = run.Font;
								run.Font = new Font(symbolFont, font.Size, font.Style);
							}
							text.Append((char)symbolChar);
						}
						run.Text = text.ToString();
						// A break with no text returns a line break alone. With text, and when the
						// owner is a paragraph, the line break is added before the run is, so it
						// appears ahead of the run's text.
						if (hasBreak)
						{
							if (text.Length == 0)
							{
								return new RtfLineBreak(owner);
							}
							RtfParagraph paragraph = owner as RtfParagraph;
							if (paragraph != null)
							{
								paragraph.Content.Add(new RtfLineBreak(owner));
							}
						}
						if (!(fieldStarted | inInstruction))
						{
							return run;
						}
						if (fieldContent != null & fieldStarted && run.Text.Length > 0)
						{
							fieldContent.Add(run);
						}
					}
					break;
			}
		}
		// Reaching here means the XML ended before the run closed.
		Check(false);
		return null;
	}

	/// <summary>
	/// Builds a hyperlink from w:hyperlink. anchor gives an internal target and r:id an external
	/// one through the current part's relationships; the id wins when both are present, because it
	/// is resolved after the attributes. The link's runs are read by ReadParagraph and moved into
	/// the hyperlink with the paragraph's fore color and shading.
	/// </summary>
	private RtfHyperlink ReadHyperlink(XmlReader reader, RtfObject owner)
	{
		string relationId = string.Empty;
		RtfHyperlink hyperlink = new RtfHyperlink(owner);
		while (reader.MoveToNextAttribute())
		{
			switch (GetLocalNameStripping(reader, "w", "r"))
			{
				case "anchor":
					hyperlink.Target = reader.Value;
					break;
				case "history":
					hyperlink.ag_ = ParseInt(reader.Value) == 1;
					break;
				case "id":
					relationId = reader.Value;
					break;
			}
		}
		if (!string.IsNullOrEmpty(relationId))
		{
			StringBuilder digits = new StringBuilder();
			foreach (char c in relationId)
			{
				if (char.IsDigit(c))
				{
					digits.Append(c);
				}
			}
			// The digits of the id form the key, so "rId3" gives 3, and the map is chosen as in
			// LoadImage.
			int key = int.Parse(digits.ToString());
			string part = string.Empty;
			foreach (string name in relationships.Keys)
			{
				if (string.IsNullOrEmpty(name))
				{
					continue;
				}
				if (string.IsNullOrEmpty(part) || name.ToLower().Equals(currentPart))
				{
					part = name;
				}
			}
			Dictionary<int, string> targets = relationships[part];
			hyperlink.Target = targets[key];
		}
		RtfParagraph paragraph = ReadParagraph(reader, owner) as RtfParagraph;
		if (paragraph != null)
		{
			hyperlink.ForeColor = paragraph.ForeColor;
			hyperlink.BackColor = paragraph.BackFilling;
			foreach (RtfObject item in paragraph.Content)
			{
				hyperlink.Content.Add(item);
			}
		}
		return hyperlink;
	}

	/// <summary>
	/// Reads a w:tbl: its properties, column grid and rows, then applies cell merges and widths
	/// when the closing tbl tag is met. Nested tables are read by recursion from ReadCell, so the
	/// first closing tbl seen here is this table's own.
	/// </summary>
	private RtfTable ReadTable(XmlReader reader, RtfObject owner)
	{
		string elementName = GetLocalName(reader);
		if (!elementName.Equals("tbl"))
		{
			return null;
		}
		RtfTable table = new RtfTable(owner);
		// The outer table's spans are set aside and restored before returning, so a table nested
		// in a cell cannot mix its merges into the outer one.
		Dictionary<RtfCell, long> outerSpans = cellSpans;
		cellSpans = new Dictionary<RtfCell, long>();
		bool inProperties = false;
		bool inCellMargins = false;
		RtfHorizontalAlignment rowAlignment = RtfHorizontalAlignment.Undefined;
		while (reader.Read())
		{
			switch (GetLocalName(reader))
			{
				case "tblPr":
					// tblPr and tblCellMar only toggle flags on their start and end tags, so
					// borders and cell margins are taken only inside the table properties.
					inProperties = reader.NodeType == XmlNodeType.Element;
					continue;
				case "tblCellMar":
					inCellMargins = inProperties && reader.NodeType == XmlNodeType.Element;
					continue;
				case "tblGrid":
					continue;
			}
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				if (!GetLocalName(reader).Equals(elementName))
				{
					continue;
				}
				// Each recorded span that is not already merged and covers more than one row or
				// column is merged: (2 << 32) + 3 spans two rows and three columns.
				foreach (RtfCell cell in cellSpans.Keys)
				{
					long span = cellSpans[cell];
					if (!cell.IsMerged)
					{
						int rows = (int)(span >> 32);
						int columns = (int)(span & 0xFFFFF);
						if (rows > 1 || columns > 1)
						{
							cell.ApplyMerge(rows, columns, true);
						}
					}
				}
				// Grid widths fill cells that have no width of their own, row by row, stopping
				// after the first row in which any cell was filled. Hidden cells and cells in a
				// merge are passed over.
				if (table.ColumnEdges.Count > 0)
				{
					int assigned = 0;
					for (int row = 0; row < table.Rows.Count; row++)
					{
						for (int column = 0; column < table.ColumnEdges.Count; column++)
						{
							RtfCell cell = table[row, column];
							if (cell != null && cell.IsVisible && cell.Merge == RtfMergeCellType.None && cell.Width == 0f)
							{
								cell.Width = table.ColumnEdges[column];
								assigned++;
							}
						}
						if (assigned > 0)
						{
							break;
						}
					}
				}
				cellSpans = outerSpans;
				return table;
			}
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (GetLocalName(reader))
			{
				case "tblBorders":
					if (inProperties)
					{
						ReadBorders(reader, table);
					}
					break;
				case "tblW":
					while (reader.MoveToNextAttribute())
					{
						switch (GetLocalName(reader))
						{
							case "w":
								table.TableWidth = ParseLength(reader.Value);
								break;
							case "type":
								if (reader.Value.Equals("auto"))
								{
									table.TableWidth = 0f;
								}
								break;
						}
					}
					break;
				case "tblInd":
					while (reader.MoveToNextAttribute())
					{
						switch (GetLocalName(reader))
						{
							case "w":
								table.TableIndent = ParseLength(reader.Value);
								break;
							case "type":
								if (reader.Value.Equals("auto"))
								{
									table.TableIndent = 0f;
								}
								break;
						}
					}
					break;
				case "left":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "w" && inCellMargins)
						{
							// Left and right margins from tblCellMar are stored on the document as
							// the numbers written in the file.
							document.LeftIndent = (float)ParseDouble(reader.Value);
						}
					}
					break;
				case "right":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "w" && inCellMargins)
						{
							document.RightIndent = (float)ParseDouble(reader.Value);
						}
					}
					break;
				case "jc":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "val")
						{
							// The alignment is also left in document.CurrentAlignment, and it is
							// combined into the table's alignment keeping its vertical band.
							document.CurrentAlignment = ParseAlignment(reader.Value);
							table.Alignment = CombineAlignment(table.Alignment, document.CurrentAlignment);
						}
					}
					break;
				case "tblStyle":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "val")
						{
							table.Style = document.DocumentSection.Styles[reader.Value] as RtfTableStyle;
						}
					}
					break;
				case "gridCol":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "w")
						{
							// Each gridCol adds one column width in points: w 2880 gives 144.
							table.ColumnEdges.Add(ParseLength(reader.Value));
						}
					}
					break;
				case "tr":
				{
					// Rows are added only after they are fully read, so while a row is being read
					// Rows.Count equals its index.
					RtfRow row = ReadRow(reader, table, rowAlignment);
					if (row != null)
					{
						table.Rows.Add(row);
					}
					break;
				}
			}
		}
		// Reaching here means the XML ended before the table closed.
		Check(false);
		return null;
	}

	/// <summary>
	/// Reads a w:tr into a row of the table; each cell is added after it is read. trPr itself is
	/// passed over, but its children, such as trHeight and jc, still reach the switch below.
	/// </summary>
	private RtfRow ReadRow(XmlReader reader, RtfTable table, RtfHorizontalAlignment alignment = RtfHorizontalAlignment.Undefined)
	{
		string elementName = GetLocalName(reader);
		if (!elementName.Equals("tr"))
		{
			return null;
		}
		RtfRow row = new RtfRow(table.Rows);
		bool inExceptions = false;
		bool inCellMargins = false;
		while (reader.Read())
		{
			switch (GetLocalName(reader))
			{
				case "tblPrEx":
					inExceptions = reader.NodeType == XmlNodeType.Element;
					continue;
				case "tblCellMar":
					// Top and bottom margins are taken only from a tblCellMar inside the row's
					// tblPrEx, as the numbers written.
					inCellMargins = inExceptions && reader.NodeType == XmlNodeType.Element;
					continue;
				case "trPr":
					continue;
			}
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				if (GetLocalName(reader).Equals(elementName))
				{
					return row;
				}
				continue;
			}
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (GetLocalName(reader))
			{
				case "top":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "w" && inCellMargins)
						{
							row.TopCellSpacing = (float)ParseDouble(reader.Value);
						}
					}
					break;
				case "bottom":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "w" && inCellMargins)
						{
							row.BottomCellSpacing = (float)ParseDouble(reader.Value);
						}
					}
					break;
				case "trHeight":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "val")
						{
							// trHeight val is in twips: 360 gives 18 points.
							row.Height = ParseLength(reader.Value);
						}
					}
					break;
				case "jc":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "val")
						{
							document.CurrentAlignment = ParseAlignment(reader.Value);
							row.Alignment = CombineAlignment(row.Alignment, document.CurrentAlignment);
						}
					}
					break;
				case "tc":
				{
					RtfCell cell = ReadCell(reader, row);
					if (cell != null)
					{
						row.Cells.Add(cell);
					}
					break;
				}
			}
		}
		Check(false);
		return null;
	}

	// The grid column where the cell at this place in the row begins: the columns that the cells before it span.
	private int GridColumn(RtfRow row, int index)
	{
		int column = 0;
		for (int i = 0; i < index; i++)
		{
			// A cell with no recorded span counts as one column: after cells spanning 2 and 1
			// columns, the third cell starts at grid column 3.
			column += cellSpans.TryGetValue(row.Cells[i], out long span) ? (int)(span & 0xFFFFF) : 1;
		}
		return column;
	}

	/// <summary>
	/// Reads a w:tc into a cell of the row. tcPr toggles the property flag, and the properties set
	/// borders, margins, width, spans, vertical alignment and shading. Block content is read
	/// through ReadElement into the cell.
	/// </summary>
	private RtfCell ReadCell(XmlReader reader, RtfRow row)
	{
		string elementName = GetLocalName(reader);
		if (!elementName.Equals("tc"))
		{
			return null;
		}
		RtfCell cell = new RtfCell(row.Cells);
		bool inProperties = false;
		while (reader.Read())
		{
			switch (GetLocalName(reader))
			{
				case "tcPr":
				case "tblGrid":
					inProperties = reader.NodeType == XmlNodeType.Element;
					continue;
				case "tblCellMar":
					continue;
			}
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				if (GetLocalName(reader).Equals(elementName))
				{
					return cell;
				}
				continue;
			}
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (GetLocalName(reader))
			{
				case "tcBorders":
					if (inProperties)
					{
						ReadBorders(reader, cell);
					}
					break;
				case "tcMar":
					if (inProperties)
					{
						ReadCellMargins(reader, cell);
					}
					break;
				case "tcW":
					while (reader.MoveToNextAttribute())
					{
						switch (GetLocalName(reader))
						{
							case "w":
								// A width counts only inside tcPr, while type auto sets 0 wherever
								// it appears. If type comes before w, the width read afterwards
								// replaces the 0.
								if (inProperties)
								{
									cell.Width = ParseLength(reader.Value);
								}
								break;
							case "type":
								if (reader.Value.Equals("auto"))
								{
									cell.Width = 0f;
								}
								break;
						}
					}
					break;
				case "gridSpan":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) != "val")
						{
							continue;
						}
						int span = ParseInt(reader.Value);
						if (span > 0)
						{
							// A gridSpan records one row and its columns: gridSpan 2 gives (1 <<
							// 32) + 2.
							cellSpans.Add(cell, (1L << 32) + span);
						}
					}
					break;
				case "vMerge":
				{
					bool restart = false;
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "val")
						{
							restart = reader.Value.Equals("restart");
						}
					}
					// A restarting vMerge records a one-row, one-column span unless gridSpan
					// already recorded one, whose columns it then keeps.
					if (restart)
					{
						if (!cellSpans.ContainsKey(cell))
						{
							cellSpans.Add(cell, (1L << 32) + 1);
						}
						break;
					}
					// The cell is not yet in row.Cells, so the row's cell count is its own index.
					// The recorded span that ends just above the row being read and starts in the
					// same grid column grows by one row. A one-row span starting in row 0 matches
					// a continuation in row 1, because 0 + 1 equals the row count 1.
					int column = GridColumn(row, row.Cells.Count);
					foreach (KeyValuePair<RtfCell, long> item in cellSpans)
					{
						int rows = (int)(item.Value >> 32);
						if (item.Key.Row.Index + rows != cell.Table.Rows.Count || GridColumn(item.Key.Row, item.Key.Index) != column)
						{
							continue;
						}
						int columns = (int)(item.Value & 0xFFFFF);
						cellSpans[item.Key] = ((rows + 1L) << 32) + columns;
						break;
					}
					break;
				}
				case "vAlign":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) != "val")
						{
							continue;
						}
						switch (reader.Value.Trim().ToLower())
						{
							case "center":
								// center and bottom keep the horizontal part of the current
								// alignment; a left or unset one gives MiddleLeft or BottomLeft. A
								// top value leaves the alignment as it is.
								switch (cell.Alignment)
								{
									case ContentAlignment.TopCenter:
									case ContentAlignment.BottomCenter:
										cell.Alignment = ContentAlignment.MiddleCenter;
										break;
									case ContentAlignment.TopRight:
									case ContentAlignment.BottomRight:
										cell.Alignment = ContentAlignment.MiddleRight;
										break;
									default:
										cell.Alignment = ContentAlignment.MiddleLeft;
										break;
								}
								break;
							case "bottom":
								switch (cell.Alignment)
								{
									case ContentAlignment.TopCenter:
									case ContentAlignment.MiddleCenter:
										cell.Alignment = ContentAlignment.BottomCenter;
										break;
									case ContentAlignment.TopRight:
									case ContentAlignment.MiddleRight:
										cell.Alignment = ContentAlignment.BottomRight;
										break;
									default:
										cell.Alignment = ContentAlignment.BottomLeft;
										break;
								}
								break;
						}
					}
					break;
				case "shd":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "fill")
						{
							cell.BackFilling = ParseHexColor(reader.Value, 255);
						}
					}
					break;
				case "hyperlink":
				case "tbl":
				case "pict":
				case "bookmarkStart":
				case "bookmarkEnd":
				case "p":
				case "r":
					cell.Content.Add(ReadElement(reader, cell));
					break;
			}
		}
		Check(false);
		return null;
	}

	/// <summary>
	/// Dispatches on an element's local name to the matching reader, which consumes the whole
	/// element. Bookmark tags are read here from their attributes alone, and any other name gives
	/// null without moving the reader.
	/// </summary>
	private RtfObject ReadElement(XmlReader reader, RtfObject owner)
	{
		switch (GetLocalName(reader))
		{
			case "p":
				return ReadParagraph(reader, owner);
			case "pict":
				return ReadVmlPicture(reader, owner);
			case "hyperlink":
				return ReadHyperlink(reader, owner);
			case "r":
				return ReadRun(reader, owner);
			case "tbl":
				return ReadTable(reader, owner);
			case "drawing":
				return ReadDrawing(reader, owner);
			case "bookmarkStart":
			{
				RtfBookmarkStart bookmarkStart = new RtfBookmarkStart(owner);
				while (reader.MoveToNextAttribute())
				{
					switch (GetLocalName(reader))
					{
						case "id":
							// The bookmark id is kept in Depth, and that is what a bookmarkEnd
							// matches on.
							bookmarkStart.Depth = ParseInt(reader.Value);
							break;
						case "name":
							bookmarkStart.Name = reader.Value;
							bookmarkNames.Push(bookmarkStart.Name);
							break;
					}
				}
				return bookmarkStart;
			}
			case "bookmarkEnd":
			{
				RtfBookmarkEnd bookmarkEnd = new RtfBookmarkEnd(owner);
				while (reader.MoveToNextAttribute())
				{
					if (GetLocalName(reader) == "id")
					{
						bookmarkEnd.Depth = ParseInt(reader.Value);
					}
				}
				// A matching start is sought in the paragraph's content first. If none is found
				// there, the search moves to the paragraph's owner when that is a collection or a
				// section.
				RtfBookmarkStart matchingStart = null;
				if (owner is RtfParagraph)
				{
					matchingStart = FindBookmarkStart(((RtfParagraph)owner).Content, bookmarkEnd.Depth);
					if (matchingStart == null)
					{
						owner = ((RtfParagraph)owner).Owner;
					}
				}
				if (matchingStart == null && owner is RtfCollection)
				{
					matchingStart = FindBookmarkStart((RtfCollection)owner, bookmarkEnd.Depth);
				}
				if (matchingStart == null && owner is RtfSection)
				{
					matchingStart = FindBookmarkStart(((RtfSection)owner).Content, bookmarkEnd.Depth);
				}
				// One name is popped for every end tag, matched or not, and used only when no
				// start was found. With starts A and B pushed and an end carrying A's id, the end
				// is named A while B is popped.
				string pendingName = (bookmarkNames.Count > 0) ? bookmarkNames.Pop() : string.Empty;
				if (matchingStart != null)
				{
					bookmarkEnd.Name = matchingStart.Name;
				}
				else
				{
					bookmarkEnd.Name = pendingName;
				}
				return bookmarkEnd;
			}
			default:
				return null;
		}
	}

	/// <summary>
	/// Searches the items and the direct children of each content item for a start with the given
	/// id; a null collection gives null.
	/// </summary>
	private RtfBookmarkStart FindBookmarkStart(RtfCollection items, int id)
	{
		if (items == null)
		{
			return null;
		}
		foreach (object item in items)
		{
			RtfBookmarkStart bookmarkStart = item as RtfBookmarkStart;
			if (bookmarkStart != null && bookmarkStart.Depth == id)
			{
				return bookmarkStart;
			}
			IRtfContent content = item as IRtfContent;
			if (content != null)
			{
				foreach (object child in content)
				{
					RtfBookmarkStart childStart = child as RtfBookmarkStart;
					if (childStart != null && childStart.Depth == id)
					{
						return childStart;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Applies a sectPr to a section: page size and margins, borders, break type, columns, and the
	/// default header and footer. When the sectPr closes, the column list is padded to the count
	/// given on cols.
	/// </summary>
	private void ReadSectionProperties(XmlReader reader, RtfSection section)
	{
		int depth = reader.Depth;
		int columnCount = 0;
		while (reader.Read())
		{
			string name = GetLocalName(reader);
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (name)
					{
						case "pgSz":
						{
							float width = 0f;
							float height = 0f;
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "w":
										width = ParseLength(reader.Value);
										break;
									case "h":
										height = ParseLength(reader.Value);
										break;
								}
							}
							// A pgSz without w or h sets that side to 0. Values are twips, so
							// 12240 by 15840 gives 612 by 792 points.
							section.PageSize = new SizeF(width, height);
							break;
						}
						case "pgMar":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "top":
										section.TopMargin = ParseLength(reader.Value);
										break;
									case "right":
										section.RightMargin = ParseLength(reader.Value);
										break;
									case "bottom":
										section.BottomMargin = ParseLength(reader.Value);
										break;
									case "left":
										section.LeftMargin = ParseLength(reader.Value);
										break;
									case "header":
										section.HeaderY = ParseLength(reader.Value);
										break;
									case "footer":
										section.FooterY = ParseLength(reader.Value);
										break;
								}
							}
							break;
						case "pgBorders":
							ReadBorders(reader, section);
							break;
						case "type":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) != "val")
								{
									continue;
								}
								// Any other type, such as nextPage, leaves the section break
								// unchanged.
								switch (reader.Value)
								{
									case "evenPage":
										section.SectionBreak = RtfSectionBreak.Even;
										break;
									case "continuous":
										section.SectionBreak = RtfSectionBreak.None;
										break;
									case "oddPage":
										section.SectionBreak = RtfSectionBreak.Odd;
										break;
								}
							}
							break;
						case "cols":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "num":
										columnCount = ParseInt(reader.Value);
										break;
									case "space":
										section.ColumnSpacing = ParseLength(reader.Value);
										break;
								}
							}
							break;
						case "col":
						{
							RtfColumn column = new RtfColumn();
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "w":
										column.Width = ParseLength(reader.Value);
										break;
									case "space":
										column.RightSpacing = ParseLength(reader.Value);
										break;
								}
							}
							// A col beyond the num given on cols fails Check.
							Check(section.Columns.Count < columnCount);
							section.Columns.Add(column);
							break;
						}
						case "headerReference":
						case "footerReference":
						{
							// A section holds one header and one footer, the default ones; a first-page or even-page one is not read.
							string referenceId = null;
							string referenceType = "default";
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalNameStripping(reader, "r") == "id")
								{
									referenceId = reader.Value;
								}
								else if (GetLocalName(reader) == "type")
								{
									referenceType = reader.Value;
								}
							}
							if (referenceId != null && referenceType == "default")
							{
								LoadHeaderFooter(section, referenceId, (name == "headerReference") ? "hdr" : "ftr");
							}
							break;
						}
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						while (section.Columns.Count < columnCount)
						{
							section.Columns.Add(new RtfColumn());
						}
						return;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Reads a w:sdt into sdt content. Run properties before and after the content go to SdtText
	/// and SdtEndText, and the id and doc-part gallery fields come from sdtPr. Block elements
	/// inside sdtContent are added until a TOC field has reached its end mark.
	/// </summary>
	private RtfSdtContent ReadStructuredDocumentTag(XmlReader reader, RtfSection section)
	{
		RtfSdtContent sdt = new RtfSdtContent(section);
		int depth = reader.Depth;
		bool inDocPart = false;
		bool inContent = false;
		bool inEndProperties = false;
		bool inProperties = false;
		while (reader.Read())
		{
			string name = GetLocalName(reader);
			switch (name)
			{
				case "sdtPr":
					inProperties = reader.NodeType == XmlNodeType.Element;
					continue;
				case "sdtEndPr":
					inEndProperties = reader.NodeType == XmlNodeType.Element;
					continue;
				case "sdtContent":
					inContent = reader.NodeType == XmlNodeType.Element;
					continue;
				case "docPartObj":
					inDocPart = inProperties && reader.NodeType == XmlNodeType.Element;
					continue;
			}
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				// The first end tag at or above the sdt's depth ends it; deeper end tags are
				// passed over.
				if (reader.Depth <= depth)
				{
					return sdt;
				}
				continue;
			}
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (name)
			{
				case "rPr":
					if (inProperties)
					{
						ReadRunProperties(reader, sdt.SdtText);
					}
					else if (inEndProperties)
					{
						ReadRunProperties(reader, sdt.SdtEndText);
					}
					break;
				case "id":
					while (reader.MoveToNextAttribute())
					{
						int id;
						if (GetLocalName(reader) == "val" && inProperties && int.TryParse(reader.Value, out id))
						{
							sdt.Id = id;
						}
					}
					break;
				case "docPartGallery":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "val" && inProperties & inDocPart)
						{
							sdt.PartGallery = reader.Value;
						}
					}
					break;
				case "docPartUnique":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "val" && inProperties & inDocPart)
						{
							sdt.PartUnique = reader.Value;
						}
					}
					break;
				case "br":
				{
					RtfBreak lineBreak = null;
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) != "type")
						{
							continue;
						}
						switch (reader.Value)
						{
							case "page":
								lineBreak = new RtfPageBreak(section);
								break;
							case "column":
								lineBreak = new RtfColumnBreak(section);
								break;
							default:
								lineBreak = new RtfLineBreak(section);
								break;
						}
					}
					if (lineBreak == null)
					{
						lineBreak = new RtfLineBreak(section);
					}
					sdt.Add(lineBreak);
					break;
				}
				default:
				{
					RtfObject item = ReadElement(reader, sdt);
					// Items outside sdtContent, null results, and items read after the TOC field
					// is complete are read but not added.
					if (!(item != null & inContent) || (sdt.TocField != null && sdt.TocField.FieldData == FieldPart.End))
					{
						break;
					}
					sdt.Add(item);
					break;
				}
			}
		}
		return sdt;
	}

	/// <summary>
	/// Reads the body into sections. section starts as the one given, or as a new section owned by
	/// the main section. When a paragraph returns a section, that section is added to the main
	/// section's content and receives what follows, so a sectPr in the body applies to the section
	/// current when it is met.
	/// </summary>
	private RtfSection ReadBody(XmlReader reader, RtfSection section = null)
	{
		int depth = reader.Depth;
		if (section == null)
		{
			section = new RtfSection();
			section.Owner = document.MainSection;
		}
		while (reader.Read())
		{
			string name = GetLocalName(reader);
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (name)
					{
						case "body":
							Check(reader.Depth == 2);
							break;
						case "sectPr":
							ReadSectionProperties(reader, section);
							break;
						case "sdt":
						{
							RtfSdtContent sdt = ReadStructuredDocumentTag(reader, section);
							if (sdt != null)
							{
								section.Add(sdt);
							}
							break;
						}
						case "br":
						{
							// A br with no type attribute, or with a type other than page and
							// column, becomes a line break.
							RtfBreak lineBreak = null;
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalName(reader) != "type")
								{
									continue;
								}
								switch (reader.Value)
								{
									case "page":
										lineBreak = new RtfPageBreak(section);
										break;
									case "column":
										lineBreak = new RtfColumnBreak(section);
										break;
									default:
										lineBreak = new RtfLineBreak(section);
										break;
								}
							}
							if (lineBreak == null)
							{
								lineBreak = new RtfLineBreak(section);
							}
							section.Add(lineBreak);
							break;
						}
						default:
						{
							RtfObject item = ReadElement(reader, section);
							if (item is RtfSection)
							{
								document.MainSection.Content.Add(item);
								section = (RtfSection)item;
							}
							else if (item is IDocumentContent)
							{
								section.Content.Add(item);
							}
							break;
						}
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						return section;
					}
					break;
			}
		}
		return section;
	}

	/// <summary>
	/// Moves the reader onto the end tag of the current element. An empty element has no end tag,
	/// so the reader stays where it is.
	/// </summary>
	private void SkipElement(XmlReader reader)
	{
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		while (reader.Read())
		{
			if (reader.NodeType == XmlNodeType.EndElement && reader.Depth <= depth)
			{
				return;
			}
		}
	}

	/// <summary>
	/// An embedded object is read as a VML picture.
	/// </summary>
	private RtfObject ReadObject(XmlReader reader, RtfObject owner)
	{
		return ReadVmlPicture(reader, owner, true);
	}

	/// <summary>
	/// Reads a VML element into a drawing canvas of shapes. Fill and stroke flags and the type
	/// number from a shapetype apply to the shapes that follow it. shape keeps the most recent
	/// shape, so imagedata, wrap, textbox, fill and text-box paragraphs attach to it. A canvas
	/// holding one shape with a picture is returned as that picture alone, sized from the shape.
	/// </summary>
	private RtfObject ReadVmlPicture(XmlReader reader, RtfObject owner, bool isObject = false)
	{
		int depth = reader.Depth;
		RtfDrawingCanvas canvas = new RtfDrawingCanvas(owner);
		bool inTextBox = false;
		Code shapeType = Code.a;
		bool filled = false;
		bool stroked = true;
		RtfShape shape = null;
		while (reader.Read())
		{
			// The flag is set on txbxContent's start tag and cleared on its end tag.
			if (GetLocalNameStripping(reader, "v", "w") == "txbxContent")
			{
				inTextBox = reader.NodeType == XmlNodeType.Element;
				continue;
			}
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				if (reader.Depth <= depth)
				{
					if (canvas.Shapes.Count == 1 && canvas.Shapes[0].Picture != null)
					{
						RtfPicture picture = canvas.Shapes[0].Picture;
						picture.Width = canvas.Shapes[0].WidthInches;
						picture.Height = canvas.Shapes[0].HeightInches;
						return picture;
					}
					return canvas;
				}
				continue;
			}
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			string name = GetLocalNameStripping(reader, "v", "o", "w");
			switch (name)
			{
				case "group":
					while (reader.MoveToNextAttribute())
					{
						string value = reader.Value;
						switch (GetLocalNameStripping(reader, "o"))
						{
							case "id":
								// An id that does not start with _x, or has at most 8 characters,
								// becomes the canvas name. A longer one gives a numeric id from
								// its ninth character on, read as hexadecimal when the value has
								// exactly 12 characters and as decimal otherwise.
								if (!value.ToLower().StartsWith("_x") || value.Length <= 8)
								{
									canvas.Name = value;
								}
								else if (value.Length == 12)
								{
									canvas.Id = ParseInt(value.Substring(8), 16);
								}
								else
								{
									canvas.Id = ParseInt(value.Substring(8));
								}
								break;
							case "spid":
								if (value.ToLower().StartsWith("_x") && value.Length > 8)
								{
									canvas.Id = (value.Length == 12) ? ParseInt(value.Substring(8), 16) : ParseInt(value.Substring(8));
								}
								break;
							case "style":
								// style is a list of name:value pairs split on ; and :. Lengths go
								// through ParseLength, so margin-left:12pt gives 12. Width and
								// height are added to the left and top read before them.
								foreach (string entry in value.Split(';'))
								{
									string[] pair = entry.Split(':');
									if (pair.Length < 2)
									{
										continue;
									}
									switch (pair[0].Trim().ToLower())
									{
										case "margin-left":
											canvas.Left = ParseLength(pair[1]);
											break;
										case "margin-top":
											canvas.Top = ParseLength(pair[1]);
											break;
										case "width":
											canvas.Right = canvas.Left + ParseLength(pair[1]);
											break;
										case "height":
											canvas.Bottom = canvas.Top + ParseLength(pair[1]);
											break;
										case "mso-position-horizontal-relative":
											switch (pair[1].Trim().ToLower())
											{
												case "margin":
													canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Margin;
													break;
												case "page":
													canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Page;
													break;
												case "paragraph":
													canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Para;
													break;
												default:
													canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Column;
													break;
											}
											break;
										case "mso-position-vertical-relative":
											switch (pair[1].Trim().ToLower())
											{
												case "column":
													canvas.VerticalPositionRelation = RtfCanvasRelationEnum.Column;
													break;
												case "margin":
													canvas.VerticalPositionRelation = RtfCanvasRelationEnum.Margin;
													break;
												case "page":
													canvas.VerticalPositionRelation = RtfCanvasRelationEnum.Page;
													break;
												default:
													canvas.VerticalPositionRelation = RtfCanvasRelationEnum.Para;
													break;
											}
											break;
									}
								}
								break;
						}
					}
					break;
				case "shapetype":
					while (reader.MoveToNextAttribute())
					{
						string value = reader.Value;
						switch (GetLocalNameStripping(reader, "o"))
						{
							case "id":
								if (value.ToLower().StartsWith("_x") && value.Length > 8)
								{
									shapeType = (Code)ParseInt(value.Substring(8));
								}
								break;
							case "spt":
								shapeType = (Code)ParseInt(value);
								break;
							case "filled":
								filled = value.ToLower().Equals("t");
								break;
							case "stroked":
								stroked = value.ToLower().Equals("t");
								break;
						}
					}
					break;
				case "shape":
				case "line":
				case "rect":
				case "oval":
					if (name == "line")
					{
						// line, rect and oval set Code.u, Code.b and Code.d, the values ReadShape
						// picks for names starting with Line, Rectangle and Oval. shape keeps the
						// type from the last shapetype.
						shapeType = Code.u;
					}
					else if (name == "rect")
					{
						shapeType = Code.b;
					}
					else if (name == "oval")
					{
						shapeType = Code.d;
					}
					shape = new RtfShape(canvas, shapeType);
					shape.IsFilled = filled;
					if (!stroked)
					{
						shape.LineColor = Color.FromArgb(0, 255, 255, 255);
					}
					canvas.Shapes.Add(shape);
					while (reader.MoveToNextAttribute())
					{
						string value = reader.Value;
						switch (reader.Name)
						{
							case "id":
								if (value.ToLower().StartsWith("_x") && value.Length > 8)
								{
									shape.ShapeId = (value.Length == 12) ? ParseInt(value.Substring(8), 16) : ParseInt(value.Substring(8));
								}
								break;
							case "spid":
								if (value.ToLower().StartsWith("_x") && value.Length > 8)
								{
									canvas.Id = (value.Length == 12) ? ParseInt(value.Substring(8), 16) : ParseInt(value.Substring(8));
								}
								break;
							case "type":
								// The digits after the first nine characters of type give the
								// shape type number.
								shape.ShapeType = (Code)ParseInt(value.Substring(9));
								break;
							case "style":
								foreach (string entry in value.Split(';'))
								{
									string[] pair = entry.Split(':');
									if (pair.Length < 2)
									{
										continue;
									}
									switch (pair[0].Trim().ToLower())
									{
										case "left":
										case "margin-left":
											shape.LeftInches = ParseLength(pair[1]);
											break;
										case "top":
										case "margin-top":
											shape.TopInches = ParseLength(pair[1]);
											break;
										case "rotation":
											shape.Rotation = (float)(ParseDouble(pair[1]) * 187746.796875 / 180.0 * Math.PI);
											break;
										case "width":
											shape.WidthInches = ParseLength(pair[1]);
											break;
										case "height":
											shape.HeightInches = ParseLength(pair[1]);
											break;
										case "flip":
										{
											string flip = pair[1].Trim().ToLower();
											if (flip.Contains("x"))
											{
												shape.IsFlipHorizontal = true;
											}
											if (flip.Contains("y"))
											{
												shape.IsFlipVertical = true;
											}
											break;
										}
										case "mso-wrap-style":
											switch (pair[1].Trim().ToLower())
											{
												case "none":
													shape.IsWrapText = false;
													break;
												case "tight":
													shape.IsWrapText = !shape.IsFitShapeToText;
													break;
												default:
													shape.IsWrapText = true;
													break;
											}
											break;
										case "visibility":
											shape.IsHidden = pair[1].Trim().ToLower().Equals("hidden");
											break;
									}
								}
								break;
							case "from":
							{
								string[] from = value.Split(',');
								if (from.Length == 2)
								{
									// from and to are comma-separated pairs of lengths.
									shape.LeftInches = ParseLength(from[0]);
									shape.TopInches = ParseLength(from[1]);
								}
								break;
							}
							case "to":
							{
								string[] to = value.Split(',');
								if (to.Length == 2)
								{
									shape.RightInches = ParseLength(to[0]);
									shape.BottomInches = ParseLength(to[1]);
								}
								break;
							}
							case "path":
							{
								// A path string sets ShapeType to Code.a and rebuilds the vertices
								// and segment list. Digits build a number, and any other character
								// pushes it, or 0 when no digits came; each complete group of
								// points is stored. Each command letter writes its code after any
								// pending line or curve count. "m0,0l100,0e" gives vertices (0,0)
								// and (100,0) and segments 16384, 44032, 1, 44032, 32768.
								shape.ShapeType = Code.a;
								int pointsPerCommand = 0;
								int lineCount = -1;
								int curveCount = -1;
								Stack<int> values = new Stack<int>();
								List<PointF> points = new List<PointF>();
								List<int> segments = new List<int>();
								StringBuilder number = new StringBuilder();
								string path = value.Trim();
								for (int i = 0; i < path.Length; i++)
								{
									char c = path[i];
									if (char.IsDigit(c))
									{
										number.Append(c);
										continue;
									}
									int parsed;
									if (!int.TryParse(number.ToString(), out parsed))
									{
										parsed = 0;
									}
									number.Clear();
									values.Push(parsed);
									// Points are popped in reverse and reinserted at the front, so
									// the three points of a curve keep their written order.
									if (pointsPerCommand > 0 && values.Count == pointsPerCommand * 2)
									{
										if (lineCount >= 0)
										{
											lineCount += pointsPerCommand;
										}
										else if (curveCount >= 0)
										{
											// Three points make one curve, so after two c point
											// triples the pending count is 2, written as 8192 | 2.
											curveCount += pointsPerCommand / 3;
										}
										List<PointF> group = new List<PointF>();
										for (int k = 0; k < pointsPerCommand; k++)
										{
											int y = values.Pop();
											int x = values.Pop();
											group.Insert(0, new PointF(x, y));
										}
										points.AddRange(group);
									}
									// A comma only separates numbers; pending counts are written
									// at the next character that is neither a digit nor a comma.
									if (c == ',')
									{
										continue;
									}
									if (lineCount > 0)
									{
										segments.Add(lineCount);
										segments.Add(44032);
										lineCount = -1;
									}
									else if (curveCount > 0)
									{
										segments.Add(8192 | curveCount);
										segments.Add(44032);
										curveCount = -1;
									}
									switch (c)
									{
										case 'm':
											segments.Add(16384);
											pointsPerCommand = 1;
											values.Clear();
											break;
										case 'x':
											segments.Add(24577);
											pointsPerCommand = 0;
											break;
										case 'e':
											segments.Add(32768);
											pointsPerCommand = 0;
											break;
										case 'l':
											segments.Add(44032);
											lineCount = 0;
											pointsPerCommand = 1;
											break;
										case 'c':
											segments.Add(44288);
											curveCount = 0;
											pointsPerCommand = 3;
											break;
									}
								}
								// A number not followed by another character is never pushed, so a
								// path must end with a command letter for its last point to count.
								int count = points.Count;
								shape.SegmentInfo = segments.ToArray();
								shape.Vertices = new int[count, 2];
								for (int k = 0; k < count; k++)
								{
									shape.Vertices[k, 0] = (int)points[k].X;
									shape.Vertices[k, 1] = (int)points[k].Y;
								}
								break;
							}
							case "filled":
								shape.FillOk = value.ToLower().Equals("t");
								break;
							case "fillcolor":
								shape.FillColor = ParseNamedColor(value);
								break;
							case "strokecolor":
								shape.LineColor = ParseNamedColor(value);
								break;
							case "strokeweight":
								// strokeweight becomes 12700 times its length in points, rounded:
								// 1pt gives 12700.
								shape.LineWidthEmu = (int)Math.Round((double)(ParseLength(value) * 12700f));
								break;
						}
					}
					break;
				case "imagedata":
				{
					string relationId = string.Empty;
					string title = string.Empty;
					while (reader.MoveToNextAttribute())
					{
						switch (GetLocalNameStripping(reader, "r", "o"))
						{
							case "id":
								relationId = reader.Value;
								break;
							case "title":
								title = reader.Value;
								break;
						}
					}
					if (string.IsNullOrEmpty(relationId))
					{
						break;
					}
					// LoadImage resolves the id against the current part's relationships.
					Image image = LoadImage(relationId);
					if (image == null)
					{
						break;
					}
					shape.Picture = new RtfPicture(owner, image)
					{
						Title = title
					};
					break;
				}
				case "wrap":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "type" && shape != null)
						{
							// wrap sets the wrap type of the last shape read; a wrap before any
							// shape is ignored.
							shape.DrawingShape.Wrap = ParseWrapType(reader.Value);
						}
					}
					break;
				case "textbox":
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "style":
								foreach (string entry in reader.Value.Split(';'))
								{
									string[] pair = entry.Split(':');
									switch (pair[0])
									{
										case "mso-fit-shape-to-text":
											// mso-fit-shape-to-text without a value counts as
											// true.
											shape.IsFitShapeToText = (pair.Length >= 2) ? pair[1].Equals("t") : true;
											break;
										case "layout-flow":
											if (pair.Length > 1)
											{
												// vertical-ideographic flows top to bottom, and any
												// other vertical flow bottom to top.
												if (pair[1].Equals("vertical-ideographic"))
												{
													shape.TextFlow = RtfTextFlow.TopToBottom;
												}
												else if (pair[1].Contains("vertical"))
												{
													shape.TextFlow = RtfTextFlow.BottomToTop;
												}
											}
											break;
										case "mso-layout-flow-alt":
											if (pair.Length > 1 && pair[1].Equals("bottom-to-top"))
											{
												shape.TextFlow = RtfTextFlow.BottomToTop;
											}
											break;
									}
								}
								break;
							case "inset":
							{
								TextBoxShape textBox = shape.DrawingShape as TextBoxShape;
								if (textBox == null)
								{
									break;
								}
								int index = 0;
								// Insets are taken in the order left, top, right, bottom. Each
								// number is multiplied by 635 and rounded, so 2 gives 1270, and a
								// part that does not parse as a plain number is skipped.
								foreach (string part in reader.Value.Split(','))
								{
									index++;
									double inset;
									if (!double.TryParse(part, out inset))
									{
										continue;
									}
									switch (index)
									{
										case 1:
											textBox.TextMarginLeft = (int)Math.Round(inset * 635.0);
											break;
										case 2:
											textBox.TextMarginTop = (int)Math.Round(inset * 635.0);
											break;
										case 3:
											textBox.TextMarginRight = (int)Math.Round(inset * 635.0);
											break;
										case 4:
											textBox.TextMarginBottom = (int)Math.Round(inset * 635.0);
											break;
									}
								}
								break;
							}
						}
					}
					break;
				case "p":
				{
					// Only paragraphs inside txbxContent of a shape whose DrawingShape is a
					// TextBoxShape are read here.
					if (!inTextBox)
					{
						break;
					}
					TextBoxShape textBox = shape.DrawingShape as TextBoxShape;
					if (textBox == null)
					{
						break;
					}
					RtfParagraph paragraph = ReadParagraph(reader, shape) as RtfParagraph;
					if (paragraph != null)
					{
						textBox.Content.Add(paragraph);
					}
					break;
				}
				case "fill":
					while (reader.MoveToNextAttribute())
					{
						if (GetLocalName(reader) == "opacity" && shape != null)
						{
							double opacity = ParseDouble(reader.Value);
							// Opacity is scaled to 65536: 0.5 gives 32768.
							shape.FillOpacity = (int)Math.Round(65536.0 * opacity);
						}
					}
					break;
				case "OLEObject":
					SkipElement(reader);
					break;
			}
		}
		Check(false);
		return null;
	}

	/// <summary>
	/// Reads a w:drawing or mc:AlternateContent into a canvas: position and extent, the doc
	/// properties, shapes from wsp, inline picture frames, and pictures attached to the latest
	/// shape. Fallback content is skipped, so only the first choice of an alternate content is
	/// read.
	/// </summary>
	private RtfDrawingCanvas ReadDrawing(XmlReader reader, RtfObject owner)
	{
		int depth = reader.Depth;
		RtfDrawingCanvas canvas = new RtfDrawingCanvas(owner);
		bool inPositionV = false;
		bool inPositionH = false;
		string elementName = reader.Name;
		bool inTransform = false;
		RtfShape currentShape = null;
		while (reader.Read())
		{
			// Container tags only toggle the position and transform flags here, and purely
			// structural ones are passed over before the element switch.
			switch (GetLocalNameStripping(reader, "mc", "a", "w", "wp", "wpc", "wps"))
			{
				case "positionH":
					inPositionH = reader.NodeType == XmlNodeType.Element;
					break;
				case "positionV":
					inPositionV = reader.NodeType == XmlNodeType.Element;
					break;
				case "xfrm":
					inTransform = reader.NodeType == XmlNodeType.Element;
					break;
				case "extLst":
					inTransform = reader.NodeType == XmlNodeType.Element;
					continue;
				case "cNvGraphicFramePr":
				case "solidFill":
				case "bg":
				case "whole":
				case "ln":
					continue;
			}
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				// An end tag at or above the start depth returns the canvas. A deeper end tag with
				// the start element's own name, as in nested alternate content, returns null.
				if (reader.Depth <= depth)
				{
					return canvas;
				}
				if (reader.Name.Equals(elementName))
				{
					return null;
				}
				continue;
			}
			if (reader.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			switch (GetLocalNameStripping(reader, "mc", "a", "a14", "pic", "w", "wp", "wpc", "wps", "wp14"))
			{
				case "simplePos":
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "x":
								// Drawing offsets are EMU, and dividing by 12700 gives points, so
								// 914400 gives 72.
								canvas.Left = ParseInt(reader.Value) / 12700f;
								break;
							case "y":
								canvas.Top = ParseInt(reader.Value) / 12700f;
								break;
						}
					}
					break;
				case "positionH":
					while (reader.MoveToNextAttribute())
					{
						if (reader.Name != "relativeFrom")
						{
							continue;
						}
						switch (reader.Value.ToLower())
						{
							case "margin":
								canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Margin;
								break;
							case "page":
								canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Page;
								break;
							case "character":
								canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Para;
								break;
							case "column":
								canvas.HorizontalPositionRelation = RtfCanvasRelationEnum.Column;
								break;
						}
					}
					break;
				case "positionV":
					while (reader.MoveToNextAttribute())
					{
						if (reader.Name != "relativeFrom")
						{
							continue;
						}
						switch (reader.Value.ToLower())
						{
							case "margin":
								canvas.VerticalPositionRelation = RtfCanvasRelationEnum.Margin;
								break;
							case "page":
								canvas.VerticalPositionRelation = RtfCanvasRelationEnum.Page;
								break;
							case "paragraph":
							case "line":
								canvas.VerticalPositionRelation = RtfCanvasRelationEnum.Para;
								break;
						}
					}
					break;
				case "posOffset":
					if (inPositionH)
					{
						reader.Read();
						canvas.HorizontalPosition = ParseInt(reader.Value) / 12700f;
					}
					else if (inPositionV)
					{
						reader.Read();
						canvas.VerticalPosition = ParseInt(reader.Value) / 12700f;
					}
					break;
				case "extent":
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "cx":
								canvas.Right = canvas.Left + ParseInt(reader.Value) / 12700f;
								break;
							case "cy":
								canvas.Bottom = canvas.Top + ParseInt(reader.Value) / 12700f;
								break;
						}
					}
					break;
				case "docPr":
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "id":
								canvas.Id = ParseInt(reader.Value);
								break;
							case "name":
								canvas.Name = reader.Value;
								break;
						}
					}
					break;
				case "wsp":
				{
					RtfShape shape = ReadShape(reader, canvas);
					if (shape == null)
					{
						break;
					}
					canvas.Shapes.Add(shape);
					currentShape = shape;
					break;
				}
				case "inline":
					// An inline picture frame gets a new shape with a transparent outline; its
					// dist distances are stored as written.
					currentShape = new RtfShape(canvas);
					currentShape.LineColor = Color.FromArgb(0, 255, 255, 255);
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "distT":
								currentShape.TextTopMargin = ParseInt(reader.Value);
								break;
							case "distB":
								currentShape.TextBottomMargin = ParseInt(reader.Value);
								break;
							case "distL":
								currentShape.TextLeftMargin = ParseInt(reader.Value);
								break;
							case "distR":
								currentShape.TextRightMargin = ParseInt(reader.Value);
								break;
						}
					}
					canvas.Shapes.Add(currentShape);
					break;
				case "cNvPr":
					while (reader.MoveToNextAttribute())
					{
						if (reader.Name == "id")
						{
							ParseInt(reader.Value);
						}
					}
					break;
				case "ext":
					if (!inTransform)
					{
						break;
					}
					while (reader.MoveToNextAttribute())
					{
						if (reader.Name == "cx" || reader.Name == "cy")
						{
							ParseInt(reader.Value);
						}
					}
					break;
				case "srgbClr":
					while (reader.MoveToNextAttribute())
					{
						if (reader.Name == "val")
						{
							ParseHexColor(reader.Value, 255);
						}
					}
					break;
				case "pic":
					if (currentShape != null)
					{
						// A picture goes to the latest shape, whether it came from an inline
						// frame, a wsp or wrapTight.
						currentShape.Picture = ReadPicture(reader, currentShape);
					}
					break;
				case "Fallback":
					SkipElement(reader);
					break;
				case "wrapTight":
					// wrapTight starts a new shape for the picture that follows and skips the wrap
					// polygon.
					currentShape = new RtfShape(canvas);
					canvas.Shapes.Add(currentShape);
					SkipElement(reader);
					break;
			}
		}
		Check(false);
		return null;
	}

	/// <summary>
	/// Reads a wps:wsp into a shape: id and name from cNvPr, offset and extent, line and fill
	/// colors, text-box body properties and paragraphs, and an embedded picture. The geometry
	/// commands of a custom path are gathered as segments and written into the shape when the
	/// element ends.
	/// </summary>
	private RtfShape ReadShape(XmlReader reader, RtfObject owner)
	{
		int depth = reader.Depth;
		RtfShape shape = new RtfShape(owner);
		shape.LineColor = Color.FromArgb(0, 255, 255, 255);
		string shapeName = string.Empty;
		bool inTextBox = false;
		bool inConnections = false;
		bool inPaths = false;
		bool inBodyProperties = false;
		bool inTextBoxContent = false;
		bool inLine = false;
		int pointIndex = 0;
		List<PathSegment> segments = new List<PathSegment>();
		while (reader.Read())
		{
			switch (GetLocalNameStripping(reader, "a", "w", "wp", "wps", "wne"))
			{
				case "spPr":
					if (reader.NodeType == XmlNodeType.Element)
					{
						break;
					}
					// When spPr closes, a name starting with Line, Rectangle, Oval, Arc or Text
					// Box and a space sets Code.u, Code.b, Code.d, Code.t or Code.gv. The name
					// comes from cNvPr, which comes before spPr.
					if (shapeName.StartsWith("Line "))
					{
						shape.ShapeType = Code.u;
					}
					else if (shapeName.StartsWith("Rectangle "))
					{
						shape.ShapeType = Code.b;
					}
					else if (shapeName.StartsWith("Oval "))
					{
						shape.ShapeType = Code.d;
					}
					else if (shapeName.StartsWith("Arc "))
					{
						shape.ShapeType = Code.t;
					}
					else if (shapeName.StartsWith("Text Box "))
					{
						shape.ShapeType = Code.gv;
					}
					continue;
				case "extLst":
				case "avLst":
				case "gdLst":
				case "solidFill":
					continue;
				case "cxnLst":
					inConnections = reader.NodeType == XmlNodeType.Element;
					continue;
				case "pathLst":
					inPaths = reader.NodeType == XmlNodeType.Element;
					continue;
				case "txbx":
					inTextBox = reader.NodeType == XmlNodeType.Element;
					// A shape entering txbx while its type is still Code.a is given Code.gv, the
					// value also chosen for names starting with Text Box.
					if (inTextBox && shape.ShapeType == Code.a)
					{
						shape.ShapeType = Code.gv;
					}
					continue;
				case "txbxContent":
					inTextBoxContent = inTextBox && reader.NodeType == XmlNodeType.Element;
					continue;
				case "style":
					reader.Skip();
					break;
				case "ln":
					inLine = reader.NodeType == XmlNodeType.Element;
					if (!inLine)
					{
						continue;
					}
					while (reader.MoveToNextAttribute())
					{
						switch (reader.Name)
						{
							case "w":
								// A line width makes the outline opaque black until a color inside
								// ln replaces it; w is stored as written.
								shape.LineColor = Color.FromArgb(255, 0, 0, 0);
								shape.LineWidthEmu = ParseInt(reader.Value);
								break;
							case "cmpd":
								shape.DrawingShape.LineStyle = ParseLineStyle(reader.Value);
								break;
						}
					}
					continue;
			}
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalNameStripping(reader, "a", "a14", "w", "wp", "wps", "wne"))
					{
						case "cNvPr":
							while (reader.MoveToNextAttribute())
							{
								switch (reader.Name)
								{
									case "id":
										shape.ShapeId = ParseInt(reader.Value);
										break;
									case "name":
										shapeName = reader.Value;
										break;
								}
							}
							break;
						case "cNvSpPr":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "txBox")
								{
									inTextBox = ParseInt(reader.Value) == 1;
								}
							}
							break;
						case "off":
							while (reader.MoveToNextAttribute())
							{
								switch (reader.Name)
								{
									case "x":
										shape.LeftInches = ParseInt(reader.Value) / 12700f;
										break;
									case "y":
										shape.TopInches = ParseInt(reader.Value) / 12700f;
										break;
								}
							}
							break;
						case "ext":
							while (reader.MoveToNextAttribute())
							{
								switch (reader.Name)
								{
									case "cx":
										shape.RightInches = shape.LeftInches + ParseInt(reader.Value) / 12700f;
										break;
									case "cy":
										shape.BottomInches = shape.TopInches + ParseInt(reader.Value) / 12700f;
										break;
								}
							}
							break;
						case "path":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "w" || reader.Name == "h")
								{
									ParseInt(reader.Value);
								}
							}
							break;
						case "moveTo":
							// Each path command reserves slots for its points. The pt elements
							// that follow inside pathLst fill them in order, and points beyond the
							// slots are ignored.
							segments.Add(new PathSegment
							{
								Kind = 16384,
								Points = new PointF[1]
							});
							pointIndex = 0;
							break;
						case "lnTo":
							segments.Add(new PathSegment
							{
								Kind = 44032,
								Points = new PointF[1]
							});
							pointIndex = 0;
							break;
						case "cubicBezTo":
							segments.Add(new PathSegment
							{
								Kind = 44288,
								Points = new PointF[3]
							});
							pointIndex = 0;
							break;
						case "close":
							segments.Add(new PathSegment
							{
								Kind = 24577,
								Points = new PointF[1]
							});
							pointIndex = 0;
							break;
						case "pt":
						{
							int x = 0;
							int y = 0;
							while (reader.MoveToNextAttribute())
							{
								switch (reader.Name)
								{
									case "x":
										x = ParseInt(reader.Value);
										break;
									case "y":
										y = ParseInt(reader.Value);
										break;
								}
							}
							if (inPaths && segments.Count > 0)
							{
								PathSegment segment = segments[segments.Count - 1];
								if (segment.Points.Length != 0 && pointIndex < segment.Points.Length)
								{
									segment.Points[pointIndex] = new PointF(x, y);
									pointIndex++;
								}
							}
							break;
						}
						case "srgbClr":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val")
								{
									if (inLine)
									{
										shape.LineColor = ParseHexColor(reader.Value, 255);
									}
									else
									{
										shape.FillColor = ParseHexColor(reader.Value, 255);
									}
								}
							}
							break;
						case "schemeClr":
						{
							Color color = ReadSchemeColor(reader);
							if (inLine)
							{
								shape.LineColor = color;
							}
							else
							{
								shape.FillColor = color;
							}
							break;
						}
						case "hiddenLine":
							SkipElement(reader);
							break;
						case "bodyPr":
							inBodyProperties = true;
							while (reader.MoveToNextAttribute())
							{
								switch (reader.Name)
								{
									case "rot":
										shape.Rotation = (float)ParseDouble(reader.Value);
										break;
									case "vert":
										switch (reader.Value)
										{
											case "horz":
												shape.TextFlow = RtfTextFlow.LeftToRight;
												break;
											case "eaVert":
												shape.TextFlow = RtfTextFlow.TopToBottom;
												break;
											case "vert270":
												shape.TextFlow = RtfTextFlow.BottomToTop;
												break;
										}
										break;
									case "wrap":
										shape.IsWrapText = reader.Value.Equals("square");
										break;
									case "lIns":
										// Insets are divided by 20 with integer division: 91440
										// gives 4572.
										shape.TextLeftMargin = ParseInt(reader.Value) / 20;
										break;
									case "tIns":
										shape.TextTopMargin = ParseInt(reader.Value) / 20;
										break;
									case "rIns":
										shape.TextRightMargin = ParseInt(reader.Value) / 20;
										break;
									case "bIns":
										shape.TextBottomMargin = ParseInt(reader.Value) / 20;
										break;
									case "anchor":
										shape.UseShapeAnchor = reader.Value.Equals("ctr");
										break;
								}
							}
							break;
						case "spAutoFit":
							if (inBodyProperties)
							{
								shape.IsFitShapeToText = true;
							}
							break;
						case "noAutofit":
							if (inBodyProperties)
							{
								shape.IsFitShapeToText = false;
							}
							break;
						case "prstTxWarp":
							if (!inBodyProperties)
							{
								break;
							}
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "prst" && reader.Value.Equals("textNoShape"))
								{
									shape.IsWrapText = false;
								}
							}
							break;
						case "p":
						{
							if (!inTextBoxContent)
							{
								break;
							}
							TextBoxShape textBox = shape.DrawingShape as TextBoxShape;
							if (textBox == null)
							{
								break;
							}
							RtfParagraph paragraph = ReadParagraph(reader, shape) as RtfParagraph;
							if (paragraph != null)
							{
								textBox.Content.Add(paragraph);
							}
							break;
						}
						case "pic":
							shape.Picture = ReadPicture(reader, shape);
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						// Each segment writes its code, and close writes the code before it
						// followed by its own. Line segments add their point count, and cubic
						// segments add 8193, before their points. moveTo, lnTo, close gives 16384,
						// 44032, 1, 44032, 24577, 32768 with two vertices.
						if (segments.Count > 0)
						{
							int previousKind = 0;
							List<int> info = new List<int>();
							List<PointF> points = new List<PointF>();
							foreach (PathSegment segment in segments)
							{
								info.Add((segment.Kind == 24577) ? previousKind : segment.Kind);
								if (segment.Points.Length != 0)
								{
									switch (segment.Kind)
									{
										case 16384:
											points.AddRange(segment.Points);
											break;
										case 44032:
											info.Add(segment.Points.Length);
											points.AddRange(segment.Points);
											break;
										case 44288:
											info.Add(8193);
											points.AddRange(segment.Points);
											break;
									}
								}
								if (segment.Kind == 24577)
								{
									info.Add(segment.Kind);
								}
								previousKind = segment.Kind;
							}
							info.Add(32768);
							int count = points.Count;
							shape.SegmentInfo = info.ToArray();
							shape.Vertices = new int[count, 2];
							for (int i = 0; i < count; i++)
							{
								shape.Vertices[i, 0] = (int)points[i].X;
								shape.Vertices[i, 1] = (int)points[i].Y;
							}
						}
						return shape;
					}
					break;
			}
		}
		Check(false);
		return null;
	}

	/// <summary>
	/// Reads a pic:pic into a picture bound to the shape: the name as title, the embedded image's
	/// relationship id, and the extent. The extent also sizes the shape when it has no size yet.
	/// Without an embed id it returns null.
	/// </summary>
	private RtfPicture ReadPicture(XmlReader reader, RtfShape shape)
	{
		int depth = reader.Depth;
		bool lineSeen = false;
		string title = string.Empty;
		string embed = string.Empty;
		double width = 0.0;
		double height = 0.0;
		while (reader.Read())
		{
			switch (GetLocalNameStripping(reader, "a", "pic"))
			{
				case "nvPicPr":
				case "blipFill":
				case "extLst":
				case "avLst":
				case "stretch":
				case "spPr":
				case "xfrm":
					continue;
			}
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalNameStripping(reader, "w", "a", "a14", "pic"))
					{
						case "cNvPr":
							while (reader.MoveToNextAttribute())
							{
								switch (reader.Name)
								{
									case "id":
										ParseInt(reader.Value);
										break;
									case "name":
										title = reader.Value;
										break;
								}
							}
							break;
						case "blip":
							while (reader.MoveToNextAttribute())
							{
								if (GetLocalNameStripping(reader, "r") == "embed")
								{
									embed = reader.Value;
								}
							}
							break;
						case "ext":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalNameStripping(reader, "a"))
								{
									case "uri":
										new Guid(reader.Value);
										break;
									case "cx":
										// Extent cx and cy are EMU divided by 12700: 1270000 gives
										// 100.
										width = ParseDouble(reader.Value) / 12700.0;
										if (shape.WidthInches <= 0f)
										{
											shape.WidthInches = (float)width;
										}
										break;
									case "cy":
										height = ParseDouble(reader.Value) / 12700.0;
										if (shape.HeightInches <= 0f)
										{
											shape.HeightInches = (float)height;
										}
										break;
								}
							}
							break;
						case "useLocalDpi":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val")
								{
									ParseInt(reader.Value);
								}
							}
							break;
						case "off":
							while (reader.MoveToNextAttribute())
							{
								switch (reader.Name)
								{
									case "x":
										shape.LeftInches = ParseInt(reader.Value) / 12700f;
										break;
									case "y":
										shape.TopInches = ParseInt(reader.Value) / 12700f;
										break;
								}
							}
							break;
						case "noFill":
							// noFill turns off the outline once an ln has been seen, and the fill
							// before that.
							if (lineSeen)
							{
								shape.HasLine = false;
							}
							else
							{
								shape.IsFilled = false;
							}
							break;
						case "ln":
							lineSeen = true;
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						if (!string.IsNullOrEmpty(embed))
						{
							Image image = LoadImage(embed);
							RtfPicture picture = new RtfPicture(shape, image);
							picture.Width = (float)width;
							picture.Height = (float)height;
							picture.Title = title;
							// A shape carrying a picture is given Code.bx.
							shape.ShapeType = Code.bx;
							return picture;
						}
						return null;
					}
					break;
			}
		}
		Check(false);
		return null;
	}

	/// <summary>
	/// Reads side and inside borders until the end tag with the container's own name, returning
	/// true there and false if the XML ends first. sz and space are divided by 8, so sz 4 gives
	/// 0.5. color auto gives opaque black. A style of none sets the width to -1, which a later sz
	/// attribute on the same element replaces.
	/// </summary>
	private bool ReadBorders(XmlReader reader, RtfBorderObject borders)
	{
		string elementName = reader.Name;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						case "top":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "val":
										borders.TopBorderStyle = ParseBorderStyle(reader.Value);
										if (borders.TopBorderStyle == RtfBorderStyle.None)
										{
											borders.TopBorderWidth = -1f;
										}
										break;
									case "sz":
										borders.TopBorderWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "space":
										borders.TopSpace = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										borders.TopBorderColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "bottom":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "val":
										borders.BottomBorderStyle = ParseBorderStyle(reader.Value);
										if (borders.BottomBorderStyle == RtfBorderStyle.None)
										{
											borders.BottomBorderWidth = -1f;
										}
										break;
									case "sz":
										borders.BottomBorderWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "space":
										borders.BottomSpace = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										borders.BottomBorderColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "left":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "val":
										borders.LeftBorderStyle = ParseBorderStyle(reader.Value);
										if (borders.LeftBorderStyle == RtfBorderStyle.None)
										{
											borders.LeftBorderWidth = -1f;
										}
										break;
									case "sz":
										borders.LeftBorderWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "space":
										borders.LeftSpace = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										borders.LeftBorderColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "right":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "val":
										borders.RightBorderStyle = ParseBorderStyle(reader.Value);
										if (borders.RightBorderStyle == RtfBorderStyle.None)
										{
											borders.RightBorderWidth = -1f;
										}
										break;
									case "sz":
										borders.RightBorderWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "space":
										borders.RightSpace = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										borders.RightBorderColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "insideH":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "val":
										borders.HorizontalGridStyle = ParseBorderStyle(reader.Value);
										break;
									case "sz":
										borders.HorizontalGridWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										borders.HorizontalGridColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "insideV":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "val":
										borders.VerticalGridStyle = ParseBorderStyle(reader.Value);
										break;
									case "sz":
										borders.VerticalGridWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										borders.VerticalGridColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "tr2bl":
							while (reader.MoveToNextAttribute())
							{
								// Diagonal borders need the target to be an RtfDiagonalObject; for
								// any other object the cast throws InvalidCastException.
								RtfDiagonalObject diagonal = (RtfDiagonalObject)borders;
								switch (GetLocalName(reader))
								{
									case "val":
										diagonal.ForwardDiagonalStyle = ParseBorderStyle(reader.Value);
										break;
									case "sz":
										diagonal.ForwardDiagonalWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										diagonal.ForwardDiagonalColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
						case "tl2br":
							while (reader.MoveToNextAttribute())
							{
								RtfDiagonalObject diagonal = (RtfDiagonalObject)borders;
								switch (GetLocalName(reader))
								{
									case "val":
										diagonal.BackwardDiagonalStyle = ParseBorderStyle(reader.Value);
										break;
									case "sz":
										diagonal.BackwardDiagonalWidth = (float)ParseDouble(reader.Value) / 8f;
										break;
									case "color":
										diagonal.BackwardDiagonalColor = reader.Value.Equals("auto") ? Color.FromArgb(255, 0, 0, 0) : ParseHexColor(reader.Value, 255);
										break;
								}
							}
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Name.Equals(elementName))
					{
						return true;
					}
					break;
			}
		}
		return false;
	}

	/// <summary>
	/// Sets cell padding from the top, bottom, left and right margin elements, in points via
	/// ParseLength, until the end tag with the start element's name. type auto sets 0, and a w read
	/// after it replaces that.
	/// </summary>
	private bool ReadCellMargins(XmlReader reader, RtfCell cell)
	{
		string elementName = reader.Name;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalName(reader))
					{
						case "top":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "w":
										cell.TopPadding = ParseLength(reader.Value);
										break;
									case "type":
										if (reader.Value.Equals("auto"))
										{
											cell.TopPadding = 0f;
										}
										break;
								}
							}
							break;
						case "bottom":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "w":
										cell.BottomPadding = ParseLength(reader.Value);
										break;
									case "type":
										if (reader.Value.Equals("auto"))
										{
											cell.BottomPadding = 0f;
										}
										break;
								}
							}
							break;
						case "left":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "w":
										cell.LeftPadding = ParseLength(reader.Value);
										break;
									case "type":
										if (reader.Value.Equals("auto"))
										{
											cell.LeftPadding = 0f;
										}
										break;
								}
							}
							break;
						case "right":
							while (reader.MoveToNextAttribute())
							{
								switch (GetLocalName(reader))
								{
									case "w":
										cell.RightPadding = ParseLength(reader.Value);
										break;
									case "type":
										if (reader.Value.Equals("auto"))
										{
											cell.RightPadding = 0f;
										}
										break;
								}
							}
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Name.Equals(elementName))
					{
						return true;
					}
					break;
			}
		}
		return false;
	}

	/// <summary>
	/// Resolves an a:schemeClr against the library's default theme colors, not themeColors. It
	/// passes lumMod/100000 minus shade/100000 to ApplyLuminance: lumMod 75000 gives 0.75, and
	/// adding shade 25000 gives 0.5. A result of 0 leaves the color unchanged.
	/// </summary>
	private Color ReadSchemeColor(XmlReader reader)
	{
		int depth = reader.Depth;
		string colorName = string.Empty;
		int luminance = 0;
		int shade = 0;
		while (reader.MoveToNextAttribute())
		{
			if (reader.Name == "val")
			{
				colorName = reader.Value.Trim();
			}
		}
		int index = C1WordDocument.SchemeColorIndex(colorName);
		// The reader returns to the element so IsEmptyElement can be tested after walking the
		// attributes; an empty element has no children and no end tag.
		reader.MoveToElement();
		if (reader.IsEmptyElement)
		{
			return C1WordDocument.DefaultThemeColors[index];
		}
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalNameStripping(reader, "a"))
					{
						case "shade":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val")
								{
									shade = ParseInt(reader.Value);
								}
							}
							break;
						case "lumMod":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val")
								{
									luminance = ParseInt(reader.Value);
								}
							}
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Depth <= depth)
					{
						Color color = C1WordDocument.DefaultThemeColors[index];
						double tint = luminance / 100000.0;
						tint += -shade / 100000.0;
						if (tint != 0.0)
						{
							color = C1WordDocument.ApplyLuminance(color, tint);
						}
						return color;
					}
					break;
			}
		}
		return Color.FromArgb(0, 255, 255, 255);
	}

	/// <summary>
	/// Reads one theme color element up to its end tag. A schemeClr found in themeColors wins, with
	/// a tint applied when one was given. Otherwise a six-digit sysClr lastClr or srgbClr value is
	/// used with the alpha read, and failing that transparent white is returned.
	/// </summary>
	private Color ReadThemeColor(XmlReader reader)
	{
		int alpha = 255;
		string elementName = reader.Name;
		Color schemeColor = Color.FromArgb(0, 0, 0, 0);
		string hex = string.Empty;
		double tint = 0.0;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					switch (GetLocalNameStripping(reader, "a"))
					{
						case "sysClr":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "lastClr")
								{
									hex = reader.Value;
								}
							}
							break;
						case "srgbClr":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val")
								{
									hex = reader.Value;
								}
							}
							break;
						case "alpha":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val")
								{
									alpha = ParseInt(reader.Value);
								}
							}
							break;
						case "tint":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val")
								{
									tint = ParseDouble(reader.Value) / 100000.0;
								}
							}
							break;
						case "schemeClr":
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "val" && themeColors.ContainsKey(reader.Value))
								{
									schemeColor = themeColors[reader.Value];
								}
							}
							break;
					}
					break;
				case XmlNodeType.EndElement:
					if (reader.Name.Equals(elementName))
					{
						if (!RtfColor.IsEmpty(schemeColor))
						{
							if (tint != 0.0)
							{
								return RtfColor.ApplyTint(schemeColor, tint);
							}
							return schemeColor;
						}
						if (hex != string.Empty && hex.Length == 6)
						{
							return ParseHexColor(hex, alpha);
						}
						return Color.FromArgb(0, 255, 255, 255);
					}
					break;
			}
		}
		return Color.FromArgb(0, 255, 255, 255);
	}

	/// <summary>
	/// Turns a failed condition into FormatException with the IncorrectDocx message; the readers
	/// use it for both structure and parse errors.
	/// </summary>
	private static void Check(bool condition)
	{
		if (!condition)
		{
			throw new FormatException(Strings.Errors.IncorrectDocx);
		}
	}

	/// <summary>
	/// Strips only the w prefix, so "w:p" gives "p" while "a:blip" and "mc:AlternateContent" stay
	/// whole; some cases match such prefixed names.
	/// </summary>
	internal static string GetLocalName(XmlReader reader)
	{
		return GetLocalNameStripping(reader, "w");
	}

	/// <summary>
	/// Removes the element's prefix when it is one of those given, and returns names with other
	/// prefixes whole. Each reader's prefix list decides which vocabularies it treats as its own.
	/// </summary>
	internal static string GetLocalNameStripping(XmlReader reader, params string[] prefixes)
	{
		string name = reader.Name;
		for (int i = 0; i < prefixes.Length; i++)
		{
			if (reader.Prefix == prefixes[i])
			{
				name = name.Substring(prefixes[i].Length + 1);
			}
		}
		return name;
	}

	/// <summary>
	/// Maps a numFmt value to a list type, ignoring case and surrounding spaces; unknown formats
	/// give None.
	/// </summary>
	private static RtfListType ParseListType(string value)
	{
		switch (value.Trim().ToLower())
		{
			case "decimal":
				return RtfListType.ArabicNumeral;
			case "bullet":
				return RtfListType.Bullet;
			case "lowerroman":
				return RtfListType.LowerRomanNumeral;
			case "lowerletter":
				return RtfListType.LowerLetter;
			case "upperroman":
				return RtfListType.UpperRomanNumeral;
			case "upperletter":
				return RtfListType.UpperLetter;
			case "none":
				return RtfListType.None;
			case "aiueofullwidth":
				return RtfListType.FullWidthBullet;
			case "decimalenclosedcircle":
				return RtfListType.EnclosedCircle;
			case "ordinal":
				return RtfListType.OrdinalNumber;
			case "ordinaltext":
				return RtfListType.OrdinalTextNumber;
			case "cardinaltext":
				return RtfListType.CardinalTextNumber;
			case "decimalzero":
				return RtfListType.ZeroArabicNumeral;
			default:
				return RtfListType.None;
		}
	}

	/// <summary>
	/// The match is case-sensitive, and unknown compound types give Simple.
	/// </summary>
	private static ShapeLineStyle ParseLineStyle(string value)
	{
		switch (value)
		{
			case "sng":
				return ShapeLineStyle.Simple;
			case "dbl":
				return ShapeLineStyle.Double;
			case "thickThin":
				return ShapeLineStyle.ThickThin;
			case "thinThick":
				return ShapeLineStyle.ThinThick;
			case "tri":
				return ShapeLineStyle.Triple;
			default:
				return ShapeLineStyle.Simple;
		}
	}

	/// <summary>
	/// Unknown wrap types give Default.
	/// </summary>
	private static ShapeWrapType ParseWrapType(string value)
	{
		switch (value)
		{
			case "around":
				return ShapeWrapType.Around;
			case "through":
				return ShapeWrapType.Through;
			case "tight":
				return ShapeWrapType.Tight;
			default:
				return ShapeWrapType.Default;
		}
	}

	/// <summary>
	/// The match ignores case. both and justify give Justify, and anything not listed, including
	/// start and end, gives Undefined.
	/// </summary>
	private static RtfHorizontalAlignment ParseAlignment(string value)
	{
		switch (value.ToLower())
		{
			case "auto":
			case "none":
				return RtfHorizontalAlignment.Undefined;
			case "left":
				return RtfHorizontalAlignment.Left;
			case "right":
				return RtfHorizontalAlignment.Right;
			case "center":
				return RtfHorizontalAlignment.Center;
			case "both":
			case "justify":
				return RtfHorizontalAlignment.Justify;
			default:
				return RtfHorizontalAlignment.Undefined;
		}
	}

	/// <summary>
	/// Replaces the horizontal part of a content alignment and keeps its vertical band: MiddleRight
	/// with Center gives MiddleCenter. Justify and Undefined give TopLeft whatever the input.
	/// </summary>
	private static ContentAlignment CombineAlignment(ContentAlignment alignment, RtfHorizontalAlignment horizontal)
	{
		switch (horizontal)
		{
			case RtfHorizontalAlignment.Left:
				switch (alignment)
				{
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						return ContentAlignment.MiddleLeft;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						return ContentAlignment.BottomLeft;
					default:
						return ContentAlignment.TopLeft;
				}
			case RtfHorizontalAlignment.Center:
				switch (alignment)
				{
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						return ContentAlignment.MiddleCenter;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						return ContentAlignment.BottomCenter;
					default:
						return ContentAlignment.TopCenter;
				}
			case RtfHorizontalAlignment.Right:
				switch (alignment)
				{
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						return ContentAlignment.MiddleRight;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						return ContentAlignment.BottomRight;
					default:
						return ContentAlignment.TopRight;
				}
			default:
				return ContentAlignment.TopLeft;
		}
	}

	/// <summary>
	/// The match ignores case. dot and dotted both give Dotted, and unknown values give None.
	/// </summary>
	private static RtfUnderlineStyle ParseUnderline(string value)
	{
		switch (value.ToLower())
		{
			case "none":
				return RtfUnderlineStyle.None;
			case "single":
				return RtfUnderlineStyle.Single;
			case "words":
				return RtfUnderlineStyle.ByWord;
			case "double":
				return RtfUnderlineStyle.Double;
			case "dotted":
				return RtfUnderlineStyle.Dotted;
			case "hidden":
				return RtfUnderlineStyle.Hidden;
			case "thick":
				return RtfUnderlineStyle.Thick;
			case "dash":
				return RtfUnderlineStyle.Dash;
			case "dashedheavy":
				return RtfUnderlineStyle.DashedHeavy;
			case "dashlong":
				return RtfUnderlineStyle.DashLong;
			case "dashlongheavy":
				return RtfUnderlineStyle.DashLongHeavy;
			case "dot":
				return RtfUnderlineStyle.Dotted;
			case "dotdash":
				return RtfUnderlineStyle.DotDash;
			case "dashdotheavy":
				return RtfUnderlineStyle.DotDashHeavy;
			case "dotdotdash":
				return RtfUnderlineStyle.DotDotDash;
			case "dashdotdotheavy":
				return RtfUnderlineStyle.DotDotDashHeavy;
			case "wave":
				return RtfUnderlineStyle.Wave;
			case "wavydouble":
				return RtfUnderlineStyle.WavyDouble;
			case "wavyheavy":
				return RtfUnderlineStyle.WavyHeavy;
			default:
				return RtfUnderlineStyle.None;
		}
	}

	/// <summary>
	/// The match is case-sensitive. Unknown values give Undefined rather than None, so only an
	/// explicit none sets a side's width to -1 in ReadBorders.
	/// </summary>
	private static RtfBorderStyle ParseBorderStyle(string value)
	{
		switch (value)
		{
			case "none":
				return RtfBorderStyle.None;
			case "single":
				return RtfBorderStyle.Single;
			case "doubleThick":
				return RtfBorderStyle.DoubleThick;
			case "shadowed":
				return RtfBorderStyle.Shadowed;
			case "dotted":
				return RtfBorderStyle.Dotted;
			case "dashed":
				return RtfBorderStyle.Dashed;
			case "dashSmallGap":
				return RtfBorderStyle.DashSmall;
			case "hairline":
				return RtfBorderStyle.Hairline;
			case "triple":
				return RtfBorderStyle.Triple;
			case "double":
				return RtfBorderStyle.Double;
			case "dotDash":
				return RtfBorderStyle.DotDash;
			case "dotDotDash":
				return RtfBorderStyle.DotDotDash;
			case "thickThinSmallGap":
				return RtfBorderStyle.ThickThin;
			case "thinThickSmallGap":
				return RtfBorderStyle.ThinThick;
			case "thinThickThinSmallGap":
				return RtfBorderStyle.ThinThickThin;
			case "thickThinMediumGap":
				return RtfBorderStyle.ThickThinMedium;
			case "thinThickMediumGap":
				return RtfBorderStyle.ThinThickMedium;
			case "thinThickThinMediumGap":
				return RtfBorderStyle.ThinThickThinMedium;
			case "thickThinLargeGap":
				return RtfBorderStyle.ThickThinLarge;
			case "thinThickLargeGap":
				return RtfBorderStyle.ThinThickLarge;
			case "thinThickThinLargeGap":
				return RtfBorderStyle.ThinThickThinLarge;
			case "wave":
				return RtfBorderStyle.Wavy;
			case "doubleWave":
				return RtfBorderStyle.DoubleWavy;
			case "dashDotStroked":
				return RtfBorderStyle.DashDotStroked;
			case "threeDEmboss":
				return RtfBorderStyle.Emboss;
			case "threeDEngrave":
				return RtfBorderStyle.Engrave;
			default:
				return RtfBorderStyle.Undefined;
		}
	}

	/// <summary>
	/// Accepts the form yyyy-MM-ddTHH:mm:ssZ by turning T into a space and parsing with the
	/// universal sortable pattern. Fractional seconds or an offset fail and Check throws, so the
	/// initial value is never returned.
	/// </summary>
	private static DateTime ParseDate(string value)
	{
		DateTime result = DateTime.Now;
		try
		{
			result = DateTime.ParseExact(value.Replace('T', ' ').Trim(), "u", CultureInfo.InvariantCulture);
		}
		catch
		{
			Check(false);
		}
		return result;
	}

	/// <summary>
	/// Converts a length to points, honoring the suffixes pt, in, pc, mm, cm and tw: 1.5in gives
	/// 108, 10mm about 28.35, 12pc gives 144, 40tw gives 2. A bare value counts as twips and must
	/// be an integer: 720 gives 36, while 72.5 throws FormatException. Null or empty gives 0.
	/// </summary>
	private static float ParseLength(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return 0f;
		}
		if (value.EndsWith("pt"))
		{
			return (float)ParseDouble(value.Substring(0, value.Length - 2).Trim());
		}
		if (value.EndsWith("in"))
		{
			return (float)(72.0 * ParseDouble(value.Substring(0, value.Length - 2).Trim()));
		}
		if (value.EndsWith("pc"))
		{
			return (float)(12.0 * ParseDouble(value.Substring(0, value.Length - 2).Trim()));
		}
		if (value.EndsWith("mm"))
		{
			return (float)(72.0 * ParseDouble(value.Substring(0, value.Length - 2).Trim()) / 25.4);
		}
		if (value.EndsWith("cm"))
		{
			return (float)(72.0 * ParseDouble(value.Substring(0, value.Length - 2).Trim()) / 2.54);
		}
		if (value.EndsWith("tw"))
		{
			return ParseInt(value.Substring(0, value.Length - 2).Trim()) / 20f;
		}
		return ParseInt(value, 10) / 20f;
	}

	/// <summary>
	/// Tries int.TryParse first. A value it rejects is retried with Convert.ToInt32 in base 10, and
	/// that failure throws FormatException through Check.
	/// </summary>
	private static int ParseInt(string value)
	{
		int result;
		if (int.TryParse(value, out result))
		{
			return result;
		}
		return ParseInt(value, 10);
	}

	/// <summary>
	/// Chooses the base from the text: any character other than a digit or a leading minus switches
	/// to hexadecimal. "12" gives 12, "-3" gives -3 and "1A" gives 26.
	/// </summary>
	private static int ParseNumber(string value, bool allowHex)
	{
		int radix = 10;
		for (int i = 0; i < value.Length; i++)
		{
			if (!char.IsDigit(value, i) && (i != 0 || value[0] != '-'))
			{
				radix = 16;
				break;
			}
		}
		return ParseInt(value, radix);
	}

	/// <summary>
	/// Any failure of Convert.ToInt32, whether bad digits or overflow, becomes FormatException.
	/// </summary>
	private static int ParseInt(string value, int radix)
	{
		int result = 0;
		try
		{
			result = Convert.ToInt32(value, radix);
		}
		catch
		{
			Check(false);
		}
		return result;
	}

	/// <summary>
	/// Parses with the invariant culture, so the decimal separator is always a point; a failure
	/// throws FormatException.
	/// </summary>
	private static double ParseDouble(string value)
	{
		double result = 0.0;
		try
		{
			result = Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
		catch
		{
			Check(false);
		}
		return result;
	}

	/// <summary>
	/// Takes the part before any [, trimmed and lower-cased, so "red [10]" gives opaque red. Other
	/// values starting with # are read as six hex digits, and anything else gives transparent
	/// white.
	/// </summary>
	private static Color ParseNamedColor(string value)
	{
		switch (value.Split('[')[0].Trim().ToLower())
		{
			case "red":
				return Color.FromArgb(255, 255, 0, 0);
			case "green":
				return Color.FromArgb(255, 0, 255, 0);
			case "blue":
				return Color.FromArgb(255, 0, 0, 255);
			case "cyan":
				return Color.FromArgb(255, 0, 255, 255);
			case "yellow":
				return Color.FromArgb(255, 255, 255, 0);
			case "magenta":
				return Color.FromArgb(255, 255, 0, 255);
			case "white":
				return Color.FromArgb(255, 255, 255, 255);
			case "black":
				return Color.FromArgb(255, 0, 0, 0);
			default:
				if (value.StartsWith("#"))
				{
					return ParseHexColor(value.Substring(1), 255);
				}
				return Color.FromArgb(0, 255, 255, 255);
		}
	}

	/// <summary>
	/// Reads RRGGBB with the given alpha, so "FF8000" gives red 255, green 128 and blue 0. Any
	/// length other than six, including auto, gives transparent white, and non-hex digits throw
	/// FormatException.
	/// </summary>
	private static Color ParseHexColor(string hex, int alpha)
	{
		if (!string.IsNullOrEmpty(hex) && hex.Length == 6)
		{
			int red = ParseInt(hex.Substring(0, 2), 16);
			int green = ParseInt(hex.Substring(2, 2), 16);
			int blue = ParseInt(hex.Substring(4, 2), 16);
			return Color.FromArgb((byte)alpha, red, green, blue);
		}
		return Color.FromArgb(0, 255, 255, 255);
	}

	/// <summary>
	/// One path command collected by ReadShape: Kind is the segment code it writes, and Points has
	/// one slot for each point the command takes.
	/// </summary>
	private class PathSegment
	{
		internal int Kind;

		internal PointF[] Points;
	}
}
