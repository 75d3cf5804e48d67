/*
 * Writes the styles part of a WordprocessingML package. The part consists of document-wide run and
 * paragraph defaults, a fixed table of latent style exceptions, and one style element per style in
 * the document section. Style objects are modified along the way: any empty title or name is
 * filled in before writing, so later writers that refer to styles by Name see the generated
 * values. Paragraph and table styles carry properties through the shared WriteParagraphProperties,
 * WriteRunProperties, WriteBorders and WriteCellMargins helpers.
 */
using System;
using System.Globalization;
using System.Xml;
using C1.Util;
using C1.Word.Objects;

internal partial class DocxWriter
{
	/// <summary>
	/// The order of the children is fixed: docDefaults, versionOfBuiltInStylenames, latentStyles,
	/// then the individual styles.
	/// </summary>
	private void WriteStyles(XmlWriter writer)
	{
		writer.WriteStartDocument(standalone: true);
		writer.WriteRaw(Environment.NewLine);
		writer.WriteStartElement("w", "styles", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteNamespaceDeclarations(writer, NamespaceFlags.CombinedA);
		writer.WriteStartElement("docDefaults", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteStartElement("rPrDefault", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteStartElement("rPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		// The default font's name fills three of the four rFonts slots and its size drives sz and
		// szCs.
		Font defaultFont = document.DefaultFont;
		writer.WriteStartElement("rFonts", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteAttributeString("w", "ascii", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", defaultFont.Name);
		// The east Asian slot is a fixed font name that does not follow the document's default
		// font.
		writer.WriteAttributeString("w", "eastAsia", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "SimSun");
		writer.WriteAttributeString("w", "hAnsi", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", defaultFont.Name);
		writer.WriteAttributeString("w", "cs", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", defaultFont.Name);
		writer.WriteEndElement();
		// Only the east Asian language follows the current UI culture; the other two language
		// values are fixed.
		CultureInfo currentUICulture = CultureInfo.CurrentUICulture;
		writer.WriteStartElement("lang", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "en-US");
		writer.WriteAttributeString("w", "eastAsia", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", currentUICulture.Name);
		writer.WriteAttributeString("w", "bidi", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "ar-SA");
		writer.WriteEndElement();
		// Sizes are stored in half-points, truncated toward zero: 11 points gives "22", and 10.75
		// points gives 21.5, which truncates to "21".
		string sizeValue = ((int)(2f * defaultFont.Size)).ToString();
		writer.WriteStartElement("sz", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", sizeValue);
		writer.WriteEndElement();
		writer.WriteStartElement("szCs", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", sizeValue);
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteStartElement("pPrDefault", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteStartElement("pPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		// With lineRule auto, line is measured in 240ths of a line, so 240 means single spacing,
		// and after 0 removes space below paragraphs.
		writer.WriteStartElement("spacing", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteAttributeString("w", "lineRule", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "auto");
		writer.WriteAttributeString("w", "line", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "240");
		writer.WriteAttributeString("w", "after", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteStartElement("versionOfBuiltInStylenames", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "7");
		writer.WriteEndElement();
		// Each row holds, in order: the style name, the semiHidden flag, the UI priority (-1 means
		// none), the unhideWhenUsed flag and the qFormat flag. The loop below reads columns by
		// position, so adding a row requires all five values in this order and with these types.
		object[,] latentStyles = new object[,]
		{
			{ "Normal", false, 0, false, true },
			{ "heading 1", false, 9, false, true },
			{ "heading 2", false, 9, false, true },
			{ "heading 3", false, 9, false, true },
			{ "heading 4", true, 9, true, true },
			{ "heading 5", true, 9, true, true },
			{ "heading 6", true, 9, true, true },
			{ "heading 7", true, 9, true, true },
			{ "heading 8", true, 9, true, true },
			{ "heading 9", true, 9, true, true },
			{ "toc 1", true, 39, true, true },
			{ "toc 2", true, 39, true, true },
			{ "toc 3", true, 39, true, true },
			{ "toc 4", true, 39, true, true },
			{ "toc 5", true, 39, true, true },
			{ "toc 6", true, 39, true, true },
			{ "toc 7", true, 39, true, true },
			{ "toc 8", true, 39, true, true },
			{ "toc 9", true, 39, true, true },
			{ "caption", false, 35, false, true },
			{ "Title", false, 10, false, true },
			{ "Default Paragraph Font", true, -1, false, false },
			{ "Subtitle", false, 11, false, true },
			{ "Strong", false, 22, false, true },
			{ "Emphasis", false, 20, false, true },
			{ "Table Grid", false, 40, false, false },
			{ "Placeholder Text", true, -1, false, false },
			{ "No Spacing", false, 1, false, true },
			{ "B2 Light Shading", false, 40, false, false },
			{ "B2 Light List", false, 40, false, false },
			{ "B2 Light Grid", false, 40, false, false },
			{ "B2 Medium Shading 1", false, 40, false, false },
			{ "B2 Medium Shading 2", false, 40, false, false },
			{ "B2 Medium List 1", false, 40, false, false },
			{ "B2 Medium List 2", false, 40, false, false },
			{ "B2 Medium Grid 1", false, 40, false, false },
			{ "B2 Medium Grid 2", false, 40, false, false },
			{ "B2 Medium Grid 3", false, 40, false, false },
			{ "B2 Dark List", false, 40, false, false },
			{ "B2 Colorful Shading", false, 40, false, false },
			{ "B2 Colorful List", false, 40, false, false },
			{ "B2 Colorful Grid", false, 40, false, false },
			{ "B2 Light Shading Accent 1", false, 41, false, false },
			{ "B2 Light List Accent 1", false, 41, false, false },
			{ "B2 Light Grid Accent 1", false, 41, false, false },
			{ "B2 Medium Shading 1 Accent 1", false, 41, false, false },
			{ "B2 Medium Shading 2 Accent 1", false, 41, false, false },
			{ "B2 Medium List 1 Accent 1", false, 41, false, false },
			{ "Revision", true, -1, false, false },
			{ "List Paragraph", false, 34, false, true },
			{ "Quote", false, 29, false, true },
			{ "Intense Quote", false, 30, false, true },
			{ "B2 Medium List 2 Accent 1", false, 41, false, false },
			{ "B2 Medium Grid 1 Accent 1", false, 41, false, false },
			{ "B2 Medium Grid 2 Accent 1", false, 41, false, false },
			{ "B2 Medium Grid 3 Accent 1", false, 41, false, false },
			{ "B2 Dark List Accent 1", false, 41, false, false },
			{ "B2 Colorful Shading Accent 1", false, 41, false, false },
			{ "B2 Colorful List Accent 1", false, 41, false, false },
			{ "B2 Colorful Grid Accent 1", false, 41, false, false },
			{ "B2 Light Shading Accent 2", false, 42, false, false },
			{ "B2 Light List Accent 2", false, 42, false, false },
			{ "B2 Light Grid Accent 2", false, 42, false, false },
			{ "B2 Medium Shading 1 Accent 2", false, 42, false, false },
			{ "B2 Medium Shading 2 Accent 2", false, 42, false, false },
			{ "B2 Medium List 1 Accent 2", false, 42, false, false },
			{ "B2 Medium List 2 Accent 2", false, 42, false, false },
			{ "B2 Medium Grid 1 Accent 2", false, 42, false, false },
			{ "B2 Medium Grid 2 Accent 2", false, 42, false, false },
			{ "B2 Medium Grid 3 Accent 2", false, 42, false, false },
			{ "B2 Dark List Accent 2", false, 42, false, false },
			{ "B2 Colorful Shading Accent 2", false, 42, false, false },
			{ "B2 Colorful List Accent 2", false, 42, false, false },
			{ "B2 Colorful Grid Accent 2", false, 42, false, false },
			{ "B2 Light Shading Accent 3", false, 43, false, false },
			{ "B2 Light List Accent 3", false, 43, false, false },
			{ "B2 Light Grid Accent 3", false, 43, false, false },
			{ "B2 Medium Shading 1 Accent 3", false, 43, false, false },
			{ "B2 Medium Shading 2 Accent 3", false, 43, false, false },
			{ "B2 Medium List 1 Accent 3", false, 43, false, false },
			{ "B2 Medium List 2 Accent 3", false, 43, false, false },
			{ "B2 Medium Grid 1 Accent 3", false, 43, false, false },
			{ "B2 Medium Grid 2 Accent 3", false, 43, false, false },
			{ "B2 Medium Grid 3 Accent 3", false, 43, false, false },
			{ "B2 Dark List Accent 3", false, 43, false, false },
			{ "B2 Colorful Shading Accent 3", false, 43, false, false },
			{ "B2 Colorful List Accent 3", false, 43, false, false },
			{ "B2 Colorful Grid Accent 3", false, 43, false, false },
			{ "B2 Light Shading Accent 4", false, 44, false, false },
			{ "B2 Light List Accent 4", false, 44, false, false },
			{ "B2 Light Grid Accent 4", false, 44, false, false },
			{ "B2 Medium Shading 1 Accent 4", false, 44, false, false },
			{ "B2 Medium Shading 2 Accent 4", false, 44, false, false },
			{ "B2 Medium List 1 Accent 4", false, 44, false, false },
			{ "B2 Medium List 2 Accent 4", false, 44, false, false },
			{ "B2 Medium Grid 1 Accent 4", false, 44, false, false },
			{ "B2 Medium Grid 2 Accent 4", false, 44, false, false },
			{ "B2 Medium Grid 3 Accent 4", false, 44, false, false },
			{ "B2 Dark List Accent 4", false, 44, false, false },
			{ "B2 Colorful Shading Accent 4", false, 44, false, false },
			{ "B2 Colorful List Accent 4", false, 44, false, false },
			{ "B2 Colorful Grid Accent 4", false, 44, false, false },
			{ "B2 Light Shading Accent 5", false, 45, false, false },
			{ "B2 Light List Accent 5", false, 45, false, false },
			{ "B2 Light Grid Accent 5", false, 45, false, false },
			{ "B2 Medium Shading 1 Accent 5", false, 45, false, false },
			{ "B2 Medium Shading 2 Accent 5", false, 45, false, false },
			{ "B2 Medium List 1 Accent 5", false, 45, false, false },
			{ "B2 Medium List 2 Accent 5", false, 45, false, false },
			{ "B2 Medium Grid 1 Accent 5", false, 45, false, false },
			{ "B2 Medium Grid 2 Accent 5", false, 45, false, false },
			{ "B2 Dark List Accent 5", false, 45, false, false },
			{ "B2 Colorful Shading Accent 5", false, 45, false, false },
			{ "B2 Colorful List Accent 5", false, 45, false, false },
			{ "B2 Colorful Grid Accent 5", false, 45, false, false },
			{ "B2 Light Shading Accent 6", false, 46, false, false },
			{ "B2 Light List Accent 6", false, 46, false, false },
			{ "B2 Light Grid Accent 6", false, 46, false, false },
			{ "B2 Medium Shading 1 Accent 6", false, 46, false, false },
			{ "B2 Medium Shading 2 Accent 6", false, 46, false, false },
			{ "B2 Medium List 1 Accent 6", false, 46, false, false },
			{ "B2 Medium List 2 Accent 6", false, 46, false, false },
			{ "B2 Medium Grid 1 Accent 6", false, 46, false, false },
			{ "B2 Medium Grid 2 Accent 6", false, 46, false, false },
			{ "B2 Medium Grid 3 Accent 6", false, 46, false, false },
			{ "B2 Dark List Accent 6", false, 46, false, false },
			{ "B2 Colorful Shading Accent 6", false, 46, false, false },
			{ "B2 Colorful List Accent 6", false, 46, false, false },
			{ "B2 Colorful Grid Accent 6", false, 46, false, false },
			{ "Subtle Emphasis", false, 19, false, true },
			{ "Intense Emphasis", false, 21, false, true },
			{ "Subtle Reference", false, 31, false, true },
			{ "Intense Reference", false, 32, false, true },
			{ "Book Title", false, 33, false, true }
		};
		// Defaults apply to every latent style not listed: unlocked, priority 99, semi-hidden,
		// unhidden when used and not quick-format. Each row only needs to state where it differs.
		// The count is a fixed 256 regardless of how many rows the table has.
		writer.WriteStartElement("latentStyles", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		writer.WriteAttributeString("w", "defLockedState", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "off");
		writer.WriteAttributeString("w", "defUIPriority", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "99");
		writer.WriteAttributeString("w", "defSemiHidden", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "on");
		writer.WriteAttributeString("w", "defUnhideWhenUsed", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "on");
		writer.WriteAttributeString("w", "defQFormat", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "off");
		writer.WriteAttributeString("w", "count", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "256");
		// Writes only the attributes that differ from the defaults. For example, "heading 4"
		// (true, 9, true, true) gets only uiPriority 9 and qFormat on. "Normal" (false, 0, false,
		// true) gets semiHidden off, uiPriority 0, unhideWhenUsed off and qFormat on.
		for (int i = 0; i < latentStyles.GetLength(0); i++)
		{
			writer.WriteStartElement("lsdException", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "name", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", (string)latentStyles[i, 0]);
			if (!Convert.ToBoolean(latentStyles[i, 1]))
			{
				writer.WriteAttributeString("w", "semiHidden", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "off");
			}
			// A negative priority omits uiPriority so the default of 99 applies, as with
			// "Revision" or "Placeholder Text".
			if (Convert.ToInt32(latentStyles[i, 2]) >= 0)
			{
				writer.WriteAttributeString("w", "uiPriority", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", Convert.ToInt32(latentStyles[i, 2]).ToString());
			}
			if (!Convert.ToBoolean(latentStyles[i, 3]))
			{
				writer.WriteAttributeString("w", "unhideWhenUsed", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "off");
			}
			if (Convert.ToBoolean(latentStyles[i, 4]))
			{
				writer.WriteAttributeString("w", "qFormat", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "on");
			}
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
		// Starts at -1 so the first unnamed style gets the bare name and later ones get numbered
		// names.
		int styleIndex = -1;
		// Styles are written in collection order, and the first test that matches a style decides
		// its type. A style matching none of the four types keeps an empty type string, and the
		// switch below adds nothing for it.
		foreach (RtfStyle item in document.DocumentSection.Styles)
		{
			RtfStyle rtfStyle = item;
			string styleType = string.Empty;
			// Each kind receives its own fallback title when the title is empty. The assignment
			// changes the style object itself, not just the output.
			if (rtfStyle is RtfListStyle)
			{
				styleType = "numbering";
				if (string.IsNullOrEmpty(rtfStyle.Title))
				{
					rtfStyle.Title = "No List";
				}
			}
			else if (rtfStyle is RtfTableStyle)
			{
				styleType = "table";
				if (string.IsNullOrEmpty(rtfStyle.Title))
				{
					rtfStyle.Title = "Normal Table";
				}
			}
			else if (rtfStyle is RtfParagraphStyle)
			{
				styleType = "paragraph";
				if (string.IsNullOrEmpty(rtfStyle.Title))
				{
					rtfStyle.Title = "Normal";
				}
			}
			else if (rtfStyle is RtfCharacterStyle)
			{
				styleType = "character";
				if (string.IsNullOrEmpty(rtfStyle.Title))
				{
					rtfStyle.Title = "Default Paragraph Font";
				}
			}
			// With three unnamed styles, the names become "a", then "a0", then "a1", because the
			// counter moves from -1 to 0 after the first.
			if (string.IsNullOrEmpty(rtfStyle.Name))
			{
				rtfStyle.Name = ((styleIndex < 0) ? "a" : $"a{styleIndex}");
				styleIndex++;
			}
			writer.WriteStartElement("style", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", styleType);
			// Every style without a base is flagged as default, so several styles, even of the
			// same type, can carry the flag.
			if (rtfStyle.BasedOnStyle == null)
			{
				writer.WriteAttributeString("w", "default", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "1");
			}
			writer.WriteAttributeString("w", "styleId", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", rtfStyle.Name);
			writer.WriteStartElement("name", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", rtfStyle.Title);
			writer.WriteEndElement();
			// basedOn refers to the base style by its Name, which must match the styleId written
			// for that base.
			if (rtfStyle.BasedOnStyle != null)
			{
				writer.WriteStartElement("basedOn", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", rtfStyle.BasedOnStyle.Name);
				writer.WriteEndElement();
			}
			// A positive LinkedId is written as the style's uiPriority value; zero or negative
			// values write nothing.
			if (rtfStyle.LinkedId > 0)
			{
				writer.WriteStartElement("uiPriority", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", rtfStyle.LinkedId.ToString());
				writer.WriteEndElement();
			}
			switch (styleType)
			{
			case "paragraph":
			{
				// Null when the base is missing or is not a paragraph style, in which case both
				// property writers receive a null base.
				RtfParagraphStyle rtfParagraphStyle = rtfStyle.BasedOnStyle as RtfParagraphStyle;
				writer.WriteStartElement("qFormat", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteEndElement();
				// The paragraph and run of the base style are passed alongside the style's own, so
				// the property writers can see both sets.
				WriteParagraphProperties(writer, ((RtfParagraphStyle)rtfStyle).Paragraph, rtfParagraphStyle?.Paragraph, true, false);
				WriteRunProperties(writer, ((RtfParagraphStyle)rtfStyle).String, rtfParagraphStyle?.String, false, false, false);
				break;
			}
			// Character styles carry only the two visibility flags; no run properties are written
			// for them here.
			case "character":
				writer.WriteStartElement("semiHidden", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteEndElement();
				writer.WriteStartElement("unhideWhenUsed", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteEndElement();
				break;
			// Table styles write an indent, plus borders and cell margins only when present.
			case "table":
			{
				RtfTableStyle rtfTableStyle = (RtfTableStyle)rtfStyle;
				writer.WriteStartElement("semiHidden", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteEndElement();
				writer.WriteStartElement("unhideWhenUsed", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteEndElement();
				writer.WriteStartElement("tblPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteStartElement("tblInd", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				// The indent is converted to twips, with type dxa, the matching unit.
				writer.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(rtfTableStyle.Table.TableIndent));
				writer.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
				writer.WriteEndElement();
				// Borders are written only if the style's table has at least one border.
				if (((RtfBorderObject)rtfTableStyle.Table).HasAnyBorder)
				{
					WriteBorders(writer, "tblBorders", rtfTableStyle.Table);
				}
				// Cell margins are written only if at least one padding is strictly positive. All
				// zero or negative paddings omit the element.
				if (rtfTableStyle.Cell.LeftPadding > 0f || rtfTableStyle.Cell.TopPadding > 0f || rtfTableStyle.Cell.RightPadding > 0f || rtfTableStyle.Cell.BottomPadding > 0f)
				{
					WriteCellMargins(writer, "tblCellMar", rtfTableStyle.Cell);
				}
				writer.WriteEndElement();
				break;
			}
			}
			// Closes the style element opened for this entry.
			writer.WriteEndElement();
		}
		// Closes the styles root; the individual styles follow latentStyles inside it.
		writer.WriteEndElement();
		writer.WriteEndDocument();
	}
}
