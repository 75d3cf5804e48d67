/*
 * Holds a page region's named-destination link and adds a leading '#' if it is missing, so "top"
 * becomes "#top"; WriteAnnotation writes nothing.
 */
using System.Drawing;
using C1.Pdf;

internal class NamedDestinationNote : FormFieldBase
{
    internal string Destination;

    internal NamedDestinationNote(string name, PdfPage page, RectangleF bounds)
        : base(page, bounds)
    {
        if (!name.StartsWith("#"))
        {
            name = "#" + name;
        }
        Destination = name;
    }

    internal override void WriteAnnotation(C1PdfDocumentBase document)
    {
    }
}
