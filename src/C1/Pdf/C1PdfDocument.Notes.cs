using System;
using System.Drawing;
using C1.Util;

namespace C1.Pdf
{
    public partial class C1PdfDocument
    {
        // A rectangle in user space as PDF space (the y axis going up from the bottom of the page).
        private RectangleF ToPdf(RectangleF rc)
        {
            return new RectangleF(rc.X, PageRectangle.Height - rc.Bottom, rc.Width, rc.Height);
        }

        /// <summary>
        /// Adds a note to the current page, in a rectangle.
        /// </summary>
        /// <param name="note">The note: a <see cref="PdfTextNote"/>, <see cref="PdfSquareNote"/>, <see cref="PdfCircleNote"/> or <see cref="PdfLineNote"/>.</param>
        /// <param name="rc">The rectangle of the note, in points from the top left of the page.</param>
        public void AddNote(PdfNoteBase note, RectangleF rc)
        {
            NoteAnnotation annotation = new NoteAnnotation(note, Pages[_currPage], ToPdf(rc));
            if (note is PdfTextNote)
            {
                annotation.Font = FontEntry(((PdfTextNote)note).Font ?? new Font("Helvetica", 12));
            }
            annotations.Add(annotation);
        }

        /// <summary>
        /// Adds a line note to the current page, in the rectangle around its line.
        /// </summary>
        public void AddNote(PdfLineNote note)
        {
            AddNote(note, note.Rectangle);
        }

        /// <summary>
        /// Adds a bookmark of the outline that goes to a height on the current page.
        /// </summary>
        /// <param name="text">The text of the bookmark.</param>
        /// <param name="level">Its level in the outline (0 for the top level); a bookmark belongs to the one before it at a lower level.</param>
        /// <param name="y">The height it goes to, in points from the top of the page.</param>
        public void AddBookmark(string text, int level, double y)
        {
            if (Bookmarks.Items == null)
            {
                Bookmarks.Items = new PdfBookmarkCollection(this);
            }
            Bookmarks.Items.Add(new PdfBookmark(text, level, y, _currPage));
        }

        /// <summary>
        /// Adds a named target on the current page, which links and named destinations go to; the first target of a name counts.
        /// </summary>
        /// <param name="name">The name of the target ("#name" and "name" are the same).</param>
        /// <param name="rc">The rectangle of the target, in points from the top left of the page.</param>
        public void AddTarget(string name, RectangleF rc)
        {
            _targets.AddNamed(new NamedDestinationNote(name, Pages[_currPage], ToPdf(rc)));
        }

        /// <summary>
        /// Adds a link on the current page to a named target; a link to no target is not written.
        /// </summary>
        /// <param name="target">The name of the target ("#name" and "name" are the same).</param>
        /// <param name="rc">The rectangle that is clicked, in points from the top left of the page.</param>
        public void AddLink(string target, RectangleF rc)
        {
            _links.Add(new NamedDestinationNote(target, Pages[_currPage], ToPdf(rc)));
        }

        /// <summary>
        /// Adds a form field to the current page.
        /// </summary>
        /// <param name="field">The field; its name must be unique, but radio buttons of one group share theirs.</param>
        /// <param name="rc">The rectangle of the field, in points from the top left of the page.</param>
        public void AddField(PdfFieldBase field, RectangleF rc)
        {
            int i = string.IsNullOrEmpty(field.Name) ? -1 : _fields.IndexOfName(field.Name);
            if (i >= 0 && !(field is PdfRadioButton && _fields[i].BaseField is PdfRadioButton))
            {
                throw new ArgumentException(Strings.Errors.DuplicateAcroFieldName);
            }
            _fields.Add(new AcroFormField { BaseField = field, Page = Pages[_currPage], Bounds = ToPdf(rc) });
        }
    }
}
