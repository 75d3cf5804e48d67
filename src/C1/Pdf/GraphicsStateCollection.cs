/*
 * Keeps a document's graphics states and writes the ExtGState entry of a resource dictionary,
 * naming each enabled state GS plus its position and pointing at its object number.
 */
using System.Text;

namespace C1.Pdf
{
    internal class GraphicsStateCollection : System.Collections.ObjectModel.Collection<GraphicsState>
    {
        internal C1PdfDocumentBase PdfDocument;

        internal GraphicsStateCollection(C1PdfDocumentBase document)
            : base()
        {
            this.PdfDocument = document;
        }

        internal void WriteResources()
        {
            // An empty collection writes nothing, but if every state is disabled an empty <<>>
            // dictionary is still written.
            if (this.Count > 0)
            {
                this.PdfDocument.Write("/ExtGState <<");
                int index;
                this.PdfDocument.Write(this.GetResourceReferences(out index));
                this.PdfDocument.Write(">>\r\n");
            }
        }

        internal string GetResourceReferences(out int activeIndex)
        {
            activeIndex = -1;
            StringBuilder stringBuilder = new StringBuilder();
            foreach (GraphicsState item in this)
            {
                if (item.Enabled)
                {
                    // Ends as the last enabled state's object number, or -1 if none;
                    // WriteResources ignores it.
                    activeIndex = item.ObjectNumber;
                    // IndexOf returns the first item equal under Equals, so equal states share one
                    // GS name.
                    stringBuilder.AppendFormat("/GS{0} {1} 0 R", IndexOf(item), item.ObjectNumber);
                }
            }
            return stringBuilder.ToString();
        }
    }
}
