using System;
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
    /// <summary>
    /// Represents the collection of the <see cref="RtfShape"/> objects of a <see cref="RtfDrawingCanvas"/>.
    /// </summary>
    public class RtfShapeCollection : RtfCollection
    {
        internal RtfShapeCollection(RtfDrawingCanvas owner)
            : base(owner)
        {
        }

        #region RTF file processing
        internal override void ReadRtf(RtfReader reader)
        {
        }

        internal override void WriteRtf(RtfWriter writer)
        {
            foreach (RtfShape shape in this)
                shape.WriteRtf(writer);
        }
        #endregion

        #region OpenXml file processing
        internal override void ReadXml(XmlReader reader)
        {
        }

        internal override void WriteXml(XmlWriter writer)
        {
        }
        #endregion

        #region Text file processing
        internal override void ReadText(TextReader reader)
        {
        }

        internal override void WriteText(TextWriter writer)
        {
            foreach (RtfShape shape in this)
                shape.WriteText(writer);
        }
        #endregion

        /// <summary>
        /// Gets the <see cref="RtfShape"/> at the specified index.
        /// This property is read/write.
        /// </summary>
        /// <param name="index">Index of the element.</param>
        public new RtfShape this[int index]
        {
            get { return (RtfShape)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Creates a new shape collection object that is a copy of the current shape collection.
        /// </summary>
        /// <param name="owner">Owner for shape collection object copies.</param>
        /// <returns>A new collection that is a copy of this group of RTF shapes.</returns>
        /// <exception cref="FormatException">The owner is RTF drawing canvas only.</exception>
        public override RtfCollection Clone(RtfObject owner)
        {
            if (!(owner is RtfDrawingCanvas))
                throw new FormatException(Strings.Errors.RequiredCanvas);
            RtfShapeCollection result = ((RtfDrawingCanvas)owner).Shapes;
            result.Clear();
            for (int i = 0; i < this.Count; i++)
                result.Add((RtfShape)this[i].Clone());
            return result;
        }

        internal override bool ValidateItem(RtfObject value)
        {
            if (!(value is RtfShape))
                throw new ArgumentException(Strings.Errors.RequiredShape);
            return base.ValidateItem(value);
        }
    }
}
