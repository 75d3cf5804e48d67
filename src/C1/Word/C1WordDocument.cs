using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using C1.Util;
using C1.Word.Objects;
using GrapeCity.Documents.Common;

namespace C1.Word
{
	/// <summary>
	/// Represents the method that handles page addition for an ImagesSection.
	/// </summary>
	/// <remarks>
	/// For more information about the methods related to managing pages see 
	/// <see cref="P:C1.Word.ImagesSection.PageCount"/>, <see cref="P:C1.Word.ImagesSection.CurrentPageIndex"/>, 
	/// <see cref="P:C1.Word.ImagesSection.Paginate"/>, <see cref="M:C1.Word.ImagesSection.GetPageCount"/>, 
	/// contained in the <see cref="ImagesSection"/> class.
	/// </remarks>
	public delegate void RtfPageAddedHandler(object sender, RtfPageAddedArgs e);

	/// <summary>
	/// Provides data for the <see cref="C1WordDocument.PageAdded"/> event.
	/// </summary>
	public class RtfPageAddedArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RtfPageAddedArgs"/> class.
		/// </summary>
		/// <param name="content">The content the page break was added to.</param>
		public RtfPageAddedArgs(RtfInnerContent content)
		{
			Content = content;
		}

		/// <summary>
		/// Gets the content the page break was added to.
		/// </summary>
		public RtfInnerContent Content { get; }
	}

	/// <summary>
	/// Represents a Word document built in code and saved as RTF, DOCX or text.
	/// </summary>
	public partial class C1WordDocument
	{
		internal static readonly C1WordDocument _defaultDocument;

		static C1WordDocument()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			_defaultDocument = new C1WordDocument();
		}

		private readonly RtfDocumentSection _section;
		private Font _defaultFont = new Font("Times New Roman", 12f);
		private Font _currentFont;
		private PaperKind _paperKind = PaperKind.A4;

		// Pending breaks, consumed by RtfSection.Add.
		internal bool m_AutoPageBreak, m_ColumnBreak, m_LineBreak;
		internal int _rtfListId = -1, _rtfListLevel = -1;
		internal Color _AutoColor = Color.FromArgb(0, 0, 0, 0);

		/// <summary>
		/// Initializes a new instance of the <see cref="C1WordDocument"/> class: an empty A4 document.
		/// </summary>
		public C1WordDocument()
		{
			CurrentCulture = CultureInfo.CurrentUICulture;
			_section = new RtfDocumentSection(this);
		}

		/// <summary>
		/// Occurs when a page break is added to the document.
		/// </summary>
		public event RtfPageAddedHandler PageAdded;

		#region document parts

		/// <summary>
		/// Gets the document information (title, author, subject, keywords, dates...).
		/// </summary>
		public IC1WordInfo Info
		{
			get { return _section.Info; }
		}

		/// <summary>
		/// Gets the main section (the body) of the document.
		/// </summary>
		public RtfSection MainSection
		{
			get { return _section; }
		}

		internal RtfDocumentSection DocumentSection
		{
			get { return _section; }
		}

		/// <summary>
		/// Gets the section new content goes to: the last section added to the body, or the body itself.
		/// </summary>
		public RtfSection CurrentSection
		{
			get
			{
				for (int i = _section.Content.Count - 1; i >= 0; i--)
				{
					if (_section.Content[i] is RtfSection)
						return (RtfSection)_section.Content[i];
				}
				return _section;
			}
		}

		#endregion

		#region page setup

		/// <summary>
		/// Gets or sets the page size of the document, in device-independent units (1/96 inch).
		/// </summary>
		public SizeF PageSize
		{
			get { return new SizeF(_section.PageSize.Width * 96 / 72, _section.PageSize.Height * 96 / 72); }
			set
			{
				_section.PageSize = new SizeF(value.Width * 72 / 96, value.Height * 72 / 96);
				_paperKind = PaperKind.Custom;
			}
		}

		/// <summary>
		/// Gets or sets the paper kind of the document pages.
		/// </summary>
		public PaperKind PaperKind
		{
			get { return _paperKind; }
			set
			{
				if (value != PaperKind.Custom)
				{
					SizeF size = toSize(value);
					_section.PageSize = Landscape ? new SizeF(size.Height, size.Width) : size;
				}
				_paperKind = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the pages are in landscape orientation (wider than high).
		/// </summary>
		public bool Landscape
		{
			get { return PageSize.Width > PageSize.Height; }
			set
			{
				if (value != Landscape)
					_section.PageSize = new SizeF(_section.PageSize.Height, _section.PageSize.Width);
			}
		}

		/// <summary>
		/// Gets the area of the current section page inside the margins, in points.
		/// </summary>
		public RectangleF ClientRectangle
		{
			get { return CurrentSection.ClientRectangle; }
		}

		/// <summary>
		/// Ends the current page: the next content starts on a new page.
		/// </summary>
		public void NewPage()
		{
			AddPage();
			// RtfSection.Add inserts a pending page break only in a section that has an owner.
			if (CurrentSection != _section)
			{
				m_AutoPageBreak = true;
				return;
			}
			_section.Add(new RtfPageBreak());
			OnPageAdded(new RtfPageAddedArgs(_section.Content));
		}

		internal void OnPageAdded(RtfPageAddedArgs e)
		{
			if (PageAdded != null)
				PageAdded(this, e);
		}

		#endregion

		#region current state

		/// <summary>
		/// Gets or sets the default font of the document.
		/// </summary>
		public Font DefaultFont
		{
			get { return _defaultFont; }
			set { _defaultFont = value; }
		}

		/// <summary>
		/// Gets the default text colour of the document (the automatic colour).
		/// </summary>
		public Color DefaultForeColor
		{
			get { return _AutoColor; }
		}

		/// <summary>
		/// Gets the font of the text being read or written.
		/// </summary>
		public Font CurrentFont
		{
			get { return _currentFont ?? _defaultFont; }
		}

		/// <summary>
		/// Gets or sets the culture (language) of the text being read or written.
		/// </summary>
		public CultureInfo CurrentCulture { get; set; }

		/// <summary>
		/// Gets or sets the last paragraph alignment set.
		/// </summary>
		public RtfHorizontalAlignment CurrentAlignment { get; set; }

		internal CultureInfo DocumentCulture
		{
			get { return _section.Culture; }
		}

		internal bool QuickNotification { get; set; }

		/// <summary>
		/// Puts the font into the font table; <paramref name="register"/> false also makes it the current font.
		/// </summary>
		internal void SetFont(Font font, bool register)
		{
			if (font == null)
				return;
			_section.FontTable.IndexOf(font);
			if (!register)
				_currentFont = font;
		}

		internal void SetDefaultFormat()
		{
			CurrentAlignment = RtfHorizontalAlignment.Left;
			_rtfListId = _rtfListLevel = -1;
		}

		internal void NotificationChanged()
		{
		}

		internal void AssertDocumnetNotEmpty()
		{
		}

		/// <summary>
		/// Finds the colour in the colour table, adding it when missing; returns its zero-based index.
		/// </summary>
		internal int AddColorRef(Color c)
		{
			RtfColorCollection colors = _section.RtfColorsTable;
			for (int i = 0; i < colors.Count; i++)
			{
				if (RtfColor.EqualsArgb(colors[i].Color, c))
					return i;
			}
			colors.Add(new RtfColor(c));
			return colors.Count - 1;
		}

		internal Color GetColor(int index)
		{
			RtfColorCollection colors = _section.RtfColorsTable;
			return index < 0 || index >= colors.Count ? _AutoColor : colors[index].Color;
		}

		#endregion

		#region clear and save

		/// <summary>
		/// Clears the content, the tables and the information of the document.
		/// </summary>
		public void Clear()
		{
			_section.Clear();
			_currentFont = null;
			SetDefaultFormat();
			m_AutoPageBreak = m_ColumnBreak = m_LineBreak = false;
			ClearPages();
		}

		/// <summary>
		/// Saves the document to a file in the format given by the file extension (".rtf", ".docx", ".xml", ".txt").
		/// </summary>
		/// <param name="fileName">The name of the file.</param>
		public void Save(string fileName)
		{
			FileFormat format = GetFormat(Path.GetExtension(fileName));
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				Save(stream, format);
		}

		/// <summary>
		/// Saves the document to a stream in the format given by a file extension (".rtf", ".docx", ".xml", ".txt").
		/// </summary>
		/// <param name="stream">The stream to write to.</param>
		/// <param name="ext">The file extension.</param>
		public void Save(Stream stream, string ext)
		{
			Save(stream, GetFormat(ext));
		}

		/// <summary>
		/// Saves the document to a stream in the given format.
		/// </summary>
		/// <param name="stream">The stream to write to.</param>
		/// <param name="format">The file format.</param>
		public void Save(Stream stream, FileFormat format)
		{
			// The default font is font 0 (\deff0); fonts and colours go into the tables before writing.
			SetFont(_defaultFont, true);
			_section.RegisterColors(this);
			switch (format)
			{
				case FileFormat.Rtf:
					using (RtfWriter writer = new RtfWriter(this, stream, false))
						_section.WriteRtf(writer);
					break;
				case FileFormat.OpenXml:
					SaveDocx(stream);
					break;
				case FileFormat.Xml:
					SaveXml(stream);
					break;
				case FileFormat.Text:
					using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
						_section.WriteText(writer);
					break;
				default:
					throw new ArgumentException(Strings.Errors.UnknownFileFormat, "format");
			}
		}

		private static FileFormat GetFormat(string ext)
		{
			switch (ext.TrimStart('.').ToLowerInvariant())
			{
				case "rtf":
					return FileFormat.Rtf;
				case "xml":
					return FileFormat.Xml;
				case "txt":
					return FileFormat.Text;
				case "docx":
					return FileFormat.OpenXml;
				default:
					throw new ArgumentException(Strings.Errors.UnknownFileFormat, "ext");
			}
		}

		#endregion

		#region static helpers

		internal static void Assert(bool condition)
		{
			if (!condition)
				throw new RtfException(Strings.Errors.IncorrectRtf, null);
		}

		internal static void AssertXml(bool condition)
		{
			if (!condition)
				throw new RtfException(Strings.Errors.IncorrectXml, null);
		}

		internal static void Debug(bool condition)
		{
			System.Diagnostics.Debug.WriteLineIf(!condition, "C1WordDocument: unexpected RTF structure.");
		}

		private static readonly string[] s_borderWords =
		{
			"brdrs", "brdrs", "brdrth", "brdrsh", "brdrdot", "brdrdash", "brdrdashsm", "brdrhair", "brdrdb", "brdrdashd",
			"brdrdashdd", "brdrtriple", "brdrtnthsg", "brdrthtnsg", "brdrtnthtnsg", "brdrtnthmg", "brdrthtnmg", "brdrtnthtnmg",
			"brdrtnthlg", "brdrthtnlg", "brdrtnthtnlg", "brdrwavy", "brdrwavydb", "brdrdashdotstr", "brdremboss", "brdrengrave"
		};

		internal static string EncodeBorderStyle(RtfBorderStyle style)
		{
			return style == RtfBorderStyle.None ? "brdrnone" : s_borderWords[(int)style];
		}

		internal static RtfBorderStyle DecodeBorderStyle(string word)
		{
			if (word == "brdrnone")
				return RtfBorderStyle.None;
			int i = Array.IndexOf(s_borderWords, word, 1);
			return i < 0 ? RtfBorderStyle.Undefined : (RtfBorderStyle)i;
		}

		internal static CultureInfo GetCultureByLocaleId(int lcid)
		{
			try
			{
				return CultureInfo.GetCultureInfo(lcid);
			}
			catch (ArgumentException)
			{
				return CultureInfo.CurrentUICulture;
			}
		}

		internal static string ColorToHtmlHEX(Color c, bool sharp = false)
		{
			return (sharp ? "#" : "") + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
		}

		/// <summary>
		/// Gets the paper size in points (A4 for a kind without a size).
		/// </summary>
		internal static SizeF toSize(PaperKind kind)
		{
			switch (kind)
			{
				case PaperKind.Letter: return new SizeF(612f, 792f);
				case PaperKind.Tabloid: return new SizeF(792f, 1224f);
				case PaperKind.Ledger: return new SizeF(1224f, 792f);
				case PaperKind.Legal: return new SizeF(612f, 1008f);
				case PaperKind.Statement: return new SizeF(396f, 612f);
				case PaperKind.Executive: return new SizeF(522f, 756f);
				case PaperKind.A3: return new SizeF(841.9f, 1190.55f);
				case PaperKind.A5: return new SizeF(419.55f, 595.3f);
				case PaperKind.B4: return new SizeF(708.65f, 1000.65f);
				case PaperKind.B5: return new SizeF(498.95f, 708.65f);
				case PaperKind.Folio: return new SizeF(612f, 936f);
				case PaperKind.Quarto: return new SizeF(609.45f, 779.55f);
				case PaperKind.A6: return new SizeF(297.65f, 419.55f);
				default: return new SizeF(595.3f, 841.9f);
			}
		}

		/// <summary>
		/// Measures a string in twips with the font's metrics (empty when no font file stands for it).
		/// </summary>
		internal static SizeF MeasureStr(string s, Font f)
		{
			int width = 0, height = 0;
			FontSubSet fs = FontSubSet.GetFontSubSet(new FontKey(f.Name, f.Bold, f.Italic));
			if (fs != null)
				fs.MeasureText(s, false, out width, out height);
			// 1/1000 em to points (x Size / 1000), then to twips (x 20).
			return new SizeF(width * f.Size / 50f, height * f.Size / 50f);
		}

		#endregion
	}
}
