using System;
using System.Collections;
using System.IO;
using System.Xml;
using C1.Word;

namespace C1.Word.Objects
{
    /// <include file='docs\RtfHeaderFooter.xml' path='C1SuprtfHeaderFooter/Class[@name="RtfHeaderFooter"]/*' />
    public abstract class RtfHeaderFooter : RtfObject, IRtfItemList, IRtfContent, IEnumerable, IDocumentContent, IContent
    {
        private RtfInnerContent _innerContent;

        /// <summary>
        /// Initializes a new instance of the <see cref="RtfHeaderFooter"/> class.
        /// </summary>
        /// <param name="owner">Object owering this instance.</param>
        internal RtfHeaderFooter(RtfObject owner)
            : base(owner)
        {
            _innerContent = new RtfInnerContent(this);
        }

        /// <summary>
        /// Returns an enumerator that iterates through RtfObjects.
        /// </summary>
        /// <returns>An enumerator of RtfObjects.</returns>
        public IEnumerator GetEnumerator()
        {
            return _innerContent.GetEnumerator();
        }

        /// <inheritdoc />
        public RtfObject Current
        {
            get { return _innerContent.Current; }
        }

        /// <inheritdoc />
        public int Count
        {
            get { return _innerContent.Count; }
        }

        /// <inheritdoc />
        public RtfInnerContent Content
        {
            get {  return _innerContent; }
        }

        /// <inheritdoc />
        public void Add(RtfObject obj)
        {
            _innerContent.Add(obj);
        }

        bool IRtfItemList.TryAdd(RtfReader r)
        {
            return false;
        }

        internal override void ReadRtf(RtfReader r)
        {
            if (!RtfContent.ReadContent(r, this))
                RtfDocumentSection.SkipUnknown(r);
        }

        internal override void WriteRtf(RtfWriter w)
        {
            w.WriteEmptyText();

            _innerContent.WriteRtf(w);
        }

        #region ** XAML to object

        internal override void ReadXml(XmlReader r)
        {
        }

        #endregion

        #region ** object to Xaml

        internal override void WriteXml(XmlWriter w)
        {
        }

        #endregion

        internal override void Reset()
        {
            base.Reset();
            _innerContent.Clear();
        }

        internal override void RegisterColors(C1WordDocument doc)
        {
            _innerContent.RegisterColors(doc);
        }
    }

    /// <summary>
    /// RTF Header (originally {\header ...})
    /// </summary>
    public class RtfHeader : RtfHeaderFooter
    {
        internal RtfHeader(RtfObject owner)
            : base(owner)
        {
        }

        #region ** object to Rtf
        internal override void WriteRtf(RtfWriter w)
        {
            w.WriteGroupStart();
            w.WriteControlWord("header");
            base.WriteRtf(w);
            w.WriteGroupEnd();
        }
        #endregion

        #region ** XAML to object
        internal override void ReadXml(XmlReader r)
        {
        }
        #endregion

        #region ** object to Xaml

        internal override void WriteXml(XmlWriter w)
        {
        }
        #endregion

        #region ** JSON to object
        internal override void ReadText(TextReader tr)
        {
        }
        #endregion

        #region ** object to JSON
        internal override void WriteText(TextWriter tw)
        {
        }
        #endregion
    }

    /// <summary>
    /// RTF Footer (originally {\footer ...})
    /// </summary>
    public class RtfFooter : RtfHeaderFooter
    {
        internal RtfFooter(RtfObject owner)
            : base(owner)
        {
        }

        #region ** object to Rtf
        internal override void WriteRtf(RtfWriter w)
        {
            w.WriteGroupStart();
            w.WriteControlWord("footer");
            base.WriteRtf(w);
            w.WriteGroupEnd();
        }
        #endregion

        #region ** XAML to object

        internal override void ReadXml(XmlReader r)
        {
        }

        #endregion

        #region ** object to Xaml

        internal override void WriteXml(XmlWriter w)
        {
        }
        #endregion

        #region ** JSON to object
        internal override void ReadText(TextReader tr)
        {
        }
        #endregion

        #region ** object to JSON
        internal override void WriteText(TextWriter tw)
        {
        }
        #endregion
    }
}
