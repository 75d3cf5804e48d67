using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Text;
using System.Globalization;
using System.Drawing;

namespace C1.Word.Objects
{
  /// <summary>
  /// Represents collection and properties of objects (such as text or pictures) making up a paragraph.
  /// </summary>
  public class RtfParagraph : RtfFilledObject ,IRtfContent,IEnumerable, IDocumentContent, IContent
  {
    /// <summary>
    /// Specifies the default vertical distance between lines (in points).
    /// </summary>
    public const float DefaultSpaceBetweenLines = 12;

    private RtfParagraphContent _objs;
    private int _ls = -1;
    private RtfParagraphStyle _style;
    private RtfHorizontalAlignment _algn;
    private C1.Util.Font _font;
    private Color _foreClr;
    private float _fi;
    private float _le = 0.0f;
    private float _ri;
    private float _sb;
    private float _sa;
    private float _sl;
    private float _lead;
    private float _height;
    private int _itap;
    private int _ilListId;
    private int _ilListLevel;
    private bool _clipped;
    private bool _wordWrap;
    private bool _pageBreakBefore;
    private RtfTextFlow _textFlow;
    private List<float> _txIndents;
    private float _width;

    /// <summary>
    /// Initializes a new instance of the RtfParagraph class.
    /// </summary>
    public RtfParagraph()
    {
      _objs = new RtfParagraphContent(this);
      _txIndents = new List<float>();
      Init();
    }
    /// <summary>
    /// Initializes a new instance of the RtfParagraph class.
    /// </summary>
    /// <param name="owner">The owner of created paragraph object.</param>
    public RtfParagraph(RtfObject owner)
      : base(owner)
    {
      _objs = new RtfParagraphContent(this);
      _txIndents = new List<float>();
      Init();
    }

    private void Init()
    {
      _sl = DefaultSpaceBetweenLines;
      _textFlow = RtfTextFlow.LeftToRight;
      _algn = RtfHorizontalAlignment.Undefined;
      _foreClr = System.Drawing.Color.FromArgb(0, 0, 0, 0);
      _wordWrap = _clipped = true;
      _ilListLevel = _ilListId = -1;
      _itap = 0;
      _font = null;
    }

    /// <summary>
    /// Gets or sets the indent (in points) of the first line in the paragraph relative 
    /// to the left indent.
    /// </summary>
    public float FirstLineIndent
    {
      get { return _fi; }
      set { _fi = value; }
    }

    /// <summary>
    /// Gets or sets the indent from the left margin like <see cref="RtfParagraph.LeftIndent">LeftIndent</see> 
    /// measured in character widths.  Character width is font's width of the "0" (zero) character.
    /// The default value is -1 which means that characters indent is not set.
    /// </summary>
    public int LeftChars
    {
      get { return _ls; }
      set { _ls = value; }
    }

    /// <summary>
    /// Gets or sets the paragraph's left indent (in points), the distance between the paragraph and the left margin.
    /// </summary>
    public float LeftIndent
    {
      get { return _le; }
      set { _le = value; }
    }

    /// <summary>
    /// Gets or sets the right indent (in points) of the paragraph.
    /// </summary>
    public float RightIndent
    {
      get { return _ri; }
      set { _ri = value; }
    }

    /// <summary>
    /// Gets or sets the amount of space (in points) before the paragraph.
    /// </summary>
    public float SpacesBefore
    {
      get { return _sb; }
      set { _sb = (value > 0) ? value : 0.0001f; }
    }

    /// <summary>
    /// Gets or sets the amount of space (in points) after the paragraph.
    /// </summary>
    public float SpacesAfter
    {
      get { return _sa; }
      set { _sa = (value > 0) ? value : 0.0001f; }
    }

    /// <summary>
    /// Gets or sets the vertical distance between lines (in points) for paragraphs having 
    /// <see cref="RtfParagraphContent">Content</see>
    /// with multiple lines.
    /// If value equals to <see cref="DefaultSpaceBetweenLines"/> (12) then default line spacing is used.
    /// </summary>
    public float SpaceBetweenLines
    {
      get { return _sl; }
      set { _sl = value; }
    }

