/*
 * Holds the cells of one table row and keeps the table's column count at least as large as this
 * row's cell count. RTF reading runs in two passes. ReadRtf consumes the run of cell-definition
 * control words, reusing cells by position or appending new ones. ReadCells then passes each cell
 * in turn to its own parser for content. Clone fills the target row's own collection instead of
 * creating a new one.
 */
using System;
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
    /// <summary>
    /// Represents a RTF cell collection.
    /// </summary>
    public class RtfCellCollection : RtfCollection
    {
        internal RtfCellCollection(RtfRow owner)
            : base(owner)
        {
        }

        internal RtfRow Row
        {
            get
            {
                return Owner as RtfRow;
            }
        }

        internal RtfTable Table
        {
            get
            {
                if (this.Row == null)
                    return null;
                // Walks two levels up from the row, and the cast gives null when that object is
                // not an RtfTable.
                return this.Row.Owner.Owner as RtfTable;
            }
        }

        #region RTF file processing
        internal void ReadCells(RtfReader reader)
        {
            int depth = reader.Depth;
            for (int i = 0; i < this.Count; i++)
            {
                this[i].ParseRtf(reader);
                // Stops once parsing leaves the group depth recorded at the start, or when input
                // ends, even if some cells are still unread.
                if (depth > reader.Depth || !reader.ReadNextElement(false, false))
                    break;
            }
        }

        internal override void ReadRtf(RtfReader reader)
        {
            int index = 0;
            // Rows in tables below nesting level 2 start from an empty collection. Deeper rows
            // keep their cells, so definitions update them by index.
            if (this.Table.NestingLevel < 2)
                this.Clear();
            // Keeps looping while the word is longer than two letters and begins with cl, or is
            // cellx. For example, clbrdrt and cellx are consumed, while intbl or a bare cl stops
            // the loop.
            while (reader.CurrentControlWord.Length > 2 && reader.CurrentControlWord.Substring(0, 2) == "cl" || reader.CurrentControlWord == "cellx")
            {
                bool Exists = index < this.Count;
                RtfCell cell = Exists ? this[index] : new RtfCell(this);
                cell.ReadRtf(reader);
                if (!Exists)
                    this.Add(cell);
                index++;
                // Skips blank text between definitions. If input ends, the method returns early
                // and cell contents are not read.
                do
                {
                    if (!reader.ReadNextElement(false, false))
                        return;
                }
                while (reader.IsBlankText);
            }
            if (this.Table.NestingLevel <= 1)
                this.ReadCells(reader);
        }

        internal override void WriteRtf(RtfWriter writer)
        {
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
        }
        #endregion

        /// <summary>
        /// Gets the <see cref="RtfCell"/> at the specified index.
        /// This property is read/write.
        /// </summary>
        /// <param name="index">Index of the element.</param>
        public new RtfCell this[int index]
        {
            get { return (RtfCell)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Creates a new cell collection object that is a copy of the current cell collection.
        /// </summary>
        /// <param name="owner">
        /// Owner for cell collection object copies.
        /// </param>
        /// <returns>A new collection that is a copy of this group of RTF cells.</returns>
        /// <exception cref="FormatException">The owner is RTF row only.</exception>
        public override RtfCollection Clone(RtfObject owner)
        {
            if (!(owner is RtfRow))
                throw new FormatException("The owner is RTF row only.");
            // Clears and refills the owner row's existing Cells collection and returns that same
            // object, so the row's previous cells are replaced.
            RtfCellCollection result = ((RtfRow)owner).Cells;
            result.Clear();
            for (int i = 0; i < this.Count; i++)
            {
                RtfCell cell = (RtfCell)this[i].Clone();
                result.Add(cell);
            }
            return result;
        }

        internal override bool ValidateItem(RtfObject value)
        {
            if (!(value is RtfCell))
                throw new ArgumentException("Need real RTF cell object.");
            return base.ValidateItem(value);
        }

        internal override void OnItemAdded(RtfObject value)
        {
            RtfTable table = this.Table;
            // The column count only grows. For example, a table at 3 columns becomes 4 when a row
            // gets its 4th cell, and shorter rows leave it at 4.
            if (table != null)
                table.ColumnCount = Math.Max(this.Count, table.ColumnCount);
        }
    }
}
