/*
 * Holds the document's images: each is referenced as /I plus its list index, and DisposeImages
 * disposes every image before emptying the list.
 */
using System.Collections.Generic;
using C1.Pdf;
using C1.Util;

internal class PdfImageList : List<PdfImage>
{
    private C1PdfDocumentBase document;

    public PdfImageList(C1PdfDocumentBase document)
    {
        this.document = document;
    }

    public void WriteImageReferences()
    {
        foreach (PdfImage item in this)
        {
            // Images with id 0 are skipped but keep their index, so ids 5, 0, 7 write /I0 and /I2.
            if (item.ObjID != 0)
            {
                document.Write(" /I{0} {1} 0 R", IndexOf(item), item.ObjID);
            }
        }
    }

    public void DisposeImages()
    {
        foreach (PdfImage item in this)
        {
            item.Dispose();
        }
        Clear();
    }
}
