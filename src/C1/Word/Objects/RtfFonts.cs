using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using C1.Util;
using C1.Word;
using C1.Word.Objects;

namespace C1.Word.Objects
{
    /// <summary>
    /// RTF Font Table (originalling {\fonttbl ...})
    /// </summary>
    public class RtfFontCollection : RtfCollection
    {
        internal RtfFontCollection(RtfDocumentSection owner)
            : base(owner)
        {
        }

        internal override void ReadRtf(RtfReader parser)
        {
            while (parser.ReadNextElement(true, false))
            {
                switch (parser.CurrentElementType)
                {
                    case RtfTokenKind.Group: {
                        if (((GroupToken)parser.CurrentElement).Closed) { return; }
                        RtfFont font = new RtfFont();
                        font.ReadRtf(parser);
                        Add(font);
                        break;
                    }
                    case RtfTokenKind.NewLine: break;
                    case RtfTokenKind.Text: break;
                }
            }
        }

        internal override void WriteRtf(RtfWriter w)
        {
            w.WriteGroupStart();
            w.WriteControlWord("");

            int n = 0;
            foreach (RtfFont font in this)
            {
                if (font.Number < n)
                    font.Number = n;
                else
                    n = font.Number;
                font.WriteRtf(w);

                n++;
            }

            w.WriteGroupEnd();
        }

        internal override void ReadXml(XmlReader r)
        {
            while (r.Read())
            {
                switch (r.NodeType)
                {
                    case XmlNodeType.Element:
                        break;
                }
            }
        }

        internal override void WriteXml(XmlWriter w)
        {
            string ns = "http://schemas.microsoft.com/office/word/2003/wordml";

            w.WriteStartElement("w",
                "fonts",
                ns);

            foreach (RtfFont font in this)
                font.WriteXml(w);

            w.WriteEndElement();
        }

        internal override void ReadText(TextReader r)
        {
        }

        internal override void WriteText(TextWriter w)
        {
        }

