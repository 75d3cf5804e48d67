using System;
using C1.Util;
using System.Globalization;
using Color = System.Drawing.Color;
using System.IO;
using System.Xml;
namespace C1.Word.Objects
{
	/// <summary>
	/// Represents a segment of text in a paragraph with the same font and format. 
	/// </summary>
	public class RtfString : RtfObject, IParagraphContent, IContent
	{
		internal Font fontOverride;
		private string _text;
		private CultureInfo _culture;
		private bool _outline;
		private bool _subscript;
		private bool _superscript;
		private RtfUnderlineStyle _underline;
		private float _expand;
		private Color _foreColor;
		private Color _backColor;
		private float _borderWidth;
		private Color _borderColor;
		private int _fontNumber;
		private float _fontSize;
		private FontStyle _fontStyle;
		private RtfBorderStyle _borderStyle;
		private bool _isEastAsia;
		
		/// <summary>
		/// Creates a new <see cref="String"/> with the specified text and the default overall document font.
		/// </summary>
		/// <param name="text">Content.</param>
		public RtfString(string text) :
			this(null, text, null, 0)
		{
		}
		
		/// <summary>
		/// Creates a new <see cref="String"/> with the specified text and the specified font.
		/// </summary>
		public RtfString(string text, Font font) :
			this(null, text, font, 0)
		{
		}
		
		/// <summary>
		/// Creates a new <see cref="String"/> with the specified text, font and underline style.
		/// </summary>
		public RtfString(string text, Font font, RtfUnderlineStyle underline) :
			this(null, text, font, underline)
		{
		}
		
		/// <summary>
		/// Creates a new RtfString with the default text and attributes.
		/// </summary>
		/// <param name="document">The word document this string will live in.</param>
		internal RtfString(RtfObject document) :
			this(document, "", null, 0)
		{
		}
		
		/// <summary>
		/// Creates a new <see cref="RtfString"/> with the specified text, attributes and document.
		/// </summary>
		/// <param name="document">The word document this string will live in.</param>
		/// <param name="text">The string contents.</param>
		/// <param name="font">The font used for this string, or null.</param>
		private RtfString(RtfObject document, string text, Font font, RtfUnderlineStyle underline):
			base(document)
		{
			Init();

			_text = text;
			fontOverride = font;
			_underline = underline;
			if (fontOverride != null && _underline == RtfUnderlineStyle.None && fontOverride.Underline)
			{
				_underline = RtfUnderlineStyle.Single;
			}
		}

