/*
 * Plays two roles in a PDF document: a drawing surface (the content operators of a page, or of a
 * form field's appearance, collected until the document is saved), and, in the document's xObjects
 * list, a font resource entry (the font, its object number, its metrics in 1/1000 em and the glyphs
 * used, glyph id to text).
 */
using System.Collections.Generic;
using System.Text;
using C1.Util;

internal class AppearanceStream
{
    // Surface: the content operators and the number of clipping levels still open.
    internal StringBuilder content = new StringBuilder();
    internal List<System.Drawing.RectangleF> clips = new List<System.Drawing.RectangleF>();

    // Surface of a form field: the document drawing it with the font (null on other surfaces).
    // Set while the document saves: drawing on the surface is done (on all surfaces), the field
    // text is recorded, and the field draws its background and border.
    internal C1.Pdf.C1PdfDocumentBase _graphics;
    internal bool IsSurfaceCompleted, HasValidBackground, _formBg;

    // Records the glyphs of the text in the surface's font, one of the form fonts, so the font's
    // widths and ToUnicode map cover them.
    internal void AddFormText(string text, List<AppearanceStream> fontResources, bool flag)
    {
        _graphics.SetFont(font);
        _graphics.GetCorrectedUTF(text, flag);
    }

    // Font entry (and the font a form field's surface draws with).
    internal Font font;
    internal FontSubSet fontSubSet;
    internal int reference, unitsPerEm, ascender, descender;
    internal SortedDictionary<ushort, string> glyphs = new SortedDictionary<ushort, string>();
}
