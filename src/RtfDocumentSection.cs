/*
 * Represents the whole document: it keeps the header tables (fonts, colors, styles, lists,
 * bookmarks, revision IDs, latent-style settings, document info and generator name) next to the
 * section content it inherits. While RTF is parsed, ApplyControlWord routes each header word to
 * its table, replacing that table with one freshly read from the stream. WriteRtf emits the header
 * in a fixed order, followed by page size, margins and the body. WriteXml produces a
 * WordprocessingML 2003 file, and ReadText turns plain lines into paragraphs. Clear and Reset put
 * the tables and settings back to the constructor's defaults.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using System.Xml;
using C1.Util;
using C1.Word;
using C1.Word.Objects;

internal class RtfDocumentSection : RtfSection
{
    /// <summary>
    /// Generator name written in \generator until another is read or set.
    /// </summary>
    private const string DocumentSource = "C1.Word";

    private DocumentInfo _documentProperties;
    private string _generatorProvider;
    private RtfListTable _rtfListTable;
    private RtfFontCollection _rtfFontCollection;
    private RtfColorCollection _rtfColorCollection;
    private RtfStyleCollection _rtfStyleCollection;
    private int _latentstylemax;
    private bool _latentstyleLocked;
    private List<int> _rsidTable;
    private int _rsidRoot;
    internal RtfBookmarkCollection bookmarkCollection;
    private int _docLanguageID;
    private int _docCodePageID;

    private CultureInfo _docCulture;

    /// <summary>
    /// Backs Revision; Add also raises it when quick notification is on.
    /// </summary>
    private int _version;

    private C1WordDocument _document;

    #region constructor

    /// <summary>
    /// Every table except the list table is created here, so only _rtfListTable can be null; it
    /// appears when a \listtable is read or ListTable is set.
    /// </summary>
    internal RtfDocumentSection(C1WordDocument document)
    {
        _document = document;

        _rsidTable = new List<int>();
        _documentProperties = new DocumentInfo(this);
        _rtfFontCollection = new RtfFontCollection(this);
        _rtfColorCollection = new RtfColorCollection(this);
        _rtfStyleCollection = new RtfStyleCollection(this);
        bookmarkCollection = new RtfBookmarkCollection();

        this.Initialize();
    }

    private void Initialize()
    {
        _docLanguageID = 0x0409;
        _version = 1;
        _generatorProvider = DocumentSource;
    }
    #endregion constructor

    #region properties

    /// <summary>
    /// Setting the revision also notifies the document of a change.
    /// </summary>
    public int Revision
    {
        get { return _version; }
        set
        {
            _version = value;
            _document.NotificationChanged();
        }
    }

    /// <summary>
    /// Always reports 1; the setter stores nothing and only rejects values above 1 with
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int Version
    {
        get { return 1; }
        set
        {
            if (value > Version)
                throw new ArgumentOutOfRangeException("Not support version.");
        }
    }

    public int AnsiCodePage
    {
        get { return _docCodePageID; }
        set { _docCodePageID = value; }
    }

    internal RtfListTable ListTable
    {
        get { return _rtfListTable; }
        set { _rtfListTable = value; }
    }

    internal RtfFontCollection FontTable { get { return _rtfFontCollection; } }

    internal RtfColorCollection RtfColorsTable { get { return _rtfColorCollection; } }

    internal RtfStyleCollection Styles { get { return _rtfStyleCollection; } }

    internal RtfBookmarkCollection Bookmarks { get { return bookmarkCollection; } }

    internal DocumentInfo Info { get { return _documentProperties; } }

    internal string Generator { get { return _generatorProvider; } set { _generatorProvider = value; } }

    /// <summary>
    /// Set from \deflang. When none was set, or the ID was not a known culture, the current UI
    /// culture is used.
    /// </summary>
    internal CultureInfo Culture
    {
        get
        {
            return _docCulture == null ? CultureInfo.CurrentUICulture : _docCulture;
        }
        set
        {
            _docCulture = value;
        }
    }

    /// <summary>
    /// The getter hands out a new array, so edits to it do not reach the table; setting null leaves
    /// the table empty.
    /// </summary>
    internal int[] Rsids
    {
        get { return _rsidTable.ToArray(); }
        set
        {
            _rsidTable.Clear();
            if (value != null)
                _rsidTable.AddRange(value);
        }
    }

    internal int LatentStyleMax
    {
        get { return _latentstylemax; }
        set { _latentstylemax = value; }
    }

    internal bool LatentStyleLockedDefault
    {
        get { return _latentstyleLocked; }
        set { _latentstyleLocked = value; }
    }

    #endregion properties

    #region operation
    /// <summary>
    /// With quick notification the revision counter rises on each add. An object already in the
    /// section is added as a clone, so the same instance is never held twice.
    /// </summary>
    public override void Add(RtfObject obj)
    {
        if (Document.QuickNotification)
            ++_version;
        if (this.Contains(obj))
        {
            base.Add(obj.Clone());
            return;
        }
        base.Add(obj);
    }

    /// <summary>
    /// Handles document-level header words after the inherited handler declines them. It returns
    /// true when the word was consumed and false to hand it back to the caller. Table words replace
    /// the current table with one read from the stream, so a second \fonttbl or \colortbl overrides
    /// the first.
    /// </summary>
    internal override bool ApplyControlWord(RtfReader rtf)
    {
        if (base.ApplyControlWord(rtf))
            return true;    // processed inherited.

        switch (rtf.CurrentElementType)
        {
            case RtfTokenKind.ControlWord:
                #region rtf control keyword

                string name = rtf.CurrentControlWord;

                if (name == "ansi") break;

                if (name == "fonttbl")
                {
                    ReadFontTable(rtf);
                    break;
                }

                else if (name == "colortbl")
                {
                    _rtfColorCollection = new RtfColorCollection(this);
                    _rtfColorCollection.ReadRtf(rtf);
                    break;
                }

                else if (name == "stylesheet")
                {
                    _rtfStyleCollection = new RtfStyleCollection(this);
                    _rtfStyleCollection.ReadRtf(rtf);
                    break;
                }

                else if (name == "listtable")
                {
                    _rtfListTable = new RtfListTable(this);
                    _rtfListTable.ReadRtf(rtf);
                    break;
                }

                else if (name == "listoverridetable")
                {
                    // \listoverridetable merges into the list table read earlier; if no \listtable
                    // came first, nothing is read here.
                    if (_rtfListTable != null)
                        _rtfListTable.ReadRtf(rtf);
                    break;
                }

                else if (name == "latentstyles")
                {
                    // Collects \lsdstimax and \lsdlockeddef (nonzero means locked) and stops at
                    // the first element that is neither one of these words nor blank text.
                    while (rtf.ReadNextElement(false, false))
                    {
                        if (rtf.CurrentControlWord == "latentstyles")
                            continue;
                        if (rtf.CurrentControlWord == "lsdstimax")
                            _latentstylemax = ((ValuedControlWordToken)rtf.CurrentElement).Value;
                        else if (rtf.CurrentControlWord == "lsdlockeddef")
                            _latentstyleLocked = ((ValuedControlWordToken)rtf.CurrentElement).Value != 0 ? true : false;
                        else if (!rtf.IsBlankText)
                            break;  // the other is pass
                    }
                }

                else if (name == "rsidtbl")
                {
                    // Appends \rsid values in reading order until the first other non-blank
                    // element.
                    while (rtf.ReadNextElement(false, false))
                    {
                        if (rtf.CurrentControlWord == "rsidtbl")
                            continue;
                        if (rtf.CurrentControlWord == "rsid")
                            _rsidTable.Add(((ValuedControlWordToken)rtf.CurrentElement).Value);
                        else if (!rtf.IsBlankText)
                            break;
                    }
                }

                else if (name == "info")
                {
                    _documentProperties = new DocumentInfo(this);
                    _documentProperties.ReadRtf(rtf);
                }

                else if (name == "generator")
                {
                    // The generator name arrives as one text token, e.g. "C1.Word ;" is trimmed to
                    // "C1.Word". The next token is read to consume a separate semicolon; anything
                    // else is returned to the reader with RepeatNextElement.
                    C1WordDocument.Assert(rtf.ReadNextElement(false, false));
                    _generatorProvider = rtf.CurrentText.Trim(' ', ';');      // Erase adding space and ;(sig;).
                    C1WordDocument.Assert(rtf.ReadNextElement(false, false));   // Read more token
                    if (rtf.CurrentElementType != RtfTokenKind.Semicolon)
                        rtf.RepeatNextElement();
                }

                else if ((name == "footerr") || (name == "userprops") ||
                    name == "revtbl")
                {
                    // These groups are skipped whole, and nothing from them is kept.
                    RtfContent.SkipGroup(rtf);
                }

                // Default property, tag...
                else
                {
                    return false;
                }
                #endregion

                break;
            case RtfTokenKind.ValuedControlWord:
                ValuedControlWordToken token = (ValuedControlWordToken)rtf.CurrentElement;
                string word = rtf.CurrentControlWord;

                if (word == "rsidroot")
                    _rsidRoot = token.Value;
                else if (word == "deflang")
                {
                    // A positive \deflang builds the culture. An ID that CultureInfo cannot
                    // resolve throws an ArgumentException, which leaves the culture unset, and
                    // zero or negative values keep the previous culture.
                    _docLanguageID = token.Value;
                    if (_docLanguageID > 0)
                    {
                        try { _docCulture = new CultureInfo(_docLanguageID); }
                        catch (ArgumentException) { _docCulture = null; }
                    }
                }
                else if (word == "ansicpg")
                {
                    _docCodePageID = token.Value;
                }
                else if ((word == "rtf") || (word == "uc") || (word == "deff") || (word == "deflangfe"))   // Property and tag
                {
                }
                else
                    return false;   // not used

                break;
        }

        return true;
    }

    /// <summary>
    /// Replaces the font table. When the new table is not empty, its first font becomes the
    /// document's default and current font, and the reader's font state is updated with it.
    /// </summary>
    private void ReadFontTable(RtfReader rtf)
    {
        _rtfFontCollection = new RtfFontCollection(this);
        _rtfFontCollection.ReadRtf(rtf);
        if (_rtfFontCollection.Count > 0)
        {
            // Used default font is initialize document font in section.
            Document.DefaultFont = (C1.Util.Font)_rtfFontCollection[0];
            Document.SetFont(Document.DefaultFont, false);
            rtf.SetFontUpTo(Document.DefaultFont, 2);
        }
    }

    // A font table written with a blank name word is an anonymous group of groups ("{{\f0...}...}"):
    // such a group, met before any content or font table, is read as the font table.
    internal void ReadAnonymousGroup(RtfReader rtf)
    {
        // Applies only while the section has no content and no fonts. The peeked element is pushed
        // back so ReadFontTable sees it, and a font table is read only when that element is an
        // opening group.
        if (Count > 0 || _rtfFontCollection.Count > 0 || !rtf.ReadNextElement(false, false))
            return;
        rtf.RepeatNextElement();
        if (rtf.CurrentElementType == RtfTokenKind.Group && !((GroupToken)rtf.CurrentElement).Closed)
            ReadFontTable(rtf);
    }

    /// <summary>
    /// Writes the document group. The code page comes from the current culture and both default
    /// languages from the document's current culture, not from the values read with \ansicpg and
    /// \deflang. Latent styles, the rsid table and the list table are written only when present
    /// (max above 0, table not empty, list table not null). The generator, info, page size and
    /// margins are always written, followed by the inherited body.
    /// </summary>
    internal override void WriteRtf(RtfWriter rtf)
    {
        rtf.WriteGroupStart();

        rtf.WriteControlWordValue("rtf", 1);
        rtf.WriteControlWord("ansi");
        rtf.WriteControlWordValue("ansicpg", CultureInfo.CurrentCulture.TextInfo.ANSICodePage);
        rtf.WriteControlWordValue("deff", 0);
        rtf.WriteControlWord("nouicompat");

        // Use the last document culture table.
        System.Globalization.CultureInfo cultureTable = Document.CurrentCulture;
        rtf.WriteControlWordValue("deflang", cultureTable.TextInfo.LCID);
        rtf.WriteControlWordValue("deflangfe", cultureTable.TextInfo.LCID);

        _rtfFontCollection.WriteRtf(rtf);
        _rtfColorCollection.WriteRtf(rtf);
        _rtfStyleCollection.WriteRtf(rtf);

        if (_latentstylemax > 0)
        {
            rtf.WriteIgnorableGroupStart();
            rtf.WriteControlWord("latentstyles");
            rtf.WriteControlWordValue("lsdstimax", _latentstylemax);
            rtf.WriteControlWordValue("lsdlockeddef", _latentstyleLocked ? 1 : 0);
            rtf.WriteGroupEnd();
        }

        if (_rsidTable.Count > 0)
        {
            rtf.WriteIgnorableGroupStart();
            rtf.WriteControlWord("rsidtbl");
            rtf.WriteEmptyText();
            foreach (int e in _rsidTable)
                rtf.WriteControlWordValue("rsid", e);
            rtf.WriteGroupEnd();
        }

        if (_rtfListTable != null)
            _rtfListTable.WriteRtf(rtf);

        rtf.WriteIgnorableGroupStart();
        rtf.WriteControlWord("generator");
        rtf.WriteText(_generatorProvider, true, false);
        rtf.WriteSemicolon();
        rtf.WriteGroupEnd();

        _documentProperties.WriteRtf(rtf);

        // Paper width and height are capped at 1580, while margins are written unchanged.
        rtf.WriteControlWordValue("paperw", Math.Min(this.PageSize.Width, 1580f));
        rtf.WriteControlWordValue("paperh", Math.Min(this.PageSize.Height, 1580f));
        rtf.WriteControlWordValue("margl", this.LeftMargin);
        rtf.WriteControlWordValue("margr", this.RightMargin);
        rtf.WriteControlWordValue("margt", this.TopMargin);
        rtf.WriteControlWordValue("margb", this.BottomMargin);
        rtf.WriteEmptyText();

        // The body goes inside the same outer group, so the closing brace after it ends the
        // document.
        base.WriteRtf(rtf);

        rtf.WriteGroupEnd();
    }

    /// <summary>
    /// Walks every node and calls DumpXmlNode on each; an element's attributes are visited right
    /// after the element.
    /// </summary>
    internal override void ReadXml(XmlReader reader)
    {
        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                DumpXmlNode(reader);

                // attribute
                while (reader.MoveToNextAttribute())
                    DumpXmlNode(reader);
            }
            else
                DumpXmlNode(reader);
        }
    }

    /// <summary>
    /// Writes a standalone WordprocessingML 2003 document: the declaration, the mso-application
    /// instruction and the wordDocument root with its namespace declarations. Document properties
    /// and fonts follow, then a body holding one wx:sect with the content and an empty w:sectPr.
    /// The four WriteEndElement calls close sectPr, sect, body and the root in reverse order of
    /// opening.
    /// </summary>
    internal override void WriteXml(XmlWriter writer)
    {
        string newLineString = Environment.NewLine;

        writer.WriteStartDocument(true);
        writer.WriteWhitespace(newLineString);

        writer.WriteProcessingInstruction("mso-application", "progid=\"Word.Document\"");
        writer.WriteWhitespace(newLineString);

        string wNamespace = "http://schemas.microsoft.com/office/word/2003/wordml";
        writer.WriteStartElement("w", "wordDocument", wNamespace);
        string xmlns = "http://www.w3.org/2000/xmlns/";
        string wxNamespace = "http://schemas.microsoft.com/office/word/2003/auxHint";
        writer.WriteAttributeString("xmlns", "w", xmlns, "http://schemas.microsoft.com/office/word/2003/wordml");
        writer.WriteAttributeString("xmlns", "v", xmlns, "urn:schemas-microsoft-com:vml");
        writer.WriteAttributeString("xmlns", "w10", xmlns, "urn:schemas-microsoft-com:office:word");
        writer.WriteAttributeString("xmlns", "s1", xmlns, "http://schemas.microsoft.com/schemaLibrary/2003/core");
        writer.WriteAttributeString("xmlns", "aml", xmlns, "http://schemas.microsoft.com/aml/2001/core");
        writer.WriteAttributeString("xmlns", "wx", xmlns, wxNamespace);
        writer.WriteAttributeString("xmlns", "o", xmlns, "urn:schemas-microsoft-com:office:office");
        writer.WriteAttributeString("xmlns", "dt", xmlns, "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        writer.WriteAttributeString("w", "macrosPresent", wNamespace, "no");
        writer.WriteAttributeString("w", "embeddedObjPresent", wNamespace, "no");
        writer.WriteAttributeString("w", "ocxPresent", wNamespace, "no");
        writer.WriteAttributeString("xml", "space", "http://www.w3.org/XML/1998/namespace", "preserve");

        // write document properties
        _documentProperties.WriteXml(writer);

        _rtfFontCollection.WriteXml(writer);

        writer.WriteStartElement("w", "body", wNamespace);
        writer.WriteStartElement("wx", "sect", wxNamespace);

        Content.WriteXml(writer);

        writer.WriteStartElement("w", "sectPr", wNamespace);
        writer.WriteEndElement();   // </w:sectPr>
        writer.WriteEndElement();   // </wx:sect>.
        writer.WriteEndElement();   // </w:body>;

        writer.WriteEndElement();   // </w:wordDocument>
        writer.WriteEndDocument();
    }

    /// <summary>
    /// Each line read becomes one paragraph holding a single string in Courier New at 10 points.
    /// Empty input adds nothing, and line breaks are not kept as text.
    /// </summary>
    internal override void ReadText(TextReader reader)
    {
        string lineText;
        Font currentFont = new Font("Courier New", 10.0f);

        while ((lineText = reader.ReadLine()) != null)
        {
            RtfParagraph paragraph = new RtfParagraph(this);
            paragraph.Add(new RtfString(lineText, currentFont));
            this.Add(paragraph);
        }
    }

    internal override void WriteText(TextWriter writer)
    {
        base.WriteText(writer);
    }
    #endregion operation

    #region member
    /// <summary>
    /// Clears the content, then Reset empties every table.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        this.Reset();
    }

    public override C1WordDocument Document
    {
        get { return _document; }
    }

    /// <summary>
    /// Empties the tables, drops the list table and zeroes the latent-style settings and the
    /// culture. Initialize then restores the default language ID, revision 1 and the generator
    /// name.
    /// </summary>
    internal override void Reset()
    {
        base.Reset();

        _rsidTable.Clear();
        _documentProperties.Reset();
        _rtfFontCollection.Clear();
        _rtfColorCollection.Clear();
        _rtfStyleCollection.Clear();
        bookmarkCollection.Clear();
        _rtfListTable = null;
        _latentstylemax = 0;
        _latentstyleLocked = false;
        _docCulture = null;

        Initialize();
    }

    /// <summary>
    /// Registers the colors of styles, lists and content. With an empty font table, Times New Roman
    /// at 12 points is set on the document.
    /// </summary>
    internal override void RegisterColors(C1WordDocument document)
    {
        _rtfStyleCollection.RegisterColors(document);
        if (_rtfListTable != null)
        {
            _rtfListTable.RegisterColors(document);
        }
        base.RegisterColors(document);
        if (_rtfFontCollection.Count == 0)
        {
            C1.Util.Font font = new C1.Util.Font("Times New Roman", 12.0f);
            document.SetFont(font, true);
        }
    }
    #endregion member

    #region internal
    // An unknown ignorable destination ({\*\word ...}) is skipped with its group; any other unknown word alone.
    internal static void SkipUnknown(RtfReader reader)
    {
        if (reader.IsDestination)
            RtfContent.SkipGroup(reader);
    }
    /// <summary>
    /// Formats one node as "-- " per depth level, then node type, name, prefix, namespace and value
    /// separated by "|"; the WordML namespace is left blank. For example, element w:body at depth 1
    /// in that namespace with no value gives "-- Element|w:body|w||".
    /// </summary>
    internal static void DumpXmlNode(XmlReader reader)
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder();

        // depth
        for (int d = 0; d < reader.Depth; d++)
            s.Append("-- ");

        s.Append(reader.NodeType.ToString());
        s.Append('|').Append(reader.Name);
        s.Append('|').Append(reader.Prefix).Append('|');
        string ns = reader.NamespaceURI;
        if (!ns.Equals("http://schemas.microsoft.com/office/word/2003/wordml"))
            s.Append(ns);
        s.Append('|').Append(reader.Value);
    }
    #endregion internal
}
