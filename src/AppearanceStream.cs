/*
 * Plays two roles in a PDF document: a drawing surface (the content operators of a page, collected
 * until the document is saved), and, in the document's xObjects list, a font resource entry (the
 * font, its object number, its metrics in 1/1000 em and the glyphs used, glyph id to text).
 */
using System.Collections.Generic;
using System.Text;
using C1.Util;

internal class AppearanceStream
{
    // Surface: the content operators and the number of clipping levels still open.
    internal StringBuilder content = new StringBuilder();
    internal List<System.Drawing.RectangleF> clips = new List<System.Drawing.RectangleF>();

    // Font entry.
    internal Font font;
    internal FontSubSet fontSubSet;
    internal int reference, unitsPerEm, ascender, descender;
    internal SortedDictionary<ushort, string> glyphs = new SortedDictionary<ushort, string>();
}
