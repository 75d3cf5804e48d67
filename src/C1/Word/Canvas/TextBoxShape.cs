using System;
using System.Drawing;
using System.ComponentModel;
using GrapeCity.Documents.Drawing;
using C1.Util;
using C1.Word.Objects;
#if SILVERLIGHT
using Colors = System.Windows.Media.Colors;
#endif

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents the text box.
	/// </summary>
	public class TextBoxShape : FilledShape
	{
		private int _textMarginLeft;
		private int _textMarginTop;
		private int _textMarginRight;
		private int _textMarginBottom;
		private RtfTextFlow _textFlow;
		private TextBoxShape _nextTextBox;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextBoxShape"/> class. 
		/// </summary>
		public TextBoxShape()
			: this(null, null, 0, 0, -1, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextBoxShape"/> class. 
		/// </summary>
		/// <param name="text">Shape text.</param>
		public TextBoxShape(string text)
			: this(null, text, 0, 0, -1, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextBoxShape"/> class. 
		/// </summary>
		/// <param name="text">Shape text.</param>
		/// <param name="x">X coordinate of the upper left corner of the shape.</param>
		/// <param name="y">Y coordinate of the upper left corner of the shape.</param>
		public TextBoxShape(string text, int x, int y)
			: this(null, text, x, y, -1, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextBoxShape"/> class. 
		/// </summary>
		/// <param name="text">Shape text.</param>
		/// <param name="x">X coordinate of the upper left corner of the shape.</param>
		/// <param name="y">Y coordinate of the upper left corner of the shape.</param>
		/// <param name="width">Width of the shape.</param>
		/// <param name="height">Height of the shape.</param>
		public TextBoxShape(string text, int x, int y, int width, int height)
			: this(null, text, x, y, width, height)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextBoxShape"/> class. 
		/// </summary>
		/// <param name="container">Container of the shape. The container can be the page or the <see cref="Fly"/>.</param>
		/// <param name="text">Shape text.</param>
		/// <param name="x">X coordinate of the upper left corner of the shape.</param>
		/// <param name="y">Y coordinate of the upper left corner of the shape.</param>
		/// <param name="width">Width of the shape.</param>
		/// <param name="height">Height of the shape.</param>
		public TextBoxShape(IShapeContainer container, string text, int x, int y, int width, int height)
			: base(container)
		{
			string s = text ?? string.Empty;
			if (width < 0 || height < 0)
			{
				Font font = new Font("Times New Roman", 10);
				SizeF sizef = C1WordDocument.MeasureStr(s, font);
				if (width < 0)
				{
					width = (int)Math.Round(sizef.Width);
				}
				if (height < 0)
				{
					height = (int)Math.Round(sizef.Height);
				}
			}

			Rectangle = new Rectangle(x, y, width, height);
			_textMarginLeft = 180 * 25;
			_textMarginTop = 90 * 26;
			_textMarginRight = 180 * 25;
			_textMarginBottom = 90 * 26;
			_textFlow = RtfTextFlow.LeftToRight;
			RtfParagraph paragraph = new RtfParagraph(Content);
			paragraph.Add(new RtfString(s));
			Content.Add(paragraph);
		}

		internal TextBoxShape(IShapeContainer container)
			: base(container)
		{
		}

		internal TextBoxShape(IShapeContainer container, RtfParagraphContent content)
			: base(container)
		{
			Content = content;
		}

		/// <summary>
		/// Gets or sets text flow.
		/// </summary>
		[DefaultValue(RtfTextFlow.LeftToRight)]
		public RtfTextFlow TextFlow
		{
			get { return _textFlow; }
			set { _textFlow = value; }
		}

		/// <summary>
		/// Gets or sets left margin of text box, in twips.
		/// </summary>
		[DefaultValue(4500)]
		public int TextMarginLeft
		{
			get { return _textMarginLeft; }
			set { _textMarginLeft = value; }
		}

		/// <summary>
		/// Gets or sets top margin of text box, in twips.
		/// </summary>
		[DefaultValue(2340)]
		public int TextMarginTop
		{
			get { return _textMarginTop; }
			set { _textMarginTop = value; }
		}

		/// <summary>
		/// Gets or sets right margin of text box, in twips.
		/// </summary>
		[DefaultValue(4500)]
		public int TextMarginRight
		{
			get { return _textMarginRight; }
			set { _textMarginRight = value; }
		}

		/// <summary>
		/// Gets or sets bottom margin of text box, in twips.
		/// </summary>
		[DefaultValue(2340)]
		public int TextMarginBottom
		{
			get { return _textMarginBottom; }
			set { _textMarginBottom = value; }
		}

		/// <summary>
		/// Gets or sets next text box.
		/// </summary>
		public TextBoxShape NextTextBox
		{
			get { return _nextTextBox; }
			set { _nextTextBox = value; }
		}

		#region ** overrides

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.TextBox; }
		}

		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}

		#endregion ** overrides
	}
}