		private void Init()
		{
			_borderStyle = RtfBorderStyle.Single;
			_underline = RtfUnderlineStyle.None;
			_fontStyle = FontStyle.Regular;
			_backColor = Color.FromArgb(0, 255, 255, 255);
			_borderColor = Color.FromArgb(255, 0, 0, 0);
			_foreColor = Color.FromArgb(0, 0, 0, 0);
			_borderWidth = 0f;
			_fontNumber = -1;
			_fontSize = 12f;
		}
		/// <summary>
		/// Gets or set the text.
		/// </summary>
		public string Text
		{
			get
			{
				if (_text == null)
					return string.Empty;
				return _text;
			}
			set
			{
				_text = value;
			}
		}
		/// <summary>
		/// Gets or set the font.
		/// </summary>
		public Font Font
		{
			get
			{
				if (fontOverride == null)
				{
					if (ParagraphOwner == null)
						return Document.CurrentFont;
					return ParagraphOwner.Font;
				}
				return fontOverride;
			}
			set
			{
				fontOverride = value;
			}
		}
        /// <summary>
        /// Gets or sets the culture info.
        /// </summary>
		public CultureInfo Culture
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
        /// <summary>
        /// Gets or sets the underline style.
        /// </summary>
		public RtfUnderlineStyle Underline
		{
			get
			{
				return _underline;
			}
			set
			{
				_underline = value;
			}
		}
        /// <summary>
        /// Gets or sets a value indicating whether the attributes are east asia encoding.
        /// </summary>
		public bool IsEastAsia
		{
			get
			{
				return _isEastAsia;
			}
			set
			{
				_isEastAsia = value;
			}
		}
        /// <summary>
        /// Gets or sets a value indicating whether this paragraph is outline.
        /// </summary>
		public bool IsOutline
		{
			get
			{
				return _outline;
			}
			set
			{
				_outline = value;
			}
		}
        /// <summary>
        /// Gets or sets a value indicating whether the attributes are invisible.
        /// </summary>
		public bool IsInvisible
		{
			get
			{
				return _underline == RtfUnderlineStyle.Hidden;
			}
			set
			{
				if (value)
				{
					_underline = RtfUnderlineStyle.Hidden;
				}
				else
				{
					_underline = RtfUnderlineStyle.None;
				}
			}
		}
        /// <summary>
        /// Gets or sets the expand width in characters.
        /// </summary>
		public float Expand
		{
			get
			{
				return _expand;
			}
			set
			{
				_expand = value;
			}
		}
        /// <summary>
        /// Gets or sets a value indicating whether whether the character is in superscripted form.
        /// </summary>
		public bool Superscript
		{
			get
			{
				return _superscript;
			}
			set
			{
				_superscript = value;
			}
		}
        /// <summary>
        /// Gets or sets a value indicating whether whether the character is in subscripted form.
        /// </summary>
		public bool Subscript
		{
			get
			{
				return _subscript;
			}
			set
			{
				_subscript = value;
			}
		}
        /// <summary>
        /// Gets or sets the color used to display text.
        /// </summary>
		public Color ForeColor
		{
			get
			{
				if (RtfColor.IsEmpty(_foreColor))
				{
					RtfParagraph p = ParagraphOwner;
					if (p != null)
						return p.ForeColor;
					return Color.FromArgb(255, 0, 0, 0);
				}
				return _foreColor;
			}
			set
			{
				_foreColor = value;
			}
		}
        /// <summary>
        /// Gets or sets the color displayed as the background color.
        /// </summary>
		public Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
			}
		}
        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
		public float BorderWidth
		{
			get
			{
				return _borderWidth;
			}
			set
			{
				_borderWidth = value;
			}
		}
        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				_borderColor = value;
			}
		}
        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
		public RtfBorderStyle BorderStyle
		{
			get
			{
				return _borderStyle;
			}
			set
			{
				_borderStyle = value;
			}
		}

		/// <summary>
		/// Gets the paragraph owner.
		/// </summary>
		public RtfParagraph Paragraph
		{
			get
			{
				RtfParagraphContent content = Owner as RtfParagraphContent;
				if (content == null)
				{
					return null;
				}
				return content.Owner as RtfParagraph;
			}
		}
        /// <summary>
        /// Compares the attributes of the specified string with the attributes held by the current instance and determines whether the attributes are equal.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>Returns true if the attributes of <b>RtfString</b> are equal; otherwise, false.</returns>
		public bool IsEqualAttributes(RtfString other)
		{
			if (fontOverride != other.fontOverride)
				return false;
			if (_underline != other._underline)
				return false;
			if (_foreColor != other._foreColor)
				return false;
			if (_backColor != other._backColor)
				return false;
			if (_superscript != other._superscript)
				return false;
			if (_subscript != other._subscript)
				return false;
			if (_outline != other._outline)
				return false;
			if (_expand != other._expand)
				return false;
			if (_borderWidth != other._borderWidth)
				return false;
			if (_borderColor != other._borderColor)
				return false;
			if (_borderStyle != other._borderStyle)
				return false;
			bool rtf1 = IsRightToLeft(_text);
			bool p1 = IsPunctuation(_text);
			bool rtf2 = IsRightToLeft(other._text);
			bool p2 = IsPunctuation(other._text);
			if (rtf1)
			{
				if (!rtf2 || !p2)
					return false;
			}
			if (rtf2)
			{
				if (!rtf1 || !p1)
					return false;
			}
			return true;
		}
		internal void ApplyText(string text)
		{

		}

		// RDF keyword handlers
		internal void ApplyFormatting(RtfReader reader, Font font)
		{
			string fn = RtfFont.GetDisplayName(font);
			if (_fontNumber != -1)
			{
				RtfFont def = reader.Document.DocumentSection.FontTable.GetFontByNumber(_fontNumber);
				fn = def.StoredFontName;
				font = def.UnderlyingFont;
			}
			if (_fontSize > 0)
			{
				if (font.Size != _fontSize || font.Style != _fontStyle)
				{
					font = new Font(fn, _fontSize, _fontStyle) { GdiCharSet = font.GdiCharSet, GdiVerticalFont = font.GdiVerticalFont };
				}
			}
			if (font != reader.Document.CurrentFont)
			{
				reader.Document.SetFont(font, false);
				reader.CurrentFont = fontOverride = font;
			}
			reader.CurrentColor = ForeColor;
		}
		internal bool TryApplyControlWord(RtfReader reader)
		{
			ValuedControlWordToken kw = reader.CurrentElement as ValuedControlWordToken;
			if (kw != null)
			{
				switch (reader.CurrentControlWord)
				{
					case "f":
						_fontNumber = kw.Value;
						return true;
					case "fs":
						_fontSize = (float)kw.Value / 2f;
						return true;
					case "b":
						if (kw.Value == 0)
							_fontStyle &= ~FontStyle.Bold;
						else
							_fontStyle |= FontStyle.Bold;
						return true;
					case "i":
						if (kw.Value == 0)
							_fontStyle &= ~FontStyle.Italic;
						else
							_fontStyle |= FontStyle.Italic;
						return true;
					case "strike":
						if (kw.Value == 0)
							_fontStyle &= ~FontStyle.Strikeout;
						else
							_fontStyle |= FontStyle.Strikeout;
						return true;
					case "up":
						_superscript = kw.Value != 0;
						return true;
					case "dn":
						_subscript = kw.Value != 0;
						return true;
					case "lang":
						CultureInfo c = C1WordDocument.GetCultureByLocaleId(kw.Value);
						reader.Document.CurrentCulture = _culture = c;
						reader.SaveState();
						return true;
					case "langfe":
					case "langnp":
					case "langfenp":
						return true;
					case "cf":
						if (kw.Value > 0)
							ForeColor = Document.GetColor(kw.Value - 1);
						return true;
					case "highlight":
						if (kw.Value > 0)
							BackColor = Document.GetColor(kw.Value - 1);
						return true;
					case "expnd":
						return true;
					case "expndtw":
						_expand = (float)kw.Value / 20f;
						return true;
					case "insrsid":
						return true;
					default: break;
				}
			}
			else if (reader.CurrentElement is ControlWordToken)
			{
				// Character property.
				string pname = reader.CurrentControlWord;
				switch (pname)
				{
					case "b":
						_fontStyle |= FontStyle.Bold;
						return true;
					case "i":
						_fontStyle |= FontStyle.Italic;
						return true;
					case "strike":
						_fontStyle |= FontStyle.Strikeout;
						return true;
					case "ul":
						_underline = RtfUnderlineStyle.Single;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulw":
						_underline = RtfUnderlineStyle.ByWord;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "v":
						_underline = RtfUnderlineStyle.Hidden;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulth":
						_underline = RtfUnderlineStyle.Thick;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "uld":
						_underline = RtfUnderlineStyle.Dotted;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulthd":
						_underline = RtfUnderlineStyle.DottedHeavy;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "uldb":
						_underline = RtfUnderlineStyle.Double;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "uldash":
						_underline = RtfUnderlineStyle.Dash;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulthdash":
						_underline = RtfUnderlineStyle.DashedHeavy;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulldash":
						_underline = RtfUnderlineStyle.DashLong;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulthldash":
						_underline = RtfUnderlineStyle.DashLongHeavy;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "uldashd":
						_underline = RtfUnderlineStyle.DotDash;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulthdashd":
						_underline = RtfUnderlineStyle.DotDashHeavy;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "uldashdd":
						_underline = RtfUnderlineStyle.DotDotDash;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulthdashdd":
						_underline = RtfUnderlineStyle.DotDotDashHeavy;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulwave":
						_underline = RtfUnderlineStyle.Wave;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulhwave":
						_underline = RtfUnderlineStyle.WavyHeavy;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ululdbwave":
						_underline = RtfUnderlineStyle.WavyDouble;
						_fontStyle |= FontStyle.Underline;
						return true;
					case "ulnone":
						_underline = RtfUnderlineStyle.None;
						_fontStyle &= ~FontStyle.Underline;
						return true;
					case "outl":
						_outline = true;
						return true;
					case "super":
						_superscript = true;
						return true;
					case "sub":
						_subscript = true;
						return true;
					case "hich":
					case "cgrid":
						return true;
				}
			}
			return false;
		}
		internal override void ReadRtf(RtfReader reader)
		{
			int level = reader.Depth;
			Reset();
			_culture = Document.CurrentCulture;
			if (fontOverride == null)
				fontOverride = Font;
			_fontStyle = fontOverride.Style;
			_fontSize = (float)fontOverride.Size;
			_fontNumber = -1;
			_foreColor = reader.CurrentColor;

			bool onexit = true;
			while (onexit)
			{
				switch (reader.CurrentElementType)
				{
					case RtfTokenKind.Text:
						string txt = reader.CurrentText;
						if (txt.Length > 0)
						{
							for (int i = 0; i < txt.Length; i++)
							{
								_text += txt[i];
							}
							if (reader.ReadNextElement(false, false))
							{
								if (reader.CurrentElementType == RtfTokenKind.Text)
									continue;
								else if (reader.CurrentElementType == RtfTokenKind.Semicolon)
									_text += ";";
								else
									reader.RepeatNextElement();
								return;
							}
							return;
						}
						break;
					case RtfTokenKind.ControlWord:
						switch (reader.CurrentControlWord)
						{
							case "chbrdr":
								C1WordDocument.Assert(reader.ReadNextElement(false, false));
								_borderStyle = C1WordDocument.DecodeBorderStyle(reader.CurrentControlWord);
								break;
							// stop reading the string
							case "shpgrp":
							case "shppict":
							case "cell":
							case "page":
							case "column":
							case "line":
							case "bkmkstart":
							case "bkmkend":
							case "par":
							case "pict":
							case "field":
							case "listtext":
								{
									reader.RepeatNextElement();
									return;
								}
							case "ql":
							case "qr":
							case "qj":
							case "qc":
								{
									reader.RepeatNextElement();
									if (Owner is RtfParagraphContent)
									{
										if (((RtfParagraphContent)Owner).ParagraphOwner.ReadControlWord(reader))
											reader.ReadNextElement(false, false);
									}
									else
									{
										return;
									}
									break;
								}
							default:
								{
									// Handle a RDF kewords.
									if (TryApplyControlWord(reader))
										ApplyFormatting(reader, fontOverride);
									break;
								}
						}
						break;
					case RtfTokenKind.ValuedControlWord:
						ValuedControlWordToken rdfProp = (ValuedControlWordToken)reader.CurrentElement;
						switch (reader.CurrentControlWord)
						{
							case "brdrw":
								_borderWidth = (float)rdfProp.Value / 20f;
								break;
							case "brdrcf":
								_borderColor = Document.GetColor(rdfProp.Value - 1);
								break;
							default:
								// Handle a RDF kewords.
								if (TryApplyControlWord(reader))
									ApplyFormatting(reader, fontOverride);
								break;
						}
						break;
					case RtfTokenKind.NewLine:
					case RtfTokenKind.Semicolon:
						RtfDocumentSection.SkipUnknown(reader);
						break;
					case RtfTokenKind.Group:
					case RtfTokenKind.IgnorableGroup:
						GroupToken info = (GroupToken)reader.CurrentElement;
						if (level > reader.Depth && info.Closed)
						{
							// Exit when exit current paragraph by '\par'.
							return;
						}
						C1WordDocument.Assert(level <= reader.Depth);
						break;
					default: // ignore any other codes
						RtfDocumentSection.SkipUnknown(reader);
						break;
				}
				onexit = reader.ReadNextElement(false, true);
			}
		}

		internal override void WriteRtf(RtfWriter writer)
		{
			writer.WriteGroupStart();
			string seg = (_text != null) ? _text : String.Empty;
			RtfParagraph p = ParagraphOwner;
			RtfListText l = p as RtfListText;
			if (l != null)
				p = l.ParagraphOwner;
			RtfParagraphStyle sty = p != null ? p.Style : null;
			if (((sty == null) || String.IsNullOrEmpty(sty.Name)))
			{
				// Output this style data if text has style information.
				this.WriteFontProperties(writer);
				if (_outline)
					writer.WriteControlWord("outl");
				this.WriteColorAttributes(writer, false);
				this.WriteLanguage(writer);
			}
			else if (l != null)
			{
				RtfListLevel level = l.FindLevel(Document);
				if (level != null)
				{
					level.LevelString.WriteFontProperties(writer);
					level.LevelString.WriteColorAttributes(writer, false);
					System.Text.StringBuilder sb = new System.Text.StringBuilder(seg);
					for (int i = 0; i < sb.Length; i++)
					{
						int c = (int)sb[i];
						if (c > 0xF000 && c <= 0xF0FF)
							sb[i] = (char)(c & 0x00FF);
					}
					seg = sb.ToString();
				}
			}
			else if (sty.Paragraph != null)
			{
				if (!Font.Equals(sty.Paragraph.Font))
					this.WriteFontProperties(writer);
				if (!RtfColor.IsEmpty(_foreColor) && !RtfColor.IsBlack(_foreColor) && _foreColor != sty.Paragraph.ForeColor ||
					(BackColor != sty.Paragraph.BackFilling) || Expand > 0)
					this.WriteColorAttributes(writer, false);
			}
			if (_borderWidth > 0f && _borderStyle != RtfBorderStyle.None)
			{
				writer.WriteControlWord("");
				writer.WriteControlWord(C1WordDocument.EncodeBorderStyle(_borderStyle));
				writer.WriteControlWordValue("brdrw", _borderWidth);
				if (!RtfColor.IsBlack(_borderColor))
					writer.WriteControlWordValue("brdrcf", 1 + Document.AddColorRef(_borderColor));
			}
			if (seg.Length > 0)
			{
				bool f = Font.Name.StartsWith("Symbol") || Font.Name.Equals("Wingdings") || Font.Name.Equals("Trebuchet MS");
				writer.CharSet = Font.GdiCharSet;
				writer.WriteText(seg, true, f);
			}
			else
			{
				writer.WriteControlWord("par");
			}
			writer.WriteGroupEnd();
		}
		/// <summary>
		/// Saves this <b>RtfString</b> object to the specified file with RTF format.
		/// </summary>
		/// <param name="writer"></param>
		internal void WriteFontProperties(RtfWriter writer)
		{
			RtfString.WriteFontAttributes(writer, Document, Font, Underline);
		}
		internal static void WriteFontAttributes(RtfWriter writer, C1WordDocument document, Font font, RtfUnderlineStyle underlineStyle = RtfUnderlineStyle.None)
		{
			if (font.Bold)
				writer.WriteControlWord("b");
			if (font.Italic)
				writer.WriteControlWord("i");
			if (font.Strikeout)
				writer.WriteControlWord("strike");

			switch (underlineStyle)
			{
				case RtfUnderlineStyle.Single:
					writer.WriteControlWord("ul");
					break;
				case RtfUnderlineStyle.ByWord:
					writer.WriteControlWord("ulw");
					break;
				case RtfUnderlineStyle.Hidden:
					writer.WriteControlWord("v");
					break;
				case RtfUnderlineStyle.Thick:
					writer.WriteControlWord("ulth");
					break;
				case RtfUnderlineStyle.Dotted:
					writer.WriteControlWord("uld");
					break;
				case RtfUnderlineStyle.DottedHeavy:
					writer.WriteControlWord("ulthd");
					break;
				case RtfUnderlineStyle.Double:
					writer.WriteControlWord("uldb");
					break;
				case RtfUnderlineStyle.Dash:
					writer.WriteControlWord("uldash");
					break;
				case RtfUnderlineStyle.DashedHeavy:
					writer.WriteControlWord("ulthdash");
					break;
				case RtfUnderlineStyle.DashLong:
					writer.WriteControlWord("ulldash");
					break;
				case RtfUnderlineStyle.DashLongHeavy:
					writer.WriteControlWord("");
					break;
				case RtfUnderlineStyle.DotDash:
					writer.WriteControlWord("uldashd");
					break;
				case RtfUnderlineStyle.DotDashHeavy:
					writer.WriteControlWord("ulthdashd");
					break;
				case RtfUnderlineStyle.DotDotDash:
					writer.WriteControlWord("uldashdd");
					break;
				case RtfUnderlineStyle.DotDotDashHeavy:
					writer.WriteControlWord("ulthdashdd");
					break;
				case RtfUnderlineStyle.Wave:
					writer.WriteControlWord("ulwave");
					break;
				case RtfUnderlineStyle.WavyHeavy:
					writer.WriteControlWord("ulhwave");
					break;
				case RtfUnderlineStyle.WavyDouble:
					writer.WriteControlWord("ululdbwave");
					break;
			}

			writer.WriteControlWordValue("f", document.DocumentSection.FontTable.GetNumberByFont(font));
			writer.WriteControlWordValue("fs", (int)(font.Size * 2));
		}

		/// <summary>
		/// Saves this <b>RtfString</b> object to the specified file with RTF format.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="saveOnlyBLACKForeColor"></param>
		internal void WriteColorAttributes(RtfWriter writer, bool saveOnlyBLACKForeColor = false)
		{
			RtfParagraph p = ParagraphOwner;
			if (IsRightToLeft(_text))
				writer.WriteControlWord("");
			if (_superscript)
				writer.WriteControlWord("super");
			if (_subscript)
				writer.WriteControlWord("sub");
			Color pForeColor = ForeColor;
			if ((!saveOnlyBLACKForeColor || !RtfColor.IsBlack(pForeColor)) && !RtfColor.IsTransparent(pForeColor))
				writer.WriteControlWordValue("cf", 1 + Document.AddColorRef(pForeColor));
			else if (!RtfColor.IsEmpty(pForeColor) && RtfColor.IsTransparent(pForeColor))
				writer.WriteControlWord("v");
			if (p == null || !RtfColor.EqualsArgb(p.BackFilling, _backColor))
			{
				if (!RtfColor.IsTransparent(_backColor))
					writer.WriteControlWordValue("highlight", 1 + Document.AddColorRef(_backColor));
			}

			if (_expand != 0 && !IsCJK(_text))
			{
				writer.WriteControlWordValue("expnd", Math.Max(Math.Min((int)(4 * _expand), 56), -7));
				writer.WriteControlWordValue("expndtw", _expand);
			}
		}
		internal void WriteLanguage(RtfWriter writer)
		{
			int locale = Culture.TextInfo.LCID;
			writer.WriteControlWordValue("lang", locale);
			writer.WriteControlWordValue("langfe", locale);
		}

		internal override void ReadXml(XmlReader xmlr)
		{
		}
		internal override void WriteXml(XmlWriter xmlwr)
		{
			string wNamespaceURI = "http://schemas.microsoft.com/office/word/2003/wordml";
			xmlwr.WriteStartElement("w", "r", wNamespaceURI);
			RtfString.WriteRunProperties(xmlwr, Document, this);
			xmlwr.WriteStartElement("w", "t", wNamespaceURI);
			xmlwr.WriteString(Text);
			xmlwr.WriteEndElement();
			xmlwr.WriteEndElement();
		}
		internal static void WriteRunProperties(XmlWriter xmlwr, C1WordDocument document, params RtfString[] strings)
		{
			string wNamespaceURI = "http://schemas.microsoft.com/office/word/2003/wordml";
			xmlwr.WriteStartElement("w", "rPr", wNamespaceURI);
			// Output font attribute.
			Font f = strings[0].Font;
			foreach (RtfString s in strings)
			{
				if (!s.Font.Name.Equals(f.Name))
				{
					f = null;
					break;
				}
			}
			if (f != null)
			{
				xmlwr.WriteStartElement("w", "rFonts", wNamespaceURI);
				xmlwr.WriteAttributeString("w", "ascii", wNamespaceURI, f.Name);
				xmlwr.WriteAttributeString("w", "h-ansi", wNamespaceURI, f.Name);
				xmlwr.WriteEndElement();
				string wxNamespaceURI = "http://schemas.microsoft.com/office/word/2003/auxHint";
				xmlwr.WriteStartElement("wx", "font", wxNamespaceURI);
				xmlwr.WriteAttributeString("wx", "val", wxNamespaceURI, f.Name);
				xmlwr.WriteEndElement();
			}
			// Output bold attribute.
			bool bBold = true;
			foreach (RtfString s in strings)
			{
				if (!s.Font.Bold)
				{
					bBold = false;
					break;
				}
			}
			if (bBold)
			{
				xmlwr.WriteStartElement("w", "b", wNamespaceURI);
				xmlwr.WriteEndElement();
			}
			// Output italic attribute.
			bool bItalic = true;
			foreach (RtfString s in strings)
			{
				if (!s.Font.Italic)
				{
					bItalic = false;
					break;
				}
			}
			if (bItalic)
			{
				xmlwr.WriteStartElement("w", "i", wNamespaceURI);
				xmlwr.WriteEndElement();
			}
			// Output strike attribute.
			bool bStrikeout = true;
			foreach (RtfString s in strings)
			{
				if (!s.Font.Strikeout)
				{
					bStrikeout = false;
					break;
				}
			}
			if (bStrikeout)
			{
				xmlwr.WriteStartElement("w", "strike", wNamespaceURI);
				xmlwr.WriteEndElement();
			}
			// Output underline attribute.
			RtfUnderlineStyle us = strings[0].Underline;
			foreach (RtfString s in strings)
			{
				if (s.Underline != us)
				{
					us = RtfUnderlineStyle.None;
					break;
				}
			}
			// The underline value goes into w:u after the colour, size and highlight; hidden text is w:vanish (RTF \v).
			string uval = null;
			switch (us)
			{
				case RtfUnderlineStyle.Single:
					uval = "single";
					break;
				case RtfUnderlineStyle.ByWord:
					uval = "words";
					break;
				case RtfUnderlineStyle.Hidden:
					xmlwr.WriteStartElement("w", "vanish", wNamespaceURI);
					xmlwr.WriteEndElement();
					break;
				case RtfUnderlineStyle.Dotted:
					uval = "dotted";
					break;
				case RtfUnderlineStyle.Double:
					uval = "double";
					break;
			}

			// Output text color.
			Color fColor = strings[0].ForeColor;
			foreach (RtfString s in strings)
			{
				if (fColor != s.ForeColor || fColor == document._AutoColor)
				{
					fColor = Color.FromArgb(0, 0, 0, 0);
					break;
				}
			}
			if (!RtfColor.IsEmpty(fColor))
			{
				string wvalue = C1WordDocument.ColorToHtmlHEX(fColor, false);
				xmlwr.WriteStartElement("w", "color", wNamespaceURI);
				xmlwr.WriteAttributeString("w", "val", wNamespaceURI, wvalue);
				xmlwr.WriteEndElement();
			}
			if (f != null)
			{
				// Output font size.
				{
					int size = (int)(f.Size * 2);
					string svalue = size.ToString();
					xmlwr.WriteStartElement("w", "sz", wNamespaceURI);
					xmlwr.WriteAttributeString("w", "val", wNamespaceURI, svalue);
					xmlwr.WriteEndElement();

					xmlwr.WriteStartElement("w", "sz-cs", wNamespaceURI);
					xmlwr.WriteAttributeString("w", "val", wNamespaceURI, svalue);
					xmlwr.WriteEndElement();
				}
			}
			// Output backcolor attribute.
			Color bColor = strings[0].BackColor;
			foreach (RtfString s in strings)
			{
				if (bColor != s.BackColor || bColor == document._AutoColor)
				{
					bColor = Color.FromArgb(0, 0, 0, 0);
					break;
				}
			}
			if (!RtfColor.IsTransparent(bColor))
			{
				string hvalue;
				if (bColor.IsNamedColor)
				{
					hvalue = bColor.Name.ToLower();
				}
				else
				{

					hvalue = ((int)bColor.ToArgb()).ToString("X8").Substring(2, 6);
				}
				xmlwr.WriteStartElement("w", "highlight", wNamespaceURI);
				xmlwr.WriteAttributeString("w", "val", wNamespaceURI, hvalue);
				xmlwr.WriteEndElement();
			}
			if (uval != null)
			{
				xmlwr.WriteStartElement("w", "u", wNamespaceURI);
				xmlwr.WriteAttributeString("w", "val", wNamespaceURI, uval);
				xmlwr.WriteEndElement();
			}

			// Output language attribute.
			CultureInfo c = strings[0].Culture;
			foreach (RtfString s in strings)
			{
				if (c != s.Culture)
				{
					c = null;
					break;
				}
			}
			if (c != null)
			{
				xmlwr.WriteStartElement("w", "lang", wNamespaceURI);
				xmlwr.WriteAttributeString("w", "val", wNamespaceURI, c.Name.ToUpper());
				xmlwr.WriteEndElement();
			}
			xmlwr.WriteEndElement();
		}
		internal override void ReadText(System.IO.TextReader textr)
		{
		}
		internal override void WriteText(System.IO.TextWriter textwr)
		{
			foreach (char c in Text) // quotes, bullet and dashes as the DOCX writer writes them; tabs and breaks as they are
				textwr.Write(c < ' ' ? c : ToUnicodeText(c.ToString())[0]);
		}

		/// <summary>
		/// Resets the string to its default values.
		/// </summary>
		internal override void Reset()
		{
			base.Reset();
			Init();
		}

		internal override void RegisterColors(C1WordDocument document)
		{
			if (fontOverride != null)
			{
				document.SetFont(fontOverride, true);
			}
			Color fColor = ForeColor;
			if (!RtfColor.IsTransparent(fColor))
				document.AddColorRef(fColor);
			if (!RtfColor.IsTransparent(_backColor))
				document.AddColorRef(_backColor);
			document.AddColorRef(_borderColor);
		}
		/// <summary>
		/// Detects whether the <b>string</b> contians Unicode character.
		/// </summary>
		public static bool IsUnicode(string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] > 0xff)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns whether the or not <b>string</b> is CJK.
		/// </summary>
		public static bool IsCJK(string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c >= 0x2e80 && c <= 0xd7ff)
					return true;
				if (c >= 0xf900 && c <= 0xfaff)
					return true;
				if (c >= 65072 && c <= 65103)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns whether the write direction of a <b>string</b> is right to left.
		/// </summary>
		/// <param name="text">The specified string.</param>
		/// <returns>Returns 'true' if it is right to left.</returns>
		public static bool IsRightToLeft(string text)
		{
			if (text == null || text.Length == 0)
				return false;
			int n;
			int n2 = n = 0;
			foreach (char c in text)
			{
				//Check RTL for hebrwe alphabet
				if (c >= '\u0590' && c <= '\u05FF')
				{
					++n2;
					if (n2 > 1)// find hebrew character
						return true;
				}
				//Check RTL for arabic alphabet
				else if ((c >= '\u0600' && c <= '\u06FF') || // arabic alphabet
					(c >= '\uFB50' && c <= '\uFDFF') ||	 // arabic presentation A
					(c >= '\uFE70' && c <= '\uFEFE'))	 // arabic presentation B
				{
					++n;
					if (n > 1)// find arabic alphabet
						return true;
				}
				else
				{
					n2 = n = 0;
				}
			}

			return false;
		}
		/// <summary>
		/// Detects whether text is punctuator.
		/// </summary>
		public static bool IsPunctuation(string text)
		{
			if (string.IsNullOrEmpty(text))
				return false;
			for (int i = 0; i < text.Length; i++)
			{
				if (!char.IsPunctuation(text, i) && !char.IsWhiteSpace(text, i))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Cast this object to C#'s String object.
		/// </summary>
		/// <param name="str">Source</param>
		/// <returns>Text</returns>
		public static implicit operator string(RtfString str)
		{
			return str._text;
		}

	    internal static string ToRtfText(string s, bool opt = false)
	    {
	        var sb = new System.Text.StringBuilder(s.Length);
	        for (var i = 0; i < s.Length; i++)
	        {
	            var c = s[i];
	            switch (c)
	            {
	                case ' ':
	                    if (i > 0 || opt)
	                        sb.Append(c);
	                    break;
	                case '‘':
	                    sb.Append((char)0x91);
	                    break;
	                case '’':
	                    sb.Append((char)0x92);
	                    break;
	                case '“':
	                    sb.Append((char)0x93);
	                    break;
	                case '”':
	                    sb.Append((char)0x94);
	                    break;
	                case '•':
	                    sb.Append((char)0x95);
	                    break;
	                case '–':
	                    sb.Append((char)0x96);
	                    break;
	                case '—':
	                    sb.Append((char)0x97);
	                    break;
	                case '―':
	                case '‖':
	                case '‗':
	                case '‚':
	                case '‛':
	                default:
	                    sb.Append(c);
	                    break;
	            }
	        }
	        return sb.ToString();
	    }

	    internal static string ToUnicodeText(string s)
	    {
	        var sb = new System.Text.StringBuilder(s.Length);
	        for (var i = 0; i < s.Length; i++)
	        {
	            var c = s[i];
	            if (c < ' ')
	                sb.Append('¶');
	            else if (c == 0x91)
	                sb.Append('‘');
	            else if (c == 0x92)
	                sb.Append('’');
	            else if (c == 0x93)
	                sb.Append('“');
	            else if (c == 0x94)
	                sb.Append('”');
	            else if (c == 0x95)
	                sb.Append('•');
	            else if (c == 0x96)
	                sb.Append('–');
	            else if (c == 0x97)
	                sb.Append('—');
	            else
	                sb.Append(c);
	        }
	        return sb.ToString();
	    }
	}
}
