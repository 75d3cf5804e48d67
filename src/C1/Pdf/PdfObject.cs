/*
 * Pairs an object's id with the byte offset at which it was written into the document body. The
 * constructor sets both internal fields, and the properties expose them.
 */
using System.ComponentModel;

namespace C1.Pdf
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PdfObject
    {
        internal int Id;

        internal long FileOffset;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:C1.Pdf.PdfObject" /> class.
        /// </summary>
        /// <param name="id">The object identifier.</param>
        /// <param name="offset">The file offset, in bytes, at which this object was written into the documents body.</param>
        public PdfObject(int id, long offset)
        {
            FileOffset = offset;
            Id = id;
        }

        /// <summary>
        /// Gets or sets the PDF object identifier.
        /// </summary>
        public virtual int ObjID
        {
            get
            {
                return Id;
            }
            protected set
            {
                Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the file offset, in bytes, at which this object was written into the documents body.
        /// </summary>
        public long Offset
        {
            get
            {
                return FileOffset;
            }
            set
            {
                FileOffset = value;
            }
        }
    }
}
