/*
 * Serialises one shape from the RTF model into Word XML. The document's ShapesWord2007Compatible
 * flag picks the dialect: DrawingML wordprocessingShape markup when it is off, VML when it is on.
 * WriteShape first numbers the shape per type in the shared shapeCounts dictionary, with picture
 * frames counted under free-forms. It then picks a preset geometry, display name, join style and
 * text content from the shape type. The DrawingML path writes transform, geometry, fill, outline,
 * text body and an optional picture. The VML path may emit a shapetype, then gathers attributes
 * and child-element attributes in dictionaries before writing a single element; every image
 * relationship id is derived from the embedded target's position in RelationshipTargets for
 * currentPartName.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;
using C1.Word;
using C1.Word.Canvas;
using C1.Word.Objects;

internal partial class DocxWriter
{
    #region export Drawing

    /// <summary>
    /// w must be positioned where a shape element may appear. insideObject matters only on the VML
    /// path, where it decides whether text boxes and arcs first get a shapetype definition. A text
    /// box with no content anywhere returns without writing anything.
    /// </summary>
    private void WriteShape(XmlWriter w, RtfShape shape, bool insideObject)
    {
        // Starts as the FilledShape content, if any; text boxes fall back to ShapeContent, and on
        // the VML path the text box case reloads it.
        IRtfContent content = null;
        // Set only for text boxes, from the shape flag or the first paragraph found; it becomes
        // bodyPr wrap square or none.
        bool wrap = false;
        // True for arcs, ellipses and free-forms; it later selects a round line join instead of a
        // miter.
        bool exportCenter = false;
        // Empty means no prstGeom, so the geometry goes to the two-argument WriteShape overload
        // instead.
        string preset = string.Empty;
        // Filled only when not in Word 2007 compatible mode, so it stays empty on the VML path
        // unless set there.
        string cNvPrName = string.Empty;

        DrawingShape drawingShape = shape.DrawingShape;

        // 1-based sequence number of this shape among shapes of the same key, used in names such
        // as "Oval 3".
        int beforeShape = 1;
        // Picture frames share the Freeform counter, matching the "Freeform N" name their case
        // gives them.
        Code shapeTypeKey = shape.ShapeType;
        if (shapeTypeKey == Code.PictureFrame)
            shapeTypeKey = Code.Freeform;
        // The first shape of a key gets 1 and inserts the key; later ones get the stored count
        // plus one. After two ovals, the third is named "Oval 3"; the new count is stored back
        // once the switch has run.
        if (shapeCounts.ContainsKey(shapeTypeKey))
            beforeShape = 1 + shapeCounts[shapeTypeKey];
        else
            shapeCounts.Add(shapeTypeKey, beforeShape);
        // Only filled shapes carry content here; other shapes leave content null unless the text
        // box case supplies it.
        if (drawingShape is FilledShape)
            content = ((FilledShape)drawingShape).Content;


        // Chooses name, preset and flags per type; types not listed keep an empty preset and name
        // but are still counted.
        switch (shape.ShapeType)
        {
            case Code.Arc:
            case Code.BlockArc:
                if (!document.ShapesWord2007Compatible)
                    cNvPrName = string.Format("Arc {0}", beforeShape);
                exportCenter = true;
                break;
            case Code.Line:
                if (!document.ShapesWord2007Compatible)
                    cNvPrName = string.Format("Line {0}", beforeShape);
                preset = "line";
                break;
            case Code.IsoscelesTriangle:
                preset = "triangle";
                break;
            case Code.RightTriangle:
                if (!document.ShapesWord2007Compatible)
                    cNvPrName = string.Format("Triangle {0}", beforeShape);
                preset = "rtTriangle";
                break;
            case Code.Rectangle:
            case Code.RoundRectangle:
                if (!document.ShapesWord2007Compatible)
                    cNvPrName = string.Format("Rectangle {0}", beforeShape);
                // Both rectangle kinds share the "Rectangle N" name and differ only in preset.
                preset = shape.ShapeType == Code.RoundRectangle ? "roundRect" : "rect";
                break;
            case Code.Ellipse:
                if (!document.ShapesWord2007Compatible)
                    cNvPrName = string.Format("Oval {0}", beforeShape);
                preset = "ellipse";
                exportCenter = true;
                break;
            case Code.TextBox:
                // An empty FilledShape content falls back to the shape's own content.
                if (content == null || content.Count == 0)
                {
                    content = shape.ShapeContent;
                    // No content at all means the text box is skipped entirely.
                    if (content == null)
                        return;
                }
                if (!document.ShapesWord2007Compatible)
                    cNvPrName = string.Format("Text Box {0}", beforeShape);
                // Only the first paragraph is consulted; the loop stops at it.
                foreach (object o in content)
                {
                    if (o is RtfParagraph)
                    {
                        wrap = shape.IsWrapText || ((RtfParagraph)o).WordWrap;
                        break;
                    }
                }
                preset = "rect";
                break;
            case Code.Freeform:
            case Code.PictureFrame:
                if (!document.ShapesWord2007Compatible)
                    cNvPrName = string.Format("Freeform {0}", beforeShape);
                exportCenter = true;
                break;
        }

        // Persists the sequence number so the next shape of this key counts on from it.
        shapeCounts[shapeTypeKey] = beforeShape;

        // Writes a DrawingML wsp element; the else branch writes VML instead.
        if (!document.ShapesWord2007Compatible)
        {
            // The rotation is scaled by the constant and truncated toward zero, so a product under
            // 1 in magnitude gives 0 and no rot attribute.
            int rot = (int)(18.31055 * shape.Rotation);

            // The cast and the GroupLeft/GroupTop reads below need the shape to have an
            // RtfDrawingCanvas ancestor.
            RtfDrawingCanvas canvas = (RtfDrawingCanvas)shape.FindAncestor(typeof(RtfDrawingCanvas));

            w.WriteStartElement("wsp", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");

            //CNvPr
            w.WriteStartElement("cNvPr", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
            // The DrawingML id is the raw ShapeId; the name is the per-type label built above.
            w.WriteAttributeString("id", shape.ShapeId.ToString());
            w.WriteAttributeString("name", cNvPrName);
            w.WriteEndElement();
            //end CNvPr

            //CNvSpPr
            w.WriteStartElement("cNvSpPr", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
            // txBox is set whenever content is non-null, even if it has no items; the text body
            // itself is written further down only when it has items.
            if (content != null)
                w.WriteAttributeString("txBox", "1");
            w.WriteStartElement("spLocks", "http://schemas.openxmlformats.org/drawingml/2006/main");
            w.WriteAttributeString("noChangeArrowheads", "1");
            w.WriteEndElement();
            w.WriteEndElement();
            //end CNvSpPr

            w.WriteStartElement("spPr", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
            w.WriteAttributeString("bwMode", "auto");

            //xfrm
            w.WriteStartElement("xfrm", "http://schemas.openxmlformats.org/drawingml/2006/main");
            // A zero rotation writes no rot attribute.
            if (rot != 0)
                w.WriteAttributeString("rot", rot.ToString());
            bool flipH = shape.IsFlipHorizontal;
            bool flipV = shape.IsFlipVertical;
            // A line's bounding box loses its direction, so a start point right of or below the
            // shape's Left/Top is encoded as a flip. This is added on top of any flip the shape
            // already has.
            if (drawingShape is LineShape)
            {
                Point start = ((LineShape)drawingShape).StartPoint;
                if (start.X > drawingShape.Left)
                    flipH = true;
                if (start.Y > drawingShape.Top)
                    flipV = true;
            }
            if (flipH)
                w.WriteAttributeString("flipH", "1");
            if (flipV)
                w.WriteAttributeString("flipV", "1");

            // Offsets are relative to the canvas group origin and scaled by 635. A shape 1440
            // units right of the group gets x from 914400.
            w.WriteStartElement("off", "http://schemas.openxmlformats.org/drawingml/2006/main");
            //Twips to EMU
            w.WriteAttributeString("x", ToTwips(635f * (shape.LeftInches - canvas.GroupLeft)));
            w.WriteAttributeString("y", ToTwips(635f * (shape.TopInches - canvas.GroupTop)));
            w.WriteEndElement();
            w.WriteStartElement("ext", "http://schemas.openxmlformats.org/drawingml/2006/main");
            //Tips to EMU
            w.WriteAttributeString("cx", ToTwips(635f * shape.WidthInches));
            w.WriteAttributeString("cy", ToTwips(635f * shape.HeightInches));
            w.WriteEndElement();
            w.WriteEndElement();
            //end xfrm

            if (!string.IsNullOrEmpty(preset))
            {
                // Preset geometry is used for lines, triangles, rectangles, ellipses and text
                // boxes.
                w.WriteStartElement("prstGeom", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("prst", preset);
                //avLst
                w.WriteStartElement("avLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
                // Only the isosceles triangle writes an explicit adj guide of 50000; every other
                // preset gets an empty avLst.
                if (shape.ShapeType == Code.IsoscelesTriangle)
                {
                    w.WriteStartElement("gd", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    w.WriteAttributeString("name", "adj");
                    w.WriteAttributeString("fmla", "val 50000");
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                //end avLst
                w.WriteEndElement();
            }
            else
            {
                // Arcs, block arcs, free-forms, picture frames and unmatched types have no preset
                // and are written by the two-argument overload.
                WriteShape(w, shape);
            }

            //Content Solid Fill Editable Shape
            if (shape.IsFilled)
            {
                // A filled shape gets a solid fill in its color; an unfilled one gets an explicit
                // noFill.
                w.WriteStartElement("solidFill", "http://schemas.openxmlformats.org/drawingml/2006/main");

                w.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("val", C1WordDocument.ColorToHtmlHEX(shape.FillColor));
                w.WriteEndElement();

                w.WriteEndElement();
            }
            else
            {
                w.WriteStartElement("noFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();
            }

            // The outline is written only when the shape has a line and its color is not
            // transparent.
            if (shape.HasLine && !RtfColor.IsTransparent(shape.LineColor))
            {
                #region ln
                w.WriteStartElement("ln", "http://schemas.openxmlformats.org/drawingml/2006/main");

                // The ln width is LineWidthEmu unchanged; a compound attribute is added only for
                // non-simple line styles.
                w.WriteAttributeString("w", shape.LineWidthEmu.ToString());
                if (drawingShape.LineStyle != ShapeLineStyle.Simple)
                    w.WriteAttributeString("cmpd", ToShapeLineStyleName(drawingShape.LineStyle));

                #region Fill solidFill
                if (!RtfColor.IsTransparent(shape.LineColor))
                {
                    w.WriteStartElement("solidFill", "http://schemas.openxmlformats.org/drawingml/2006/main");

                    w.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    w.WriteAttributeString("val", C1WordDocument.ColorToHtmlHEX(shape.LineColor));
                    w.WriteEndElement();

                    w.WriteEndElement();
                }
                #endregion

                //Line syle
                if (drawingShape != null)
                {
                    // Solid lines write no prstDash; other styles map through
                    // ToDashedLineStyleName.
                    if (drawingShape.DashedLineStyle != ShapeDashedLineStyle.Solid)
                    {
                        w.WriteStartElement("prstDash", "http://schemas.openxmlformats.org/drawingml/2006/main");
                        w.WriteAttributeString("val", ToDashedLineStyleName(drawingShape.DashedLineStyle));
                        w.WriteEndElement();
                    }
                }

                //Start end arrow
                if (exportCenter)
                {
                    // Arcs, ellipses and free-forms use a round join.
                    w.WriteStartElement("round", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    w.WriteEndElement();
                }
                else
                {
                    // All other shapes use a miter join with a fixed limit.
                    w.WriteStartElement("miter", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    w.WriteAttributeString("lim", "800000");
                    w.WriteEndElement();
                }

                // Empty head and tail ends are always written.
                w.WriteStartElement("headEnd", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();

                w.WriteStartElement("tailEnd", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();

                w.WriteEndElement();
                #endregion
            }

            // Closes spPr; the text body and bodyPr must follow it inside wsp.
            w.WriteEndElement();

            // Text goes into txbx only when content has items.
            if (content != null && content.Count > 0)
            {
                w.WriteStartElement("txbx", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
                w.WriteStartElement("txbxContent", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                // WriteContent receives true only when content is paragraph content.
                bool textExported = content is RtfParagraphContent;
                WriteContent(w, content, textExported);
                w.WriteEndElement();
                w.WriteEndElement();
            }

            // bodyPr is always written, but lines get it with no attributes or autofit child.
            w.WriteStartElement("bodyPr", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");

            if (shape.ShapeType != Code.Line)
            {
                w.WriteAttributeString("rot", "0");
                // LeftToRight maps to horz, TopToBottom to eaVert, and any other flow to vert270.
                w.WriteAttributeString("vert", (shape.TextFlow == RtfTextFlow.LeftToRight) ? "horz" : (shape.TextFlow == RtfTextFlow.TopToBottom) ? "eaVert" : "vert270");
                w.WriteAttributeString("wrap", wrap ? "square" : "none");
                // Text insets come from the shape's margins through ToTwips.
                w.WriteAttributeString("lIns", ToTwips(shape.TextLeftMargin));
                w.WriteAttributeString("tIns", ToTwips(shape.TextTopMargin));
                w.WriteAttributeString("rIns", ToTwips(shape.TextRightMargin));
                w.WriteAttributeString("bIns", ToTwips(shape.TextBottomMargin));
                w.WriteAttributeString("anchor", "t");
                w.WriteAttributeString("anchorCtr", "0");
                w.WriteAttributeString("upright", "1");
                // Fit-shape-to-text maps to spAutoFit; otherwise autofit is switched off.
                w.WriteStartElement((shape.IsFitShapeToText) ? "spAutoFit" : "noAutofit", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
                w.WriteEndElement();
            }

            w.WriteEndElement();

            // Closes wsp; any picture is written after it as a sibling.
            w.WriteEndElement();

            // Only shapes carrying a Picture get the following pic:pic element.
            if (shape.Picture != null)
            {
                string type = EmbedImage(shape.Picture.Image, shape.Picture.ImageFormat);
                // The rId number is the 1-based position of the returned target in the current
                // part's relationship list, so the third target gives rId3. The same number is
                // reused as the picture's cNvPr id and name.
                int currentIndex = 1 + RelationshipTargets[currentPartName].IndexOf(type);
                float width = shape.WidthInches;
                float height = shape.HeightInches;
                // The pic element declares its own prefix.
                w.WriteStartElement("pic", "pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
                w.WriteAttributeString("xmlns", "pic", null, "http://schemas.openxmlformats.org/drawingml/2006/picture");

                w.WriteStartElement("nvPicPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");

                w.WriteStartElement("cNvPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");
                w.WriteAttributeString("id", currentIndex.ToString());
                w.WriteAttributeString("name", string.Format("Picture {0}", currentIndex));
                w.WriteEndElement();

                w.WriteStartElement("cNvPicPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");
                w.WriteStartElement("picLocks", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("noChangeAspect", "1");
                w.WriteAttributeString("noChangeArrowheads", "1");
                w.WriteEndElement();
                w.WriteEndElement();

                w.WriteEndElement();

                w.WriteStartElement("blipFill", "http://schemas.openxmlformats.org/drawingml/2006/picture");
                w.WriteStartElement("blip", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("r", "embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", string.Format("rId{0}", currentIndex));
                w.WriteStartElement("extLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();
                w.WriteEndElement();

                // srcRect always appears, but only the non-zero crop sides get an attribute.
                w.WriteStartElement("srcRect", "http://schemas.openxmlformats.org/drawingml/2006/main");

                // Horizontal crops use cpi and vertical crops use cpy as multipliers.
                float cpi = 6.5f;
                float cpy = 8.25f;
                if (shape.Picture.ClipLeft != 0)
                {
                    w.WriteAttributeString("l", ToTwips(cpi * shape.Picture.ClipLeft));
                    // Raw clip amounts are subtracted from the copied size, so the ext below
                    // describes the cropped area. Width 100 with ClipLeft 10 and ClipRight 5 gives
                    // 85.
                    width -= shape.Picture.ClipLeft;
                }
                if (shape.Picture.ClipRight != 0)
                {
                    w.WriteAttributeString("r", ToTwips(cpi * shape.Picture.ClipRight));
                    width -= shape.Picture.ClipRight;
                }
                if (shape.Picture.ClipTop != 0)
                {
                    w.WriteAttributeString("t", ToTwips(cpy * shape.Picture.ClipTop));
                    height -= shape.Picture.ClipTop;
                }
                if (shape.Picture.ClipBottom != 0)
                {
                    w.WriteAttributeString("b", ToTwips(cpy * shape.Picture.ClipBottom));
                    height -= shape.Picture.ClipBottom;
                }
                w.WriteEndElement();

                w.WriteStartElement("stretch", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteStartElement("fillRect", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();
                w.WriteEndElement();

                w.WriteEndElement();

                //shape props
                w.WriteStartElement("spPr", "http://schemas.openxmlformats.org/drawingml/2006/picture");
                w.WriteAttributeString("bwMode", "auto");

                w.WriteStartElement("xfrm", "http://schemas.openxmlformats.org/drawingml/2006/main");
                // Rotation here comes from the drawing shape and is written in 60000ths of a
                // degree, so 90 gives 5400000, rounded and formatted with the invariant culture.
                if (drawingShape.Rotation != 0)
                    w.WriteAttributeString("rot", ((int)Math.Round(60000f * drawingShape.Rotation)).ToString(System.Globalization.CultureInfo.InvariantCulture));
                w.WriteStartElement("off", "http://schemas.openxmlformats.org/drawingml/2006/main");
                //Twips to EMU
                w.WriteAttributeString("x", ToTwips(635f * shape.LeftInches));
                w.WriteAttributeString("y", ToTwips(635f * shape.TopInches));
                w.WriteEndElement();
                w.WriteStartElement("ext", "http://schemas.openxmlformats.org/drawingml/2006/main");
                //Tips to EMU
                w.WriteAttributeString("cx", ToTwips(635f * width));
                w.WriteAttributeString("cy", ToTwips(635f * height));
                w.WriteEndElement();
                w.WriteEndElement();

                w.WriteStartElement("prstGeom", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("prst", "rect");
                w.WriteStartElement("avLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();
                w.WriteEndElement();

                // The picture itself gets no fill and no outline.
                w.WriteStartElement("noFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();

                w.WriteStartElement("ln", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteStartElement("noFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();
                w.WriteEndElement();

                w.WriteStartElement("extLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteEndElement();

                w.WriteEndElement();

                w.WriteEndElement();
            }
        }
        else
        {
            // Only inside an object do text boxes and arcs first get a shapetype; the shape's type
            // attribute below refers to it through the shared _x0000_t{type} id.
            if (insideObject)
            {
                if (shape.ShapeType == Code.TextBox || shape.ShapeType == Code.Arc)
                {
                    w.WriteStartElement("shapetype", "urn:schemas-microsoft-com:vml");
                    // The shapetype id and o:spt both use the numeric shape type.
                    w.WriteAttributeString("id", string.Format("_x0000_t{0}", (int)shape.ShapeType));
                    w.WriteAttributeString("coordsize", string.Format("{0},{1}", 21600, 21600));
                    w.WriteAttributeString("o", "spt", "urn:schemas-microsoft-com:office:office", ((int)shape.ShapeType).ToString());
                    if (shape.ShapeType == Code.TextBox)
                    {
                        w.WriteAttributeString("o", "preferrelative", "urn:schemas-microsoft-com:office:office", "t");
                        // Formats to "m,l,21600r21600,l21600,xe" on the 21600 grid.
                        w.WriteAttributeString("path", string.Format("m,l,{0}r{0},l{0},xe", 21600));
                        if (!shape.IsFilled)
                            w.WriteAttributeString("filled", "f");
                        w.WriteStartElement("stroke", "urn:schemas-microsoft-com:vml");
                        w.WriteAttributeString("joinstyle", "miter");
                        w.WriteEndElement();
                    }
                    else if (shape.ShapeType == Code.Arc)
                    {
                        // The arc shapetype carries adjust values, a wedge path, three formulas
                        // reading adjust slots 2 to 4, a path element with connection points, and
                        // two polar handles.
                        w.WriteAttributeString("adj", string.Format("{0},,,{1},{1}", -5898240, 21600));
                        w.WriteAttributeString("path", string.Format("wr-{0},,{0},{1},,,{0},{0}nfewr-{0},,{0},{1},,,{0},{0}l,{0}nsxe", 21600, 43200));
                        if (!shape.IsFilled)
                            w.WriteAttributeString("filled", "f");
                        w.WriteStartElement("formulas", "urn:schemas-microsoft-com:vml");
                        w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
                        w.WriteAttributeString("eqn", "val #2");
                        w.WriteEndElement();
                        w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
                        w.WriteAttributeString("eqn", "val #3");
                        w.WriteEndElement();
                        w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
                        w.WriteAttributeString("eqn", "val #4");
                        w.WriteEndElement();
                        w.WriteEndElement();
                        w.WriteStartElement("path", "urn:schemas-microsoft-com:vml");
                        w.WriteAttributeString("arrowok", "t");
                        w.WriteAttributeString("o", "extrusionok", "urn:schemas-microsoft-com:office:office", "t");
                        w.WriteAttributeString("gradientshapeok", "t");
                        w.WriteAttributeString("o", "connecttype", "urn:schemas-microsoft-com:office:office", "custom");
                        w.WriteAttributeString("o", "connectlocs", "urn:schemas-microsoft-com:office:office", string.Format("0,0;{0},{0};0,{0}", 21600));
                        w.WriteEndElement();
                        w.WriteStartElement("handles", "urn:schemas-microsoft-com:vml");
                        w.WriteStartElement("h", "urn:schemas-microsoft-com:vml");
                        w.WriteAttributeString("position", "@2,#0");
                        w.WriteAttributeString("polar", "@0,@1");
                        w.WriteEndElement();
                        w.WriteStartElement("h", "urn:schemas-microsoft-com:vml");
                        w.WriteAttributeString("position", "@2,#1");
                        w.WriteAttributeString("polar", "@0,@1");
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
            }

            // Sizes are multiplied by 20 and rounded to whole numbers, so 12.3 becomes 246.
            int left = (int)System.Math.Round(shape.LeftInches * 20);
            int top = (int)System.Math.Round(shape.TopInches * 20);
            int width = (int)System.Math.Round(shape.WidthInches * 20);
            int height = (int)System.Math.Round(shape.HeightInches * 20);

            string elName = "shape";
            Dictionary<string, string> attrs = new Dictionary<string, string>();
            Dictionary<string, List<string[]>> childAttrs = new Dictionary<string, List<string[]>>();

            StringBuilder sbStyle = new StringBuilder();

            // Left and top are omitted when they round to zero; width and height are always
            // written, as in "position:absolute;width:246;height:100".
            sbStyle.AppendFormat("position:{0}", "absolute");
            if (left != 0)
                sbStyle.AppendFormat(";left:{0}", left);
            if (top != 0)
                sbStyle.AppendFormat(";top:{0}", top);
            sbStyle.AppendFormat(";width:{0}", width);
            sbStyle.AppendFormat(";height:{0}", height);
            // The test uses the raw rotation rounded, so values under 0.5 write nothing. Otherwise
            // the value is converted with the fixed divisor and 180/π, then rounded to whole
            // degrees.
            if ((int)System.Math.Round(shape.Rotation) != 0)
            {
                float deg = (float)(shape.Rotation / 187746.8f * 180f / Math.PI);
                sbStyle.AppendFormat(";rotation:{0}", (int)System.Math.Round(deg));
            }
            // Both flips combine into "flip:x y".
            if (shape.IsFlipHorizontal && shape.IsFlipVertical)
                sbStyle.Append(";flip:x y");
            else if (shape.IsFlipHorizontal)
                sbStyle.Append(";flip:x");
            else if (shape.IsFlipVertical)
                sbStyle.Append(";flip:y");

            // Visibility is written only for hidden shapes.
            if (shape.IsHidden)
                sbStyle.AppendFormat(";visibility:{0}", (shape.IsHidden) ? "hidden" : "visible");

            switch (shape.ShapeType)
            {
                // A freeform keeps the full style and a coordinate space one less than its rounded
                // size, so 246 by 100 gives coordsize 245,99.
                case Code.Freeform:
                    attrs.Add("style", sbStyle.ToString());
                    attrs.Add("coordsize", string.Format("{0},{1}", width - 1, height - 1));

                    StringBuilder sbPath = new StringBuilder();
                    int[,] points = shape.Vertices;
                    int[] segments = shape.SegmentInfo;
                    // Without both arrays the path attribute is empty. Each segment code sets a
                    // pending command letter, closes or ends the path, or says how many points to
                    // take from Vertices in order; pointsIndex only moves forward. Segments
                    // [0x4000, 0xAC00, 0x6001, 0x8000] with points (0,0),(100,50) give
                    // "m,l100,50xe".
                    if (points != null && segments != null)
                    {
                        int pointsIndex = 0;
                        string command = string.Empty;
                        string lastSegCommand = string.Empty;
                        for (int i = 0; i < segments.Length; i++)
                        {
                            Int32 count = 0;
                            // The first point of a segment is read here; past the end of Vertices
                            // it falls back to 0,0.
                            Int32 x = pointsIndex < points.GetLength(0) ? points[pointsIndex, 0] : 0;
                            Int32 y = pointsIndex < points.GetLength(0) ? points[pointsIndex, 1] : 0;
                            switch (segments[i])
                            {
                                //new shape starting
                                case 0x4000:
                                    // Starts a subpath; the move command takes exactly one point.
                                    command = "m";
                                    count = 1;
                                    break;
                                // Closes the subpath; a trailing comma left by a blank y is
                                // dropped first so "x" follows the last number.
                                case 0x6001:
                                    if (sbPath.Length > 0 && sbPath[sbPath.Length - 1] == ',')
                                        sbPath.Remove(sbPath.Length - 1, 1);
                                    sbPath.Append('x');
                                    break;
                                // Ends the path with "e"; the comma trim runs only while a line or
                                // curve letter is still pending, that is, set but not yet written.
                                case 0x8000:
                                    if (command.Equals("l") || command.Equals("c"))
                                    {
                                        if (sbPath[sbPath.Length - 1] == ',')
                                            sbPath.Length--;
                                    }
                                    sbPath.Append('e');
                                    break;
                                // A line consumes a point here only when the current point is the
                                // last vertex. Otherwise count stays 0 and "l" waits for the next
                                // count segment.
                                case 0xAC00:
                                    count = ((pointsIndex == points.GetLength(0) - 1) ? 1 : 0);
                                    command = "l";
                                    break;
                                // Same rule as the line code, with the curve letter "c".
                                case 0xAD00:
                                    count = ((pointsIndex == points.GetLength(0) - 1) ? 1 : 0);
                                    command = "c";
                                    break;
                                // Takes a single point.
                                case 1:
                                    count = segments[i];
                                    break;
                                // Takes three points, the coordinate pairs a VML c command uses.
                                case 0x2001:
                                    count = 3;
                                    break;
                                case 0:
                                    break;
                                default:
                                    // Codes below 0x2000 are a plain point count; larger unknown
                                    // codes add nothing to the path.
                                    if (segments[i] < 0x2000)
                                    {
                                        count = segments[i];
                                    }
                                    //uninterpreted
                                    break;
                            }

                            //we have to write all points
                            for (int j = 0; j < count; j++)
                            {
                                // Every point after the first in a segment is read here and
                                // preceded by a comma.
                                if (j > 0 && pointsIndex < points.GetLength(0))
                                {
                                    x = points[pointsIndex, 0];
                                    y = points[pointsIndex, 1];
                                    sbPath.Append(',');
                                }
                                if (command.Length > 0)
                                {
                                    // A pending letter is written once before the first point. If
                                    // it matches the last letter written, only a comma is added,
                                    // so consecutive segments continue one command: "l10,20" then
                                    // another l segment gives "l10,20,30,40".
                                    if (command.Equals(lastSegCommand))
                                        sbPath.Append(',');
                                    else
                                        sbPath.Append(command);
                                    lastSegCommand = command;
                                    command = string.Empty;
                                }
                                // Zero coordinates are left blank, so (0,50) becomes ",50" and
                                // (0,0) just ",".
                                if (x != 0)
                                    sbPath.Append(x);
                                sbPath.Append(',');
                                if (y != 0)
                                    sbPath.Append(y);
                                pointsIndex++;
                            }
                        }
                    }
                    attrs.Add("path", sbPath.ToString());
                    // Freeforms without a line are marked unstroked here; the stroke block below
                    // checks for this key before adding its own.
                    if (!shape.HasLine)
                        attrs.Add("stroked", "f");

                    // An empty path child is registered, but children with no attributes are
                    // skipped when written.
                    childAttrs = new Dictionary<string, List<string[]>>();
                    childAttrs.Add("path", new List<string[]>());
                    break;
                case Code.Line:
                    // Lines become v:line with only position:absolute. Size, offset, rotation,
                    // flip and visibility from sbStyle are not used, and the endpoints come
                    // straight from the drawing shape.
                    elName = "line";
                    Point startPoint = drawingShape.StartPoint;
                    Point endPoint = drawingShape.EndPoint;
                    attrs.Add("style", string.Format("position:{0}", "absolute"));
                    attrs.Add("from", string.Format("{0},{1}", startPoint.X, startPoint.Y));
                    attrs.Add("to", string.Format("{0},{1}", endPoint.X, endPoint.Y));
                    break;
                case Code.Rectangle:
                    // Rectangles map to v:rect with the full style.
                    elName = "rect";
                    attrs.Add("style", sbStyle.ToString());
                    childAttrs = new Dictionary<string, List<string[]>>();
                    childAttrs.Add("path", new List<string[]>());
                    break;
                case Code.Ellipse:
                    // Ellipses map to v:oval with the full style.
                    elName = "oval";
                    attrs.Add("style", sbStyle.ToString());
                    childAttrs = new Dictionary<string, List<string[]>>();
                    childAttrs.Add("path", new List<string[]>());
                    break;
                // Picture frames stay v:shape and skip all fill and stroke attributes below.
                case Code.PictureFrame:
                    attrs.Add("style", sbStyle.ToString());
                    // Clearing the name makes the id fall back to the _x0000_s form.
                    cNvPrName = string.Empty;
                    if (shape.Picture != null && shape.Picture.Image != null)
                    {
                        string pictureRelId = EmbedImage(shape.Picture.Image, shape.Picture.ImageFormat);
                        // Backslashes in the returned target become forward slashes before the
                        // lookup in the part's relationship list; the 1-based position becomes the
                        // rId.
                        pictureRelId = pictureRelId.Replace('\\', '/');
                        int shapeRelId = 1 + RelationshipTargets[currentPartName].IndexOf(pictureRelId);
                        childAttrs.Add("imagedata", new List<string[]>());
                        childAttrs["imagedata"].Add(new string[] { "r", "id", string.Format("rId{0}", shapeRelId) });
                        childAttrs["imagedata"].Add(new string[] { "o", "title", shape.Picture.Title });
                    }
                    else
                    {
                        // Without an image, a fill child with o:detectmouseclick is written
                        // instead of imagedata.
                        childAttrs.Add("fill", new List<string[]>());
                        childAttrs["fill"].Add(new string[] { "o", "detectmouseclick", "t" });
                    }

                    childAttrs.Add("path", new List<string[]>());
                    // extrusionok is added only when there is no Picture at all; connecttype none
                    // is always written.
                    if (shape.Picture == null)
                        childAttrs["path"].Add(new string[] { "o", "extrusionok", "t" });
                    childAttrs["path"].Add(new string[] { "o", "connecttype", "none" });
                    break;
                case Code.TextBox:
                    // Non-wrapping text boxes get mso-wrap-style none when the shape fits its text
                    // and tight otherwise; wrapping boxes add nothing.
                    if (!shape.IsWrapText)
                    {
                        if (shape.IsFitShapeToText)
                            sbStyle.AppendFormat(";mso-wrap-style:{0}", "none");
                        else
                            sbStyle.AppendFormat(";mso-wrap-style:{0}", "tight");
                    }
                    attrs.Add("style", sbStyle.ToString());

                    // Reloads content from the TextBoxShape and falls back to ShapeContent when
                    // empty; the cast needs the drawing shape to be a TextBoxShape.
                    content = ((TextBoxShape)drawingShape).Content;
                    if (content == null || content.Count == 0)
                        content = shape.ShapeContent;
                    break;
                default:
                    attrs.Add("style", sbStyle.ToString());
                    break;
            }

            // Fill and stroke attributes apply to every type except picture frames.
            if (shape.ShapeType != Code.PictureFrame)
            {
                // A filled shape whose FillOk is set, or whose fill color is transparent, is first
                // marked unfilled unless its Fill carries an image.
                if (drawingShape is FilledShape && (shape.FillOk || RtfColor.IsTransparent(shape.FillColor)))
                {
                    FilledShape filledShape = (FilledShape)shape.DrawingShape;
                    if (filledShape.Fill == null || filledShape.Fill.Image == null)
                        attrs.Add("filled", "f");
                }
                // A visible, non-white, non-transparent fill overrides that with filled t and a
                // fillcolor, so white fills write no fillcolor.
                if (shape.IsFilled && !RtfColor.IsWhite(shape.FillColor) && !RtfColor.IsTransparent(shape.FillColor))
                {
                    if (attrs.ContainsKey("filled"))
                        attrs["filled"] = "t";
                    else
                        attrs.Add("filled", "t");
                    attrs.Add("fillcolor", C1WordDocument.ColorToHtmlHEX(shape.FillColor, true));
                }
                // Stroke attributes need a visible line color and either a zero-width line that
                // HasLine marks as present or any positive width. Otherwise the shape is marked
                // unstroked unless the freeform case already did so.
                if (!RtfColor.IsTransparent(shape.LineColor) && ((shape.HasLine && (shape.LineWidthEmu == 0)) || shape.LineWidthEmu > 0))
                {
                    // A positive width with HasLine false and a non-black color is still marked
                    // unstroked; a black strokecolor is never written.
                    if (!shape.HasLine && !RtfColor.IsBlack(shape.LineColor) && !attrs.ContainsKey("stroked"))
                        attrs.Add("stroked", "f");
                    if (!RtfColor.IsBlack(shape.LineColor))
                        attrs.Add("strokecolor", C1WordDocument.ColorToHtmlHEX(shape.LineColor, true));
                    // Width 0 writes strokeweight 0, and 9525 EMU (0.75 pt) is left out. Other
                    // widths are divided by 12700 EMU per point, so 25400 gives 2pt.
                    if (shape.LineWidthEmu == 0)
                        attrs.Add("strokeweight", "0");
                    else if (shape.LineWidthEmu != 9525)
                        attrs.Add("strokeweight", string.Format("{0}pt", FormatDecimalNoLeadingZero(shape.LineWidthEmu / 12700f)));
                    // A dash pattern, when ToDashPattern returns one, goes into a stroke child
                    // element.
                    string dashStyle = ToDashPattern((ShapeDashedLineStyle)shape.DashStyle);
                    if (!string.IsNullOrEmpty(dashStyle))
                    {
                        childAttrs.Add("stroke", new List<string[]>());
                        childAttrs["stroke"].Add(new string[] { "", "dashstyle", dashStyle });
                    }
                }
                else if (!attrs.ContainsKey("stroked"))
                    attrs.Add("stroked", "f");
                // FillOpacity counts 65536 as fully opaque; any other value writes a fill child,
                // so 32768 gives opacity 0.5 formatted by FormatDecimalNoLeadingZero.
                if (shape.IsFilled && shape.FillOpacity != 65536)
                {
                    float opacity = shape.FillOpacity / 65536f;
                    childAttrs.Add("fill", new List<string[]>());
                    childAttrs["fill"].Add(new string[] { "", "opacity", FormatDecimalNoLeadingZero(opacity) });
                }
            }

            // All attributes and children gathered above are written under this single VML
            // element.
            w.WriteStartElement(elName, "urn:schemas-microsoft-com:vml");

            // Shape ids write the shape number as four hex digits, so 1025 gives _x0000_s0401. A
            // name, when present, becomes the id and the numeric form moves to spid.
            if (string.IsNullOrEmpty(cNvPrName))
                w.WriteAttributeString("id", string.Format("_x0000_s{0}", shape.ShapeId.ToString("X4")));
            else
            {
                w.WriteAttributeString("id", cNvPrName);
                w.WriteAttributeString("spid", string.Format("_x0000_s{0}", shape.ShapeId.ToString("X4")));
            }
            // type always refers to _x0000_t plus the numeric shape type, whether or not a
            // shapetype was written here.
            w.WriteAttributeString("type", string.Format("#_x0000_t{0}", (int)shape.ShapeType));

            // Attributes are written in the dictionary's enumeration order.
            foreach (string key in attrs.Keys)
                w.WriteAttributeString(key, attrs[key]);

            // Each child with at least one queued attribute becomes an empty VML element.
            foreach (string childEl in childAttrs.Keys)
            {
                List<string[]> values = childAttrs[childEl];
                if (values.Count > 0)
                {
                    w.WriteStartElement(childEl, "urn:schemas-microsoft-com:vml");
                    foreach (string[] nsAndName in values)
                    {
                        // The first array item selects the namespace: "r" for relationships, "o"
                        // for the office namespace, and empty for none; any other prefix is
                        // skipped.
                        switch (nsAndName[0])
                        {
                            case "r":
                                w.WriteAttributeString(nsAndName[0], nsAndName[1], "http://schemas.openxmlformats.org/officeDocument/2006/relationships", nsAndName[2]);
                                break;
                            case "o":
                                w.WriteAttributeString(nsAndName[0], nsAndName[1], "urn:schemas-microsoft-com:office:office", nsAndName[2]);
                                break;
                            case "":
                                w.WriteAttributeString(nsAndName[1], nsAndName[2]);
                                break;
                        }
                    }
                    w.WriteEndElement();
                }
            }

            // An extra fill element is written for a filled FilledShape only when no fill child
            // was queued above, and only if its Fill has an image or a fill type other than None.
            if ((drawingShape is FilledShape && ((FilledShape)drawingShape).IsFilled) && (!childAttrs.ContainsKey("fill")))
            {
                GrapeCity.Documents.Drawing.Image img = ((FilledShape)drawingShape).Fill.Image;
                FillType fillType = ((FilledShape)drawingShape).Fill.FillType;
                if (img != null || fillType != FillType.None)
                {
                    w.WriteStartElement("fill", "urn:schemas-microsoft-com:vml");
                    if (img != null)
                    {
                        // The image's encoding is taken from the image itself, and its rId is its
                        // 1-based position in the part's relationship list.
                        string type = EmbedImage(img, RtfPicture.GetEncoding(img));
                        int currentIndex = 1 + RelationshipTargets[currentPartName].IndexOf(type);
                        w.WriteAttributeString("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", string.Format("rId{0}", currentIndex));
                    }
                    if (fillType != FillType.None)
                        w.WriteAttributeString("type", ToFillTypeName(fillType));
                    w.WriteEndElement();
                }
            }

            // content may still hold FilledShape content from the start, so any shape type with
            // content gets a v:textbox. A picture frame needs non-empty content; the other types
            // only need non-null.
            if (content != null && (shape.ShapeType != Code.PictureFrame || content.Count > 0))
            {
                w.WriteStartElement("textbox", "urn:schemas-microsoft-com:vml");


                // The text flow picks the layout-flow style, combined with mso-fit-shape-to-text
                // when the shape fits its text; horizontal text without fitting writes no style.
                switch (shape.TextFlow)
                {
                    case RtfTextFlow.TopToBottom:
                        if (shape.IsFitShapeToText)
                            w.WriteAttributeString("style", "mso-fit-shape-to-text:t;layout-flow:vertical-ideographic");
                        else
                            w.WriteAttributeString("style", "layout-flow:vertical-ideographic");
                        break;
                    case RtfTextFlow.BottomToTop:
                        if (shape.IsFitShapeToText)
                            w.WriteAttributeString("style", "mso-fit-shape-to-text:t;layout-flow:vertical;mso-layout-flow-alt:bottom-to-top");
                        else
                            w.WriteAttributeString("style", "layout-flow:vertical;mso-layout-flow-alt:bottom-to-top");
                        break;
                    default:
                        if (shape.IsFitShapeToText)
                            w.WriteAttributeString("style", "mso-fit-shape-to-text:t");
                        break;
                }

                // WriteContent receives true only when content is paragraph content.
                bool textExported = content is RtfParagraphContent;

                TextBoxShape shap = drawingShape as TextBoxShape;
                // Text box margins are divided by 635 and formatted by FormatPointValue; other
                // shapes get a zero inset.
                if (shap != null)
                    w.WriteAttributeString("inset", string.Format("{0},{1},{2},{3}", FormatPointValue(shap.TextMarginLeft / 635f), FormatPointValue(shap.TextMarginTop / 635f), FormatPointValue(shap.TextMarginRight / 635f), FormatPointValue(shap.TextMarginBottom / 635f)));
                else
                    w.WriteAttributeString("inset", string.Format("{0},{1},{2},{3}", 0, 0, 0, 0));
                // Empty content still produces an empty v:textbox, but no txbxContent.
                if (content.Count > 0)
                {
                    w.WriteStartElement("txbxContent", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                    WriteContent(w, content, textExported);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            // Closes the VML shape element opened above.
            w.WriteEndElement();
        }
    }
    #endregion
}
