using System;
using System.Xml;
using System.Text;
using System.Globalization;

namespace C1.Word.Objects
{
    #region RtfField
    /// <summary>
    /// Represents abstract primary class for fields.
    /// </summary>
    public abstract class RtfField : RtfObject
    {
        string _switches;
        bool _keepFormat;
        bool _noEdit;
        bool _noLock;
        int _id;
        FieldPart _instance;

        internal RtfField()
        {
			_id = ++idCounter;
        }

        internal RtfField(RtfObject owner)
            : base(owner)
        {
			_id = ++idCounter;
        }

        internal int RevisionId
        {
            get { return _id; }
        }

        internal virtual string Instruction
        {
            get { return _switches == null ? "" : _switches; }
            set { _switches = value; }
        }

        internal virtual bool MergeFormat
        {
            get { return _keepFormat; }
        }

        internal virtual bool IsEditable
        {
            get { return _noEdit; }
        }

		internal virtual bool IsLocked
		{
            get { return _noLock; }
        }

        internal FieldPart FieldData
        {
            get { return _instance; }
            set { _instance = value; }
        }

        #region Create Fields
        internal static RtfField ReadField(RtfReader parser, RtfObject owner)
        {
            int insrsid = -1;
            bool noEdit = false;
            bool noLock = false;
            RtfField r = null;
            int bb = parser.Depth;
            while (parser.ReadNextElement(false, false))
            {
                switch (parser.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        string ss = parser.CurrentControlWord;
                        switch (ss)
                        {
                            case "fldinst":
                                continue;

                            case "hich":
                            case "dbch":
                                continue;

                            case "fldrslt":
                                ReadResult(parser, r);
                                continue;

                            case "fldedit":
                                noEdit = true;
                                continue;

                            case "fldlock":
                                noLock = true;
                                continue;

                            default:
                                RtfDocumentSection.SkipUnknown(parser);
                                continue;
                        }
                    case RtfTokenKind.ValuedControlWord:
                        ValuedControlWordToken carg = (ValuedControlWordToken)parser.CurrentElement;
                        switch (parser.CurrentControlWord)
                        {
                            case "lang":
                            case "langfe":
                            case "af":
                            case "f":
                            case "cs":
                                break;
                            case "insrsid":
                                insrsid = carg.Value;
                                break;
                            default:
								RtfDocumentSection.SkipUnknown(parser);
                                break;
                        }
                        break;
                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        {
                            GroupToken arg = (GroupToken)parser.CurrentElement;
                            if (bb > parser.Depth && arg.Closed)
                                return r;
                            // The result's name word may be blank: a plain group after the instruction is the result.
                            if (r != null && !arg.Closed && parser.CurrentElementType == RtfTokenKind.Group && parser.Depth == bb &&
                                parser.ReadNextElement(false, false))
                            {
                                parser.RepeatNextElement();
                                if (parser.CurrentControlWord != "fldrslt")
                                    ReadResult(parser, r);
                            }
                        }
                        break;
                    case RtfTokenKind.Text:
                        {
                            string txt = parser.CurrentText.Trim();
                            if (txt.Length <= 0)
                                break;

                            bool fieldEdit = false;
                            int index = txt.IndexOf("\\\\* MERGEFORMAT");
                            if (index != -1)
                            {
                                txt = txt.Substring(0, index);
                                fieldEdit = true;
                            }

                            string switches = string.Empty;
                            index = txt.IndexOf("\\\\");
                            if (index != -1)
                            {
                                switches = txt.Substring(index);
                            }

                            if (txt.StartsWith("HYPERLINK"))
                            {
                                bool ldflg = false;
                                r = new RtfHyperlink(owner);
                                string hrflink = txt.Substring(9).Trim();
                                if (hrflink.StartsWith("\\l"))
                                {
                                    hrflink = hrflink.Substring(2);
                                    ldflg = true;
                                }
                                ((RtfHyperlink)r).Target = hrflink.Trim(new char[] {' ', '\"'});
                                ((RtfHyperlink)r).LinkIsDocument = ldflg;
                            }
                            else if (!txt.StartsWith("SHAPE"))
                            {
                                if (txt.StartsWith("TOC")) // TOC field case
							    {
								    RtfTocField toc = new RtfTocField(owner);
								    RtfSdtContent sd = owner is RtfSdtContent ? (RtfSdtContent)owner : owner.SdtOwner;
								    if (sd != null)
									    sd.TocField = toc;
								    r = toc;
							    }
							    else if (txt.StartsWith("PAGEREF"))
							    {
								    r = new RtfPageRefField(owner);
							    }
							    else if (txt.StartsWith("PAGE"))
							    {
								    r = new RtfPageField(owner);
							    }
							    else if (txt.StartsWith("NUMPAGES"))
							    {
								    r = new RtfNumPagesField(owner);
							    }
							    else if (txt.StartsWith("DATE"))
							    {
								    r = new RtfDateField(owner);
							    }
							    else if (txt.StartsWith("TIME"))
							    {
								    r = new RtfTimeField(owner);
							    }
							    else if (txt.StartsWith("FILENAME"))
							    {
								    r = new RtfFileNameField(owner);
							    }
							    else if (txt.StartsWith("SEQ"))
							    {
								    r = new RtfSequenceField(owner);
							    }
							    else if (txt.StartsWith("AUTONUM"))
							    {
								    r = new RtfNumField(owner);
							    }
							    else
							    {
								    RtfDocumentSection.SkipUnknown(parser);
								    break;
							    }
                            }
                            
                            if (r == null)
                                break;

                            if (r is IDataSink)
                                ((IDataSink)r).Submit(txt.Trim().Split(new char[]{' '}));

                            r._switches = switches;
                            r._keepFormat = fieldEdit; // MERGEFORMAT
                            r._noEdit = noEdit;
                            r._noLock = noLock;
                            r._id = insrsid;
                        }
                        break;
                    case RtfTokenKind.NewLine:
                        break;
                    default:
                        RtfDocumentSection.SkipUnknown(parser);
                        break;
                }
            }
            return r;
        }