        /// <summary>
        /// 获取指定索引位置上的 <see cref="RtfFont"/>。
        /// </summary>
        public new RtfFont this[int index]
        {
            get { return (RtfFont)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Fetchs an RtfFont by number.
        /// RtfFont used by the RtfChars is identified only by number.
        /// </summary>
        /// <param name="number">The <see cref="RtfFont.Number"/> to match.</param>
        /// <returns>The RtfFont has the number.If there is not, the current font of the document.</returns>
        public RtfFont GetFontByNumber(int number)
        {
            foreach (RtfFont font in Entries)
            {
                if (font.Number == number)
                    return font;
            }

            int i = IndexOf(Document.CurrentFont);
            if (i != -1)
                return this[i];
            return null;
        }

        /// <summary>
        /// Gets the number of the font.
        /// A specified font is the same if the font names are the same.
        /// </summary>
        /// <param name="font">The font to get the number.</param>
        /// <returns>The number of the specified font.</returns>
        public int GetNumberByFont(Font font)
        {
            int i = IndexOf(font);
            if (i != -1)
            {
                int num = this[i].Number;
                if (num != -1)
                    return num;
                this[i].Number = i;
            }
            return i;
        }

        /// <summary>
        /// Determines whether a font is in the collection.
        /// </summary>
        /// <param name="font">The font to test for.</param>
        /// <returns>True if the font exists; otherwise, false.</returns>
        public bool Contains(Font font)
        {
            foreach (RtfFont f in Entries)
            {
                if (f.MatchesFont(font))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the index of a specified font.
        /// A specified font is the same if the font names are the same.
        /// If there is not a specified font, it's added as a new one.
        /// </summary>
        /// <param name="font">The font to locate.</param>
        /// <returns>The zero-based index of the font if found.</returns>
        public int IndexOf(Font font)
        {
            RtfFont f;
            int count = Entries.Count;
            for (int i = 0; i < count; i++)
            {
                f = (RtfFont)Entries[i];
                if (f.MatchesFont(font))
                    return i;
            }

            f = new RtfFont(font);
            Add(f);
            return count;
        }

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public override RtfCollection Clone(RtfObject owner)
        {
            if (!(owner is RtfDocumentSection))
                throw new FormatException("The owner is RTF document main section only.");

            RtfFontCollection copy = ((RtfDocumentSection)owner).FontTable;
            copy.Clear();
            for (int i = 0; i < Count; i++)
            {
                RtfFont f = (RtfFont)this[i].Clone();
                copy.Add(f);
            }
            return copy;
        }

        internal override bool ValidateItem(RtfObject obj)
        {
            if (!(obj is RtfFont))
                throw new ArgumentException("Collection for only RtfFont objects.");
            return base.ValidateItem(obj);
        }
    }

    /// <summary>
    /// In the RTF document,
    /// each RtfText, which has character data, is marked with font information.
    /// The RtfFont identify the font which is applied to the RtfText.
    /// </summary>
    /// <remarks>
    /// RtfFont is identified by the number in RTF control words.
    /// Some values (font name, charset, panose, font family)
    /// are specified in the RTF control word.
    /// For detail information, refer to the 'Microsoft® Rich Text Format (RTF)' specification.
    /// </remarks>
    public class RtfFont : RtfObject
    {
        private Font _font;
        private int _Number;
        private string _fontName;
        private byte _charset;
        private string _panose;
        private string _fontType;
        private bool _isFixedLength;
        private string _altNames;
        private FontSubSet _fontSubSet;

        #region ** constructor
        /// <summary>
        /// Creates an RTF font set from the specified font.
        /// </summary>
        /// <param name="font">The font to use for the name, size and style.</param>
        public RtfFont(Font font)
        {
            Initialize(font);
        }

        internal RtfFont()
        {
        }

        internal RtfFont(Font font, FontSubSet fss)
        {
            _fontSubSet = fss;
            Initialize(font);
        }

        private void Initialize(Font font)
        {
            _fontName = font.Name;
            if (!string.IsNullOrEmpty(font.OriginalFontName))
                _fontName = font.OriginalFontName;
            this._font = font;
            UpdateInformation(font.Style);
        }
        #endregion

        #region ** object model

        #region ** document create/modify

        /// <summary>
        /// Gets and sets the font number.
        /// This number would be set when analyzing the RTF document and outputing the RTF file.
        /// </summary>
        public int Number
        {
            get { return _Number; }
            internal set { _Number = value; }
        }

        /// <summary>
        /// Gets and sets the Windows GDI CharSet.
        /// </summary>
        public int CharSet
        {
            get { return _charset; }
            internal set { _charset = (byte)value; }
        }

        internal string FontName
        {
            get
            {
                if (_font != null)
                {
                    return _font.Name;
                }
                return _fontName;
            }
            set
            {
                _fontName = value;
            }
        }

        internal string StoredFontName
        {
            get
            {
                return _fontName;
            }
        }

        internal Font UnderlyingFont
        {
            get
            {
                if (_font == null)
                {
                    FontStyle fs = FontStyle.Regular;
                    _font = GetAproximateFont(12, fs);
                    UpdateInformation(fs);
                }
                return _font;
            }
            private set { _font = value; }
        }

        /// <summary>
        /// Fetch a font supposed that this RTFont refers. The size of the font is considered the default value.
        /// </summary>
        /// <param name="fontSize">Font size</param>
        /// <param name="style">Font style</param>
        /// <returns>The Font.</returns>
        public Font GetAproximateFont(float fontSize, FontStyle style)
        {
            return new Font(FontName, fontSize, style);
        }

        #endregion
        internal void ApplyFont(Font font)
        {
            if (!MatchesFont(font))
                throw new ArgumentException();

            UpdateInformation(font.Style, true);
            UnderlyingFont = font;
        }
        internal bool MatchesFont(Font font)
        {
            string s = font.Name;
            if (!string.IsNullOrEmpty(font.OriginalFontName))
            {
                s = font.OriginalFontName;
            }
            return _fontName.Equals(s);
        }
        #endregion

        #region ** Rtf to object
        internal override void ReadRtf(RtfReader r)
        {
            _fontName = "";
            _fontType = "nil";

            int groupLevel = r.Depth + 1;

            while (r.ReadNextElement(true, false))
            {
                switch (r.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord: {
                        ControlWordToken name = (ControlWordToken)r.CurrentElement;
                        if (groupLevel == r.Depth) {
                            switch (name.Value) {
                                case "fbidi": continue;
                                case "ftech": case "froman": case "fswiss":
                                case "fdecor": case "fmodern": case "fnil":
                                    _fontType = name.Value.Substring(1);
                                    continue;
                                default: continue;
                            }
                        }
                        switch (name.Value) {
                            case "panose":
                                if (!r.ReadNextElement(false, false)) return;
                                _panose = r.CurrentText;
                                continue;
                            case "falt":
                                if (!r.ReadNextElement(false, false)) return;
                                _altNames = r.CurrentText;
                                continue;
                            case "fname":
                                if (!r.ReadNextElement(false, false)) return;
                                _fontName = r.CurrentText;
                                continue;
                            default: continue;
                        }
                    }
                    case RtfTokenKind.Text: {
                        TextToken keyword = (TextToken)r.CurrentElement;
                        if (groupLevel == r.Depth && _fontName == "") {
                            _fontName = keyword.Value.Trim(' ', ';');
                        }
                        continue;
                    }
                    case RtfTokenKind.ValuedControlWord: {
                        ValuedControlWordToken arg = (ValuedControlWordToken)r.CurrentElement;
                        switch (r.CurrentControlWord) {
                            case "fprq": continue;
                            case "f":
                                _Number = arg.Value;
                                continue;
                            case "fcharset":
                                CharSet = (byte)arg.Value;
                                r.CharSet = (byte)arg.Value;
                                continue;
                            default: continue;
                        }
                    }
                    case RtfTokenKind.Group: {
                        GroupToken group = (GroupToken)r.CurrentElement;
                        if (groupLevel - 1 >= r.Depth && group.Closed) {
                            string s = string.IsNullOrEmpty(_fontName) ? _fontType : _fontName;
                            Font f = new Font(s, 12f, FontStyle.Regular);
                            f.GdiCharSet = _charset;
                            UnderlyingFont = f;
                            UpdateInformation(f.Style);
                            return;
                        }
                        C1WordDocument.Assert(groupLevel == 1 || !(groupLevel < r.Depth));
                        continue;
                    }
                    case RtfTokenKind.IgnorableGroup: continue;
                    case RtfTokenKind.NewLine: continue;
                    case RtfTokenKind.Semicolon: continue;
                }
                RtfDocumentSection.SkipUnknown(r);
            }
        }
        #endregion

        #region ** object to Rtf
        internal override void WriteRtf(RtfWriter w)
        {
            w.WriteGroupStart();
            w.WriteControlWordValue("f", Number);
            w.WriteControlWord("f" + FontFamily);
            if (_charset <= 1)
            {
                w.WriteControlWordValue("fcharset", 0); //default charset
            }
            else
            {
                w.WriteControlWordValue("fcharset", _charset);
            }
            if (_panose != null)
            {
                w.WriteIgnorableGroupStart();
                w.WriteControlWord("panose");
                w.WriteText(PanoseHex, true, false);
                w.WriteGroupEnd();
            }
            w.WriteText(_fontName, true, false);
            if (_altNames != null)
            {
                w.WriteIgnorableGroupStart();
                w.WriteControlWord("falt");
                w.WriteText(_altNames, true, false);
                w.WriteGroupEnd();
            }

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
            string ns = "http://schemas.microsoft.com/office/word/2003/wordml";

            w.WriteStartElement("w",
                "font",
                ns);
            w.WriteAttributeString("w",
                "name",
                ns,
                FontName);

            string altName = UnderlyingFont.OriginalFontName;
            if (!altName.Equals(FontName))
            {
                w.WriteStartElement("w",
                    "altNames",
                    ns);
                w.WriteAttributeString("w",
                    "val",
                    ns,
                    altName);
                w.WriteEndElement();
            }

            w.WriteStartElement("w",
                "panose-1",
                ns);
            w.WriteAttributeString("w",
                "val",
                ns,
                PanoseHex);
            w.WriteEndElement();

            w.WriteStartElement("w",
                "charset",
                ns);
            w.WriteAttributeString("w",
                "val",
                ns,
                UnderlyingFont.GdiCharSet.ToString("X2"));
            w.WriteEndElement();

            w.WriteStartElement("w",
                "family",
                ns);
            w.WriteAttributeString("w",
                "val",
                ns,
                "Auto");
            w.WriteEndElement();

            w.WriteStartElement("w",
                "pitch",
                ns);
            w.WriteAttributeString("w",
                "val",
                ns,
                "variable");
            w.WriteEndElement();

            w.WriteEndElement();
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

        private void UpdateInformation(FontStyle style, bool forced = false)
        {
            //ignoring style
            byte[] pan = null;
            bool ss = false;
            int family = 0;
            _isFixedLength = false;

            if (_fontSubSet == null)
            {
                try
                {
                    _fontSubSet = LookupSubSet(_font);
                }
                catch (Exception) { }
            }

            if (_fontSubSet != null)
            {
                _isFixedLength = _fontSubSet.IsFixedPitch;
                family = _fontSubSet.FamilyClass;
                ss = _fontSubSet.IsFontSpecific;
                pan = _fontSubSet.Panose;
            }
            else
            {
                //else be estimated
                int i = FontSubSet.GetBuiltInIndex(_font.Name,
                    _font.Bold, _font.Italic, false, false, false);
                if (i == 13)
                {
                    pan = DecorativePanose;
                }
                else if (i == 12)
                {
                    pan = SymbolNormalPanose;
                    ss = true;
                }
                else if (i >= 8 && i < 12)
                {
                    pan = SerifNormalPanose;
                }
                else if (i >= 4 && i < 8)
                {
                    pan = SansSerifBoldPanose;
                }
                else if (i >= 0 && i < 4)
                {
                    pan = MonoSpaceNormalPanose;
                    _isFixedLength = true;
                }
            }

            if (forced || string.IsNullOrEmpty(_fontType))
            {
                if (pan == null)
                {
                    if (_isFixedLength)
                        _fontType = "modern";
                    if (family == 0)
                        _fontType = ss ? "tech" : "roman";
                    else
                        _fontType = "swiss";
                }
                else
                {
                    switch (pan[0])
                    {
                        case 0x03: _fontType = "script"; break;
                        case 0x04: case 0x05: _fontType = "decor";break;
                        case 0x02:
                            if (_isFixedLength)
                                _fontType = "modern";
                            else
                            {
                                switch (pan[1])
                                {
                                    case 0x0B: case 0x0C: case 0x0D:
                                        _fontType = "swiss"; break;
                                    default:
                                        _fontType = ss ? "tech" : "roman";
                                        break;
                                }
                            }
                            break;
                        default:
                            _fontType = "nil";
                            break;
                    }
                }
            }

            if (forced || string.IsNullOrEmpty(_panose))
            {
                StringBuilder sb = new StringBuilder();
                if (pan != null)
                {
                    for (int i = 0; i < pan.Length; i++)
                        sb.Append(pan[i].ToString("X2"));
                    _panose = sb.ToString();
                }
            }

            if (forced || _charset <= 1)
            {
                _charset = (byte)_font.GdiCharSet;
            }
        }

        internal bool IsFixedPitch
        {
            get { return _isFixedLength; }
        }

        internal string FontFamily
        {
            get
            {
                if (string.IsNullOrEmpty(_fontType))
                {
                    UpdateInformation(FontStyle.Regular);
                }
                return _fontType;
            }
            set
            {
                _fontType = value;
            }
        }

        internal string PanoseHex
        {
            get
            {
                if (string.IsNullOrEmpty(_panose))
                {
                    UpdateInformation(FontStyle.Regular);
                }
                return _panose;
            }
            set
            {
                _panose = value;
            }
        }

        internal static FontSubSet LookupSubSet(Font font)
        {
            return FontSubSet.GetFontSubSet(new FontKey(font.Name, font.Bold, font.Italic));
        }
        internal static string GetDisplayName(Font font)
        {
            string s = font.OriginalFontName;
            if (!string.IsNullOrWhiteSpace(s))
                return s;
            return font.Name;
        }

        /// <summary>
        /// Converts an RtfFont to the font it refers to.
        /// </summary>
        /// <param name="rtfFont">The RtfFont to convert.</param>
        public static implicit operator Font(RtfFont rtfFont)
        {
            return rtfFont.UnderlyingFont;
        }

        #region ** GDI

        private static byte[] SerifNormalPanose =
            { 0x02, 0x02, 0x06, 0x03, 0x05, 0x04, 0x05, 0x02, 0x03, 0x04 };
        private static byte[] SerifBoldPanose =
            { 0x02, 0x0B, 0x05, 0x02, 0x04, 0x02, 0x04, 0x02, 0x02, 0x03 };
        private static byte[] SansSerifBoldPanose =
            { 0x02, 0x0B, 0x06, 0x04, 0x02, 0x02, 0x02, 0x02, 0x02, 0x04 };
        private static byte[] DecorativePanose =
            { 0x05, 0x03, 0x01, 0x02, 0x01, 0x05, 0x09, 0x06, 0x07, 0x03 };
        private static byte[] SymbolNormalPanose =
            { 0x05, 0x05, 0x01, 0x02, 0x01, 0x07, 0x06, 0x02, 0x05, 0x07 };
        private static byte[] MonoSpaceNormalPanose =
            { 0x02, 0x07, 0x03, 0x09, 0x02, 0x02, 0x05, 0x02, 0x04, 0x04 };

        #endregion

    }
}

internal class DocumentInfo : C1.Word.Objects.RtfObject, C1.Word.IC1WordInfo
{
    private const string DefaultAuthor = "C1Word";

    private string _title;
    private string _author;
    private string _operator;
    private DateTime _creationTime;
    private DateTime _revisionTime;
    private string _subject;
    private string[] _keywords;
    private string _company;
    private string _manager;
    private string _comment;
    private int _version;

    #region ** constructor

    internal DocumentInfo(RtfDocumentSection section)
        : base((RtfObject)section)
    {
        Initialize();
    }

    private void Initialize()
    {
        _title = "Unknown";
        _author = _operator = DefaultAuthor;
        _creationTime = _revisionTime = DateTime.Now;
    }

    #endregion

    #region ** object model

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Title"]/*' />
    [DefaultValue("Unknown")]
    public string Title
    {
        get { return _title != null ? _title : ""; }
        set { _title = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Author"]/*' />
    [DefaultValue(DefaultAuthor)]
    public string Author
    {
        get { return _author != null ? _author : ""; }
        set { _author = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Operator"]/*' />
    [DefaultValue(DefaultAuthor)]
    public string Operator
    {
        get { return _operator != null ? _operator : ""; }
        set { _operator = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="CreationTime"]/*' />
    public DateTime CreationTime
    {
        get { return _creationTime; }
        set { _creationTime = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="RevisionTime"]/*' />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DateTime RevisionTime
    {
        get { return _revisionTime; }
        set { _revisionTime = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Subject"]/*' />
    [DefaultValue("")]
    public string Subject
    {
        get { return _subject != null ? _subject : ""; }
        set { _subject = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Keywords"]/*' />
    public string[] Keywords
    {
        get { return _keywords != null ? _keywords : new string[0]; }
        set { _keywords = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Company"]/*' />
    [DefaultValue("")]
    public string Company
    {
        get { return _company != null ? _company : ""; }
        set { _company = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Manager"]/*' />
    [DefaultValue("")]
    public string Manager
    {
        get { return _manager != null ? _manager : ""; }
        set { _manager = value; }
    }

    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Comment"]/*' />
    [DefaultValue("")]
    public string Comment
    {
        get { return _comment != null ? _comment : ""; }
        set { _comment = value; }
    }


    /// <include file='docs\C1WordInfo.xml' path='C1SuprtfInfo/Property[@name="Version"]/*' />
    [DefaultValue(0)]
    public int Version
    {
        get { return _version; }
        set { _version = value; }
    }

    #endregion

    #region* analyze rtf

    internal override void ReadRtf(RtfReader r)
    {
        string keyword = "";
        int groupLevel = r.Depth;
        while (r.ReadNextElement(true, false))
        {
            switch (r.CurrentElementType)
            {
                case RtfTokenKind.ControlWord: {
                    ControlWordToken name = (ControlWordToken)r.CurrentElement;
                    switch (name.Value) {
                        case "creatim":
                            RtfDateTime tc = new RtfDateTime();
                            tc.ReadRtf(r);
                            _creationTime = tc.Timestamp;
                            break;
                        case "revtim":
                            RtfDateTime tr = new RtfDateTime();
                            tr.ReadRtf(r);
                            _revisionTime = tr.Timestamp;
                            break;
                        default: keyword = name.Value; break;
                    }
                    break;
                }
                case RtfTokenKind.Text: {
                    TextToken text = (TextToken)r.CurrentElement;
                    switch (keyword) {
                        case "title": _title = text.Value; break;
                        case "author": _author = text.Value; break;
                        case "operator": _operator = text.Value; break;
                        case "subject": _subject = text.Value; break;
                        case "keywords": _keywords = text.Value.Split(',', ';'); break;
                        case "company": _company = text.Value; break;
                        case "manager": _manager = text.Value; break;
                        case "doccomm": _comment = text.Value; break;
                    }
                    break;
                }
                case RtfTokenKind.ValuedControlWord:
                    ValuedControlWordToken arg = (ValuedControlWordToken)r.CurrentElement;
                    if (r.CurrentControlWord == "version") {
                        _version = arg.Value;
                    }
                    break;
                case RtfTokenKind.Group:
                    if (groupLevel > r.Depth
                        && ((GroupToken)r.CurrentElement).Closed) {
                        return;
                    }
                    C1WordDocument.Assert(groupLevel <= r.Depth);
                    break;
                case RtfTokenKind.IgnorableGroup: break;
                case RtfTokenKind.NewLine: break;
                case RtfTokenKind.Semicolon: break;
            }
        }
    }

    #endregion

    #region* output rtf

    internal override void WriteRtf(RtfWriter w)
    {
        w.WriteGroupStart();
        w.WriteControlWord("info");

        if (Title.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("title");
            w.WriteText(Title, true, false);
            w.WriteGroupEnd();
        }
        if (Author.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("author");
            w.WriteText(Author, true, false);
            w.WriteGroupEnd();
        }
        if (Operator.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("operator");
            w.WriteText(Operator, true, false);
            w.WriteGroupEnd();
        }

        w.WriteGroupStart();
        w.WriteControlWord("creatim");
        new RtfDateTime(CreationTime).WriteRtf(w);
        w.WriteGroupEnd();

        w.WriteGroupStart();
        w.WriteControlWord("revtim");
        new RtfDateTime(RevisionTime).WriteRtf(w);
        w.WriteGroupEnd();

        if (Subject.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("subject");
            w.WriteText(Subject, true, false);
            w.WriteGroupEnd();
        }
        if (Keywords.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("keywords");
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Keywords.Length; i++)
            {
                string word = Keywords[i];
                if (word == null || word.Trim().Length == 0)
                    continue;
                if (i > 0)
                    sb.Append(',');
                sb.Append(word.Trim());
            }
            w.WriteText(sb.ToString(), true, false);
            w.WriteGroupEnd();
        }
        if (_version != 0)
        {
            w.WriteGroupStart();
            w.WriteControlWordValue("version", _version);
            w.WriteGroupEnd();
        }

        if (Company.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("company");
            w.WriteText(Company, true, false);
            w.WriteGroupEnd();
        }
        if (Manager.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("manager");
            w.WriteText(Manager, true, false);
            w.WriteGroupEnd();
        }
        if (Comment.Length > 0)
        {
            w.WriteGroupStart();
            w.WriteControlWord("doccomm");
            w.WriteText(Comment, true, false);
            w.WriteGroupEnd();
        }

        w.WriteGroupEnd();
    }

    #endregion

    #region* analyze XAML

    internal override void ReadXml(XmlReader r)
    {
        while (r.Read())
        {
            switch (r.NodeType)
            {
                case XmlNodeType.Element:
                    switch (r.LocalName)
                    {
                        case "Title": _title = r.ReadString(); break;
                        case "Author": _author = r.ReadString(); break;
                        case "Created":
                            RtfDateTime tc = new RtfDateTime();
                            tc.ReadXml(r);
                            _creationTime = tc.Timestamp;
                            break;
                        case "LastSaved":
                            RtfDateTime tr = new RtfDateTime();
                            tr.ReadXml(r);
                            _revisionTime = tr.Timestamp;
                            break;
                        case "Company": _company = r.ReadString(); break;
                    }
                    break;
            }
        }
    }

    #endregion

    #region * output Xaml

    internal override void WriteXml(XmlWriter w)
    {
        string ns = "urn:schemas-microsoft-com:office:office";

        w.WriteStartElement("o",
            "DocumentProperties",
            ns);

        if (Title != null && Title.Length > 0)
        {
            w.WriteStartElement("o",
                "Title",
                ns);
            w.WriteString(Title);
            w.WriteEndElement();
        }
        if (Author != null && Author.Length > 0)
        {
            w.WriteStartElement("o",
                "Author",
                ns);
            w.WriteString(Author);
            w.WriteEndElement();

            w.WriteStartElement("o",
                "LastAuthor",
                ns);
            w.WriteString(Author);
            w.WriteEndElement();
        }

        w.WriteStartElement("o",
            "Created",
            ns);
        new RtfDateTime(CreationTime).WriteXml(w);
        w.WriteEndElement();

        w.WriteStartElement("o",
            "LastSaved",
            ns);
        new RtfDateTime(RevisionTime).WriteXml(w);
        w.WriteEndElement();

        if (Company != null && Company.Length > 0)
        {
            w.WriteStartElement("o",
                "Company",
                ns);
            w.WriteString(Company);
            w.WriteEndElement();
        }

        w.WriteEndElement();
    }
    #endregion

    #region** JSON to object

    internal override void ReadText(TextReader tr)
    {
    }

    #endregion

    #region** object to JSON

    internal override void WriteText(TextWriter tw)
    {
    }

    #endregion

    internal override void Reset()
    {
        base.Reset();
        Initialize();
    }
}
