using System.Collections.Generic;
using System.Linq;
using C1.Util;

namespace C1.Pdf
{
    public partial class C1PdfDocumentBase
    {
        // The notes (NoteAnnotations only), the named targets, the links to them, the form fields and the bookmarks.
        internal AnnotationList annotations;
        internal UniqueAnnotationList _targets;
        internal AnnotationList _links;
        internal AcroFieldList _fields;
        internal BookmarkHolder Bookmarks = new BookmarkHolder();

        // The fonts the form fields name (the AcroForm's /DR), and the resources object of the pages and field appearances.
        internal List<AppearanceStream> _fontResources = new List<AppearanceStream>();
        internal int _resources;
        private PdfViewerPreferences _viewerPreferences;

        /// <summary>
        /// Gets the security settings of the document.
        /// </summary>
        public PdfSecurity Security { get; } = new PdfSecurity();

        /// <summary>
        /// Gets or sets how viewers show the document when they open it.
        /// </summary>
        public PdfViewerPreferences ViewerPreferences
        {
            get { return _viewerPreferences; }
            set
            {
                _viewerPreferences = value;
                value.Document = this;
            }
        }

        // Starts empty lists of notes, targets, links, fields and bookmarks.
        internal void ClearNotes()
        {
            annotations = new AnnotationList(this);
            _targets = new UniqueAnnotationList(this);
            _links = new AnnotationList(this);
            _fields = new AcroFieldList(this);
            Bookmarks.Items = null;
        }

        // Adds the font to the form fonts and makes a new surface current for a field's appearance,
        // drawn with the font; AddFormText records the text on it.
        internal void StoreTextResources(Font font, string text)
        {
            AppearanceStream entry = FontEntry(font);
            if (!_fontResources.Contains(entry))
            {
                _fontResources.Add(entry);
            }
            _objects.Add(new AppearanceStream { font = font, _graphics = this });
            _currObj = _objects.Count - 1;
        }

        // Writes the notes grouped by page, in their order on each page (the first note of a page
        // lists the page's notes by the numbers they take then), and lists each with its popup on its page.
        private void WriteNotes()
        {
            foreach (PdfPage page in Pages)
            {
                foreach (NoteAnnotation note in annotations)
                {
                    if (note.Page == page)
                    {
                        bool list = !note.IsPageReferenced;
                        note.WriteNote(this);
                        page.Annots.Add(note.ObjectNumber);
                        page.Annots.Add(note.ObjectNumber + (list ? 2 : 1));
                    }
                }
            }
        }

        // The destination of a target: its page, at the top left of its rectangle.
        private string Destination(FormFieldBase target)
        {
            return "[" + FmtReference(Pages[target.PageIndex].ObjID) + " /XYZ " + FmtDouble(target.Bounds.Left) + " " + FmtDouble(target.Bounds.Bottom) + " 0]";
        }

        // Writes the links whose target is on a page, each going to its target.
        private void WriteLinks()
        {
            foreach (NamedDestinationNote link in _links)
            {
                NamedDestinationNote target = _targets.FindByName(link.Destination);
                if (link.PageIndex >= 0 && target != null && target.PageIndex >= 0)
                {
                    Pages[link.PageIndex].Annots.Add(BeginObj("Link"));
                    BeginDict();
                    AddDictEntry("Type", "/Annot");
                    AddDictEntry("Subtype", "/Link");
                    AddDictEntry("Rect", FmtRect(link.Bounds));
                    AddDictEntry("Border", "[0 0 0]");
                    AddDictEntry("Dest", Destination(target));
                    EndDict();
                    EndObj();
                }
            }
        }

        // The catalog's named destinations: the targets on pages, by their names without the '#'.
        private string Dests()
        {
            return "<<" + string.Concat(_targets.Cast<NamedDestinationNote>().Where(t => t.PageIndex >= 0).Select(t => " " + PdfName(t.Destination.Substring(1)) + " " + Destination(t))) + " >>";
        }
    }
}
