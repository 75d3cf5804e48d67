/*
 * Writes a drawing canvas and its shapes as WordprocessingML XML, choosing the markup by the
 * document's ShapesWord2007Compatible flag. When the flag is false, the canvas becomes a DrawingML
 * anchor inside a markup-compatibility Choice that requires wpc, wrapped in its own paragraph when
 * the canvas has no paragraph owner. When the flag is true, the canvas becomes a VML group inside
 * a w:pict element. Both branches pass every shape of the canvas to WriteShape in collection
 * order, number the shapes after the canvas Id and flag the first shape of each shape type. The
 * method uses the document and shapeCounts members of the partial DocxWriter class and writes at
 * the writer's current position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using C1.Word;
using C1.Word.Objects;

internal partial class DocxWriter
{
	#region Canvas - DrawingML & VML methods
	/// <summary>
	/// Only one of the two branches runs for a canvas. Each branch closes every element it opens,
	/// so the caller gets back a balanced subtree.
	/// </summary>
	private void WriteCanvas(XmlWriter w, RtfDrawingCanvas drawing)
	{
		// These are Width and Height times 20, rounded: a canvas 100.4 wide gives cx = 2008. Only
		// the VML group coordsize uses them; the DrawingML branch sizes the canvas through ToTwips
		// instead.
		int cx = (int)Math.Round(drawing.Width * 20f);
		int cy = (int)Math.Round(drawing.Height * 20f);

		if (!document.ShapesWord2007Compatible)
		{
			// A canvas that already sits in a paragraph needs only a run. Without a paragraph
			// owner, a w:p is opened here so the run is not left outside a paragraph, and it is
			// closed again at the end.
			bool hasParent = drawing.ParagraphOwner != null;
			if (!hasParent)
			{
				w.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				// The properties come from a new RtfParagraph owned by the canvas owner, so none
				// are taken from an existing paragraph.
				WriteParagraphProperties(w, new RtfParagraph(drawing.Owner), null, true, false);
			}

			w.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteStartElement("rPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// noProof keeps proofing marks off this run.
			w.WriteElementString("noProof", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", string.Empty);
			w.WriteEndElement();

			// Only a Choice is written, with no Fallback element, so the anchor is offered only to
			// readers that support the wpc namespace.
			w.WriteStartElement("AlternateContent", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			w.WriteStartElement("Choice", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			w.WriteAttributeString("Requires", "wpc");
			w.WriteStartElement("drawing", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteStartElement("anchor", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			// Most anchor attributes are fixed values. behindDoc, locked, layoutInCell and
			// allowOverlap come from the canvas flags and are written as 1 or 0.
			w.WriteAttributeString("distT", "0");
			w.WriteAttributeString("distB", "0");
			w.WriteAttributeString("distL", "114300");
			w.WriteAttributeString("distR", "114300");
			w.WriteAttributeString("simplePos", "0");
			w.WriteAttributeString("relativeHeight", "251660288");
			w.WriteAttributeString("behindDoc", drawing.IsBehindDocument ? "1" : "0");
			w.WriteAttributeString("locked", ((RtfField)drawing).IsLocked ? "1" : "0");
			w.WriteAttributeString("layoutInCell", drawing.IsLayoutInCell ? "1" : "0");
			w.WriteAttributeString("allowOverlap", drawing.AllowOverlap ? "1" : "0");
			w.WriteStartElement("simplePos", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			w.WriteAttributeString("x", "0");
			w.WriteAttributeString("y", "0");
			w.WriteEndElement();

			float hpos = drawing.HorizontalPosition;
			w.WriteStartElement("positionH", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			// Margin gives relativeFrom margin and adds the canvas Left to the offset. Page gives
			// page and keeps the position as it is. Column, Para and any other value give
			// character.
			switch (drawing.HorizontalPositionRelation)
			{
				case RtfCanvasRelationEnum.Margin:
					w.WriteAttributeString("relativeFrom", "margin");
					hpos += drawing.Left;
					break;
				case RtfCanvasRelationEnum.Page:
					w.WriteAttributeString("relativeFrom", "page");
					break;
				case RtfCanvasRelationEnum.Column:
				default:
					w.WriteAttributeString("relativeFrom", "character");
					break;
			}
			w.WriteStartElement("posOffset", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			// The offset is the position times 635, passed through ToTwips. For example,
			// HorizontalPosition 10 with Margin relation and Left 72 gives ToTwips(635 * 82), that
			// is ToTwips(52070).
			w.WriteValue(ToTwips(635f * hpos));
			w.WriteEndElement(); // posOffset
			w.WriteEndElement(); // positionH

			float vpos = drawing.VerticalPosition;
			w.WriteStartElement("positionV", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			// This mirrors the horizontal mapping: Margin adds Top, Page keeps the position, and
			// Column, Para and any other value are measured from the line.
			switch (drawing.VerticalPositionRelation)
			{
				case RtfCanvasRelationEnum.Margin:
					w.WriteAttributeString("relativeFrom", "margin");
					vpos += drawing.Top;
					break;
				case RtfCanvasRelationEnum.Page:
					w.WriteAttributeString("relativeFrom", "page");
					break;
				case RtfCanvasRelationEnum.Column:
				default:
					w.WriteAttributeString("relativeFrom", "line");
					break;
			}
			w.WriteStartElement("posOffset", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			w.WriteValue(ToTwips(635f * vpos));
			w.WriteEndElement(); // posOffset
			w.WriteEndElement(); // positionV

			w.WriteStartElement("extent", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			// The extent uses the same factor of 635 on Width and Height, so the size and the
			// offsets pass through ToTwips the same way.
			w.WriteAttributeString("cx", ToTwips(635f * drawing.Width));
			w.WriteAttributeString("cy", ToTwips(635f * drawing.Height));
			w.WriteEndElement();

			w.WriteStartElement("effectExtent", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			w.WriteAttributeString("l", "0");
			w.WriteAttributeString("t", "0");
			w.WriteAttributeString("r", "0");
			w.WriteAttributeString("b", "0");
			w.WriteEndElement();

			// wrapNone is written with a zero effect extent on every side.
			w.WriteStartElement("wrapNone", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			w.WriteEndElement();
			w.WriteStartElement("docPr", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			w.WriteAttributeString("id", drawing.Id.ToString());
			// docPr takes the canvas Id, and docPr ids are expected to be unique within the
			// document. The name is the same constant for every canvas.
			w.WriteAttributeString("name", "Canvas 2");
			w.WriteEndElement();

			w.WriteStartElement("cNvGraphicFramePr", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			w.WriteStartElement("a", "graphicFrameLocks", "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteAttributeString("xmlns", "a", null, "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteAttributeString("noChangeAspect", "1");
			w.WriteAttributeString("noMove", "1");
			w.WriteAttributeString("noResize", "1");
			w.WriteEndElement(); // graphicFrameLocks
			w.WriteEndElement(); // cNvGraphicFramePr

			w.WriteStartElement("graphic", "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteAttributeString("xmlns", "a", null, "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteStartElement("graphicData", "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteAttributeString("uri", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			// wpc holds the canvas background and outline, both with noFill, followed by one child
			// per shape. It stays open until after the shape loop.
			w.WriteStartElement("wpc", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			w.WriteStartElement("bg", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			w.WriteStartElement("noFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteStartElement("whole", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			w.WriteStartElement("ln", "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteStartElement("noFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteEndElement();

			// The first canvas adds a Group entry of 1 to shapeCounts. When the entry already
			// exists, its value is read into index and the dictionary is left unchanged.
			int index = 1;
			if (shapeCounts.ContainsKey(Code.Group))
				index = 1 + shapeCounts[Code.Group];
			else
				shapeCounts.Add(Code.Group, index);

			// Shape ids continue from the canvas Id: a canvas with Id 5 and three shapes gives
			// them 6, 7 and 8. The ids are stored on the shapes themselves, so WriteShape and any
			// later reader of ShapeId see these values.
			int maxID = drawing.Id;
			List<Code> ContainedShapeTypes = new List<Code>();
			foreach (RtfShape shape in drawing.Shapes)
			{
				shape.ShapeId = ++maxID;
				// This is true only for the first shape of each ShapeType in this canvas. The list
				// is local, so the first shape of a type in every canvas gets the flag again.
				bool drawInvisibleLayer = !ContainedShapeTypes.Contains(shape.ShapeType);
				WriteShape(w, shape, drawInvisibleLayer);
				if (drawInvisibleLayer)
				{
					ContainedShapeTypes.Add(shape.ShapeType);
				}

			}

			w.WriteEndElement();// wpc
			w.WriteEndElement();// graphicData
			w.WriteEndElement();// graphic

			// The Word 2010 relative-size elements give 0 percent of the page in both directions
			// and come after the graphic inside the anchor.
			w.WriteStartElement("sizeRelH", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
			w.WriteAttributeString("relativeFrom", "page");
			w.WriteStartElement("pctWidth", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
			w.WriteValue(0);
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteStartElement("sizeRelV", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
			w.WriteAttributeString("relativeFrom", "page");
			w.WriteStartElement("pctHeight", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
			w.WriteValue(0);
			w.WriteEndElement();
			w.WriteEndElement();

			// These closes unwind the anchor, drawing, Choice, AlternateContent and the run, in
			// that order. An element added above needs its close added here in the matching place.
			w.WriteEndElement(); //Close Anchor element
			w.WriteEndElement(); //Close Drawing element
			w.WriteEndElement(); //Close Choice element

			w.WriteEndElement(); //Close AlternateContent element

			w.WriteEndElement(); //Close R element

			// This closes only the paragraph opened at the start, chosen by the same hasParent
			// test.
			if (!hasParent)
				w.WriteEndElement();//Close P element
		}
		else
		{
			//Opening the 'pict' element
			w.WriteStartElement("pict", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

			// This branch opens no paragraph or run; pict goes straight to the writer's current
			// position. Column, Margin and Page map to column, margin and page. Para and any other
			// value give an empty string, which leaves the relative property out of the style.
			string hpos_rel;
			switch (drawing.HorizontalPositionRelation)
			{
				case RtfCanvasRelationEnum.Column:
					hpos_rel = "column";
					break;
				case RtfCanvasRelationEnum.Margin:
					hpos_rel = "margin";
					break;
				case RtfCanvasRelationEnum.Page:
					hpos_rel = "page";
					break;
				default:
					hpos_rel = string.Empty;
					break;
			}

			string vpos_rel;
			switch (drawing.VerticalPositionRelation)
			{
				case RtfCanvasRelationEnum.Column:
					vpos_rel = "column";
					break;
				case RtfCanvasRelationEnum.Margin:
					vpos_rel = "margin";
					break;
				case RtfCanvasRelationEnum.Page:
					vpos_rel = "page";
					break;
				default:
					vpos_rel = string.Empty;
					break;
			}

			float hpos = drawing.HorizontalPosition;
			float vpos = drawing.VerticalPosition;

			StringBuilder style = new StringBuilder();
			style.AppendFormat("position:{0};", "absolute");
			// Unlike the DrawingML branch, Left and Top are added for every relation. Left 72 and
			// HorizontalPosition 10 give a margin-left formatted from 82 by FormatPointValue.
			style.AppendFormat("margin-left:{0};", FormatPointValue(drawing.Left + hpos));
			style.AppendFormat("margin-top:{0};", FormatPointValue(drawing.Top + vpos));
			style.AppendFormat("width:{0};", FormatPointValue(drawing.Width));
			style.AppendFormat("height:{0};", FormatPointValue(drawing.Height));
			// z-index is ZIndex cast to int and has no trailing semicolon, so each optional
			// property below starts with one, as in
			// z-index:2;mso-position-horizontal-relative:page.
			style.AppendFormat("z-index:{0}", (int)drawing.ZIndex);
			if (hpos_rel != string.Empty)
				style.AppendFormat(";mso-position-horizontal-relative:{0}", hpos_rel);
			if (vpos_rel != string.Empty)
				style.AppendFormat(";mso-position-vertical-relative:{0}", vpos_rel);

			// open "v:group" Element:
			w.WriteStartElement("group", "urn:schemas-microsoft-com:vml");
			// The id holds the canvas Id as at least four hex digits: Id 26 gives _x0000_s001A.
			w.WriteAttributeString("id", "_x0000_s" + drawing.Id.ToString("X4"));
			w.WriteAttributeString("editas", "canvas");
			w.WriteAttributeString("style", style.ToString());
			// The coordsize uses cx and cy from the top of the method, before they are overwritten
			// below.
			w.WriteAttributeString("coordsize", string.Format("{0},{1}", cx, cy));

			w.WriteStartElement("lock", "urn:schemas-microsoft-com:office:office");
			w.WriteAttributeString("v", "ext", "urn:schemas-microsoft-com:vml", "edit");
			w.WriteAttributeString("rotation", "t");
			w.WriteAttributeString("aspectratio", "t");
			w.WriteAttributeString("position", "t");
			w.WriteEndElement();

			// From here on, the picture-frame shapetype works in a 21600 by 21600 space. Several
			// formulas below embed cx and cy, so this reset must come before them.
			cx = 21600;
			cy = 21600;

			// The shapetype id suffix and o:spt both carry the numeric value of Code.PictureFrame.
			Code shapeType = Code.PictureFrame;

			w.WriteStartElement("shapetype", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("id", "_x0000_t" + (int)shapeType);
			w.WriteAttributeString("coordsize", cx + "," + cy);
			w.WriteAttributeString("o", "spt", "urn:schemas-microsoft-com:office:office", ((int)shapeType).ToString());
			w.WriteAttributeString("o", "preferrelative", "urn:schemas-microsoft-com:office:office", "t");
			w.WriteAttributeString("path", "m@4@5l@4@11@9@11@9@5xe");
			w.WriteAttributeString("filled", "f");
			w.WriteAttributeString("stroked", "f");
			w.WriteStartElement("stroke", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("joinstyle", "miter");
			w.WriteEndElement();

			// Formulas refer to earlier ones by @ and their position, so the order of the f
			// elements is part of their meaning. Inserting or removing one shifts every later
			// reference.
			w.WriteStartElement("formulas", "urn:schemas-microsoft-com:vml");
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", "if lineDrawn pixelLineWidth 0");
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", "sum @0 1 0");
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", "sum 0 0 @1");
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", "prod @2 1 2");
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", string.Format("prod @3 {0} pixelWidth", cx));
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", string.Format("prod @3 {0} pixelHeight", cy));
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", "sum @0 0 1");
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", "prod @6 1 2");
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", string.Format("prod @7 {0} pixelWidth", cx));
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", string.Format("sum @8 {0} 0", cx));
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", string.Format("prod @7 {0} pixelHeight", cy));
			w.WriteEndElement();
			w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("eqn", string.Format("sum @10 {0} 0", cy));
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("path", "urn:schemas-microsoft-com:vml");
			w.WriteAttributeString("o", "extrusionok", "urn:schemas-microsoft-com:office:office", "f");
			w.WriteAttributeString("gradientshapeok", "t");
			w.WriteAttributeString("o", "connecttype", "urn:schemas-microsoft-com:office:office", "rect");
			w.WriteEndElement();

			w.WriteStartElement("lock", "urn:schemas-microsoft-com:office:office");
			w.WriteAttributeString("v", "ext", "urn:schemas-microsoft-com:vml", "edit");
			w.WriteAttributeString("aspectratio", "t");
			w.WriteEndElement();

			// close "v:shapetype" Element
			w.WriteEndElement();

			// write child shapes
			int maxID = drawing.Id;
			// The shapes are numbered and flagged the same way as in the DrawingML branch, inside
			// the still-open v:group.
			List<Code> ContainedShapeTypes = new List<Code>();
			foreach (RtfShape shape in drawing.Shapes)
			{
				shape.ShapeId = ++maxID;
				bool drawInvisibleLayer = !ContainedShapeTypes.Contains(shape.ShapeType);
				WriteShape(w, shape, drawInvisibleLayer);
				if (drawInvisibleLayer)
				{
					ContainedShapeTypes.Add(shape.ShapeType);
				}
			}

			// close "v:group" Element
			w.WriteEndElement();

			// close "w:pict" Element
			w.WriteEndElement();
		}
	}
	#endregion
}
