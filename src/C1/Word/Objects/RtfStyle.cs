using System;

namespace C1.Word.Objects
{
	/// <summary>
	/// Represents a style in a RTF document.
	/// </summary>
	public abstract class RtfStyle : RtfObject
	{
        #region Ctors
        internal RtfStyle()
        {
            this.Init();
        }
		internal RtfStyle(RtfObject owner) : base(owner)
		{
            this.Init();
        }
		private void Init()
		{
			_culture = System.Globalization.CultureInfo.CurrentUICulture;
			_index= -1;
		}
        #endregion Ctors

        #region Public
        /// <summary>
        /// Gets or sets the name of the style.
        /// </summary>
		public string Name
		{
			get
			{
				if (_name == null)
					return string.Empty;
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		/// <summary>
		/// Gets or sets the localized name of the style.
		/// </summary>
		public string Title
		{
			get
			{
				if (_title == null)
					return Name;
				return _title;
			}
			set
			{
				_title = value;
			}
		}
		/// <summary>
		/// Gets or sets the default style of the type.
		/// </summary>
		public string IsDefault
		{
			get
			{
				if (_isDefault == null)
					return "";
				return _isDefault;
			}
			set
			{
				_isDefault = value;
			}
		}
		/// <summary>Gets or sets the culture info.</summary>
		public System.Globalization.CultureInfo Culture
		{
			get
			{
				if (_culture == null)
					return Document.CurrentCulture;
				return _culture;
			}
			set
			{
				_culture = value;
			}
		}

        #endregion
        #region Internal
        internal int StyleId
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        internal int LinkedId
        {
            get
            {
                return _basedOn;
            }
            set
            {
                _basedOn = value;
            }
        }
        internal int NextStyleId
        {
            get
            {
                return _nextStyle;
            }
            set
            {
                _nextStyle = value;
            }
        }
        internal RtfStyle BasedOnStyle
        {
            get
            {
                return _parentStyle;
            }
            set
            {
                _parentStyle = value;
            }
        }
        internal abstract string StyleTag { get; }
		#endregion Internal

		#region Overrides
		internal override void Reset()
		{
			base.Reset();
			this.Init();
		}

        #endregion Overrides

        #region Private fields
        private RtfStyle _parentStyle;
		private string _title;
		private string _name;
		private string _isDefault;
		private int _basedOn;
		private int _nextStyle;
		private int _index;
		private System.Globalization.CultureInfo _culture;
        #endregion
    }

    /// <summary>
    /// Represents a RTF paragraph style object.
    /// </summary>
    public class RtfParagraphStyle : RtfStyle
    {
        #region Ctors
        /// <summary>
        /// Creates a new instance of <see cref="RtfParagraphStyle"/>.
        /// </summary>
        public RtfParagraphStyle()
        {
            this.Init();
        }
        internal RtfParagraphStyle(RtfObject owner)
            : base(owner)
        {
            this.Init();
        }
        private void Init()
        {
            if (_paragraph == null)
                _paragraph = new RtfParagraph(this);
            RtfString newString = new RtfString(_paragraph);
            _paragraph.Add(newString);
        }
        #endregion Ctors

        #region Public
        /// <summary>
        /// Gets a paragraph of this style.
        /// </summary>
        public virtual RtfParagraph Paragraph
        {
            get
            {
                return _paragraph;
            }
        }
        /// <summary>
        /// Gets the string in the paragraph in this style.
        /// </summary>
        public virtual RtfString String
        {
            get
            {
                return (RtfString)_paragraph.Content[0];
            }
        }
        #endregion Public

        #region Internal
        internal override string StyleTag { get { return "s"; } }
        #endregion Internal
        #region Overrides
        internal override void ReadRtf(RtfReader reader)
        {
            string styleName = string.Empty;
            int ruleStartIndex = reader.Depth;
            while (reader.ReadNextElement(false, false))
            {
                switch (reader.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        if (Paragraph.ReadControlWord(reader) || String.TryApplyControlWord(reader))
                            continue;
                        RtfDocumentSection.SkipUnknown(reader);
                        break;

                    case RtfTokenKind.ValuedControlWord:
                        ValuedControlWordToken l = (ValuedControlWordToken)reader.CurrentElement;
                        switch (reader.CurrentControlWord)
                        {
                            case "langfenp":
                                break;
                            case "s":
                                if (StyleId != -1)
                                    break;
                                StyleId = l.Value;
                                break;
                            case "langnp":
                                System.Globalization.CultureInfo culture = C1WordDocument.GetCultureByLocaleId(l.Value);
                                if (culture == Document.CurrentCulture)
                                    break;
                                Culture = culture;
                                break;
                            case "snext":
                                NextStyleId = l.Value;
                                break;
                            default:
                                if (Paragraph.ReadControlWord(reader) || String.TryApplyControlWord(reader))
                                    continue;
                                RtfDocumentSection.SkipUnknown(reader);
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        if (((GroupToken)reader.CurrentElement).Closed)
                            return;
                        C1WordDocument.Debug(ruleStartIndex >= reader.Depth);
                        break;

                    case RtfTokenKind.Text:
                        styleName = reader.CurrentText;
                        break;

                    case RtfTokenKind.Semicolon:
                        if (styleName.Length > 0)
                            Name = styleName;
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(reader);
                        break;
                }
            }
        }
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteGroupStart();
            if (StyleId > 0)
                writer.WriteControlWordValue(this.StyleTag, StyleId);
            this.WriteParagraphProperties(writer);
            writer.WriteEmptyText();
            writer.WriteControlWordValue("snext", NextStyleId);
            writer.WriteText(Name, true, false);
            writer.WriteSemicolon();
            writer.WriteGroupEnd();
        }
        internal void WriteParagraphProperties(RtfWriter writer)
        {
            Paragraph.WriteParagraphFormat(writer);
            writer.WriteEmptyText();
            String.WriteFontProperties(writer);
            String.WriteColorAttributes(writer, false);
            String.WriteLanguage(writer);
        }

        internal void WriteWithId(RtfWriter writer)
        {
            if (StyleId > 0)
                writer.WriteControlWordValue(this.StyleTag, StyleId);
            this.WriteParagraphProperties(writer);
        }

        internal override void ReadXml(System.Xml.XmlReader reader)
        {
        }

        internal override void WriteXml(System.Xml.XmlWriter writer)
        {
            string wordMLNamespaceUri = "http://schemas.microsoft.com/office/word/2003/wordml";

            writer.WriteStartElement("w", "style", wordMLNamespaceUri);
            writer.WriteStartElement("w", "pitch", wordMLNamespaceUri);
            writer.WriteAttributeString("w", "val", wordMLNamespaceUri, "variable");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }        
        internal override void ReadText(System.IO.TextReader reader)
        {

        }

        internal override void WriteText(System.IO.TextWriter writer)
        {
        }

        internal override void Reset()
        {
            base.Reset();
            Paragraph.Reset();
            Init();
        }
        #endregion overrides
        internal override void RegisterColors(C1WordDocument word)
        {
            this.Paragraph.RegisterColors(word);
        }
        private RtfParagraph _paragraph;
    }

    /// <summary>
    /// Represents a RTF character style object.
    /// </summary>
    public class RtfCharacterStyle : RtfStyle
    {
        #region Ctors
        /// <summary>
        /// Creates a new instance of <see cref="RtfCharacterStyle"/>.
        /// </summary>
        public RtfCharacterStyle()
        {
            _stringContent = new RtfString(this);
        }
		internal RtfCharacterStyle(RtfObject owner)
			: base(owner)
		{
            _stringContent = new RtfString(this);
        }
        #endregion Ctors

        #region Public
        /// <summary>
        /// Gets the string in this style.
        /// </summary>
        public RtfString String
        {
            get
            {
                return _stringContent;
            }
        }
        #endregion Public

		#region Overrides
        internal override string StyleTag { get { return "cs"; } }
		internal override void ReadRtf(RtfReader reader)
		{
			string styleName = "";
			while (reader.ReadNextElement(false, false))
			{
				switch (reader.CurrentElementType)
				{
					case RtfTokenKind.ControlWord:
						switch (reader.CurrentControlWord)
						{
							case "additive":
							case "ssemihidden":
								break;
						}
						break;
					case RtfTokenKind.ValuedControlWord:
						ValuedControlWordToken l = (ValuedControlWordToken)reader.CurrentElement;
						if (this.StyleId == -1 && ((ControlWordToken)l).Value == this.StyleTag)
						{
							this.StyleId = l.Value;
						}
						break;
					case RtfTokenKind.Group:
					case RtfTokenKind.IgnorableGroup:
						if (((GroupToken)reader.CurrentElement).Closed)
							return;
						C1WordDocument.Debug(false);
						break;
					case RtfTokenKind.Text:
						styleName = reader.CurrentText;
						break;
					case RtfTokenKind.Semicolon:
						if (styleName.Length > 0)
							this.Name = styleName;
						break;
					case RtfTokenKind.NewLine:
						break;
					default:
						RtfDocumentSection.SkipUnknown(reader);
						break;
				}
			}
		}
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteIgnorableGroupStart();
            writer.WriteControlWordValue(this.StyleTag, StyleId);
            writer.WriteEmptyText();
            writer.WriteControlWord("additive");
            writer.WriteControlWord("ssemihidden");

            writer.WriteText(Name, true, false);
            writer.WriteSemicolon();
            writer.WriteGroupEnd();
        }
		internal override void ReadXml(System.Xml.XmlReader reader)
		{
		}
		internal override void WriteXml(System.Xml.XmlWriter writer)
		{
			string wordMLNamespaceUri = "http://schemas.microsoft.com/office/word/2003/wordml";

			writer.WriteStartElement("w", "style", wordMLNamespaceUri);
			writer.WriteStartElement("w", "pitch", wordMLNamespaceUri);
			writer.WriteAttributeString("w", "val", wordMLNamespaceUri, "variable");
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
		internal override void ReadText(System.IO.TextReader reader)
		{

		}

		internal override void WriteText(System.IO.TextWriter writer)
		{
		}

        internal override void Reset()
        {
            base.Reset();
            String.Reset();
        }
		#endregion Overrides
        internal override void RegisterColors(C1WordDocument word)
        {
            this.String.RegisterColors(word);
        }
        #region Private fields
        private RtfString _stringContent;
        #endregion
    }

    /// <summary>
    /// Represents a RTF table style object.
    /// </summary>
    public class RtfTableStyle :RtfParagraphStyle
    {
        #region Ctors
        /// <summary>
        /// Creates a new instance of <see cref="RtfTableStyle"/>.
        /// </summary>
        public RtfTableStyle()
        {
            this.Init();
        }
        internal RtfTableStyle(RtfObject owner)
            : base(owner)
        {
            this.Init();
        }
        private void Init()
        {
            _table = new RtfTable(this);
            RtfRow row = new RtfRow(_table.Rows, 1);
            _table.Rows.Add(row);
            RtfParagraph paragraph = new RtfParagraph(_table);
            RtfString stringContent = new RtfString(paragraph);
            paragraph.Add(stringContent);
            _table[0, 0].Content.Add(paragraph);
        }
        #endregion Ctors

        #region Public
        /// <summary>
        /// Gets the table in this style.
        /// </summary>
        public RtfTable Table
        {
            get
            {
                return _table;
            }
        }
        /// <summary>
        /// Gets the row in the table in this style.
        /// </summary>
        public RtfRow Row
        {
            get
            {
                return _table.Rows[0];
            }
        }
        /// <summary>
        /// Gets the cell in the table in this style.
        /// </summary>
        public RtfCell Cell
        {
            get
            {
                return _table[0, 0];
            }
        }
        /// <summary>
        /// Gets the paragraph in the table in this style.
        /// </summary>
        public override RtfParagraph Paragraph
        {
            get
            {
                return (RtfParagraph)_table[0, 0].Content[0];
            }
        }
        /// <summary>
        /// Gets the string in the table in this style.
        /// </summary>
        public override RtfString String
        {
            get
            {
                return (RtfString)((RtfParagraph)_table[0, 0].Content[0]).Content[0];
            }
        }
        #endregion Public
        #region Internal
        internal override string StyleTag { get { return "ts"; } }
        #endregion Internal
        #region Overrides
        internal override void ReadRtf(RtfReader reader)
        {
            string tableName = "";
            bool isNextRow = false;
            while (reader.ReadNextElement(false, false))
            {
                switch (reader.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        switch (reader.CurrentControlWord)
                        {
                            case "tsvertalt":
                            case "ssemihidden":
                                break;

                            case "tsrowd":
                                isNextRow = true;
                                break;

                            case "tsbrdrdgl":
                            case "tsbrdrdgr":
                            case "tsbrdrt":
                            case "tsbrdrl":
                            case "tsbrdrr":
                            case "tsbrdrb":
                            case "tsbrdrh":
                            case "tsbrdrv":
                                Table.ReadBorderSide(reader, reader.CurrentControlWord);
                                break;

                            default:
                                if (isNextRow && this.Row.ReadRtfProperty(reader) || this.Paragraph.ReadControlWord(reader) || String.TryApplyControlWord(reader))
                                    continue;
                                RtfDocumentSection.SkipUnknown(reader);
                                
                                break;
                        }
                        break;

                    case RtfTokenKind.ValuedControlWord:
                        ValuedControlWordToken l = (ValuedControlWordToken)reader.CurrentElement;
                        switch (reader.CurrentControlWord)
                        {
                            case "tscellwidthfts":
                            case "langfenp":
                                break;
                            case "ts":
                                if (StyleId != -1)
                                    break;
                                StyleId = l.Value;
                                break;
                            case "langnp":
                                System.Globalization.CultureInfo culture = C1WordDocument.GetCultureByLocaleId(l.Value);
                                if (culture == Document.CurrentCulture)
                                    break;
                                Culture = culture;
                                break;
                            case "snext":
                                NextStyleId = l.Value;
                                break;
                            default:
                                if (isNextRow && this.Row.ReadRtfProperty(reader) || this.Paragraph.ReadControlWord(reader) || String.TryApplyControlWord(reader))
                                    continue;
                                RtfDocumentSection.SkipUnknown(reader);
                                
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        if (((GroupToken)reader.CurrentElement).Closed)
                            return;
                        RtfDocumentSection.SkipUnknown(reader);
                        break;

                    case RtfTokenKind.Text:
                        tableName = reader.CurrentText;
                        isNextRow = false;
                        break;

                    case RtfTokenKind.Semicolon:
                        if (tableName.Length > 0)
                            Name = tableName;
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(reader);
                        break;
                }
            }
        }
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteIgnorableGroupStart();
            writer.WriteControlWordValue(this.StyleTag, StyleId);
            writer.WriteEmptyText();
            writer.WriteControlWord("tsrowd");
            writer.WriteControlWordValue("", 3);
            this.Row.WriteCellSpacing(writer);
            writer.WriteControlWordValue("", 1);
            writer.WriteControlWordValue("", 1);
            writer.WriteControlWordValue("", 0);
            writer.WriteControlWord("tsvertalt");
            this.Table.WriteBorderSide(writer, "");
            this.Table.WriteBorderSide(writer, "");
            this.Table.WriteBorderSide(writer, "");
            this.Table.WriteBorderSide(writer, "");
            this.Table.WriteBorderSide(writer, "");
            this.Table.WriteBorderSide(writer, "");
            this.Table.WriteBorderSide(writer, "");
            this.Table.WriteBorderSide(writer, "");
            writer.WriteEmptyText();
            this.WriteParagraphProperties(writer);
            writer.WriteEmptyText();
            writer.WriteControlWordValue("snext", NextStyleId);
            writer.WriteEmptyText();
            writer.WriteControlWord("ssemihidden");
            writer.WriteText(Name, true, false);
            writer.WriteSemicolon();
            writer.WriteGroupEnd();
        }
        internal override void ReadXml(System.Xml.XmlReader reader)
        {
        }
        internal override void WriteXml(System.Xml.XmlWriter writer)
		{
			string wordMLNamespaceUri = "http://schemas.microsoft.com/office/word/2003/wordml";

			writer.WriteStartElement("w", "style", wordMLNamespaceUri);
			writer.WriteStartElement("w", "pitch", wordMLNamespaceUri);
			writer.WriteAttributeString("w", "val", wordMLNamespaceUri, "variable");
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

        internal override void Reset()
        {
            base.Reset();
            Init();
        }
        #endregion Overrides
        #region Private fields
        private RtfTable _table;
        #endregion
        internal override void RegisterColors(C1WordDocument word)
        {
        }
    }

    /// <summary>
    /// Represents a RTF list style object.
    /// </summary>
    public class RtfListStyle : RtfStyle
    {
        #region Ctors
        /// <summary>
        /// Creates a new instance of <see cref="RtfListStyle"/>.
        /// </summary>
        public RtfListStyle()
        {
        }
        internal RtfListStyle(RtfObject owner)
            : base(owner)
        {
        }
        #endregion Ctors

        #region Overrides
        internal override string StyleTag { get { return "ls"; } }
        internal override void ReadRtf(RtfReader reader)
        {
            string tableName = "";
            while (reader.ReadNextElement(false, false))
            {
                switch (reader.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        switch (reader.CurrentControlWord)
                        {
                            case "ssemihidden":
                                break;

                            default:
                                RtfDocumentSection.SkipUnknown(reader);
                                
                                break;
                        }
                        break;

                    case RtfTokenKind.ValuedControlWord:
                        ValuedControlWordToken l = (ValuedControlWordToken)reader.CurrentElement;
                        switch (reader.CurrentControlWord)
                        {
                            case "langfenp":
                                break;
                            case "ls":
                                if (StyleId != -1)
                                    break;
                                StyleId = l.Value;
                                break;
                            case "langnp":
                                System.Globalization.CultureInfo culture = C1WordDocument.GetCultureByLocaleId(l.Value);
                                if (culture == Document.CurrentCulture)
                                    break;
                                Culture = culture;
                                break;
                            case "snext":
                                NextStyleId = l.Value;
                                break;
                            default:
                                RtfDocumentSection.SkipUnknown(reader);
                                
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        if (((GroupToken)reader.CurrentElement).Closed)
                            return;
                        RtfDocumentSection.SkipUnknown(reader);
                        break;

                    case RtfTokenKind.Text:
                        tableName = reader.CurrentText;
                        if (!tableName.EndsWith(";"))
                            break;
                        Name = (tableName.Trim(new char[] { ' ', ';' }));
                        break;

                    case RtfTokenKind.Semicolon:
                        if (tableName.Length > 0)
                            Name = tableName;
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(reader);
                        break;
                }
            }
        }
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteIgnorableGroupStart();
            writer.WriteControlWordValue(this.StyleTag, StyleId);
            writer.WriteEmptyText();
            writer.WriteText(Name, true, false);
            writer.WriteSemicolon();
            writer.WriteGroupEnd();
        }
        internal override void ReadXml(System.Xml.XmlReader reader)
        {
        }
        internal override void WriteXml(System.Xml.XmlWriter writer)
        {
            string wordMLNamespaceUri = "http://schemas.microsoft.com/office/word/2003/wordml";

            writer.WriteStartElement("w", "style", wordMLNamespaceUri);
            writer.WriteStartElement("w", "pitch", wordMLNamespaceUri);
            writer.WriteAttributeString("w", "val", wordMLNamespaceUri, "variable");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        internal override void ReadText(System.IO.TextReader reader)
        {

        }

        internal override void WriteText(System.IO.TextWriter writer)
        {
        }

        internal override void Reset()
        {
            base.Reset();
        }
        #endregion Overrides
        internal override void RegisterColors(C1WordDocument word)
        {
        }
    }
}