    /// <summary>
    /// Gets or sets the set of all tab indents (in points) 
    /// supported by this paragraph indentation properties.
    /// </summary>
    public float[] TabIndents
    {
      get
      {
        if (_txIndents == null)
        {
          return new float[0];
        }
        return _txIndents.ToArray();
      }
      set
      {
        if (value == null || value.Length == 0)
        {
          _txIndents = null;
          return;
        }
        if (_txIndents == null)
        {
          _txIndents = new List<float>();
        }

        for (int i = 0; i < value.Length; i++)
        {
          if (i < _txIndents.Count)
          {
            _txIndents[i] = value[i];
          }
          else
          {
            _txIndents.Add(value[i]);
          }
        }
        _txIndents.RemoveRange(value.Length, _txIndents.Count - value.Length);
        _txIndents.Sort();
      }
    }

    #region Object Model

    /// <summary>
    /// Gets a collection of objects defining the contents of the paragraph.
    /// </summary>
    public RtfParagraphContent Content
    {
      get { return _objs; }
    }

    /// <summary>
    /// Gets or sets paragraph style.
    /// </summary>
    public RtfParagraphStyle Style
    {
      get { return _style; }
      set { _style = value; }
    }

    /// <summary>
    /// Gets or sets the font to be used as a default font for containing <see cref="Font">paragraph</see>
    /// strings and other cell objects which does not have their own font settings.
    /// If the font is not set then the default document font is used.
    /// </summary>
    public C1.Util.Font Font
    {
      get
      {
        if (_font == null)
        {
          if (_style == null)
          {
            return Document.DefaultFont;
          }
          else
          {
            return _style.Paragraph.Font;
          }
        }
        else
        {
          return _font;
        }
      }
      set
      {
        _font = value;
      }
    }

