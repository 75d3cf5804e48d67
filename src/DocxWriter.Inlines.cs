/*
 * Converts inline document objects (hyperlinks, bookmarks, breaks, structured document tags,
 * fields, pictures and vector shapes) into WordprocessingML, DrawingML and VML elements on an
 * XmlWriter. Several writers first check whether the object sits in a paragraph and, when it
 * doesn't, wrap their run in a paragraph element of their own. Hyperlinks and pictures share the
 * RelationshipTargets list of the current part, where the 1-based position of a target becomes its
 * rId. PendingPageBreak links WriteBreak to WriteBookmark. WriteShape and WriteDrawingCanvas both
 * turn a shape into a point table and segment codes and pass them to WriteCustomGeometry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Text;
using C1.Word;
using C1.Word.Canvas;
using C1.Word.Objects;
using C1.Util;
using Font = C1.Util.Font;
using Image = GrapeCity.Documents.Drawing.Image;
using ImageEncoding = GrapeCity.Documents.Drawing.ImageEncoding;

internal partial class DocxWriter
{
    /// <summary>
    /// Writes word document hyperlink in to OpenXML stream
    /// </summary>
    private void WriteHyperlink(XmlWriter w, RtfHyperlink hyperlink)
    {
        // A hyperlink with no owning paragraph is wrapped in a paragraph of its own whose
        // properties carry only the document culture as language; the check at the end closes that
        // paragraph.
        RtfParagraph para = hyperlink.ParagraphOwner;
        if (para == null)
        {
            w.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            w.WriteStartElement("pPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            w.WriteStartElement("lang", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", document.CurrentCulture.Name);
            w.WriteEndElement();
            w.WriteEndElement();
        }

        string uri = hyperlink.Target;
        RtfParagraphContent content = hyperlink.Content;

        w.WriteStartElement("hyperlink", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        w.WriteAttributeString("w", "history", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "1");
        {
            // Check if the hyperlink refers to a bookmark with a name that matches its target
            if (document.Bookmarks.Names.Contains(uri))
            {
                // A target that matches a bookmark name is stored as "#name", so it gets a
                // relationship entry separate from a plain target with the same text.
                uri = '#' + uri;
            }

            // The rId is the 1-based position of the target in the current part's list, so equal
            // targets share one id; IndexOf returning -1 becomes 0 here and marks a new target.
            // Example: with ["a", "b"] stored, "b" gives rId2, while a new "c" is appended and
            // gets rId3.
            int uriIndex = 1 + RelationshipTargets[currentPartName].IndexOf(uri);
            if (uriIndex == 0)
            {
                uriIndex = 1 + RelationshipTargets[currentPartName].Count;
                RelationshipTargets[currentPartName].Add(uri);
            }
            w.WriteAttributeString(
                "r",
                "id",
                "http://schemas.openxmlformats.org/officeDocument/2006/relationships",
                $"rId{uriIndex}");

            // CurrentObjectType stays "Hyperlink" while the content objects go through
            // WriteObject, and the finally block resets it to null even when writing throws.
            CurrentObjectType = "Hyperlink";

            // Create a content that denotes the target if the hyperlink content doesn't have any elements
            try
            {
                // Empty content is swapped for a new content holding the target string, so the
                // link shows its own target as its text.
                if (content.Count == 0)
                {
                    content = new RtfParagraphContent(hyperlink);
                    content.Add(new RtfString(hyperlink.Target));
                }

                foreach (RtfObject ro in content)
                {
                    WriteObject(w, ro);
                }
            }
            finally { CurrentObjectType = null; }
        }
        w.WriteEndElement();
        if (para == null)
        {
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes bookmark properties to OpenXML stream.
    /// </summary>
    /// <param name="w">OpenXml writer</param>
    /// <param name="rb">RTF bookmark object</param>
    private void WriteBookmark(XmlWriter w, RtfBookmark rb)
    {
        // A page break written outside a paragraph leaves PendingPageBreak set; a bookmark that is
        // also outside a paragraph first writes an empty paragraph in the current section and
        // clears the flag.
        if (PendingPageBreak && rb.ParagraphOwner == null)
        {
            WriteParagraph(w, new RtfParagraph(document.CurrentSection));
            PendingPageBreak = false;
        }

        string name = rb.Name;
        // An unnamed bookmark writes nothing, but only after the pending page break above has been
        // handled.
        if (name.Equals(string.Empty))
        {
            return;
        }

        // Ids are indexes into BookmarkNames, so the start and end markers of one name get the
        // same w:id; the first name seen gets 0.
        int id = BookmarkNames.IndexOf(name);
        if (id == -1)
        {
            id = BookmarkNames.Count;
            BookmarkNames.Add(name);
        }

        string bookmarkOpenXmlElement = null;
        if (rb is RtfBookmarkStart)
        {
            bookmarkOpenXmlElement = "bookmarkStart";
        }
        else if (rb is RtfBookmarkEnd)
        {
            bookmarkOpenXmlElement = "bookmarkEnd";
        }
        w.WriteStartElement(bookmarkOpenXmlElement, "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        w.WriteAttributeString("w", "id", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", id.ToString());
        // Only the start marker carries the name; the end marker is tied to it by the shared id
        // alone.
        if (rb is RtfBookmarkStart)
        {
            w.WriteAttributeString("w", "name", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", name);
        }
        w.WriteEndElement();
    }

    /// <summary>
    /// Writes word document break in to OpenXML stream
    /// </summary>
    private void WriteBreak(XmlWriter w, RtfBreak rb)
    {
        // Inside a paragraph the break goes into a run whose properties repeat the paragraph's
        // font, plus its colour when that colour isn't black.
        RtfParagraph para = rb.ParagraphOwner;
        if (para != null)
        {
            w.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            w.WriteStartElement("rPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            WriteRunFontProperties(w, para.Font, null, false, false, false);
            if (!RtfColor.IsBlack(para.ForeColor))
            {
                w.WriteStartElement("color", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                w.WriteAttributeString(
                    "w",
                    "val",
                    "http://schemas.openxmlformats.org/wordprocessingml/2006/main",
                    ToColorValue(para.ForeColor, Color.FromArgb(255, 0, 0, 0)));
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
        else if (rb is RtfLineBreak && rb.Owner is RtfInnerContent && (rb.Owner.Owner is RtfSection))
        {
            // A line break with no paragraph whose owner is inner content of a section is written
            // as an empty paragraph with that owner instead of a br element, and the method
            // returns before any break markup.
            para = new RtfParagraph((rb.Owner));
            WriteParagraph(w, para);
            return;
        }
        else
        {
            // a page or column break outside a paragraph goes into a paragraph of its own
            w.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            w.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        }
        w.WriteStartElement("br", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        string brkType = null;
        // Setting PendingPageBreak lets a following bookmark outside a paragraph start a new
        // paragraph first.
        if (rb is RtfPageBreak)
        {
            brkType = "page";
            PendingPageBreak = true;
        }
        else if (rb is RtfLineBreak)
        {
            // A line break keeps an empty type, so no w:type attribute is written and the br
            // element takes the default text-wrapping meaning.
            brkType = string.Empty;
        }
        else if (rb is RtfColumnBreak)
        {
            brkType = "column";
        }
        if (!string.IsNullOrEmpty(brkType))
        {
            w.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", brkType);
        }
        // Closes br and then the run; when para is null the third end closes the paragraph opened
        // for the page or column break.
        w.WriteEndElement();
        w.WriteEndElement();
        if (para == null)
        {
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes word document sdt content in to OpenXML stream
    /// </summary>
    private void WriteSdt(XmlWriter w, RtfSdtContent sdtObj)
    {
        w.WriteStartElement("sdt", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        w.WriteStartElement("sdtPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        WriteRunProperties(w, sdtObj.SdtText, null, false, false, true);

        // An Id of 0 counts as unset, and no w:id element is written.
        if (sdtObj.Id != 0)
        {
            w.WriteStartElement("id", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", sdtObj.Id.ToString());
            w.WriteEndElement();
        }

        w.WriteStartElement("docPartObj", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        w.WriteStartElement("docPartGallery", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        // The docPartGallery and docPartUnique elements are always written; each gets its w:val
        // only when its string is not null or empty.
        if(!string.IsNullOrEmpty(sdtObj.PartGallery))
            w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", sdtObj.PartGallery);
        w.WriteEndElement();
        w.WriteStartElement("docPartUnique", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        if(!string.IsNullOrEmpty(sdtObj.PartUnique))
            w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", sdtObj.PartUnique);
        w.WriteEndElement();
        w.WriteEndElement();
        w.WriteEndElement();

        w.WriteStartElement("sdtEndPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        WriteRunProperties(w, sdtObj.SdtEndText, null, false, false, false);
        w.WriteEndElement();

        // After the content, a TOC field gets a paragraph of its own that holds only the field's
        // end fldChar run.
        RtfTocField toc = sdtObj.TocField;
        w.WriteStartElement("sdtContent", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        WriteContent(w, sdtObj, false);
        if (toc != null)
        {
            w.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            WriteFieldRun(w, toc, FieldPart.End);
            w.WriteEndElement();
        }
        w.WriteEndElement();

        w.WriteEndElement();
    }

    /// <summary>
    /// Writes one run holding a single piece of a field, chosen by location: a fldChar marker, the
    /// instruction text or the result text.
    /// </summary>
    private void WriteFieldRun(XmlWriter w, RtfSimpleField field, FieldPart location)
    {
        w.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        w.WriteStartElement("rPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        
        // The run font is the owning paragraph's font, falling back to the document's current font
        // for a field outside a paragraph.
        Font f = document.CurrentFont;
        if (field.ParagraphOwner != null)
        {
            f = field.ParagraphOwner.Font;
        }
        WriteRunFontProperties(w, f, null, false, false, false);
        // The casts to object make this a reference comparison, so lang is written for any other
        // culture instance with a non-blank name, even one equal to the document culture by value.
        if (((object)field.Culture != (object)document.CurrentCulture) && !string.IsNullOrWhiteSpace(field.Culture.Name))
        {
            w.WriteStartElement("lang", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", field.Culture.Name);
            w.WriteEndElement();
        }

        w.WriteEndElement();

        switch (location)
        {
            case FieldPart.Begin:
                w.WriteStartElement("fldChar", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                w.WriteAttributeString("w", "fldCharType", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "begin");
                w.WriteEndElement();
                break;
            case FieldPart.Separate:
                w.WriteStartElement("fldChar", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                w.WriteAttributeString("w", "fldCharType", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "separate");
                w.WriteEndElement();
                break;
            case FieldPart.End:
                w.WriteStartElement("fldChar", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                w.WriteAttributeString("w", "fldCharType", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "end");
                w.WriteEndElement();
                break;
            case FieldPart.Instruction:
                w.WriteStartElement("instrText", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                // xml:space="preserve" keeps leading and trailing spaces of the instruction, which
                // is the field's UniqueName.
                w.WriteAttributeString("xml", "space", null, "preserve");
                w.WriteValue(field.UniqueName);
                w.WriteEndElement();
                break;
            case FieldPart.Result:
                w.WriteStartElement("t", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                // Value is used without a null check; WriteSimpleField asks for the Result part
                // only when Value is not null.
                w.WriteValue(field.Value.ToString());
                w.WriteEndElement();
                break;
        }
        w.WriteEndElement();
    }
    
    private void WriteSimpleField(XmlWriter w, RtfSimpleField field)
    {
        RtfParagraph para = field.ParagraphOwner;
        if (para == null)
        {
            w.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        }

        // A complex field writes begin, instruction and separate, but no result and no end here. A
        // simple field with a value writes begin, instruction, separate, result and end. With a
        // null value it writes begin, instruction and end.
        bool isComplexField = field is RtfComplexField;
        WriteFieldRun(w, field, FieldPart.Begin);
        WriteFieldRun(w, field, FieldPart.Instruction);
        if(isComplexField)
        {
            WriteFieldRun(w, field, FieldPart.Separate);
        }
        else if(field.Value != null)
        {                
            WriteFieldRun(w, field, FieldPart.Separate);
            WriteFieldRun(w, field, FieldPart.Result);
        }            
        if (!isComplexField)
        {
            WriteFieldRun(w, field, FieldPart.End);
        }

        // Closes the wrapper paragraph opened for a field that has no owning paragraph.
        if (para == null)
        {
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes RtfPicture to OpenXmlStream.
    /// </summary>
    /// <param name="w">OpenXmlWriter</param>
    /// <param name="rp">RtfPicture</param>
    /// <param name="sit">Related shape if Picture is part of an RtfShape.</param>
    private void WritePicture(XmlWriter w, RtfPicture rp,  DrawingShape sit)
    {
        // isAdHoc records that this method opened a wrapper paragraph, which it must close at the
        // end.
        bool isAdHoc = false;
        RtfCell cell = rp.CellOwner;
        RtfParagraph para = rp.ParagraphOwner;
        // A picture outside a paragraph with a defined alignment gets a wrapper paragraph whose
        // properties carry only that alignment; without an alignment it is written as a bare run.
        if (para == null && rp.Alignment != RtfHorizontalAlignment.Undefined)
        {
            para = new RtfParagraph();
            para.Alignment = rp.Alignment;

            w.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

            WriteParagraphProperties(w, para, null, true, false);
            isAdHoc = true;
        }

        w.WriteStartElement("r", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        w.WriteStartElement("pict", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        Image imageData = rp.Image;
        ImageEncoding imageEncod = rp.ImageFormat;
        // The string EmbedImage returns is later looked up in RelationshipTargets to find the
        // image's rId.
        string ext = EmbedImage(imageData, imageEncod);
        Code shapeType = Code.PictureFrame;
        // 21600 by 21600 is the coordinate space of the shape type; the formulas and the tight
        // wrap coordinates below are expressed in it.
        int pcW = 21600, pcH = 21600;
        // Since && binds tighter than ||, the shapetype definition is written for a picture with
        // neither paragraph nor cell, for one inside a shape, or for a scaled one; otherwise the
        // shape only refers to the type id.
        if (para == null && cell == null || sit != null || rp.ScaleX != 100 || rp.ScaleY != 100)
        {
            w.WriteStartElement("shapetype", "urn:schemas-microsoft-com:vml");
            // The type id is "_x0000_t" plus the numeric Code of PictureFrame; the shape below
            // refers to it with a leading "#".
            w.WriteAttributeString("id", "_x0000_t" + ((int)shapeType).ToString());
            w.WriteAttributeString("coordsize", pcW.ToString() + "," + pcH.ToString());
            w.WriteAttributeString("o", "spt", "urn:schemas-microsoft-com:office:office", ((int)shapeType).ToString());
            w.WriteAttributeString("o", "preferrelative", "urn:schemas-microsoft-com:office:office", "t");
            w.WriteAttributeString("path", "m@4@5l@4@11@9@11@9@5xe");
            w.WriteAttributeString("filled", ((RtfFilledObject)rp).HasFilling ? "t" : "f");
            w.WriteAttributeString("stroked", "f");

            w.WriteStartElement("stroke", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("joinstyle", "miter");
            w.WriteEndElement();

            // Formulas are referenced by position as @0 to @11. The path runs from (@4, @5)
            // through (@4, @11), (@9, @11) and (@9, @5), a rectangle reaching half of (line width
            // + 1) pixels beyond each edge of the 21600 space, converted by the pixelWidth and
            // pixelHeight products.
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
            w.WriteAttributeString("eqn", string.Format("prod @3 {0} pixelWidth", pcW));
            w.WriteEndElement();

            w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("eqn", string.Format("prod @3 {0} pixelHeight", pcH));
            w.WriteEndElement();

            w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("eqn", "sum @0 0 1");
            w.WriteEndElement();

            w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("eqn", "prod @6 1 2");
            w.WriteEndElement();

            w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("eqn", string.Format("prod @7 {0} pixelWidth", pcW));
            w.WriteEndElement();

            w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("eqn", string.Format("sum @8 {0} 0", pcW));
            w.WriteEndElement();

            w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("eqn", string.Format("prod @7 {0} pixelHeight", pcH));
            w.WriteEndElement();

            w.WriteStartElement("f", "urn:schemas-microsoft-com:vml");
            w.WriteAttributeString("eqn", string.Format("sum @10 {0} 0", pcH));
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

            w.WriteEndElement();
        }


        // Scale is a percentage. Example: Width 200 at ScaleX 50 gives round(200 × 50 / 100) =
        // 100, written as "width:100pt" in the style.
        int width = (int)Math.Round(rp.Width * rp.ScaleX / 100f);
        int height = (int)Math.Round(rp.Height * rp.ScaleY / 100f);

        w.WriteStartElement("shape", "urn:schemas-microsoft-com:vml");
        // ShapeCounter gives each shape a distinct "_x0000_s" id and is advanced only after the
        // wrap attributes.
        w.WriteAttributeString("id", string.Format("_x0000_s{0}", ShapeCounter));
        w.WriteAttributeString("type", "#_x0000_t" + ((int)shapeType).ToString());
        StringBuilder sbStyle = new StringBuilder();
        // Only a shape with a non-inline wrap is absolutely positioned; inline shapes and plain
        // pictures keep their place in the text flow.
        if(sit != null && sit.Wrap != ShapeWrapType.Inline)
        {
            sbStyle.Append("position:absolute;left:0;text-align:left;margin-left:-.3pt;margin-top:.3pt;");
        }
        sbStyle.AppendFormat("width:{0}pt;height:{1}pt;", width, height);
        if(sit != null)
        {
            sbStyle.AppendFormat("z-index:{0};", (int)sit.ZIndex);
        }
        sbStyle.Append("mso-position-horizontal:absolute;mso-position-horizontal-relative:text;mso-position-vertical:absolute;mso-position-vertical-relative:text");
        w.WriteAttributeString("style", sbStyle.ToString());
        // Attributes must precede any child element. Through wrap writes a fill child instead, and
        // no attribute follows it.
        if (sit != null)
        {
            switch (sit.Wrap)
            {
                case ShapeWrapType.Around:
                    w.WriteAttributeString("o", "allowoverlap", "urn:schemas-microsoft-com:office:office", "f");
                    break;
                case ShapeWrapType.Tight:
                    // In the 21600 space this writes "-35 0 -35 21558 21600 21558 21600 0 -35 0",
                    // a polygon starting just left of the frame and ending slightly above its
                    // bottom edge.
                    w.WriteAttributeString("wrapcoords", string.Format("-{0} 0 -{0} {1} {2} {1} {3} 0 -{0} 0", 35, pcW - 42, pcW, pcH));
                    w.WriteAttributeString("o", "allowoverlap", "urn:schemas-microsoft-com:office:office", "f");
                    break;
                case ShapeWrapType.Through:
                    w.WriteStartElement("fill", "urn:schemas-microsoft-com:vml");
                    w.WriteAttributeString("opacity", "1");
                    w.WriteAttributeString("o", "opacity2", "urn:schemas-microsoft-com:office:office", "1");
                    w.WriteAttributeString("recolor", "f");
                    w.WriteAttributeString("rotate", "f");
                    w.WriteEndElement();
                    break;
            }
        }
        ShapeCounter++;

        // Uses the same 1-based position rule as hyperlinks, looked up by the string EmbedImage
        // returned.
        int imgIndex = 1 + RelationshipTargets[currentPartName].IndexOf(ext);

        w.WriteStartElement("imagedata", "urn:schemas-microsoft-com:vml");
        w.WriteAttributeString("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", $"rId{imgIndex}");
        w.WriteAttributeString("o", "title", "urn:schemas-microsoft-com:office:office", rp.Title);
        w.WriteEndElement();

        // Only Around and TopBottom get an office-word wrap element, named by ToWrapTypeName;
        // other wrap types add none here.
        if (sit != null)
        {
            switch (sit.Wrap)
            {
                case ShapeWrapType.Around:
                case ShapeWrapType.TopBottom:
                    w.WriteStartElement("wrap", "urn:schemas-microsoft-com:office:word");
                    w.WriteAttributeString("type", ToWrapTypeName(sit.Wrap));
                    w.WriteEndElement();
                    break;
            }
        }

        // Closes shape and then pict. With a wrapper paragraph the next end closes the run and the
        // last closes the paragraph; otherwise the last end closes the run.
        w.WriteEndElement();
        w.WriteEndElement();

        if (isAdHoc)
            w.WriteEndElement();

        w.WriteEndElement();
    }

    /// <summary>
    /// Writes a drawing canvas into OpenXml docs
    /// </summary>
    private void WriteDrawingCanvas(XmlWriter w, RtfDrawingCanvas drawingCanvas)
    {
        // Position and size are rounded and then multiplied by 20, and negative positions clamp to
        // 0. Example: Left 10.4 and Width 100.6 give 200 and 2020.
        int t = 20 * (int)Math.Max(0, Math.Round(drawingCanvas.Left));
        int r = 20 * (int)Math.Max(0, Math.Round(drawingCanvas.Top));
        int width = 20 * (int)Math.Round(drawingCanvas.Width);
        int height = 20 * (int)Math.Round(drawingCanvas.Height);

        // Corners in order: (left, top), (left, bottom), (right, bottom), (right, top).
        int[,] points = new[,] {{ t, r }, { t, r + height }, { t + width, r + height }, { t + width, r }};
        // Move-to reads corner one, and each "44032, 1" pair reads one more. The third 44032 has
        // no count after it, so when 0x6001 arrives a coordinate still remains, and the fourth
        // corner becomes the close step's point. With no w2 and h2 passed, the path size is the
        // bounding box plus one, e.g. width 2020 gives 2021.
        int[] ptype = new[] { 0x4000, 44032, 1, 44032, 1, 44032, 0x6001, 0x8000 };

        WriteCustomGeometry(w, points, ptype);
    }

    /// <summary>
    /// Writes a RtfShape into OpenXml
    /// </summary>
    private void WriteShape(XmlWriter w, RtfShape rs)
    {
        // The shape's own vertices and segment codes are used; a default rectangle is built only
        // when both are null.
        int[,] points = rs.Vertices;
        int[] ptype = rs.SegmentInfo;
        // Rounding happens before the multiply. Example: WidthInches 2.4 rounds to 2 and gives 40.
        int w2 = 20 * (int)Math.Round(rs.WidthInches);
        int h2 = 20 * (int)Math.Round(rs.HeightInches);
        if (points == null && ptype == null)
        {
            int left = 0, top = 0, right = w2, bottom = h2;
            points = new int[,] { { left, top }, { left, bottom }, { right, bottom }, { right, top }, { left, top } };
            // Move-to reads the first corner and each "44032, 1" pair one more, five in all. At
            // 0x6001 no coordinates remain and the fifth corner equals the first, so
            // WriteCustomGeometry turns the last line into an empty close element.
            ptype = new[] { 0x4000, 44032, 1, 44032, 1, 44032, 1, 44032, 0x6001, 0x8000 };
        }

        WriteCustomGeometry(w, points, ptype, w2, h2);
    }

    /// <summary>
    /// Writes a custom geometry element into OpenXML stream.
    /// </summary>
    private void WriteCustomGeometry(XmlWriter w, int[,] coords, int[] pType, int w2 = 0, int h2 = 0)
    {
        // Missing coordinates or codes write nothing at all, not even an empty custGeom element.
        if (coords == null || pType == null)
            return;

        // inc is the next unread row of coords; left, top, right and bottom gather the bounding
        // box of every coordinate read.
        int inc = 0, left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
        string operation = string.Empty;
        // points holds the most recent move-to point, because move-to fills this same array; the
        // close handling compares against it.
        PointF[] points = new PointF[]{new PointF()};
        PointF[] target = null;
        // opt alternates an operation name with the PointF[] it applies to; a pair is added when a
        // target array is filled, and the close branch can add or rewrite a pair itself.
        List<object> opt = new List<object>();

        for (int i = 0; i < pType.Length; i++)
        {
            // Operation codes set the current name. A count code (1 to 0x1FFF), move-to, close and
            // 0x2001 set a target array whose length is the number of coordinate rows the step
            // reads.
            switch (pType[i])
            {
                case 0x4000: // move to
                    operation = "moveTo";
                    target = points;
                    break;
                case 0x6001: // closed
                    operation = "close";
                    // pm is the last point array added, taken only when opt holds more than three
                    // entries, that is, at least two pairs.
                    PointF[] pm = opt.Count > 3 ? (PointF[])opt[opt.Count - 1] : (new PointF[0]);
                    if (inc < coords.GetLength(0)) // the remaining coordinates give the closing point
                    {
                        // 0x6001 & 0xFF is 1, so one remaining coordinate row is read as the close
                        // step's point.
                        target = new PointF[pType[i] & 0xFF];
                    }
                    // is the last point the same as the MoveTo()
                    else if (pm.Length == 1 && pm[0] == points[0])
                    {
                        // Replacing the preceding operation name with "close" turns the last line
                        // back to the start into the close step, keeping its point array.
                        opt[opt.Count - 2] = operation;
                    }
                    else
                    {
                        // Otherwise close is recorded with the move-to array itself, so the output
                        // loop writes it as an empty close element.
                        opt.Add(operation);
                        opt.Add(points);
                    }
                    break;
                // 44032 and 44288 only set the operation; the count code that follows gives the
                // number of points to read.
                case 44032:
                    operation = "lnTo";
                    break;
                case 44288:
                    operation = "cubicBezTo";
                    break;
                case 0x2001:
                    // 0x2001 reads three points under the current operation, enough for one cubic
                    // Bézier segment after 44288.
                    target = new PointF[3];
                    break;
                case 0:
                    break;
                case 0x8000: // End
                    break;
                default:
                    // Codes up to 0x1FFF are point counts; larger codes not matched above are
                    // ignored.
                    if (pType[i] <= 0x1FFF)
                    {
                        target = new PointF[pType[i]];
                    }
                    break;
            }

            // Reads target.Length rows of coords in order, so the codes must not ask for more rows
            // than coords holds, or the array index throws.
            if (target != null)
            {
                for (int pidx = 0; pidx < target.Length; pidx++)
                {
                    int x = coords[inc, 0], y = coords[inc, 1];
                    left = Math.Min(x, left);
                    top = Math.Min(y, top);
                    right = Math.Max(x, right);
                    bottom = Math.Max(y, bottom);
                    target[pidx].X = (float)x;
                    target[pidx].Y = (float)y;
                    inc++;
                }
                opt.Add(operation);
                opt.Add(target);
                // Both are reset, so each filled array needs its own operation code before it to
                // get a name.
                target = null;
                operation = string.Empty;
            }
        }

        // The path size becomes at least the bounding box plus one; a larger w2 or h2 passed in is
        // kept. Example: the default rectangle with w2 40 has right − left = 40 ≥ 40, so w2
        // becomes 41.
        if (right - left >= w2)
        {
            w2 = (right - left) + 1;
        }
        if (bottom - top >= h2)
        {
            h2 = (bottom - top) + 1;
        }

        w.WriteStartElement("custGeom", "http://schemas.openxmlformats.org/drawingml/2006/main");
        w.WriteStartElement("avLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
        w.WriteEndElement();

        int count = 0;
        w.WriteStartElement("gdLst", "http://schemas.openxmlformats.org/drawingml/2006/main");

        // count rises by two per point and is checked only between point arrays, so an array that
        // starts below 124 is written whole and roughly the first 62 points get guides.
        const int BinarySearchMaxCount = 124;
        foreach (object o in opt)
        {
            if (count >= BinarySearchMaxCount)
            {
                break;
            }

            if (!(o is PointF[] p) || p.Length == 0)
            {
                continue;
            }

            for (int j = 0; j < p.Length; j++, count += 2)
            {
                w.WriteStartElement("gd", "http://schemas.openxmlformats.org/drawingml/2006/main"); /* x-axis */
                w.WriteAttributeString("name", $"T{count}");
                w.WriteAttributeString("fmla", $"*/ {p[j].X} w {w2}");
                w.WriteEndElement();
                w.WriteStartElement("gd", "http://schemas.openxmlformats.org/drawingml/2006/main"); /* y-axis */
                w.WriteAttributeString("name", $"T{count + 1}");
                w.WriteAttributeString("fmla", $"*/ {p[j].Y} h {h2}");
                w.WriteEndElement();
            }
        }
        w.WriteEndElement();

        w.WriteStartElement("ahLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
        w.WriteEndElement();

        // Connection sites restart the same numbering and limit, so each cxn points at the guide
        // pair written for the same point.
        count = 0;
        w.WriteStartElement("cxnLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
        foreach (object o in opt)
        {
            if (count >= BinarySearchMaxCount)
            {
                break;
            }
            if (!(o is PointF[] p) || p.Length == 0)
            {
                continue;
            }

            for (int j = 0; j < p.Length; j++, count += 2)
            {
                w.WriteStartElement("cxn", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("ang", "0");

                w.WriteStartElement("pos", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("x", $"T{count}");
                w.WriteAttributeString("y", $"T{count + 1}");
                w.WriteEndElement();

                w.WriteEndElement();
            }
        }
        w.WriteEndElement();

        // The text rectangle spans the whole shape through the built-in guides r and b and zero
        // left and top.
        w.WriteStartElement("rect", "http://schemas.openxmlformats.org/drawingml/2006/main");
        w.WriteAttributeString("b", "b");
        w.WriteAttributeString("r", "r");
        w.WriteAttributeString("t", "0");
        w.WriteAttributeString("l", "0");
        w.WriteEndElement();

        w.WriteStartElement("pathLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
        w.WriteStartElement("path", "http://schemas.openxmlformats.org/drawingml/2006/main");
        // w and h set the path's coordinate space to the size computed above, so pt values are
        // written as raw coordinates rather than guide names.
        w.WriteAttributeString("h", h2.ToString());
        w.WriteAttributeString("w", w2.ToString());

        for (int i = 0; i < opt.Count; i++)
        {
            // Only operation names start a path element; each takes the point array after it and
            // is skipped when that array is missing or empty.
            if (!(opt[i] is string))
            {
                continue;
            }

            PointF[] pts = (i + 1 < opt.Count) ? opt[i + 1] as PointF[] : (new PointF[0]);
            if (pts == null || pts.Length == 0)
            {
                continue;
            }

            w.WriteStartElement(opt[i].ToString(), "http://schemas.openxmlformats.org/drawingml/2006/main");
            // A close whose single point is the move-to point is written as an empty close
            // element, with no pt children.
            if (opt[i].Equals("close") && pts.Length == points.Length && pts[0].Equals(points[0]))
            {
                w.WriteEndElement();
                continue;
            }

            for (int j = 0; j < pts.Length; j++)
            {
                w.WriteStartElement("pt", "http://schemas.openxmlformats.org/drawingml/2006/main");
                w.WriteAttributeString("x", pts[j].X.ToString());
                w.WriteAttributeString("y", pts[j].Y.ToString());
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        w.WriteEndElement(); /* path */
        w.WriteEndElement(); /* pathLst */
        w.WriteEndElement(); /* custGeom */
    }
}
