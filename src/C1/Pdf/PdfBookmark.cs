using System;
using System.Collections.Generic;
using System.Linq;

namespace C1.Pdf
{
    /// <summary>
    /// A bookmark of the document outline: a text at a level that goes to a height on a page.
    /// </summary>
    public class PdfBookmark : IComparable<PdfBookmark>
    {
        private static int s_count;
        private readonly int _order = s_count++;

        internal PdfBookmark(string text, int level, double y, int pageIndex)
        {
            Text = text;
            Level = level;
            Y = y;
            PageIndex = pageIndex;
        }

        /// <summary>
        /// Gets the index of the page the bookmark goes to (-1 when it is on no page).
        /// </summary>
        public int PageIndex { get; }

        /// <summary>
        /// Gets the text of the bookmark.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Gets the outline level of the bookmark (0 for the top level).
        /// </summary>
        public int Level { get; }

        /// <summary>
        /// Gets the height on the page the bookmark goes to, in points from the top of the page.
        /// </summary>
        public double Y { get; }

        // The previous bookmark at the same level (set by WriteOutline).
        internal PdfBookmark Last;

        /// <summary>
        /// Compares by page, then by the order the bookmarks were made.
        /// </summary>
        public int CompareTo(PdfBookmark other)
        {
            return PageIndex != other.PageIndex ? PageIndex.CompareTo(other.PageIndex) : _order.CompareTo(other._order);
        }

        // The index of the parent of the bookmark at i (the nearest one before it at a lower level), or -1 for the outline root.
        internal static int Parent(List<PdfBookmark> list, int i)
        {
            int j = i - 1;
            while (j >= 0 && list[j].Level >= list[i].Level)
            {
                j--;
            }
            return j;
        }

        // Writes the outline item: sorted bookmark i is object outline + 1 + i.
        internal void PrepareBookmarksMetaInf(C1PdfDocumentBase doc)
        {
            PdfBookmarkCollection list = doc.Bookmarks.Items.sortedBookmarks;
            int first = doc.Bookmarks.Items.outlineObjectNumber + 1, i = list.IndexOf(this), parent = Parent(list, i);
            int[] siblings = Enumerable.Range(0, list.Count).Where(j => Parent(list, j) == parent).ToArray();
            int[] kids = Enumerable.Range(i + 1, list.Count - i - 1).Where(j => Parent(list, j) == i).ToArray();
            int at = Array.IndexOf(siblings, i);
            PdfPage page = doc.Pages[PageIndex];
            doc.BeginObj("Bookmark");
            doc.BeginDict();
            doc.AddTextEntry("Title", Text, true);
            doc.AddDictEntry("Parent", doc.FmtReference(first + parent));
            if (at > 0)
            {
                doc.AddDictEntry("Prev", doc.FmtReference(first + siblings[at - 1]));
            }
            if (at < siblings.Length - 1)
            {
                doc.AddDictEntry("Next", doc.FmtReference(first + siblings[at + 1]));
            }
            if (kids.Length > 0)
            {
                doc.AddDictEntry("First", doc.FmtReference(first + kids[0]));
                doc.AddDictEntry("Last", doc.FmtReference(first + kids[kids.Length - 1]));
                doc.AddDictEntry("Count", list.Skip(i + 1).TakeWhile(b => b.Level > Level).Count());
            }
            doc.AddDictEntry("Dest", "[" + doc.FmtReference(page.ObjID) + " /XYZ 0 " + doc.FmtDouble(page.Size.Height - Y) + " 0]");
            doc.EndDict();
            doc.EndObj();
        }
    }

    // Holds the document's bookmarks; Items is made with the first bookmark.
    internal class BookmarkHolder
    {
        internal PdfBookmarkCollection Items;
    }
}
