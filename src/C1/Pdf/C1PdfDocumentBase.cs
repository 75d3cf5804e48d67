/*
 * Writes a PDF document into a memory buffer and then copies it to the caller's stream. The
 * low-level helpers send text to docStream, and BeginObj records each object's byte offset in
 * _xref. WriteAll reserves numbers for the catalog, page tree, pages and fonts first, so their
 * references can be written before their bodies. It then writes resources, page contents,
 * annotations, page and catalog objects, and finally the xref table built from the recorded
 * offsets. WriteTo runs WriteAll once, and a second time when _trailerIDReserved is true after the
 * first pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using C1.Zip;

namespace C1.Pdf
{
    /// <summary>
    /// The base of a PDF document: its pages, resources (fonts, images, graphics states) and the
    /// writer that saves them as PDF objects.
    /// </summary>
    public partial class C1PdfDocumentBase
    {
        /// <summary>
        /// Holds each begun object's number and byte offset, and the NextObjectId counter that
        /// hands out numbers.
        /// </summary>
        internal PdfObjectCollection _xref;
        /// <summary>
        /// WriteAll sets docStream and _stream to the same writer, so text and offsets refer to one
        /// buffer.
        /// </summary>
        internal StreamWriter docStream;
        internal StreamWriter _stream;
        /// <summary>
        /// Holds -1 during the first pass; in a second pass it holds one past the length the first
        /// pass wrote.
        /// </summary>
        internal long _trailerIDPos = -1;
        internal bool _trailerIDReserved;
        internal GraphicsStateCollection gsDict;
        internal PdfImageList _images;
        /// <summary>
        /// WriteAll trims this list back to its starting count at the end, so entries added while
        /// saving do not survive the save.
        /// </summary>
        internal List<AppearanceStream> _objects = new List<AppearanceStream>();
        internal int _currObj;
        internal int _currPage;
        internal PdfAConformanceLevel ConformanceLevel;
        /// <summary>
        /// The version written as the catalog's /Version; only AddPdfVersion raises it, and the
        /// file header always says 1.4.
        /// </summary>
        private string _version = "1.4";
        /// <summary>
        /// Made once per instance, so both trailer /ID entries and both passes carry the same
        /// value.
        /// </summary>
        private readonly string _id = Guid.NewGuid().ToString("N").ToUpperInvariant();

        internal C1PdfDocumentBase()
        {
            _xref = new PdfObjectCollection(this);
            gsDict = new GraphicsStateCollection(this);
            _images = new PdfImageList(this);
            _viewerPreferences = new PdfViewerPreferences(this);
            ClearNotes();
        }

        /// <summary>
        /// Gets the pages of the document.
        /// </summary>
        public List<PdfPage> Pages { get; } = new List<PdfPage>();

        /// <summary>
        /// Gets or sets how the page content streams are compressed.
        /// </summary>
        public CompressionLevel Compression { get; set; } = CompressionLevel.DefaultCompression;

        internal bool IsCompressed
        {
            get { return Compression != CompressionLevel.NoCompression; }
        }

        // The current page's rectangle, in points.
        internal RectangleF PageRectangle
        {
            // Indexes Pages with _currPage, so it throws when there are no pages or _currPage is
            // out of range.
            get { return new RectangleF(PointF.Empty, Pages[_currPage].Size); }
        }

        // Raises the version written in the catalog to v ("1.4" to "1.7") if it is higher.
        internal void AddPdfVersion(string v)
        {
            // An ordinal comparison orders single-digit "1.x" strings correctly, e.g. "1.7" beats
            // "1.4"; an equal or lower version leaves _version as it is.
            if (string.CompareOrdinal(v, _version) > 0)
            {
                _version = v;
            }
        }

        internal void Write(string s)
        {
            docStream.Write(s);
        }

        internal void Write(string format, params object[] args)
        {
            // The invariant culture keeps decimal points as dots whatever the current locale is.
            docStream.Write(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        // Starts the object with the next sequential number and returns the number.
        internal int BeginObj(string comment)
        {
            // Pre-increment: the new number is one past the current NextObjectId.
            int id = ++_xref.NextObjectId;
            BeginObj(id);
            return id;
        }

        // Starts an object whose number was reserved before.
        internal void BeginObj(int id)
        {
            // Flushes before reading Position, so the recorded offset is exactly where "id 0 obj"
            // begins.
            _stream.Flush();
            _xref.Add(new PdfObject(id, _stream.BaseStream.Position));
            Write("{0} 0 obj\r\n", id);
        }

        internal void EndObj()
        {
            Write("endobj\r\n");
        }

        internal void BeginDict()
        {
            Write("<<\r\n");
        }

        internal void EndDict()
        {
            Write(">>\r\n");
        }

        internal void AddDictEntry(string key, string value)
        {
            Write("/" + key + " " + value + "\r\n");
        }

        internal void AddDictEntry(string key, int value)
        {
            AddDictEntry(key, value.ToString(CultureInfo.InvariantCulture));
        }

        internal void AddTextEntry(string key, string text, bool flag)
        {
            AddDictEntry(key, FmtText(text));
        }

        // A text string: a literal with \ ( ) CR LF escaped, or UTF-16BE hex when it is not ASCII.
        internal string FmtText(string text)
        {
            text = text ?? string.Empty;
            // Any character above 126 switches to hex; for example, "é" becomes <FEFF00E9>.
            if (text.Any(c => c > 126))
            {
                return "<FEFF" + Convert.ToHexString(Encoding.BigEndianUnicode.GetBytes(text)) + ">";
            }
            // Backslashes are escaped first so the backslashes added by the later escapes are not
            // doubled; for example, a(b) becomes (a\(b\)).
            return "(" + text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", "\\r").Replace("\n", "\\n") + ")";
        }

        internal string FmtDouble(double v)
        {
            // Writes up to four decimals and drops trailing zeros: 12.50 gives "12.5" and 1/3
            // gives "0.3333".
            return v.ToString("0.####", CultureInfo.InvariantCulture);
        }

        internal string FmtReference(int id)
        {
            return id + " 0 R";
        }

        internal string FmtRect(RectangleF r)
        {
            return "[" + FmtDouble(r.Left) + " " + FmtDouble(r.Top) + " " + FmtDouble(r.Right) + " " + FmtDouble(r.Bottom) + "]";
        }

        internal string FmtColor(Color c)
        {
            // Scales each 0–255 channel to 0–1; for example, 128 gives 0.502.
            return FmtDouble(c.R / 255.0) + " " + FmtDouble(c.G / 255.0) + " " + FmtDouble(c.B / 255.0);
        }

        internal string FmtColor(Color c, bool stroke)
        {
            return FmtColor(c) + (stroke ? " RG" : " rg");
        }

        // The graphics state giving a colour's alpha as fill and stroke opacity.
        private static GraphicsState StateOf(Color c)
        {
            // Computes a percentage from alpha: A=255 gives 0, A=128 gives 127*100/255 ≈ 49.8, and
            // A=0 gives 100.
            float transparency = (255 - c.A) * 100f / 255f;
            return new GraphicsState { FillOpacity = transparency, StrokeOpacity = transparency };
        }

        // Registers the graphics state of a translucent colour.
        internal void RegisterColorState(Color c)
        {
            GraphicsState gs = StateOf(c);
            // Skips fully transparent and opaque colours, and the Contains check keeps the same
            // state from being added twice.
            if (c.A != 0 && c.A != 255 && !gsDict.Contains(gs))
            {
                gsDict.Add(gs);
            }
        }

        // The colour operator, plus the registered graphics state of a translucent colour.
        internal string ColorOps(Color c, bool stroke)
        {
            // Opaque colours get no state. A translucent colour gets its /GSn operator only if
            // RegisterColorState added its state earlier; otherwise IndexOf gives -1 and nothing
            // is added.
            int index = c.A == 255 ? -1 : gsDict.IndexOf(StateOf(c));
            return FmtColor(c, stroke) + "\r\n" + (index < 0 ? "" : "/GS" + index + " gs\r\n");
        }

        internal void WriteColor(Color c, bool stroke)
        {
            Write(ColorOps(c, stroke));
        }

        internal void WriteColorFor(Color c, bool stroke, string s)
        {
            WriteColor(c, stroke);
        }

        internal void WriteStream(int objId, byte[] data)
        {
            Write("stream\r\n");
            // Flushes the pending text before the raw bytes go to the base stream, so "stream"
            // precedes the data in the output.
            docStream.Flush();
            docStream.BaseStream.Write(data, 0, data.Length);
            Write("\r\nendstream\r\n");
        }

        internal static byte[] Deflate(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            using (C1ZStreamWriter z = new C1ZStreamWriter(ms))
            {
                z.Write(data, 0, data.Length);
                z.Flush();
            }
            return ms.ToArray();
        }

        // Writes a stream object with the extra dictionary entries given, compressing the data when asked.
        internal int WriteStreamObject(string entries, byte[] data, bool compress)
        {
            int id = BeginObj("Stream");
            // The data is replaced before the dictionary is written, so /Length is the compressed
            // size.
            data = compress ? Deflate(data) : data;
            BeginDict();
            AddDictEntry("Length", data.Length);
            if (compress)
            {
                AddDictEntry("Filter", "/FlateDecode");
            }
            if (!string.IsNullOrEmpty(entries))
            {
                Write(entries + "\r\n");
            }
            EndDict();
            WriteStream(id, data);
            EndObj();
            return id;
        }

        // Adds the image to the resources if absent and returns its index (its name is /I{index}).
        internal int AddImage(PdfImage img)
        {
            if (!_images.Contains(img))
            {
                _images.Add(img);
            }
            // The returned index is the image's position in _images.
            return _images.IndexOf(img);
        }

        // Saves the document; a second pass is made when a signature reserved its place in the first.
        internal void WriteTo(Stream stream)
        {
            // Writes into memory because a second pass rewrites the buffer from position 0.
            MemoryStream ms = new MemoryStream();
            _trailerIDPos = -1;
            WriteAll(ms);
            if (_trailerIDReserved)
            {
                _trailerIDReserved = false;
                // Gives the second pass the first pass's final length plus one.
                _trailerIDPos = ms.Position + 1;
                ms.Position = 0;
                WriteAll(ms);
            }
            // Truncates the buffer in case the second pass wrote fewer bytes than the first.
            ms.SetLength(ms.Position);
            ms.Position = 0;
            ms.CopyTo(stream);
        }

        private void WriteAll(Stream ms)
        {
            // Latin-1 writes each character 0–255 as one byte; leaveOpen keeps the buffer usable
            // after the pass, and AutoFlush keeps positions current.
            _stream = new StreamWriter(ms, Encoding.Latin1, 4096, true) { AutoFlush = true };
            docStream = _stream;
            // Resets per-pass state so that a second pass numbers objects from the same start as
            // the first.
            _xref.Reset();
            _fontResources.Clear();
            // Saves the counts restored at the end of the pass.
            int surfaces = _objects.Count, currObj = _currObj;
            foreach (NoteAnnotation note in annotations)
            {
                note.IsPageReferenced = false;
            }
            // The second header line is a comment of bytes above 127, which marks the file as
            // holding binary data.
            Write("%PDF-1.4\r\n%\u00e2\u00e3\u00cf\u00d3\r\n");
            // The catalog and page tree numbers are reserved first so that pages and the catalog
            // can reference them before they are written.
            int catalog = ++_xref.NextObjectId, pages = ++_xref.NextObjectId;
            foreach (PdfPage page in Pages)
            {
                page.ObjID = ++_xref.NextObjectId;
                // Annots is cleared every pass because notes and fields add to it again further
                // on.
                page.Annots.Clear();
            }

            // Fields and notes take their fonts, images and graphics states.
            _fields.PrepareFields();
            annotations.UpdatePageIndexes();
            _targets.UpdatePageIndexes();
            _links.UpdatePageIndexes();
            foreach (AppearanceStream font in xObjects)
            {
                // Font numbers are reserved now so the Resources dictionary can reference them;
                // WriteFont writes the fonts near the end.
                font.reference = ++_xref.NextObjectId;
            }

            // Resources shared by all pages and field appearances.
            foreach (PdfImage img in _images)
            {
                img.WriteObject(this);
            }
            foreach (GraphicsState gs in gsDict)
            {
                gs.WriteObject(this);
            }
            // A single Resources object that every page references.
            _resources = BeginObj("Resources");
            BeginDict();
            AddDictEntry("ProcSet", "[/PDF /Text /ImageB /ImageC]");
            if (xObjects.Count > 0)
            {
                // Each font is named /F plus its position in xObjects.
                AddDictEntry("Font", "<<" + string.Concat(xObjects.Select((f, i) => " /F" + i + " " + FmtReference(f.reference))) + " >>");
            }
            if (_images.Count > 0)
            {
                Write("/XObject <<");
                _images.WriteImageReferences();
                Write(" >>\r\n");
            }
            gsDict.WriteResources();
            EndDict();
            EndObj();

            List<int> contents = new List<int>();
            foreach (PdfPage page in Pages)
            {
                // Appends one Q for each entry in clips, closing the graphics states the content
                // left open.
                string content = page.Surface.content.ToString() + string.Concat(Enumerable.Repeat("Q\r\n", page.Surface.clips.Count));
                contents.Add(WriteStreamObject(null, Encoding.Latin1.GetBytes(content), IsCompressed));
            }

            // Notes before signatures: a note's /NM differs on every write, and all after a
            // signature must be the same in both passes.
            WriteNotes();
            _fields.WriteAcroForm();
            // Only fields placed on a page (PageIdx >= 0) are listed in that page's /Annots.
            foreach (AcroFormField field in _fields.Where(f => f.PageIdx >= 0))
            {
                Pages[field.PageIdx].Annots.Add(field.RealObjNum);
            }
            Bookmarks.Items?.WriteOutline();
            WriteLinks();
            _viewerPreferences.WriteObject();

            // Pages are written after notes, fields and links so that each page's Annots list is
            // complete.
            for (int i = 0; i < Pages.Count; i++)
            {
                BeginObj(Pages[i].ObjID);
                BeginDict();
                AddDictEntry("Type", "/Page");
                AddDictEntry("Parent", FmtReference(pages));
                AddDictEntry("MediaBox", "[0 0 " + FmtDouble(Pages[i].Size.Width) + " " + FmtDouble(Pages[i].Size.Height) + "]");
                AddDictEntry("Contents", FmtReference(contents[i]));
                AddDictEntry("Resources", FmtReference(_resources));
                if (Pages[i].Annots.Count > 0)
                {
                    AddDictEntry("Annots", "[" + string.Join(" ", Pages[i].Annots.Select(FmtReference)) + "]");
                }
                EndDict();
                EndObj();
            }
            BeginObj(pages);
            BeginDict();
            AddDictEntry("Type", "/Pages");
            AddDictEntry("Kids", "[" + string.Join(" ", Pages.Select(p => FmtReference(p.ObjID))) + "]");
            AddDictEntry("Count", Pages.Count);
            EndDict();
            EndObj();
            BeginObj(catalog);
            BeginDict();
            AddDictEntry("Type", "/Catalog");
            AddDictEntry("Pages", FmtReference(pages));
            if (Bookmarks.Items?.sortedBookmarks?.Count > 0)
            {
                AddDictEntry("Outlines", FmtReference(Bookmarks.Items.outlineObjectNumber));
            }
            if (_fields.Count > 0)
            {
                AddDictEntry("AcroForm", FmtReference(_fields.AcroFormObjectId));
            }
            if (_targets.Count > 0)
            {
                AddDictEntry("Dests", Dests());
            }
            _viewerPreferences.WriteEntries();
            // /Version is written only after AddPdfVersion has raised it above the header's 1.4.
            if (_version != "1.4")
            {
                AddDictEntry("Version", "/" + _version);
            }
            EndDict();
            EndObj();
            foreach (AppearanceStream font in xObjects)
            {
                WriteFont(font);
            }
            // Drops the objects added during this pass and restores the counter.
            _objects.RemoveRange(surfaces, _objects.Count - surfaces);
            _currObj = currObj;

            _stream.Flush();
            long xref = _stream.BaseStream.Position;
            // The subsection starts at 0 with Count+1 entries, object 0 being the free-list head,
            // so numbers 1 to Count must each have exactly one entry.
            Write("xref\r\n0 {0}\r\n0000000000 65535 f\r\n", _xref.Count + 1);
            foreach (PdfObject obj in _xref.OrderBy(x => x.Id))
            {
                // Offsets are padded to ten digits, e.g. 1234 becomes 0000001234.
                Write("{0:D10} 00000 n\r\n", obj.Offset);
            }
            Write("trailer\r\n<< /Size {0} /Root {1} /ID [<{2}><{2}>] >>\r\nstartxref\r\n{3}\r\n%%EOF\r\n", _xref.Count + 1, FmtReference(catalog), _id, xref);
            _stream.Flush();
        }
    }
}
