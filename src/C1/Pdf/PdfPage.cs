using System.Collections.Generic;
using System.Drawing;

namespace C1.Pdf
{
    /// <summary>
    /// A page of a <see cref="C1PdfDocument"/>: its size and the content drawn on it.
    /// </summary>
    public class PdfPage
    {
        internal SizeF Size;
        internal AppearanceStream Surface = new AppearanceStream();
        internal int ObjID;
        // The annotations written for the page while the document saves.
        internal List<int> Annots = new List<int>();

        internal PdfPage(SizeF size)
        {
            Size = size;
        }
    }
}