        private static void ReadResult(RtfReader parser, RtfField r)
        {
            if (r is RtfHyperlink)
                ((RtfHyperlink)r).ParseContentField(parser);
            else if (r != null)
                r.ReadRtf(parser);
        }
		#endregion
		#region Global
		internal static int idCounter = 16128160;
        #endregion
        /// <summary>
        /// Returns a string that represents the field.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
    #endregion

    #region RtfSimpleField
    /// <summary>
    /// Represents abstract simple field tag.
    /// </summary>
	public abstract class RtfSimpleField : RtfField, IDocumentContent, IContent, IParagraphContent, IDataSink
    {
        System.Globalization.CultureInfo _cf;
        bool _proof;
        int _idf; //MSWord X.X revision save id
        string _arguments = string.Empty; // the instruction after the field name
        internal string _text; // the displayed text, null until set

        /// <summary>
        /// Gets the field name.
        /// </summary>
        public abstract string UniqueName { get; }
        
        /// <summary>
        /// Gets or sets the displayed field text.
        /// </summary>
		public virtual string ValueText { get { return _text ?? string.Empty; } set { _text = value; } }
		
        /// <summary>
        /// Gets the field value.
        /// </summary>
        public virtual object Value { get { return string.IsNullOrEmpty(_text) ? null : _text; } }
        
		internal RtfSimpleField()
        {
            Initial();
        }

        internal RtfSimpleField(RtfObject owner)
            : base(owner)
        {
            Initial();
        }

        private void Initial()
        {
            _cf = CultureInfo.CurrentUICulture;
            _proof = true;
            _idf = -1;
        }

        #region Properties
        internal CultureInfo Culture
        {
            get { return _cf; }
            set { _cf = value; }
        }

        internal bool ProofEnabled
        {
            get { return _proof; }
        }

        internal int InsertId
        {
            get { return _idf; }
        }
        #endregion
        #region Parse RTF
        internal override void ReadRtf(RtfReader parser)
        {
            int bb = parser.Depth;

            while (parser.ReadNextElement(false, false))
            {
				switch (parser.CurrentElementType)
				{
					case RtfTokenKind.Text:
						if (parser.CurrentText != "")
							this.ValueText = parser.CurrentText.Trim();
						continue;
					case RtfTokenKind.ControlWord:
                        if(parser.CurrentControlWord == "noproof")
                        {
                            _proof = false;
                            continue;
                        }

						RtfDocumentSection.SkipUnknown(parser);
						continue;

					case RtfTokenKind.ValuedControlWord:
						ValuedControlWordToken rca = (ValuedControlWordToken)parser.CurrentElement;
						switch (parser.CurrentControlWord)
						{
							case "langfe":
							case "langnp":
							case "langfenp":
								continue;
							case "lang":
								parser.Document.CurrentCulture = _cf = C1WordDocument.GetCultureByLocaleId(rca.Value);
								parser.SaveState();
								continue;
							case "insrsid":
								_idf = rca.Value;
								continue;
							default:
								RtfDocumentSection.SkipUnknown(parser);
								break;
						}
						continue;
					case RtfTokenKind.Group:
						GroupToken carg = (GroupToken)parser.CurrentElement;
						if (bb <= parser.Depth || !carg.Closed)
							continue;
						return;
					case RtfTokenKind.NewLine:
						continue;
					case RtfTokenKind.IgnorableGroup:
						continue;
					default:
						RtfDocumentSection.SkipUnknown(parser);
						break;
				}
            }
        }
        #endregion