    /// <summary>
    /// Gets or sets the foreground color of the paragraph.
    /// </summary>
    public Color ForeColor
    {
      get
      {
        if (RtfColor.IsEmpty(_foreClr))
        {
          return System.Drawing.Color.FromArgb(0xFF, 0, 0, 0);
        }
        return _foreClr;
      }
      set
      {
        if (_foreClr != value)
        {
          foreach (RtfObject obj in _objs)
          {
            RtfString str = obj as RtfString;
            if (str != null)
            {
              str.ForeColor = value;
            }
          }
          _foreClr = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the horizontal alignment of the paragraph.
    /// </summary>
    public RtfHorizontalAlignment Alignment
    {
      get
      {
        if (_style != null && (_style.Paragraph.Alignment != RtfHorizontalAlignment.Undefined))
        {
          return _style.Paragraph.Alignment;
        }
        return _algn;
      }
      set { Document.CurrentAlignment = _algn = value; }
    }

    /// <summary>
    /// Gets or sets the distance between lines (in points) when more than one line of text is displayed.
    /// </summary>
    public float Leading
    {
      get { return _lead; }
      set { _lead = value; }
    }
    /// <summary>
    /// Gets a value indicating whether or not the paragraph height is clipped when it overflows the table cell for the paragraph content.
    /// </summary>
    public bool Clipped
    {
      get { return _clipped; }
      set { _clipped = value; }
    }
    /// <summary>
    /// Gets or sets a value indicating whether or not text wraps to a new line in paragraph
    /// if paragraph width overflows the table cell for the paragraph content.
    /// The default value is true.
    /// </summary>
    public bool WordWrap
    {
      get { return _wordWrap; }
      set { _wordWrap = value; }
    }

    /// <summary>
    /// Gets or sets true if there will be a page break before the paragaph.
    /// </summary>
    public bool PageBreakBefore
    {
      get
      {
        return _pageBreakBefore;
      }
      set
      {
        _pageBreakBefore = value;
      }
    }

    internal string PlainText
    {
      get
      {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (object obj in Content)
        {
          if (obj is RtfString)
          {
            sb.Append(((RtfString)obj).Text);
          }
          else
          {
            sb.Append(Environment.NewLine);
          }
        }
        return sb.ToString();
      }
    }

    internal int CellDepth
    {
      get
      {
        if (_itap > 1)
        {
          //the _itap value is calculated for parent row if any
          return _itap;
        }
        //investigate if this paragrapgh is located in the nested table
        return Owner.CountAncestors(typeof(RtfCell));
      }
    }
    /// <summary>
    /// Gets or sets text flow direction for paragraph.
    /// </summary>
    public RtfTextFlow TextFlow
    {
      get { return _textFlow; }
      set { _textFlow = value; }
    }

    internal int ListId2
    {
      get { return _ilListId; }
    }

    internal int ListLevel2
    {
      get { return _ilListLevel; }
    }

    /// <summary>
    /// Defines height of the paragraph.
    /// </summary>
    public float Height
    {
      get { return _height; }
      set { _height = value; }
    }

    internal float MeasuredWidth
    {
      get { return _width; }
      set { _width = value; }
    }

    internal bool IsBlank
    {
      get
      {
        foreach (var obj in _objs)
        {
          RtfString str = obj as RtfString;
          if (str == null || str.Text != "")
          {
            return false;
          }
        }
        return true;
      }
    }

    #endregion

    internal CultureInfo ContentCulture
    {
      get
      {
        CultureInfo def = Document.DocumentCulture;
        CultureInfo res = def;
        foreach (var obj in _objs)
        {
          RtfString str = obj as RtfString;
          if (str != null)
          {
            if (res != def && res != str.Culture)
            {
              return def;
            }
            res = str.Culture;
          }
        }
        return res;
      }
    }

    /// <summary>
    /// Gets the current object of the paragraph content.
    /// </summary>
    public RtfObject Current
    {
      get { return _objs.Current; }
    }

    /// <summary>
    /// Gets the number of objects in the paragraph content.
    /// </summary>
    public int Count
    {
      get { return _objs.Count; }
    }

    /// <summary>
    /// Adds an object to the paragraph content.
    /// </summary>
    /// <param name="obj">The object to add.</param>
    public void Add(RtfObject obj)
    {
      _objs.Add(obj);
    }

    /// <summary>
    /// Returns an enumerator that iterates through the paragraph content.
    /// </summary>
    /// <returns>An enumerator of the paragraph content objects.</returns>
    public IEnumerator GetEnumerator()
    {
      return _objs.GetEnumerator();
    }

    internal bool TryGetListInfo(out int listId, out int level)
    {
      listId = -1;
      level = -1;
      var lt = RtfListType.None;
      bool same = false;
      //check for external list number text
      if (ParagraphOwner != null)
      {
        List<RtfListText> lst = ParagraphOwner.Content.CollectListTexts(this, true);
        if (lst.Count == 1)
        {
          level = lst[0].ListLevel;
          listId = lst[0].ListId;
          return true;
        }
      }

      //check for paragraph lists
      same = false;
      var content = Content;
      if (content != null)
      {
        foreach (RtfListText lt2 in content.GetListTexts(false))
        {
          if (listId < 0 && level < 0)
          {
            listId = lt2.ListId;
            lt = lt2.ListType;
            level = lt2.ListLevel;
            same = true;
          }
          else
          {
            if (listId > 0 && lt2.ListId <= 0 && lt2.ListLevel <= 0)
            {
              lt2.ListId = listId;
              lt2.ListLevel = level;
            }
            else
            {
              if (lt < lt2.ListType && level == lt2.ListLevel)
              {
                lt2.ListLevel = level + 1;
              }
              if (listId != lt2.ListId || level != lt2.ListLevel)
              {
                same = false;
              }
            }
          }
        }
      }
      return same;
    }

    internal bool ReadControlWord(RtfReader reader)
    {
      if (ReadFillingColor(reader, ""))
      {
        return true;
      }
      if (ReadShadingPattern(reader, ""))
      {
        return true;
      }
      ValuedControlWordToken n = reader.CurrentElement as ValuedControlWordToken;
      if (n != null)
      {
        switch (reader.CurrentControlWord)
        {
          case "fi":
            _fi = (float)n.Value / 20;
            return true;
          case "li":
            _le = (float)n.Value / 20;
            return true;
          case "ri":
            _ri = (float)n.Value / 20;
            return true;
          case "sb":
            _sb = (float)n.Value / 20;
            return true;
          case "sa":
            _sa = (float)n.Value / 20;
            return true;
          case "sl":
            _sl = (float)n.Value / 20;
            return true;
          case "tx":
            if (_txIndents == null)
            {
              _txIndents = new List<float>();
            }
            _txIndents.Add((float)n.Value / 20);
            return true;
          case "slmult": /* ignoring */
            return true;
          case "rin": /* ignoring */
            return true;
          case "lin": /* ignoring */
            return true;
          case "itap":
            _itap = n.Value;
            return true;
          case "insrsid": /* ignoring */
            return true;
          case "ls":
            _ilListId = n.Value;
            break;
          case "ilvl":
            _ilListLevel = n.Value;
            break;
        }
      }
      else
      {
        if (reader.CurrentElement is ControlWordToken)//rtfkeyword
        {
          switch (reader.CurrentControlWord)
          {
            case "ql":
              Alignment = reader.Document.CurrentAlignment = RtfHorizontalAlignment.Left;
              return true;
            case "qc":
              Alignment = reader.Document.CurrentAlignment = RtfHorizontalAlignment.Center;
              return true;
            case "qr":
              Alignment = reader.Document.CurrentAlignment = RtfHorizontalAlignment.Right;
              return true;
            case "qj":
              Alignment = reader.Document.CurrentAlignment = RtfHorizontalAlignment.Justify;
              return true;
            case "brdrt":
            case "brdrl":
            case "brdrb":
            case "brdrr":
              ReadBorderSide(reader, reader.CurrentControlWord);
              return true;
            case "cgrid":
            case "aspalpha":
            case "aspnum":
            case "faauto":
            case "adjustright":
            case "nowidctlpar":
            case "widctlpar":
            case "loch":
            case "hich":
              return true;
          }
        }
      }
      return false;
    }

    internal override void ReadRtf(RtfReader reader)
    {
      RtfString str = null;
      int pos = reader.Depth;
      _ilListLevel = _ilListId = -1;
      try
      {
        while (reader.ReadNextElement(false, true))
        {
          if (reader.IsFormatting)
          {
            str = _objs.AddTextRun(reader, str);
            continue;
          }

          switch (reader.CurrentElementType)
          {
            case RtfTokenKind.NewLine:
              continue;
            case RtfTokenKind.Text:
              continue;
            case RtfTokenKind.ControlWord:
              switch (reader.CurrentControlWord)
              {
                case "intbl":
                  continue;
                case "plain":
                  Init();
                  reader.CurrentFont = Document.DefaultFont; //reset to doc paragraphs font (not current table cell font)
                  reader.CurrentColor = Document.DefaultForeColor; //reset to doc paragraphs background color (not current table cell color)
                  continue;
                case "pard":
                  if (_objs.Count <= 0)
                  {
                    continue;
                  }
                  reader.RepeatNextElement();
                  return;
                case "trowd":
                case "field":
                case "cell":
                case "page":
                case "tqr":
                case "listtext":
                case "nestcell":
                case "nesttableprops":
                case "column":
                  reader.RepeatNextElement();
                  return;
                case "par":
                  Add((str != null) ? str : new RtfString(_objs));
                  if (CellOwner != null) continue;
                  return;
                default:
                  if (ReadControlWord(reader))
                  {
                    continue;
                  }
                  if (RtfContent.ReadContentItem(reader, this, ref _objs))
                  {
                    continue;
                  }
                  RtfDocumentSection.SkipUnknown(reader);
                  break;
              }
              break;
            case RtfTokenKind.ValuedControlWord:
              if (ReadControlWord(reader))
              {
                continue;
              }
              RtfDocumentSection.SkipUnknown(reader);
              break;
            case RtfTokenKind.Group:
            case RtfTokenKind.IgnorableGroup:
              GroupToken group = reader.CurrentElement as GroupToken;
              if (pos > reader.Depth && group.Closed)
              {
                return;
              }
              break;
            default: //skip all unknown parameters
              RtfDocumentSection.SkipUnknown(reader);
              break;
          }
        }
      }
      finally
      {
        _font = reader.GetFontAt(pos);
      }
    }

    internal override void WriteRtf(RtfWriter writer)
    {
      writer.WriteControlWord("pard");
      RtfCell theCell = CellOwner;
      if (theCell != null)
      {
        writer.WriteControlWord("intbl");
        int itap = CountAncestors(typeof(RtfCell));
        if (itap > 1)
        {
          writer.WriteControlWordValue("itap", itap);
        }
      }
      else
      {
        writer.WriteControlWord("plain");
      }
      if (string.IsNullOrEmpty(Style?.Name))
      {
        writer.WriteControlWord("");
        int ls, lvl;
        if (TryGetListInfo(out ls, out lvl))
        {
          //listtext must be only one for paragraph, filter is not required here
          RtfListTable lst = Document.DocumentSection.ListTable;
          RtfListTemplate lt = lst != null && lst.Count > 0 ? lst[0] as RtfListTemplate : null;
          if (lt != null && lvl >= 0 && lvl < lt.Count)
          {
            lt[lvl].LevelParagraph.WriteParagraphFormat(writer);
          }
        }
        else
        {
          WriteParagraphFormat(writer);
        }
        if (_pageBreakBefore)
        {
          writer.WriteControlWord("pagebb");
        }
        base.WriteRtf(writer);
      }
      else
      {
        Style.WriteWithId(writer);
      }
      if (_font != null)
      {
        if (Style == null || !_font.Equals(Style?.Paragraph.Font))
        {
          RtfString.WriteFontAttributes(writer, Document, _font, RtfUnderlineStyle.None);
        }
      }
      Color fgc = ForeColor;
      if (!RtfColor.IsEmpty(fgc) && !RtfColor.IsBlack(fgc))
      {
        if (Style == null || fgc != Style?.Paragraph.ForeColor)
        {
          writer.WriteControlWordValue("cf", 1 + Document.AddColorRef(fgc));
        }
      }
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
      writer.WriteEmptyText();
      _objs.WriteRtf(writer);

      if (!(this is RtfListText))
      {
        if (theCell != null)
        {
          int idx = theCell.Content.Count;
          if ((idx == 0 || theCell.Content[idx - 1] != this)
            && !(_objs.Current is RtfString str && str.Text == ""))
          {
            writer.WriteControlWord("par");
          }
        }
        else if (!(_objs.Current is RtfString str && str.Text == ""))
        {
          writer.WriteControlWord("par");
        }
      }
    }

    internal void WriteParagraphFormat(RtfWriter writer)
    {
      switch (Alignment)
      {
        case RtfHorizontalAlignment.Left:
          writer.WriteControlWord("ql");
          break;
        case RtfHorizontalAlignment.Center:
          writer.WriteControlWord("qc");
          break;
        case RtfHorizontalAlignment.Right:
          writer.WriteControlWord("qr");
          break;
        case RtfHorizontalAlignment.Justify:
          writer.WriteControlWord("qj");
          break;
        default:
          writer.WriteControlWord("ql");
          break;
      }
      writer.WriteEmptyText();
      if (_fi != _le)
      {
        writer.WriteControlWordValue("fi", _fi);
      }
      writer.WriteControlWordValue("li", _le);
      writer.WriteControlWordValue("ri", _ri);
      if (_sb > 0)
      {
        writer.WriteControlWordValue("sb", _sb);
      }
      if (_sa > 0)
      {
        writer.WriteControlWordValue("sa", _sa);
      }
      if (_sl != DefaultSpaceBetweenLines)
      {
        writer.WriteControlWordValue("sl", _sl);
      }
      if (_txIndents != null && _txIndents.Count > 0)
      {
        writer.WriteControlWordValue("slmult", 1);
        foreach (float tx in _txIndents)
        {
          writer.WriteControlWordValue("tx", tx);
        }
      }

      //*** rare properties for never documents
      writer.WriteControlWord("aspalpha");
      writer.WriteControlWord("faauto");
      writer.WriteEmptyText();

      if (_font != null)
      {
        writer.WriteControlWordValue("fs", (int)(_font.Size * 2));
      }

      Color fgc = ForeColor;
      if (!RtfColor.IsBlack(fgc))
      {
        writer.WriteControlWordValue("cf", 1 + Document.AddColorRef(fgc));
      }

      CultureInfo cul = ContentCulture;
      writer.WriteControlWordValue("lang", cul.TextInfo.LCID);
      writer.WriteControlWordValue("langfe", cul.TextInfo.LCID);
      if (_font != null)
      {
        int ff = Document.DocumentSection.FontTable.IndexOf(_font);
        writer.WriteControlWord("loch");
        writer.WriteControlWordValue("af", ff);
        writer.WriteControlWord("hich");
        writer.WriteControlWordValue("af", ff);
      }
    }

    internal override void ReadXml(XmlReader reader)               {      }
    internal override void WriteXml(XmlWriter writer)
    {
      string ns = "http://schemas.microsoft.com/office/word/2003/wordml";
      writer.WriteStartElement("w", "p", ns);
      if (_objs.Count > 0)
      {
        RtfString[] strings = _objs.Entries.OfType<RtfString>().ToArray();
        writer.WriteStartElement("w", "pPr", ns);
        if (strings.Length > 0)
          RtfString.WriteRunProperties(writer, Document, strings);
        writer.WriteEndElement();
        _objs.WriteXml(writer);
      }
      writer.WriteEndElement();
    }

    internal override void ReadText(TextReader reader)          {      }
    internal override void WriteText(TextWriter writer)
    {
      _objs.WriteText(writer);
      writer.WriteLine();
    }

    /// <summary>
    /// Gets a value indicating whether the paragraph is empty or not.
    /// A paragraph is never considered empty, so this property always returns false.
    /// </summary>
    public override bool IsEmpty
    {
      get { return false; }
    }
    #region ICloneable Members

    /// <summary>
    /// Clones this <i>RtfParagraph</i> object.
    /// </summary>
    /// <returns>A clone of this <i>RtfParagraph</i> object.</returns>
    /// <seealso cref="RtfObject.Clone">RtfObject.Clone Method</seealso>
    public override RtfObject Clone()
    {
      RtfObject obj = base.Clone();
      ((RtfParagraph)obj)._objs = new RtfParagraphContent(obj);
      ((RtfParagraph)obj)._txIndents = _txIndents == null ? null : new List<float>(_txIndents);
      return obj;
    }

    #endregion

    internal override void Reset()
    {
      base.Reset();
      _objs.Clear();
      _txIndents?.Clear();
      Init();
    }

    internal override void RegisterColors(C1WordDocument document)
    {
      _objs.RegisterColors(document);
      base.RegisterColors(document);
      if (_style != null && !string.IsNullOrEmpty(_style.Name) && !(document.DocumentSection.Styles.Contains(_style)))
      {
        _style.RegisterColors(document);
        document.DocumentSection.Styles.Add(_style);
      }
      if (_font != null) document.SetFont(_font, true);
    }

    #region SetContent members

    /// <summary>
    /// Returns the <see cref="Font">font</see> which is common for all containing <see cref="RtfString">strings</see>
    /// or <see cref="Font">paragraph</see> font if no common font found among the containing <see cref="RtfString">strings</see>.
    /// </summary>
    internal C1.Util.Font GetEffectiveFont()
    {
      C1.Util.Font font = null;
      foreach (object o in _objs)
      {
        RtfString str = o as RtfString;
        if (str != null)
        {
          if (font != null && str.fontOverride != null && font != str.fontOverride)
          {
            return Font; //different fonts
          }
          font = str.fontOverride;
        }
      }
      return (font != null) ? font : Font;
    }

    /// <summary>
    /// Returns the <see cref="P:C1.Word.RtfString.ForeColor">foreground color</see> of the <see cref="RtfString">string</see> or foreground color
    /// if the <see cref="RtfParagraphContent">cell content</see> contains <b>only one</b> <see cref="RtfString">string</see>.
    /// </summary>
    internal System.Drawing.Color GetEffectiveForeColor()
    {
      Color clr = ForeColor;
      foreach (object o in _objs)
      {
        RtfString str = o as RtfString;
        if (str != null)
        {
          if (!RtfColor.IsBlack(clr) && clr != str.ForeColor)
          {
            return ForeColor; //different colors
          }
          clr = str.ForeColor;
        }
      }
      return clr;
    }

    /// <summary>
    /// Returns the <see cref="P:C1.Word.RtfString.BackColor">background color</see> of the <see cref="RtfString">string</see>
    /// (or <b>Transparent</b> if the <see cref="RtfParagraphContent">cell content</see> contains <b>only one</b> <see cref="RtfString">string</see>).
    /// </summary>
    internal System.Drawing.Color GetEffectiveBackColor()
    {
      Color clr = System.Drawing.Color.FromArgb(0, 255, 255, 255);
      foreach (object o in _objs)
      {
        RtfString str = o as RtfString;
        if (str != null)
        {
          if (!RtfColor.IsTransparent(clr) && clr != str.BackColor)
          {
            return System.Drawing.Color.FromArgb(0, 255, 255, 255); //different colors
          }
          clr = str.BackColor;
        }
      }
      return clr;
    }
    #endregion
  }
}
