/*
 * Writes annotation objects into a PDF document and keeps lists of them. AnnotationList refreshes
 * each annotation's page index and lets it prepare its resources. UniqueAnnotationList skips
 * duplicate named destinations. NoteAnnotation writes a fixed run of objects per note: the
 * annotation, an optional page reference list, a popup, an appearance form XObject and an optional
 * border object. Later objects in that run are referenced by offsets from the first object's
 * number, so the order of writes must stay as it is. The appearance stream is drawn by capturing
 * the document's writer output in memory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;

#region Working file ## 01
using C1.Pdf;
using C1.Util;
#endregion

/// <summary>
/// Base class for the annotations written to the PDF document.
/// </summary>
internal abstract class FormFieldBase {
    /// <summary>
    /// The PdfPage that the annotation sits on.
    /// </summary>
    internal PdfPage Page;
    /// <summary>
    /// Index of the page that the annotation sits on (-1 if the page is not in the document).
    /// </summary>
    internal int PageIndex;
    /// <summary>
    /// Rectangle region where an anotation sits on.
    /// </summary>
    internal RectangleF Bounds;
    /// <summary>
    /// Number returned by BeginObj when the annotation object is written; the popup, appearance and
    /// border references are computed as offsets from it.
    /// </summary>
    internal int ObjectNumber;

    /// <summary>
    /// Method that is invoked to prepare annotation for final write step.
    /// </summary>
    /// <param name="doc"></param>
    internal abstract void WriteAnnotation(C1PdfDocumentBase doc);
    /// <summary>
    /// Constructor of abstract class (have to call from any subclass).
    /// </summary>
    /// <param name="p">Page that annotation sits on.</param>
    /// <param name="r">Rectangle region where an anotation sits on.</param>
    internal FormFieldBase(PdfPage p, RectangleF r) {
        this.Bounds = r;
        this.Page = p;
        this.PageIndex = -1;
    }
}

/// <summary>
/// Annotation list tied to one document, so each entry's page can be looked up in that document's
/// pages.
/// </summary>
internal class AnnotationList : List<FormFieldBase> {
    C1PdfDocumentBase doc;

    internal AnnotationList(C1PdfDocumentBase doc) {
        this.doc = doc;
    }

    /// <summary>
    /// For each annotation, stores the index of its page in the document, or -1 when the page is no
    /// longer there, and then calls WriteAnnotation so the annotation can emit what it needs.
    /// </summary>
    internal void UpdatePageIndexes() {
        foreach (FormFieldBase annotation in this) {
            if (doc.Pages.Contains(annotation.Page)) {
                annotation.PageIndex = doc.Pages.IndexOf(annotation.Page);
            } else {
                annotation.PageIndex = -1;
            }
            annotation.WriteAnnotation(doc);
        }
    }
}

/// <summary>
/// Annotation list that holds at most one entry per destination name.
/// </summary>
internal class UniqueAnnotationList : AnnotationList {
    /// <summary>
    /// Maps a destination name to the list index it had when AddNamed stored it.
    /// </summary>
    Dictionary<string, int> quickDict;

    internal UniqueAnnotationList(C1PdfDocumentBase doc)
        : base(doc) {
        this.quickDict = new Dictionary<string, int>();
    }

    /// <summary>
    /// A note whose Destination is already present is silently ignored, so the first note added
    /// under a name wins.
    /// </summary>
    public void AddNamed(NamedDestinationNote note) {
        if (!quickDict.ContainsKey(note.Destination)) {
            // Count before base.Add is the index the note is about to take.
            quickDict.Add(note.Destination, Count);
            base.Add(note);
        }
    }

    internal NamedDestinationNote FindByName(string name) {
        if (quickDict.ContainsKey(name)) {
            int index = quickDict[name];
            // The dictionary is only kept up to date by AddNamed, so the stored index is checked
            // against the current Count before it is used.
            if (index >= 0 && index < Count) {
                return (NamedDestinationNote)this[index];
            }
        }
        return null;
    }
}

/// <summary>
/// Comment annotation that works in a given Rectangle area (r.Left, r.Top) - (r.Right, r.Bottom) in points.
/// </summary>
internal class CommentAnnotation : FormFieldBase
{
    internal Choice Owner;
    /// <summary>
    /// Creation time of this annotation.
    /// </summary>
    internal DateTime Created;
    /// <summary>
    /// Last modify time of this annotation.
    /// </summary>
    internal DateTime Modified;
    /// <summary>
    /// Annotation's color.
    /// </summary>
    internal Color FillColor;
    internal string Text;
    internal PdfNoteBase Note;

    internal CommentAnnotation(string text, Choice owner, PdfNoteBase note, PdfPage p, RectangleF r)
        : base(p, r) {
        Created = Modified = DateTime.Now;
        // Opaque yellow by default.
        this.FillColor = Color.FromArgb(255, 255, 255, 0);
        this.Text = text;
        this.Owner = owner;
        this.Note = note;
    }

    /// <summary>
    /// Overriding abstract function from FormFieldBase.
    /// </summary>
    /// <param name="doc">C1PdfDocumentBase itself.</param>
    internal override void WriteAnnotation(C1PdfDocumentBase doc) {
    }

    /// <summary>
    /// Writes the comment annotation object to the document.
    /// </summary>
    /// <param name="doc">C1PdfDocumentBase itself.</param>
    internal void WriteComment(C1PdfDocumentBase doc) {
        // Writes a single /Text annotation dictionary that holds only its type, subtype and
        // rectangle.
        ObjectNumber = doc.BeginObj("Comment annotation");
        doc.BeginDict();
        doc.AddDictEntry("Type", "/Annot");
        doc.AddDictEntry("Subtype", "/Text");
        doc.Write("/Rect [{0} {1} {2} {3}]\r\n",
            doc.FmtDouble(Bounds.Left),
            doc.FmtDouble(Bounds.Top),
            doc.FmtDouble(Bounds.Right),
            doc.FmtDouble(Bounds.Bottom));
        doc.EndDict();
        doc.EndObj();
    }
}

/// <summary>
/// Pdf Annotation that incorporates an annotation and a popup note.
/// </summary>
internal class NoteAnnotation : FormFieldBase
{
    /// <summary>
    /// Creation time of this annotation.
    /// </summary>
    internal DateTime Created;
    /// <summary>
    /// Last modify time of this annotation.
    /// </summary>
    internal DateTime Modified;
    internal PdfNoteBase Note;
    /// <summary>
    /// XObject that holds the font used to draw the annotation text.
    /// </summary>
    internal AppearanceStream Font;
    /// <summary>
    /// If true, the note is already listed in the page annotation references.
    /// </summary>
    internal bool IsPageReferenced;

    internal NoteAnnotation(PdfNoteBase note, PdfPage p, RectangleF r)
        : base(p, r)
    {
        Created = Modified = DateTime.Now;
        this.Note = note;
    }

    /// <summary>
    /// Lets the note write its own resources before the note objects themselves are written.
    /// </summary>
    internal override void WriteAnnotation(C1PdfDocumentBase doc) {
        if (Note != null) {
            Note.WriteResources(doc);
        }
    }

    /// <summary>
    /// Build PDF-code to write to target stream.
    /// </summary>
    /// <param name="doc">C1PdfDocumentBase itself.</param>
    internal void WriteNote(C1PdfDocumentBase doc) {
        // True when no earlier note on this page has written the page reference list, in which
        // case this call writes it right after the annotation object. That extra object shifts
        // every later offset by one.
        bool pagePresence = !IsPageReferenced;
        /// 1. Create the annotation object.
        ObjectNumber = doc.BeginObj(string.Format("{0} annotation", this.Note.SubtypeName) );
        doc.BeginDict();

        // The "zzz" offset such as "+02:00" becomes "+02'00" after the replace, and the appended
        // quote makes it "+02'00'".
        doc.AddTextEntry("CreationDate", "D:" + Created.ToString("yyyyMMddHHmmsszzz").Replace(':', '\'') + "'", true);
        doc.Write("/Rect [{0} {1} {2} {3}]\r\n",
            doc.FmtDouble(Bounds.Left),
            doc.FmtDouble(Bounds.Top),
            doc.FmtDouble(Bounds.Right),
            doc.FmtDouble(Bounds.Bottom)
        );

        Guid nm = Guid.NewGuid();
        // A new GUID is used on every write, so the /NM value differs between runs.
        doc.AddTextEntry("NM", nm.ToString("D"), true);

        doc.AddDictEntry("Subtype", string.Format("/{0}", this.Note.SubtypeName));
        if (this.Note.Thickness > 1) {
            // The border object is written last in this method, after the annotation, the optional
            // reference list, the popup and the appearance, so it sits 4 objects after the
            // annotation, or 3 without the reference list.
            doc.AddDictEntry("BS", doc.FmtReference(ObjectNumber + (pagePresence ? 4 : 3)));
        }
        if (this.Note.OpacityPercent != 100f) {
            // For example, 50 percent is written as 0.5.
            doc.AddDictEntry("CA", doc.FmtDouble(this.Note.OpacityPercent / 100f));
        }

        // Rectangle-based notes other than text notes get an interior colour. Text notes instead
        // use their fill colour as /C.
        if (this.Note is PdfRectNote && !(this.Note is PdfTextNote)) {
            doc.AddDictEntry("IC", string.Format("[{0}]",
                doc.FmtColor(((PdfRectNote)this.Note).FillColor)));
        }
        if (this.Note is PdfTextNote) {
            doc.AddDictEntry("C", string.Format("[{0}]", doc.FmtColor(((PdfTextNote)this.Note).FillColor)));
        } else {
            doc.AddDictEntry("C", string.Format("[{0}]", doc.FmtColor(this.Note.ForeColor)));
        }
        // Annotation flag 4 makes the note print.
        doc.AddDictEntry("F", "4");
        if (!String.IsNullOrEmpty(this.Note.Contents)) {
            doc.AddTextEntry("Contents", this.Note.Contents, true);
        }
        // Line endpoints are converted through GetPoint, and only when the document is a
        // C1PdfDocument.
        if (doc is C1PdfDocument && this.Note is PdfLineNote) {
            PointF start = ((C1PdfDocument)doc).GetPoint(((PdfLineNote)this.Note).Begin);
            PointF end = ((C1PdfDocument)doc).GetPoint(((PdfLineNote)this.Note).End);
            doc.Write("/L [{0} {1} {2} {3}]\r\n",
                doc.FmtDouble(start.X),
                doc.FmtDouble(start.Y),
                doc.FmtDouble(end.X),
                doc.FmtDouble(end.Y));
        }


        doc.AddTextEntry("M", "D:" + Modified.ToString("yyyyMMddHHmmsszzz").Replace(':', '\'') + "'", true);
        doc.AddTextEntry("T", "GcPdf", true);
        doc.AddTextEntry("Subj", this.Note.DisplayName, true);

        if (this.Note is PdfTextNote) {
            PdfTextNote note = this.Note as PdfTextNote;
            C1.Util.Font font = note.Font;
            // Without a font the defaults are "Helv" at 12 points, and /DA and /DS share them.
            string fontName = (font != null ? font.Name : "Helv");
            float fontSize = (font != null ? font.Size : 12.0f);
            doc.AddTextEntry("DA", string.Format("{0}/{1} {2} Tf", 
                doc.FmtColor(note.ForeColor, false), fontName, doc.FmtDouble(fontSize)), true);
            string alignment;
            switch (note.Alignment) {
                case C1.Util.HorizontalAlignment.Center: alignment = "center"; break;
                case C1.Util.HorizontalAlignment.Right: alignment = "right"; break;
                default: alignment = "left"; break;
            }
            StringBuilder ds = new StringBuilder();
            ds.AppendFormat("font: {0} {1}pt; ", fontName, fontSize.ToString("F01", System.Globalization.CultureInfo.InvariantCulture));
            // ToArgb formatted as X8 puts alpha first, so Substring(2) keeps RRGGBB. Red gives
            // FFFF0000, which becomes #FF0000.
            ds.AppendFormat("text-align:{0}; color:#{1} ", alignment, note.ForeColor.ToArgb().ToString("X8").Substring(2));

            doc.AddTextEntry("DS", ds.ToString(), true);
        }
        if (this.Note is PdfRectNote) {
            // Rectangle notes get the same /RD value on all four sides.
            doc.Write("/RD [{0} {0} {0} {0}]\r\n",
                doc.FmtDouble(0.5001530051231384));
        }

        doc.AddDictEntry("Type", "/Annot");
        // The popup follows the annotation, or follows the reference list when one is written
        // here.
        doc.AddDictEntry("Popup", doc.FmtReference(ObjectNumber + (pagePresence ? 2 : 1)));
        doc.AddDictEntry("AP", string.Format("<</N {0}>>", doc.FmtReference(ObjectNumber + (pagePresence ? 3 : 2))));
        doc.EndDict();
        doc.EndObj();

        /// 2. Create the page annotation references object,
        /// only if the note is not yet referenced.
        if (pagePresence) {
            int reference = doc.BeginObj(string.Format("{0} page annotation references", this.PageIndex));
            List<NoteAnnotation> referencedAnnotations = new List<NoteAnnotation>();
            // Every note on the same page is marked as referenced, so their own WriteNote calls
            // skip this step and use the shorter offsets.
            foreach (NoteAnnotation curAnnotation in doc.annotations) {
                if (curAnnotation.Page == this.Page) {
                    referencedAnnotations.Add(curAnnotation);
                    curAnnotation.IsPageReferenced = true;
                } 
            }
            StringBuilder annots = new StringBuilder("[");
            for (int i = 0; i < referencedAnnotations.Count; i++) {
                if (i == 0) {
                    // The first entry pairs this note (the object just before the list) with its
                    // popup (the object just after). Later entries assume each other note on the
                    // page is written directly after this one, in list order. The counter is
                    // advanced by 3 objects, or 4 when a border object follows, which lands on the
                    // next note's annotation number, and its popup is the next object after that.
                    annots.Append(doc.FmtReference(reference - 1)).Append(' ').Append(doc.FmtReference(reference + 1));
                } else {
                    annots.Append(' ').Append(doc.FmtReference(reference)).Append(' ').Append(doc.FmtReference(reference + 1));
                }
                reference += (referencedAnnotations[i].Note.Thickness > 1 ? 4 : 3);
            }
            annots.Append("]\r\n");
            doc.Write(annots.ToString());
            doc.EndObj();
        }

        /// 3. Create popup object

        doc.BeginObj(string.Format("{0} annotation popup", this.Note.SubtypeName));
        doc.BeginDict();
        // The popup is 180 by 120 points and starts at the page's right edge.
        RectangleF pageRect = doc.PageRectangle;
        float left = pageRect.Right;
        // The top is the lower of two values: 92.25 points from the note's top, or 120 points
        // above the page bottom. With Bounds.Top 300 and a page bottom of 792 this gives
        // min(207.75, 672) = 207.75.
        float top = Math.Min(Bounds.Top - 92.25f, pageRect.Bottom - 120f);
        RectangleF rp4Popup = new RectangleF(left, top, 180f, 120f);
        doc.Write("/Rect [{0} {1} {2} {3}]\r\n",
            doc.FmtDouble(rp4Popup.Left),
            doc.FmtDouble(rp4Popup.Top),
            doc.FmtDouble(rp4Popup.Right),
            doc.FmtDouble(rp4Popup.Bottom));
        doc.AddDictEntry("Subtype", "/Popup");
        doc.AddDictEntry("Parent", doc.FmtReference(ObjectNumber));
        // Flags = 4+8+16: Print, NoZoom and NoRotate
        doc.AddDictEntry("F", "28");
        doc.AddDictEntry("Open", this.Note.PopupOpen ? "true" : "false");
        doc.AddDictEntry("Type", "/Annot");
        doc.EndDict();
        doc.EndObj();

        /// 4. Create appearance xObject
        Write(doc, false);
        // Written only when /BS above referenced it, so the offsets stay in step.
        if (this.Note.Thickness > 1) {
            doc.BeginObj(string.Format("{0} annotation thickness", this.Note.SubtypeName));
            doc.BeginDict();
            doc.AddDictEntry("W", doc.FmtDouble(this.Note.Thickness));
            doc.EndDict();
            doc.EndObj();
        }
    }

    /// <summary>
    /// Writes the form XObject that the annotation's /AP /N entry points to, using the note's drawn
    /// appearance as its stream.
    /// </summary>
    private void Write(C1PdfDocumentBase doc, bool pagePresence) {
        byte[] xObject = GetContentStream(doc as C1PdfDocument, pagePresence);

        int referenceStream = doc.BeginObj("Form view (acrofield)");
        doc.BeginDict();
        doc.AddDictEntry("Subtype", "/Form");
        // The length of the bytes actually stored, which are compressed when /FlateDecode is
        // declared.
        doc.AddDictEntry("Length", xObject.Length);
        if (doc.IsCompressed) {
            doc.AddDictEntry("Filter", "/FlateDecode");
        }
        // Translates by the negative of the bounds origin, so content drawn in page coordinates
        // inside BBox lands at the form's origin.
        doc.AddDictEntry("Matrix", string.Format("[1.0 0.0 0.0 1.0 {0} {1}]",
            doc.FmtDouble(-Bounds.Left),
            doc.FmtDouble(-Bounds.Top)
            ));
        StringBuilder resources = new StringBuilder();
        if (this.Note is PdfTextNote) {
            // A text note names its font resource as F plus the font XObject's position in
            // doc.xObjects, and so expects Font to be set.
            resources.AppendFormat("/Font<</F{0} {1}>>/ProcSet[/PDF/Text]",
                doc.xObjects.IndexOf(Font),
                doc.FmtReference(Font.reference));
        } else {
            resources.Append("/ProcSet[/PDF]");
        }
        resources.Append("/ExtGState<<");
        if (this.Note.OpacityPercent != 100f) {
            resources.AppendFormat("/R0<</CA {0}/ca {0}/AIS false/Type/ExtGState>>", doc.FmtDouble(this.Note.Opacity / 100.0f));
        }
        int first;
        // Appends the document's graphics state keys and returns the number used for the /DevRGBCS
        // colour space reference, which is written only when that number is positive and a
        // conformance level is set.
        resources.Append(doc.gsDict.GetResourceReferences(out first)).Append(">>");
        if (first > 0 && doc.ConformanceLevel != PdfAConformanceLevel.None) {
            resources.AppendFormat("/ColorSpace<</DevRGBCS {0}>>", doc.FmtReference(first + 1));
        }
        // Wraps all collected entries in a single resource dictionary.
        resources.Insert(0, "<<").Append(">>");
        doc.AddDictEntry("Resources", resources.ToString());
        doc.AddDictEntry("Type", "/XObject");
        doc.AddDictEntry("BBox", string.Format("[{0} {1} {2} {3}]",
            doc.FmtDouble(Bounds.Left),
            doc.FmtDouble(Bounds.Top),
            doc.FmtDouble(Bounds.Right),
            doc.FmtDouble(Bounds.Bottom)
            ));
        doc.AddDictEntry("FormType", 1);
        doc.EndDict();
        doc.WriteStream(referenceStream, xObject);
        doc.EndObj();
    }

    private byte[] GetContentStream(C1PdfDocument doc, bool pagePresence) {

        // Renders the appearance to text, converts it to bytes, and deflates it as every other
        // stream of the document when the document is compressed.
        byte[] content = C1.Util.FontSubSet.GetDefaultBytes(GetContentStreamString(doc));

        if (doc.IsCompressed) {
            return C1PdfDocumentBase.Deflate(content);
        }
        return content;
    }

    /// <summary>
    /// Temporarily points doc.docStream at a memory stream so that everything Note.WriteAppearance
    /// writes is captured instead of going into the document.
    /// </summary>
    private string GetContentStreamString(C1PdfDocument doc) {
        MemoryStream stream = new MemoryStream();
        StreamWriter oldWriter = doc.docStream;
        doc.docStream = new StreamWriter(stream);
        try {
            Note.WriteAppearance(doc, this);
            doc.docStream.Flush();
            return C1.Util.FontSubSet.GetDefaultString(stream.ToArray());
        } finally {
            doc.docStream.Dispose();
            doc.docStream = oldWriter;
            stream.Dispose();
        }
    }

    /// <summary>
    /// Lays out text inside drawingRect as PDF text operators. It returns the character index up to
    /// which text was drawn when it stopped at the last fitting line or at the end of the text. It
    /// returns 0 for an empty rectangle, and Int32.MaxValue when no line reached the stop
    /// condition.
    /// </summary>
    internal int DrawText(C1PdfDocument c1doc, RectangleF drawingRect, string text, bool drawFont) {
        if (drawingRect.Width <= 0 || drawingRect.Height <= 0) {
            return 0;
        }
        // The note's own font: the font entry is shared by all sizes of the family.
        C1.Util.Font font = (Note as PdfTextNote)?.Font ?? Font?.font;
        if (drawFont) {
            c1doc.SetFont(font);
            c1doc.Write(c1doc.currentFontName);
        }
        C1.Util.StringFormat format = new C1.Util.StringFormat();
        format.LineAlignment = C1.Util.VerticalAlignment.Center;
        format.Alignment = this.Note is PdfTextNote ? ((PdfTextNote)this.Note).Alignment : C1.Util.HorizontalAlignment.Left;

        PointF drawingPt = new PointF(drawingRect.X, drawingRect.Bottom);
        // Each pair is the start index and length of one wrapped line of text.
        List<KeyValuePair<int, int>> lines = c1doc.GetSplittedStringInfo(text, font, drawingRect, format, 0);
        /// Approximate to distance between the lines made upper.
        float lineDistance = c1doc.MeasureStringHeight(font);
        double ascender;
        if (Font != null && Font.unitsPerEm > 0) {
            int unitsPerEm = Font.unitsPerEm;
            int ascent = Font.ascender;
            int descent = Font.descender;
            // For example, with lineDistance 14, ascent 800, descent 200 and unitsPerEm 1000,
            // ascender = 14 × 1000/1200 ≈ 11.67. A 12-point font does not exceed 4 × 11.67/3 ≈
            // 15.56, so the value is kept.
            ascender = lineDistance * ((float)(ascent + descent) / (unitsPerEm + descent));
            if (font.Size > 4.0 * ascender / 3.0) {
                ascender = font.Size;
            }
        } else {
            ascender = font != null ? font.Size : 10.0f;
        }
        // Layout starts at the rectangle's bottom and Y decreases per line. With a height of 100
        // and 3 lines of 14, the spare 58 points shift centred text down by 29.
        if (format.LineAlignment != C1.Util.VerticalAlignment.Top) {
            float lineHeight = lines.Count * lineDistance;
            float distance = drawingRect.Height - lineHeight;
            if (distance > 0) {
                switch (format.LineAlignment) {
                    case C1.Util.VerticalAlignment.Center: drawingPt.Y -= distance / 2.0f; break;
                    case C1.Util.VerticalAlignment.Bottom: drawingPt.Y -= distance; break;
                    default: break;
                }
            }
        }

        float oldX = drawingPt.X;
        float linePtY = drawingPt.Y;
        bool pageKTags = false;
        int drawnTo = Int32.MaxValue;
        foreach (KeyValuePair<int, int> position in lines) {
            // From the second line on, the text object is closed and reopened, which resets the
            // text matrix so the next line's Td is again measured from the origin. The font is
            // selected again after each reopening.
            if (pageKTags) {
                c1doc.Write("ET\r\n");
                c1doc.Write("BT\r\n");
                if (drawFont) {
                    c1doc.Write(c1doc.currentFontName);
                }
            }
            pageKTags = true;
            // Stops after this line when it reaches the end of the text, or when another line
            // would fall below rect.Y plus the font size. In either case the line is passed to
            // TruncateLine first.
            bool almostEnded = position.Key + position.Value >= text.Length;
            bool almostEnd = (drawingPt.Y - lineDistance < drawingRect.Y + (font != null ? font.Size : 10.0f));
            string finalText = text.Substring(position.Key, position.Value);
            if (almostEnded || almostEnd) {
                finalText = c1doc.TruncateLine(finalText, almostEnded, font, drawingRect.Width, format);
            }

            float last = 0;
            SortedList<float, string> positions = new SortedList<float, string>();
            /// Collecting suitable letters & measurements
            float measure = c1doc.MeasureString("[]", font).Width;
            for (int k = 0; k < finalText.Length; k++) {
                string view = finalText.Substring(k, 1);
                positions[last] = finalText.Substring(k, 1);
                last += c1doc.MeasureString(string.Format("[{0}]", view), font).Width - measure;
            }

            /// Add alignment
            if (format.Alignment != C1.Util.HorizontalAlignment.Left) {
                switch (format.Alignment) {
                    case C1.Util.HorizontalAlignment.Center:
                        // For example, with a width of 100 and a line width of 60, centring moves
                        // the start 20 points right.
                        drawingPt.X += (drawingRect.Width - last) / 2.0f;
                        break;
                    case C1.Util.HorizontalAlignment.Right:
                        drawingPt.X += drawingRect.Width - last;
                        break;
                }
            }

            foreach (float key in positions.Keys) {
                string letter = positions[key];
                if (key > 0f) {
                    // Td is relative, so each later letter moves by the gap from the previous key.
                    // Setting Y to ascender cancels the subtraction in DrawTextPart, which gives
                    // no vertical move.
                    drawingPt = new PointF(key - (float)last, (float)ascender);
                }
                last = key;
                DrawTextPart(c1doc, letter, drawingPt, (float)font.Size, (float)ascender);
            }
            linePtY -= lineDistance;
            drawingPt.X = oldX;
            drawingPt.Y = linePtY;
            if (almostEnded || almostEnd) {
                drawnTo = position.Key + position.Value;
                break;
            }
        }

        return drawnTo;
    }

    /// <summary>
    /// Emits a Td move to the baseline, then a Tj of one hex string built from the first two bytes
    /// of GetCorrectedUTF's result. A one-byte result is padded with 00.
    /// </summary>
    private void DrawTextPart(C1PdfDocumentBase doc, string text, PointF location, float size, float ascender) {
        if (text == null || text.Length == 0) {
            return;
        }
        text = C1PdfDocument.GetCorrected(text);
        location.Y -= ascender;

        string ld = string.Format("{0} {1} Td\r\n", doc.FmtDouble(location.X), doc.FmtDouble(location.Y));
        string sh = " Tj\r\n";

        doc.Write(ld);
        byte[] result = doc.GetCorrectedUTF(text, false);
        doc.Write(string.Format("<{0}{1}>", result[0].ToString("X2"), result.Length > 1 ? result[1].ToString("X2") : "00"));
        doc.Write(sh);
    }

    /// <summary>
    /// Returns the two points' bounding box padded by 5.5 on every side. For (10,20) and (50,5) it
    /// gives left 4.5, top −0.5, width 51 and height 26.
    /// </summary>
    internal static RectangleF GetBoundsFromLine(PointF p1, PointF p2) {
        const float preserve = 5.5f;
        float left = Math.Min(p1.X, p2.X) - preserve;
        float top = Math.Min(p1.Y, p2.Y) - preserve;
        float right = Math.Max(p1.X, p2.X) + preserve;
        float bottom = Math.Max(p1.Y, p2.Y) + preserve;
        return new RectangleF(left, top, right - left, bottom - top);
    }

}
