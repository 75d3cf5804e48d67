/*
 * Holds the document's objects together with the next-id counter; Reset clears the list and sets
 * the counter to 0.
 */
using System.Collections.ObjectModel;
using C1.Pdf;

internal class PdfObjectCollection : Collection<PdfObject>
{
    internal C1PdfDocumentBase document;

    internal int NextObjectId;

    internal PdfObjectCollection(C1PdfDocumentBase document)
    {
        this.document = document;
    }

    public void Reset()
    {
        Clear();
        NextObjectId = 0;
    }
}
