/*
 * Turns an in-memory rich-text object tree into WordprocessingML: it writes namespace
 * declarations, paragraphs with their pPr, and runs with their rPr through an XmlWriter.
 * WriteObject and WriteRtfObject route each object by its runtime type. Paragraphs go through
 * WriteParagraph, which writes pPr and then its children, and text runs go through WriteRun. Both
 * property writers compare against a base (the paragraph style's paragraph or string, or the
 * document defaults) so that only differing values are emitted. The document-wide
 * ShapesWord2007Compatible switch picks between the older namespace set and the newer Word 2010+
 * markup, and changes how drawing canvases are wrapped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using C1.Util;
using C1.Word;
using C1.Word.Objects;

internal partial class DocxWriter
{
	/// <summary>
	/// Writes xmlns attributes for the prefixes selected by flags, so it must run while a start
	/// element is still open and before any child content is written. When ShapesWord2007Compatible
	/// is false, it declares the newer Word extension prefixes and an mc:Ignorable list naming
	/// them. When it is true, markup compatibility is bound to the ve prefix instead, and only the
	/// older core prefixes are declared.
	/// </summary>
	private void WriteNamespaceDeclarations(XmlWriter writer, NamespaceFlags flags)
	{
		if (!document.ShapesWord2007Compatible)
		{
			// Each bit is tested independently; a caller combines bits to get exactly the set of
			// prefixes its part uses.
			if ((flags & NamespaceFlags.Bit10) != 0)
			{
				writer.WriteAttributeString("xmlns", "wpc", null, "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			}
			if ((flags & NamespaceFlags.Bit11) != 0)
			{
				writer.WriteAttributeString("xmlns", "mc", null, "http://schemas.openxmlformats.org/markup-compatibility/2006");
			}
			// Bit2 is tested twice in this branch: here for the chartex, ink and 3D model
			// prefixes, and again further down for wp14 and wp.
			if ((flags & NamespaceFlags.Bit2) != 0)
			{
				writer.WriteAttributeString("xmlns", "cx", null, "http://schemas.microsoft.com/office/drawing/2014/chartex");
				writer.WriteAttributeString("xmlns", "cx1", null, "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex");
				writer.WriteAttributeString("xmlns", "cx2", null, "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex");
				writer.WriteAttributeString("xmlns", "cx3", null, "http://schemas.microsoft.com/office/drawing/2016/5/9/chartex");
				writer.WriteAttributeString("xmlns", "cx4", null, "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex");
				writer.WriteAttributeString("xmlns", "cx5", null, "http://schemas.microsoft.com/office/drawing/2016/5/11/chartex");
				writer.WriteAttributeString("xmlns", "cx6", null, "http://schemas.microsoft.com/office/drawing/2016/5/12/chartex");
				writer.WriteAttributeString("xmlns", "cx7", null, "http://schemas.microsoft.com/office/drawing/2016/5/13/chartex");
				writer.WriteAttributeString("xmlns", "cx8", null, "http://schemas.microsoft.com/office/drawing/2016/5/14/chartex");
				writer.WriteAttributeString("xmlns", "aink", null, "http://schemas.microsoft.com/office/drawing/2016/ink");
				writer.WriteAttributeString("xmlns", "am3d", null, "http://schemas.microsoft.com/office/drawing/2017/model3d");
			}
			if ((flags & NamespaceFlags.Bit0) != 0)
			{
				writer.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
			}
			if ((flags & NamespaceFlags.Bit13) != 0)
			{
				writer.WriteAttributeString("xmlns", "r", null, "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			}
			if ((flags & NamespaceFlags.Bit3) != 0)
			{
				writer.WriteAttributeString("xmlns", "m", null, "http://schemas.openxmlformats.org/officeDocument/2006/math");
			}
			if ((flags & NamespaceFlags.Bit4) != 0)
			{
				writer.WriteAttributeString("xmlns", "v", null, "urn:schemas-microsoft-com:vml");
			}
			if ((flags & NamespaceFlags.Bit2) != 0)
			{
				writer.WriteAttributeString("xmlns", "wp14", null, "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
				writer.WriteAttributeString("xmlns", "wp", null, "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			}
			if ((flags & NamespaceFlags.Bit5) != 0)
			{
				// w10 is declared only when the o prefix (Bit0) is also requested, since both
				// belong to the same legacy office group.
				if ((flags & NamespaceFlags.Bit0) != 0)
				{
					writer.WriteAttributeString("xmlns", "w10", null, "urn:schemas-microsoft-com:office:word");
				}
				writer.WriteAttributeString("xmlns", "w", null, "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("xmlns", "w14", null, "http://schemas.microsoft.com/office/word/2010/wordml");
				writer.WriteAttributeString("xmlns", "w15", null, "http://schemas.microsoft.com/office/word/2012/wordml");
				writer.WriteAttributeString("xmlns", "w16cex", null, "http://schemas.microsoft.com/office/word/2018/wordml/cex");
				writer.WriteAttributeString("xmlns", "w16cid", null, "http://schemas.microsoft.com/office/word/2016/wordml/cid");
				writer.WriteAttributeString("xmlns", "w16", null, "http://schemas.microsoft.com/office/word/2018/wordml");
				writer.WriteAttributeString("xmlns", "w16se", null, "http://schemas.microsoft.com/office/word/2015/wordml/symex");
			}
			if ((flags & NamespaceFlags.Bit6) != 0)
			{
				writer.WriteAttributeString("xmlns", "wpg", null, "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
			}
			if ((flags & NamespaceFlags.Bit7) != 0)
			{
				writer.WriteAttributeString("xmlns", "wpi", null, "http://schemas.microsoft.com/office/word/2010/wordprocessingInk");
			}
			if ((flags & NamespaceFlags.Bit8) != 0)
			{
				writer.WriteAttributeString("xmlns", "wne", null, "http://schemas.microsoft.com/office/word/2006/wordml");
			}
			if ((flags & NamespaceFlags.Bit9) != 0)
			{
				writer.WriteAttributeString("xmlns", "wps", null, "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
			}
			if ((flags & NamespaceFlags.Bit12) != 0)
			{
				writer.WriteAttributeString("xmlns", "sl", null, "http://schemas.openxmlformats.org/schemaLibrary/2006/main");
			}
			// The Ignorable attribute is written with the markup-compatibility URI given inline
			// rather than relying on the Bit11 declaration above. wp14 is added only when its
			// namespace was declared under Bit2, so that every ignorable prefix in the list is
			// bound. For example, flags Bit5|Bit2 give "w14 w15 w16se w16cid w16 w16cex wp14".
			if ((flags & NamespaceFlags.Bit5) != 0)
			{
				string text = "w14 w15 w16se w16cid w16 w16cex";
				if ((flags & NamespaceFlags.Bit2) != 0)
				{
					text += " wp14";
				}
				writer.WriteAttributeString("mc", "Ignorable", "http://schemas.openxmlformats.org/markup-compatibility/2006", text);
			}
		}
		else
		{
			// The Word 2007 form declares none of the w14/w15/w16*, wp14, wpg, wpi or wps prefixes
			// and writes no Ignorable attribute.
			if ((flags & NamespaceFlags.Bit11) != 0)
			{
				writer.WriteAttributeString("xmlns", "ve", null, "http://schemas.openxmlformats.org/markup-compatibility/2006");
			}
			if ((flags & NamespaceFlags.Bit0) != 0)
			{
				writer.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
			}
			if ((flags & NamespaceFlags.Bit13) != 0)
			{
				writer.WriteAttributeString("xmlns", "r", null, "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			}
			if ((flags & NamespaceFlags.Bit3) != 0)
			{
				writer.WriteAttributeString("xmlns", "m", null, "http://schemas.openxmlformats.org/officeDocument/2006/math");
			}
			if ((flags & NamespaceFlags.Bit4) != 0)
			{
				writer.WriteAttributeString("xmlns", "v", null, "urn:schemas-microsoft-com:vml");
			}
			if ((flags & NamespaceFlags.Bit2) != 0)
			{
				writer.WriteAttributeString("xmlns", "wp", null, "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			}
			if ((flags & NamespaceFlags.Bit5) != 0)
			{
				if ((flags & NamespaceFlags.Bit0) != 0)
				{
					writer.WriteAttributeString("xmlns", "w10", null, "urn:schemas-microsoft-com:office:word");
				}
				writer.WriteAttributeString("xmlns", "w", null, "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			}
			if ((flags & NamespaceFlags.Bit8) != 0)
			{
				writer.WriteAttributeString("xmlns", "wne", null, "http://schemas.microsoft.com/office/word/2006/wordml");
			}
			if ((flags & NamespaceFlags.Bit12) != 0)
			{
				writer.WriteAttributeString("xmlns", "sl", null, "http://schemas.openxmlformats.org/schemaLibrary/2006/main");
			}
		}
	}

	/// <summary>
	/// Entry point for writing any object with markers (bookmarks, breaks, sections) enabled.
	/// </summary>
	private void WriteObject(XmlWriter writer, RtfObject obj)
	{
		WriteRtfObject(writer, obj, false);
	}

	/// <summary>
	/// Dispatches on the runtime type. The checks are ordered, so a type that matches more than one
	/// test takes the first branch. Objects that match no branch and are not IRtfContent are
	/// dropped silently. When skipMarkers is true, bookmarks, breaks and sections are skipped, but
	/// their container content is still walked.
	/// </summary>
	private void WriteRtfObject(XmlWriter writer, RtfObject obj, bool skipMarkers)
	{
		// List text is never written; numbering comes from the numPr element written in
		// WriteParagraphProperties.
		if (obj is RtfListText)
		{
			return;
		}
		if (obj is RtfParagraph)
		{
			WriteParagraph(writer, (RtfParagraph)obj);
			return;
		}
		if (obj is RtfString)
		{
			WriteRun(writer, (RtfString)obj);
			return;
		}
		if (obj is RtfPicture)
		{
			WritePicture(writer, (RtfPicture)obj, null);
			return;
		}
		if (obj is RtfPictureShape)
		{
			// A picture shape is written through the same picture writer, with its drawing shape
			// passed in place of null.
			WritePicture(writer, ((RtfPictureShape)obj).Picture, ((RtfPictureShape)obj).DrawingShape);
			return;
		}
		if (obj is RtfTable)
		{
			WriteTable(writer, (RtfTable)obj);
			return;
		}
		if (obj is RtfSimpleField)
		{
			WriteSimpleField(writer, (RtfSimpleField)obj);
			return;
		}
		if (obj is RtfBookmark)
		{
			if (!skipMarkers)
			{
				WriteBookmark(writer, (RtfBookmark)obj);
			}
			return;
		}
		if (obj is RtfHyperlink)
		{
			WriteHyperlink(writer, (RtfHyperlink)obj);
			return;
		}
		if (obj is RtfBreak)
		{
			if (!skipMarkers)
			{
				WriteBreak(writer, (RtfBreak)obj);
			}
			return;
		}
		if (obj is RtfSection)
		{
			if (!skipMarkers)
			{
				WriteSection(writer, (RtfSection)obj, true);
			}
			return;
		}
		if (obj is RtfDrawingCanvas)
		{
			// Outside a paragraph the VML form needs a paragraph and a run (the DrawingML form writes its own).
			bool wrap = obj.ParagraphOwner == null && document.ShapesWord2007Compatible;
			// wrap is true only for a canvas that belongs to no paragraph in Word 2007 mode; both
			// elements are closed in reverse order after the canvas.
			if (wrap)
			{
				writer.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			}
			WriteCanvas(writer, (RtfDrawingCanvas)obj);
			if (wrap)
			{
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			// Clears the pending page-break state after every canvas, whether or not it was
			// wrapped.
			PendingPageBreak = false;
			return;
		}
		if (obj is RtfSdtContent)
		{
			WriteSdt(writer, (RtfSdtContent)obj);
			return;
		}
		IRtfContent iRtfContent = obj as IRtfContent;
		if (iRtfContent == null)
		{
			return;
		}
		// Generic containers are flattened recursively and pass skipMarkers on to their children.
		foreach (RtfObject item in iRtfContent)
		{
			WriteRtfObject(writer, item, skipMarkers);
		}
	}

	/// <summary>
	/// Writes the pPr element. baseParagraph, normally the style's paragraph, suppresses spacing
	/// and indent values that match it. writeRunProperties is turned off as soon as a named style
	/// is written, but a list paragraph still gets paragraph-mark run properties.
	/// </summary>
	private void WriteParagraphProperties(XmlWriter writer, RtfParagraph paragraph, RtfParagraph baseParagraph = null, bool writeRunProperties = true, bool forStyle = false)
	{
		writer.WriteStartElement("pPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteBorders(writer, "pBdr", paragraph);
		RtfParagraphStyle style = paragraph.Style;
		if (style != null && !string.IsNullOrEmpty(style.Name))
		{
			writer.WriteStartElement("pStyle", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", style.Name);
			writer.WriteEndElement();
			writeRunProperties = false;
		}
		int num;
		int num2;
		// num receives the list id and num2 the level; they are written as numId and ilvl
		// respectively.
		bool flag = paragraph.TryGetListInfo(out num, out num2);
		// Numbering and shading are written only for cell paragraphs, for paragraphs not nested in
		// another paragraph, or for list paragraphs.
		if (paragraph.CellOwner != null || paragraph.ParagraphOwner == null || flag)
		{
			if (flag)
			{
				writer.WriteStartElement("numPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteStartElement("ilvl", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", num2.ToString());
				writer.WriteEndElement();
				writer.WriteStartElement("numId", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", num.ToString());
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			if (!RtfColor.IsTransparent(paragraph.BackFilling))
			{
				writer.WriteStartElement("shd", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToPatternName(paragraph.Pattern));
				// The second arguments pass opaque black for the pattern colour and transparent
				// white for the fill.
				writer.WriteAttributeString("w", "color", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToColorValue(paragraph.ForeFilling, Color.FromArgb(byte.MaxValue, 0, 0, 0)));
				writer.WriteAttributeString("w", "fill", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToColorValue(paragraph.BackFilling, Color.FromArgb(0, byte.MaxValue, byte.MaxValue, byte.MaxValue)));
				writer.WriteEndElement();
			}
		}
		float num3 = 0f;
		float[] tabIndents = paragraph.TabIndents;
		if (tabIndents != null && tabIndents.Length != 0)
		{
			// Tab stops are offset by the measured width, or otherwise by the document's
			// list-level indent. For example, MeasuredWidth 18 and a tab at 36 give ToTwips(54).
			// The same offset num3 is added to the left indent below; it stays 0 when there are no
			// tabs.
			num3 = ((paragraph.MeasuredWidth != 0f) ? paragraph.MeasuredWidth : document.ListLevelIndent);
			writer.WriteStartElement("tabs", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			for (int i = 0; i < tabIndents.Length; i++)
			{
				writer.WriteStartElement("tab", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				// Tabs inside a list level definition are numbering tabs; all others are left
				// tabs.
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", (paragraph.Owner is RtfListLevel) ? "num" : "left");
				writer.WriteAttributeString("w", "pos", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(num3 + tabIndents[i]));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		if (baseParagraph == null || baseParagraph.SpacesBefore != paragraph.SpacesBefore || baseParagraph.SpacesAfter != paragraph.SpacesAfter || baseParagraph.SpaceBetweenLines != paragraph.SpaceBetweenLines)
		{
			// 12 is treated as the default line spacing. Zero before/after and a 12 line spacing
			// write no spacing element at all, even when they differ from the base.
			if (paragraph.SpacesAfter > 0f || paragraph.SpacesBefore > 0f || paragraph.SpaceBetweenLines != 12f)
			{
				writer.WriteStartElement("spacing", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				// Each attribute is written only when it is non-default and differs from the base.
				// This can leave an empty spacing element when, for example, only a change back to
				// 0 triggered the outer test.
				if (paragraph.SpacesBefore > 0f && (baseParagraph == null || baseParagraph.SpacesBefore != paragraph.SpacesBefore))
				{
					writer.WriteAttributeString("w", "before", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(paragraph.SpacesBefore));
				}
				if (paragraph.SpacesAfter > 0f && (baseParagraph == null || baseParagraph.SpacesAfter != paragraph.SpacesAfter))
				{
					writer.WriteAttributeString("w", "after", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(Math.Max(0f, paragraph.SpacesAfter)));
				}
				if (paragraph.SpaceBetweenLines != 12f && (baseParagraph == null || baseParagraph.SpaceBetweenLines != paragraph.SpaceBetweenLines))
				{
					// Line spacing is always written as a minimum (atLeast), never as exact or
					// auto.
					writer.WriteAttributeString("w", "line", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(paragraph.SpaceBetweenLines));
					writer.WriteAttributeString("w", "lineRule", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "atLeast");
				}
				writer.WriteEndElement();
			}
		}
		if (baseParagraph == null || baseParagraph.FirstLineIndent != paragraph.FirstLineIndent || baseParagraph.LeftIndent != paragraph.LeftIndent || baseParagraph.RightIndent != paragraph.RightIndent)
		{
			if (paragraph.FirstLineIndent != 0f || paragraph.LeftIndent != 0f || paragraph.RightIndent != 0f)
			{
				writer.WriteStartElement("ind", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				// leftChars is written whenever it is zero or more, independently of the
				// twip-based left indent.
				if (paragraph.LeftChars >= 0)
				{
					writer.WriteAttributeString("w", "leftChars", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", FormatTwipsDecimal(paragraph.LeftChars));
				}
				if (paragraph.LeftIndent != 0f)
				{
					writer.WriteAttributeString("w", "left", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(num3 + paragraph.LeftIndent));
				}
				if (paragraph.RightIndent != 0f)
				{
					writer.WriteAttributeString("w", "right", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(paragraph.RightIndent));
				}
				if (paragraph.FirstLineIndent != 0f)
				{
					writer.WriteAttributeString("w", "firstLine", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(paragraph.FirstLineIndent));
				}
				// A non-zero measured width becomes the hanging indent. Otherwise, list-level
				// paragraphs fall back to the document's list-level indent.
				if (paragraph.MeasuredWidth != 0f)
				{
					writer.WriteAttributeString("w", "hanging", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(paragraph.MeasuredWidth));
				}
				else if (document.ListLevelIndent != 0f && paragraph.Owner is RtfListLevel)
				{
					writer.WriteAttributeString("w", "hanging", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(document.ListLevelIndent));
				}
				writer.WriteEndElement();
			}
		}
		if (writeRunProperties || flag)
		{
			// Builds a temporary run from the paragraph's effective font, colours and culture so
			// that the paragraph mark gets the same formatting as its text.
			WriteRunProperties(writer, new RtfString(paragraph)
			{
				Text = paragraph.PlainText,
				Font = paragraph.GetEffectiveFont(),
				Culture = paragraph.ContentCulture,
				ForeColor = paragraph.GetEffectiveForeColor(),
				BackColor = paragraph.GetEffectiveBackColor()
			});
		}
		RtfHorizontalAlignment rtfHorizontalAlignment = paragraph.Alignment;
		// A paragraph whose only content is a picture and that has no alignment of its own takes
		// the picture's alignment, so a centred lone image centres the paragraph.
		if (paragraph.Content.Count == 1 && rtfHorizontalAlignment == RtfHorizontalAlignment.Undefined)
		{
			RtfObject rtfObject = paragraph.Content[0];
			if (rtfObject is RtfPicture)
			{
				rtfHorizontalAlignment = ((RtfPicture)rtfObject).Alignment;
			}
		}
		if (rtfHorizontalAlignment != RtfHorizontalAlignment.Undefined)
		{
			writer.WriteStartElement("jc", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToJustification(rtfHorizontalAlignment));
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes one w:p and then any follow-on paragraphs. An empty-text string inside multi-item
	/// content acts as a paragraph break. Each stretch of content after such a break is moved into
	/// a clone of this paragraph, and the clone is written recursively after this p is closed. For
	/// example, content [A, "", B, C] writes A here, then a clone holding B and C. [A, "", B, "",
	/// C] gives two clones.
	/// </summary>
	private void WriteParagraph(XmlWriter writer, RtfParagraph paragraph)
	{
		writer.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		// The style's paragraph is the base, so only properties that differ from the style are
		// written.
		WriteParagraphProperties(writer, paragraph, paragraph.Style?.Paragraph);
		int count = paragraph.Content.Count;
		// An empty paragraph still gets one run carrying its foreground colour.
		if (count == 0)
		{
			RtfString rtfString = new RtfString(paragraph);
			rtfString.ForeColor = paragraph.ForeColor;
			WriteObject(writer, rtfString);
		}
		RtfParagraph rtfParagraph = paragraph;
		List<RtfParagraph> list = new List<RtfParagraph>();
		for (int i = 0; i < count; i++)
		{
			RtfObject rtfObject = paragraph.Content[i];
			if (rtfObject.IsEmpty)
			{
				continue;
			}
			// The break test applies only when there is more than one item, so a paragraph
			// consisting of a single empty string is written normally.
			if (count > 1 && rtfObject is RtfString && ((RtfString)rtfObject).Text.Equals(string.Empty))
			{
				rtfParagraph = null;
				continue;
			}
			if (rtfParagraph == null)
			{
				// The clone keeps the original's owner so that ownership-based checks (cell, list
				// level, nested paragraph) behave as for the original.
				rtfParagraph = (RtfParagraph)paragraph.Clone();
				rtfParagraph.Owner = paragraph.Owner;
				list.Add(rtfParagraph);
			}
			if (rtfParagraph == paragraph)
			{
				// In Word 2007 mode an inline canvas is placed inside a run marked noProof. rPr is
				// closed here, but the run stays open until after the canvas is written.
				if (rtfObject is RtfDrawingCanvas && document.ShapesWord2007Compatible)
				{
					writer.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					writer.WriteStartElement("rPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					writer.WriteStartElement("noProof", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
				WriteObject(writer, rtfObject);
				if (rtfObject is RtfDrawingCanvas && document.ShapesWord2007Compatible)
				{
					writer.WriteEndElement();
				}
			}
			else
			{
				rtfParagraph.Content.Add(rtfObject);
			}
		}
		writer.WriteEndElement();
		// Split-off paragraphs are written only after this paragraph's end tag, so they follow it
		// as siblings.
		foreach (RtfParagraph item in list)
		{
			WriteParagraph(writer, item);
		}
	}

	/// <summary>
	/// Writes font name, size and style toggles, emitting each one only where it differs from
	/// baseFont, or every one when baseFont is null. Toggles are only ever switched on: a bold base
	/// with a non-bold font writes nothing for bold.
	/// </summary>
	private void WriteRunFontProperties(XmlWriter writer, Font font, Font baseFont = null, bool eastAsia = false, bool skipSize = false, bool defaultHint = false)
	{
		// Font names are compared case-sensitively with Equals.
		if (baseFont == null || !font.Name.Equals(baseFont.Name))
		{
			writer.WriteStartElement("rFonts", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "ascii", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", font.Name);
			writer.WriteAttributeString("w", "hAnsi", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", font.Name);
			// East Asian text also names the font for the eastAsia slot and sets the hint to
			// eastAsia. defaultHint applies only when the text is not East Asian.
			if (eastAsia)
			{
				writer.WriteAttributeString("w", "eastAsia", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", font.Name);
			}
			if (eastAsia)
			{
				writer.WriteAttributeString("w", "hint", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "eastAsia");
			}
			else if (defaultHint)
			{
				writer.WriteAttributeString("w", "hint", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "default");
			}
			writer.WriteEndElement();
		}
		// Size is written in half-points and truncated, not rounded. 10.5 pt gives "21", and 10.3
		// pt gives "20" (20.6 truncated). skipSize suppresses it, for example for document
		// defaults.
		if (!skipSize && (baseFont == null || font.Size != baseFont.Size))
		{
			string text = ((int)(2f * font.Size)).ToString();
			writer.WriteStartElement("sz", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", text);
			writer.WriteEndElement();
			writer.WriteStartElement("szCs", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", text);
			writer.WriteEndElement();
		}
		if (font.Bold && (baseFont == null || !baseFont.Bold))
		{
			writer.WriteStartElement("b", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteEndElement();
			writer.WriteStartElement("bCs", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteEndElement();
		}
		if (font.Italic && (baseFont == null || !baseFont.Italic))
		{
			writer.WriteStartElement("i", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteEndElement();
			writer.WriteStartElement("iCs", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteEndElement();
		}
		if (font.Strikeout && (baseFont == null || !baseFont.Strikeout))
		{
			writer.WriteStartElement("strike", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Fonts match when name (case-sensitive), style flags and size are all identical; other font
	/// attributes are ignored.
	/// </summary>
	private bool AreFontsEqual(Font first, Font second)
	{
		if (!first.Name.Equals(second.Name))
		{
			return false;
		}
		if (first.Style != second.Style)
		{
			return false;
		}
		if (first.Size != second.Size)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Writes rPr for a run, comparing with baseRun (usually the paragraph style's string) or, for
	/// the font, with the document default. isDefaults marks document-default output: size is
	/// skipped and black colour is omitted. force writes the font and colour even when they match
	/// the defaults or the base.
	/// </summary>
	private void WriteRunProperties(XmlWriter writer, RtfString run, RtfString baseRun = null, bool isDefaults = false, bool force = false, bool defaultHint = false)
	{
		Font font = run.Font;
		// A run counts as East Asian when flagged so or when its text contains CJK characters;
		// this drives font slots and the language rule below.
		bool flag = run.IsEastAsia || RtfString.IsCJK(run.Text);
		writer.WriteStartElement("rPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		// A non-empty CurrentObjectType is used as the run's character style name.
		if (CurrentObjectType != null && CurrentObjectType.Length > 0)
		{
			writer.WriteStartElement("rStyle", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", CurrentObjectType);
			writer.WriteEndElement();
		}
		// Font properties are compared with baseRun's font when a baseRun is given, but the whole
		// block is skipped when the font equals the document default, unless force is set.
		if (!AreFontsEqual(font, document.DefaultFont) || force)
		{
			Font font2 = ((baseRun != null) ? baseRun.Font : document.DefaultFont);
			WriteRunFontProperties(writer, font, font2, flag, isDefaults, defaultHint);
		}
		if (run.Underline != 0 && (baseRun == null || baseRun.Underline != run.Underline))
		{
			writer.WriteStartElement("u", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToUnderlineName(run.Underline));
			writer.WriteEndElement();
		}
		// Subscript takes precedence: a run with both flags is written as subscript only.
		if (run.Subscript && (baseRun == null || baseRun.Subscript != run.Subscript))
		{
			writer.WriteStartElement("vertAlign", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "subscript");
			writer.WriteEndElement();
		}
		else if (run.Superscript && (baseRun == null || baseRun.Superscript != run.Superscript))
		{
			writer.WriteStartElement("vertAlign", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "superscript");
			writer.WriteEndElement();
		}
		if (run.Expand != 0f && (baseRun == null || baseRun.Expand != run.Expand))
		{
			writer.WriteStartElement("spacing", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// Character spacing is stored in points and written in twentieths, rounded. An Expand
			// of 1.5 gives "30".
			writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ((int)Math.Round(run.Expand * 20f)).ToString());
			writer.WriteEndElement();
		}
		if (run.ForeColor != document.DefaultForeColor && (baseRun == null || baseRun.ForeColor != run.ForeColor || force))
		{
			// A transparent (but not empty) foreground colour marks the run as hidden instead of
			// giving it a colour.
			if (!RtfColor.IsEmpty(run.ForeColor) && RtfColor.IsTransparent(run.ForeColor))
			{
				writer.WriteStartElement("vanish", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteEndElement();
			}
			if (!RtfColor.IsTransparent(run.ForeColor) && (!isDefaults || !RtfColor.IsBlack(run.ForeColor)))
			{
				writer.WriteStartElement("color", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", C1WordDocument.ColorToHtmlHEX(run.ForeColor));
				writer.WriteEndElement();
			}
		}
		// White and transparent backgrounds are never written. Otherwise a named highlight is used
		// when one exists, and a name beginning with "#" falls back to clear shading with that
		// fill.
		if ((baseRun == null || baseRun.BackColor != run.BackColor) && !RtfColor.IsWhite(run.BackColor) && !RtfColor.IsTransparent(run.BackColor))
		{
			string text = C1WordDocument.GetHighlightName(run.BackColor, true);
			if (!text.StartsWith("#"))
			{
				writer.WriteStartElement("highlight", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", text);
				writer.WriteEndElement();
			}
			else
			{
				writer.WriteStartElement("shd", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "clear");
				writer.WriteAttributeString("w", "color", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "auto");
				writer.WriteAttributeString("w", "fill", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", C1WordDocument.ColorToHtmlHEX(run.BackColor));
				writer.WriteEndElement();
			}
		}
		if (run.Culture != document.CurrentCulture && (baseRun == null || baseRun.Culture != run.Culture))
		{
			string name = run.Culture.Name;
			// English cultures are left out unless the text is East Asian; other cultures are
			// written by name when the name is non-empty.
			if (!string.IsNullOrEmpty(name) && (!name.StartsWith("en-") || flag))
			{
				writer.WriteStartElement("lang", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				writer.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", name);
				writer.WriteEndElement();
			}
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes one w:r, with run properties compared against the owning paragraph's style string
	/// when there is one.
	/// </summary>
	private void WriteRun(XmlWriter writer, RtfString run)
	{
		writer.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		RtfParagraphStyle rtfParagraphStyle = ((run.ParagraphOwner != null) ? run.ParagraphOwner.Style : null);
		WriteRunProperties(writer, run, rtfParagraphStyle?.String);
		// Text made only of NUL characters produces a run with properties and no text element.
		if (run.Text.Trim('\0').Length > 0)
		{
			// Tabs become w:tab elements between text segments. "a\tb" gives t(a), tab, t(b), and
			// a lone "\t" gives a single tab because empty segments write no t element.
			string[] array = run.Text.Split('\t');
			for (int i = 0; i < array.Length; i++)
			{
				if (i > 0)
				{
					writer.WriteStartElement("tab", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					writer.WriteEndElement();
				}
				string text = array[i];
				if (text.Length != 0)
				{
					writer.WriteStartElement("t", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					// Leading or trailing spaces need xml:space="preserve", or XML consumers may
					// trim them.
					if (text.StartsWith(" ") || text.EndsWith(" "))
					{
						writer.WriteAttributeString("xml", "space", null, "preserve");
					}
					writer.WriteValue(RtfString.ToUnicodeText(text));
					writer.WriteEndElement();
				}
			}
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Flattens any IRtfContent container and writes only its leaf objects through WriteObject. A
	/// container object itself is never written, so, for example, a container's own wrapper element
	/// is not produced here.
	/// </summary>
	private void WriteNestedObjects(XmlWriter writer, RtfObject obj)
	{
		if (!(obj is IRtfContent rtfContent))
		{
			WriteObject(writer, obj);
			return;
		}
		foreach (RtfObject item in rtfContent)
		{
			WriteNestedObjects(writer, item);
		}
	}
}
