using System;
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
    #region RtfSdtContent
    /// <summary>
    /// OpenXml block content List.
    /// </summary>
    public class RtfSdtContent : RtfInnerContent, IDocumentContent, IContent, IRtfLayoutTarget
    {
		private RtfHorizontalAlignment _align;
        internal RtfSdtContent(RtfObject owner) : base(owner) 
		{
			// Value of the element is the text of the paragraph.
			_txt = new RtfString(owner);

			_p = new RtfParagraph(owner);
            _p.Add(new RtfString(owner));
        }

		private int _id;
		/// <summary>
		/// Gets the Id of the Sdt content
		/// </summary>
		public int Id
		{
			get { return _id; }
			internal set { _id = value; }
		}

		private RtfParagraph _p;
		/// <summary>
		/// Gets the paragraph in Sdt content
		/// </summary>
		public RtfParagraph SdtParagraph
		{
			get { return _p; }
		}

		/// <summary>
		/// Gets the text on display in the Sdt content
		/// </summary>
		public RtfString SdtText
		{
			get { return (RtfString)_p.Content[0]; }
		}

        private RtfString _txt;
        /// <summary>
        /// Gets the rtf string of Sdt inner content
        /// </summary>
        public RtfString SdtEndText
        {
            get { return _txt; }
        }

        private RtfTocField _toc;
		/// <summary>
		/// Gets the reference to toc field
		/// </summary>
		public RtfTocField TocField
		{
			get { return _toc; }
			set { _toc = value; }
		}

        string _gallery;
        /// <summary>
        /// Gets the gallery part 
        /// </summary>
        public string PartGallery
        {
            get { return _gallery; }
            internal set { _gallery = value; }
        }

        string _unique;
        /// <summary>
        /// Gets the unique part
        /// </summary>
        public string PartUnique
        {
            get { return _unique; }
            internal set { _unique = value; }
        }
                
        /// <summary>
		/// Gets or sets the horizontal alignment of the content.
		/// </summary>
		public RtfHorizontalAlignment Alignment
		{
			get	{ return _align; }
			set { Document.CurrentAlignment = _align = value;}

		}
		
		#region Parse RTF
		internal override void ReadRtf(RtfReader parser)
		{
			if ( !ReadContent(parser, this) )
				RtfDocumentSection.SkipUnknown(parser);
		}
		#endregion

		#region RTF
		internal override void WriteRtf(RtfWriter writer)
		{
			writer.WriteControlWord("pard");
			writer.WriteControlWord("plain");
			switch (Alignment)
			{
				case RtfHorizontalAlignment.Center:
					writer.WriteControlWord("qc");
					break;
				case RtfHorizontalAlignment.Justify:
					writer.WriteControlWord("qj");
					break;
				case RtfHorizontalAlignment.Left:
					writer.WriteControlWord("ql");
					break;
				case RtfHorizontalAlignment.Right:
					writer.WriteControlWord("qr");
					break;
			}

			writer.WriteControlWord("tqr");
			writer.WriteControlWord("tldot");
			System.Drawing.SizeF ss = Document.MainSection.PageSize;
			writer.WriteControlWordValue("tx", ss.Width);
			writer.WriteControlWord(String.Empty);

			_p.WriteParagraphFormat(writer);

			base.WriteRtf(writer);
		}
		#endregion

		#region Parse OpenXml

		#region sdt content
		internal override void ReadXml(XmlReader xr)
		{
		}
		internal override void WriteXml(XmlWriter xw)
		{
			string xwns = "http://schemas.microsoft.com/office/word/2003/wordml";
			xw.WriteStartElement("wx", "sect", xwns);
			xw.WriteEndElement();
		}
		#endregion

		#endregion
		#region Parse Txt
		internal override void ReadText(TextReader pp)
		{
		}
		internal override void WriteText(TextWriter ss)
		{
			base.WriteText(ss); 
		}
		#endregion

		#region Clone, Add
		internal override bool ValidateItem(RtfObject obj)
		{
			if (obj is RtfListText)
				return true;
			if (obj is RtfParagraph)
				return true;
			if (!(obj is IParagraphContent))
				throw new ArgumentException("Collection for only IParagraphContent objects.");

			return base.ValidateItem(obj);
		}
		#endregion
	}

    #endregion

}