        #region RTF
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteGroupStart();
            writer.WriteControlWord("field");
            writer.WriteIgnorableGroupStart();

            writer.WriteControlWord("fldinst");
            writer.WriteEmptyText();
            writer.WriteGroupStart();

            WriteLanguage(writer);

            writer.WriteControlWordValue("insrsid", RevisionId);
            writer.WriteEmptyText();
            writer.WriteText(UniqueName, true, false);

            StringBuilder r = new StringBuilder();
            r.Append(ExtraSwitches);
            if (MergeFormat)
                r.Append("  \\\\* MERGEFORMAT");

            if (r.Length > 0)
                writer.WriteText(r.ToString(), true, false);

            writer.WriteEmptyText();
            writer.WriteGroupEnd();
            writer.WriteGroupEnd();
            writer.WriteGroupStart();

            writer.WriteControlWord("");
            writer.WriteEmptyText();
            writer.WriteGroupStart();

            WriteLanguage(writer);

            if (!ProofEnabled)
                writer.WriteControlWord("noproof");

            writer.WriteControlWordValue("insrsid", this.InsertId);
            writer.WriteText(ValueText, true, false);
            writer.WriteGroupEnd();
            writer.WriteGroupEnd();
            writer.WriteGroupEnd();
        }
        internal void WriteLanguage(RtfWriter writer)
        {
            writer.WriteControlWordValue("lang", _cf.TextInfo.LCID);
            writer.WriteControlWordValue("langfe", _cf.TextInfo.LCID);
        }
        #endregion

        #region Parse OpenXml
        internal override void ReadXml(XmlReader xr)
        {
        }
        internal override void WriteXml(XmlWriter xw)
        {
        }
        #endregion

		#region Parse Txt
        internal override void ReadText(System.IO.TextReader reader)
        {
        }
        internal override void WriteText(System.IO.TextWriter writer)
        {
            writer.Write(ValueText);
        }

        /// <summary>
        /// Returns the field code of this field.
        /// </summary>
		public override string ToString()
        {
			StringBuilder strB = new StringBuilder();
			strB.Append(UniqueName);
			strB.Append(ExtraSwitches);
			if (MergeFormat)
				strB.Append("  \\\\* MERGEFORMAT");

			return strB.ToString();
        }
		#endregion

		#region Overrides

		internal override void Reset()
		{
			base.Reset();
			this.Initial();
		}

		virtual internal string ExtraSwitches
		{
			get { return _arguments.Length > 0 ? " " + _arguments : string.Empty; }
		}

		// the words of the field instruction; the first one is the field name
		void IDataSink.Submit(string[] values)
		{
			_arguments = values.Length > 1 ? string.Join(" ", values, 1, values.Length - 1).Trim() : string.Empty;
		}

		void IDataSink.Fetch(out string value)
		{
			value = _arguments;
		}
		
		#endregion
    }
    #endregion

    #region RtfComplexField

    /// <summary>
    /// Represents abstract complex field tag.
    /// </summary>
    public abstract class RtfComplexField : RtfSimpleField
    {
        internal RtfComplexField()
        {
            Initial();
        }

        internal RtfComplexField(RtfObject owner) : base(owner) 
        {
            Initial();
        }

        private void Initial()
        {
        }

        /// <summary>
        /// Gets the SdtContent.
        /// </summary>
        /// <remarks> The owner is SdtClock, SdtCalendar ..etc. </remarks>
        public RtfSdtContent SdtContent
        {
            get 
            {
                for (RtfObject o = Owner; o != null; o = o.Owner)
                {
                    if (o is RtfSdtContent)
                        return (RtfSdtContent)o;
                }

                return null;
            }
        }
    }

    #endregion RtfComplexField
}
