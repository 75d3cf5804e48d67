/*
 * Collects a document's bookmarks without duplicates and writes the PDF outline root from them. A
 * bookmark counts as a duplicate when its page, text, level and rounded Y position all match.
 * WriteOutline links each placed bookmark to the previous one at its level, sorts them, writes the
 * outline object and then has each bookmark write its own data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace C1.Pdf
{
	#region Working file ## 04
	using C1.Util;
	#endregion working file
    /// <summary>
    /// Represents collection of bookmarks stored in the document.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PdfBookmarkCollection : List<PdfBookmark>
    {
        /// <summary>
        /// Maps the page/text/level/Y key to the list index the bookmark had when Add stored it.
        /// </summary>
        Dictionary<string, int> quickDict;
        /// <summary>
        /// Object number of the outline object.
        /// </summary>
        internal Int32 outlineObjectNumber;
        /// <summary>
        /// Document that owns the collection.
        /// </summary>
        internal C1PdfDocumentBase document;
        /// <summary>
        /// Sorted bookmarks that are placed on pages.
        /// </summary>
        internal PdfBookmarkCollection sortedBookmarks;

        internal PdfBookmarkCollection(C1PdfDocumentBase doc)
        {
            this.quickDict = new Dictionary<string, int>();
            this.document = doc;
        }

        /// <summary>
        /// Add a bookmark to bookmarks collection.
        /// </summary>
        /// <param name="bookmark">Bookmark added to collection.</param>
        public void Add(PdfBookmark bookmark)
        {
            // Y is bucketed by Math.Round(Y/4), which rounds halves to even: Y 9 and Y 10 both
            // give 2, while Y 14 gives 4. A later bookmark with the same key is ignored.
            string s = string.Format("{0}|{1}|{2}|{3}", bookmark.PageIndex, bookmark.Text, bookmark.Level, Math.Round(bookmark.Y / 4d));
            if (!quickDict.ContainsKey(s))            {
                quickDict.Add(s, Count);
                base.Add(bookmark);
            }
        }

        /// <summary>
        /// Builds the same key as Add and returns null when no bookmark has it or the stored index
        /// is out of range.
        /// </summary>
        public PdfBookmark GetBy(string text, int page, int level, double y) {
            string s = string.Format("{0}|{1}|{2}|{3}", page, text, level, Math.Round(y / 4));
            if (quickDict.ContainsKey(s)) {
                int index = quickDict[s];
                if (index >= 0 && index < Count) {
                    return this[index];
                }
            }
            return null;
        }
        internal void WriteOutline()
        {
			const int MAX_DEEP = 12;
			// Last bookmark seen at each level 0–11. Levels from 12 up are neither linked nor
			// remembered.
			PdfBookmark[] lastHere = new PdfBookmark[MAX_DEEP];
			this.sortedBookmarks = new PdfBookmarkCollection(this.document);
            /// form the outline parent-child relations
            foreach (PdfBookmark v in this)            
            {
                // Only bookmarks placed on a page (PageIndex above −1) enter the outline.
                if (v.PageIndex > -1)                
                {
					if (v.Level >= 0 && v.Level < MAX_DEEP) {
                        v.Last = lastHere[v.Level];
                    }

                    /// Remember the last bookmark at this level.
                    if (v.Level < MAX_DEEP) {
                        lastHere[v.Level] = v;
                    }

                    /// Collect the bookmarks placed on pages.
                    sortedBookmarks.Add(v);
                }
            }

            // With no placed bookmarks, no outline object is written and outlineObjectNumber keeps
            // its value.
            if (sortedBookmarks.Count == 0) {
                return;
            }

            // Uses PdfBookmark's default ordering.
            sortedBookmarks.Sort();
           

            this.outlineObjectNumber = this.document.BeginObj("Outline object");
            this.document.BeginDict();
            this.document.AddDictEntry("Count", sortedBookmarks.Count);
            // /First and /Last assume each sorted bookmark takes one object, in order, directly
            // after the outline object: /First is the first bookmark and /Last the last one at the
            // top level (the last without a parent).
            int last = sortedBookmarks.Count - 1;
            while (PdfBookmark.Parent(sortedBookmarks, last) >= 0) last--;
            this.document.Write("/First {0}", this.document.FmtReference(this.outlineObjectNumber + 1));
            this.document.Write("/Last {0}", this.document.FmtReference(this.outlineObjectNumber + 1 + last));
            this.document.EndDict();
            this.document.EndObj();

            for(int i=0; i < sortedBookmarks.Count; i++)
            {
                sortedBookmarks[i].PrepareBookmarksMetaInf(document);
            }
        }
    }
}
