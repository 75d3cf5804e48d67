/*
 * Defines page, line and column breaks that each write their own marker when the document tree is
 * saved as RTF, as Word XML or as plain text. Reading does nothing in any format, so a break holds
 * no state beyond its place in the tree. In XML output each break wraps its br element in a run.
 * It opens a paragraph of its own only when it has no paragraph owner, so the same object works
 * inside a paragraph and between paragraphs. Plain text turns page and line breaks into a newline
 * and drops column breaks.
 */
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
    /// <summary>
    /// Represents a page break in RTF object tree.
    /// </summary>
    public class RtfPageBreak : RtfBreak, IParagraphContent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RtfPageBreak"/> class.
        /// </summary>
        public RtfPageBreak()
            : base()
        {
        }

        /// <summary>
        /// Internal constructor that takes the break's parent object in the tree from the caller.
        /// </summary>
        internal RtfPageBreak(RtfObject owner)
            : base(owner)
        {
        }

        #region RTF file processing
        /// <summary>
        /// Empty because the page control word is the whole break, so there is nothing after it to
        /// parse.
        /// </summary>
        internal override void ReadRtf(RtfReader reader)
        {

        }

        internal override void WriteRtf(RtfWriter writer)
        {
            // Writes the RTF page control word, which starts a new page at this point.
            writer.WriteControlWord("page");
        }
        #endregion

        #region OpenXml file processing
        internal override void ReadXml(XmlReader reader)
        {
        }

        internal override void WriteXml(XmlWriter writer)
        {
            string openXmlWord = "http://schemas.microsoft.com/office/word/2003/wordml";
            // This check and the matching one after the run must stay in step, or the paragraph
            // element is left open or closed twice.
            if (ParagraphOwner == null)
                writer.WriteStartElement("w", "p", openXmlWord);   // a break between paragraphs gets a paragraph of its own
            writer.WriteStartElement("w", "r", openXmlWord);
            writer.WriteStartElement("w", "br", openXmlWord);
            writer.WriteAttributeString("w", "type", openXmlWord, "page");
            // Closes br, then the run, in the reverse order of opening.
            writer.WriteEndElement();
            writer.WriteEndElement();
            if (ParagraphOwner == null)
                writer.WriteEndElement();
        }
        #endregion

        #region Text file processing
        internal override void ReadText(TextReader reader)
        {
        }

        internal override void WriteText(TextWriter writer)
        {
            writer.WriteLine();
        }
        #endregion
    }

    /// <summary>
    /// Represents a line break in RTF object tree.
    /// </summary>
    public class RtfLineBreak : RtfBreak, IParagraphContent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RtfLineBreak"/> class.
        /// </summary>
        public RtfLineBreak()
            : base()
        {
        }

        internal RtfLineBreak(RtfObject owner)
            : base(owner)
        {
        }

        #region RTF file processing
        internal override void ReadRtf(RtfReader reader)
        {

        }

        internal override void WriteRtf(RtfWriter writer)
        {
            // Only a break that sits directly in a paragraph and outside any table cell becomes
            // the line control word. Inside a cell, or with no paragraph, it is written as par,
            // which ends the paragraph instead.
            if (this.CellOwner == null && this.ParagraphOwner != null)
                writer.WriteControlWord("line");
            else
                writer.WriteControlWord("par");
        }
        #endregion

        #region OpenXml file processing
        internal override void ReadXml(XmlReader reader)
        {
        }

        internal override void WriteXml(XmlWriter writer)
        {
            string openXmlWord = "http://schemas.microsoft.com/office/word/2003/wordml";
            if (ParagraphOwner == null)
                writer.WriteStartElement("w", "p", openXmlWord);
            writer.WriteStartElement("w", "r", openXmlWord);
            writer.WriteStartElement("w", "br", openXmlWord);
            // A text-wrapping break with clear set to all moves the following text below any
            // floating objects, not just to the next line.
            writer.WriteAttributeString("w", "type", openXmlWord, "text-wrapping");
            writer.WriteAttributeString("w", "clear", openXmlWord, "all");
            writer.WriteEndElement();
            writer.WriteEndElement();
            if (ParagraphOwner == null)
                writer.WriteEndElement();
        }
        #endregion

        #region Text file processing
        internal override void ReadText(TextReader reader)
        {
        }

        internal override void WriteText(TextWriter writer)
        {
            writer.WriteLine();
        }
        #endregion
    }

    /// <summary>
    /// Represents a column break in RTF object tree.
    /// </summary>
    public class RtfColumnBreak : RtfBreak
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RtfColumnBreak"/> class.
        /// </summary>
        public RtfColumnBreak()
            : base()
        {
        }

        internal RtfColumnBreak(RtfObject owner)
            : base(owner)
        {
        }

        #region RTF file processing
        internal override void ReadRtf(RtfReader reader)
        {
        }

        internal override void WriteRtf(RtfWriter writer)
        {
            // Writes the RTF column control word, which moves the following text to the next
            // column.
            writer.WriteControlWord("column");
        }
        #endregion

        #region OpenXml file processing
        internal override void ReadXml(XmlReader reader)
        {
        }

        internal override void WriteXml(XmlWriter writer)
        {
            string openXmlWord = "http://schemas.microsoft.com/office/word/2003/wordml";
            if (ParagraphOwner == null)
                writer.WriteStartElement("w", "p", openXmlWord);
            writer.WriteStartElement("w", "r", openXmlWord);
            writer.WriteStartElement("w", "br", openXmlWord);
            writer.WriteAttributeString("w", "type", openXmlWord, "column");
            writer.WriteEndElement();
            writer.WriteEndElement();
            if (ParagraphOwner == null)
                writer.WriteEndElement();
        }
        #endregion

        #region Text file processing
        internal override void ReadText(TextReader reader)
        {
        }

        /// <summary>
        /// Empty because plain text has no columns, so a column break leaves no trace in text
        /// output.
        /// </summary>
        internal override void WriteText(TextWriter writer)
        {
        }
        #endregion
    }
}
