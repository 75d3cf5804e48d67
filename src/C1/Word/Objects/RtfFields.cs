using System;
using System.Drawing;
using System.Text;

namespace C1.Word.Objects
{
	/// <summary>Represents a PAGE field: the number of the current page.</summary>
	public class RtfPageField : RtfSimpleField
	{
		/// <summary>Creates a PAGE field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfPageField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "PAGE"; } }
	}

	/// <summary>Represents a PAGEREF field: the number of the page that holds a bookmark.</summary>
	public class RtfPageRefField : RtfSimpleField
	{
		/// <summary>Creates a PAGEREF field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfPageRefField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "PAGEREF"; } }
	}

	/// <summary>Represents a NUMPAGES field: the number of pages of the document.</summary>
	public class RtfNumPagesField : RtfSimpleField
	{
		/// <summary>Creates a NUMPAGES field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfNumPagesField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "NUMPAGES"; } }
	}

	/// <summary>Represents a DATE field: the current date.</summary>
	public class RtfDateField : RtfSimpleField
	{
		/// <summary>Creates a DATE field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfDateField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "DATE"; } }
		/// <summary>Gets or sets the displayed text; by default the current date in the field culture.</summary>
		public override string ValueText { get { return _text ?? DateTime.Now.ToString("d", Culture); } }
		/// <inheritdoc />
		public override object Value { get { return ValueText; } }
	}

	/// <summary>Represents a TIME field: the current time.</summary>
	public class RtfTimeField : RtfSimpleField
	{
		/// <summary>Creates a TIME field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfTimeField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "TIME"; } }
		/// <summary>Gets or sets the displayed text; by default the current time in the field culture.</summary>
		public override string ValueText { get { return _text ?? DateTime.Now.ToString("t", Culture); } }
		/// <inheritdoc />
		public override object Value { get { return ValueText; } }
	}

	/// <summary>Represents a FILENAME field: the file name of the document.</summary>
	public class RtfFileNameField : RtfSimpleField
	{
		/// <summary>Creates a FILENAME field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfFileNameField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "FILENAME"; } }
	}

	/// <summary>Represents a SEQ field: a number in a named sequence (figures, tables...).</summary>
	public class RtfSequenceField : RtfSimpleField
	{
		/// <summary>Creates a SEQ field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfSequenceField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "SEQ"; } }
	}

	/// <summary>Represents an AUTONUM field: an automatic paragraph number.</summary>
	public class RtfNumField : RtfSimpleField
	{
		/// <summary>Creates an AUTONUM field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfNumField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "AUTONUM"; } }
	}

	/// <summary>Represents a TOC field: a table of contents.</summary>
	public class RtfTocField : RtfComplexField
	{
		/// <summary>Creates a TOC field.</summary>
		/// <param name="owner">The object that holds the field.</param>
		public RtfTocField(RtfObject owner) : base(owner) { }
		/// <inheritdoc />
		public override string UniqueName { get { return "TOC"; } }
	}

	/// <summary>Represents a HYPERLINK field: content that links to an address or to a bookmark of the document.</summary>
	public class RtfHyperlink : RtfComplexField, IRtfContent
	{
		private string _target = string.Empty;
		private bool _linkIsDocument;
		private Color _foreColor;
		private Color _backColor;
		private RtfParagraphContent _content;
		internal bool ag_; // w:history: add the target to the viewed hyperlinks

		/// <summary>Creates a hyperlink.</summary>
		/// <param name="owner">The object that holds the hyperlink.</param>
		public RtfHyperlink(RtfObject owner)
			: base(owner)
		{
			_content = new RtfParagraphContent(this);
		}

		/// <summary>Gets or sets the address (or the bookmark name) the hyperlink goes to.</summary>
		public string Target
		{
			get { return _target; }
			set { _target = value ?? string.Empty; }
		}

		/// <summary>Gets or sets whether <see cref="Target"/> is a bookmark of this document.</summary>
		public bool LinkIsDocument
		{
			get { return _linkIsDocument; }
			set { _linkIsDocument = value; }
		}

		/// <summary>Gets or sets the text colour of the hyperlink.</summary>
		public Color ForeColor
		{
			get { return _foreColor; }
			set { _foreColor = value; }
		}

		/// <summary>Gets or sets the background colour of the hyperlink.</summary>
		public Color BackColor
		{
			get { return _backColor; }
			set { _backColor = value; }
		}

		/// <summary>Gets the content shown for the hyperlink.</summary>
		public RtfParagraphContent Content
		{
			get { return _content; }
		}

		/// <inheritdoc />
		public override string UniqueName { get { return "HYPERLINK"; } }

		/// <summary>Gets or sets the text of the content; setting it replaces the content with one string.</summary>
		public override string ValueText
		{
			get
			{
				StringBuilder text = new StringBuilder();
				foreach (RtfObject obj in _content)
				{
					RtfString str = obj as RtfString;
					if (str != null)
						text.Append(str.Text);
				}
				return text.ToString();
			}
			set
			{
				_content.Clear();
				_content.Add(new RtfString(value));
			}
		}

		/// <summary>Gets the target of the hyperlink.</summary>
		public override object Value { get { return _target; } }

		/// <inheritdoc />
		public RtfObject Current { get { return _content.Current; } }

		/// <inheritdoc />
		public int Count { get { return _content.Count; } }

		/// <inheritdoc />
		public void Add(RtfObject item)
		{
			_content.Add(item);
		}

		/// <summary>Returns an enumerator over the content of the hyperlink.</summary>
		/// <returns>The enumerator.</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return _content.GetEnumerator();
		}

		internal override string ExtraSwitches
		{
			get { return (_linkIsDocument ? " \\l" : string.Empty) + " \"" + _target + "\""; }
		}

		// reads the \fldrslt group into the content
		internal void ParseContentField(RtfReader reader)
		{
			RtfContent.ReadContent(reader, this);
		}

		// an absolute address with a scheme (http:, mailto:, file:...), not a bookmark name
		internal static bool IsExternalUri(string uri)
		{
			Uri result;
			return Uri.TryCreate(uri, UriKind.Absolute, out result) && result.Scheme.Length > 0;
		}

		internal override void RegisterColors(C1WordDocument document)
		{
			_content.RegisterColors(document);
			base.RegisterColors(document);
		}
	}
}
