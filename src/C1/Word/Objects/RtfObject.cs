using System;
using System.Text;
using System.Globalization;
using System.Xml;
using System.Drawing;
using System.IO;
using System.ComponentModel;

namespace C1.Word.Objects
{
	/// <summary>
	/// Defines a base RTF document object - a paragraph, image, etc.
	/// </summary>
	public abstract class RtfObject : ICloneable
	{
		#region OwnerInfo
		private RtfObject _parent = null;
		#endregion

		#region Internal Constructor/Destructor
		internal RtfObject()
			: this(null)
		{
		}

		internal RtfObject(RtfObject parent)
		{
			Owner = parent;
		}
		#endregion

		#region Methods (abstract)
		internal abstract void ReadRtf(RtfReader reader);
		internal abstract void WriteRtf(RtfWriter writer);
		internal abstract void ReadXml(XmlReader reader);
		internal abstract void WriteXml(XmlWriter writer);
		internal abstract void ReadText(TextReader reader);
		internal abstract void WriteText(TextWriter writer);
		#endregion

		#region ICloneable
		object ICloneable.Clone()
		{
			return Clone();
		}
		#endregion

		#region Property (IsEmpty)
		/// <summary>
		/// Gets a value that indicates whether the RTF object itself is empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsEmpty
		{
			get { return false; }
		}
		#endregion

		#region Property (Owner)
		/// <summary>
		/// Parent RTF object
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RtfObject Owner
		{
			get { return _parent; }
			set
			{
				if (value != this)
					_parent = value;
			}
		}
		#endregion

		#region Property (Document)
		/// <summary>
		/// Document owned this RTF object
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual C1WordDocument Document
		{
			get
			{
				return OwningDocument ?? C1WordDocument._defaultDocument;
			}
		}

		internal C1WordDocument OwningDocument
		{
			get
			{
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
				{
					if (obj is RtfDocumentSection)
						return ((RtfDocumentSection)obj).Document;
				}
				return null;
			}
		}
		#endregion

		#region Property (BreakLine)
		/// <summary>
		/// Gets a value that indicates, wether contains any RTF object
		/// that must force a break line.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool BreakLine
		{
			get
			{
				return this is RtfParagraph || this is RtfTable;
			}
		}
		#endregion

		#region Property (CellOwner)
		/// <summary>
		/// Parent cell
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RtfCell CellOwner
		{
			get
			{
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
				{
					RtfCell cell = obj as RtfCell;
					if (cell != null)
						return cell;
					if (obj is RtfSection || obj is RtfDrawingCanvas)
						return null;
				}
				return null;
			}
		}
		#endregion

		#region Property (ShapeOwner)
		/// <summary>
		/// Parent shape
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RtfShape ShapeOwner
		{
			get
			{
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
					if (obj is RtfShape)
						return (RtfShape)obj;
				return null;
			}
		}
		#endregion

		#region Property (ParagraphOwner)
		/// <summary>
		/// Parent paragraph
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RtfParagraph ParagraphOwner
		{
			get
			{
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
				{
					if (obj is RtfParagraph)
						return (RtfParagraph)obj;
					if (obj is RtfCell || obj is RtfSection)
						return null;
				}
				return null;
			}
		}
		#endregion

		#region Property (SectionOwner)
		/// <summary>
		/// Parent section
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RtfSection SectionOwner
		{
			get
			{
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
					if (obj is RtfSection)
						return (RtfSection)obj;
				return null;
			}
		}
		#endregion

		#region Property (HeaderFooter)
		/// <summary>
		/// Parent header/footer
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RtfHeaderFooter HeaderFooter
		{
			get
			{
				if (this is RtfHeaderFooter)
					return (RtfHeaderFooter)this;
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
					if (obj is RtfHeaderFooter)
						return (RtfHeaderFooter)obj;
				return null;
			}
		}
		#endregion

		#region Property (SdtOwner)
		/// <summary>
		/// Parent SDT content
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RtfSdtContent SdtOwner
		{
			get
			{
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
					if (obj is RtfSdtContent)
						return (RtfSdtContent)obj;
				return null;
			}
		}
		#endregion

		#region Property (IsParContent)

		/// <summary>
		/// Gets a value indicating wether this object is a valid paragraph content.
		/// </summary>
		public bool IsParContent
		{
			get { return this is IParagraphContent && !(this is RtfBreak) && !(this is RtfBookmark); }
		}

		#endregion

		#region Methods (public)
		/// <summary>
		/// Creates a new instance of an object cloned from this object.
		/// </summary>
		public virtual RtfObject Clone()
		{
			RtfObject clone = (RtfObject)MemberwiseClone();
			clone._parent = null;
			return clone;
		}
		#endregion

		#region Methods (internal)
		#region Method Reset()
		internal virtual void Reset()
		{
		}
		#endregion

		#region Method FindAncestor()
		/// <summary>
		/// Identifies whether the RTF object is an owner of a specific RTF object.
		/// </summary>
		/// <param name="type">Owner type to identify.</param>
		/// <returns>A Owner instance if some owner object of the specific RTF type is matched; otherwise null.</returns>
		internal RtfObject FindAncestor(Type type)
		{
			if (type != null)
			{
				for (RtfObject obj = _parent; obj != null; obj = obj._parent)
				{
					Type objType = obj.GetType();
					if (type.IsInterface && type.IsAssignableFrom(objType))
						return obj;
					if (objType == type)
						return obj;
				}
			}
			return null;
		}
		#endregion

		#region Method CountAncestors()
		internal int CountAncestors(Type type)
		{
			int level = 0;
			for (RtfObject obj = _parent; obj != null; obj = obj._parent)
			{
				if (type == null || obj.GetType() == type)
					level++;
			}
			return level;
		}
		#endregion

		#region Method RegisterColors()
		internal virtual void RegisterColors(C1WordDocument document)
		{
		}
		#endregion
		#endregion

		#region Methods (public)
		/// <summary>
		/// Returns a content as a string (weak RTF format).
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			C1WordDocument document = Document;
			if (document == null)
				return base.ToString();
			using (MemoryStream ms = new MemoryStream())
			{
				using (RtfWriter writer = new RtfWriter(document, ms))
				{
					this.WriteRtf(writer);
					return new string(Encoding.ASCII.GetChars(ms.ToArray()));
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Defines an empty RTF document object.
	/// </summary>
	public class RtfEmpty : RtfObject
	{
		#region Property (IsEmpty)
		/// <summary>
		/// Gets a value that indicates whether the RTF object itself is empty.
		/// </summary>
		public override bool IsEmpty
		{
			get { return true; }
		}
		#endregion

		internal override void ReadRtf(RtfReader reader)
		{
		}

		internal override void WriteRtf(RtfWriter writer)
		{
		}

		internal override void ReadXml(XmlReader reader)
		{
		}

		internal override void WriteXml(XmlWriter writer)
		{
		}

		internal override void ReadText(TextReader reader)
		{
		}

		internal override void WriteText(TextWriter writer)
		{
		}

		#region Methods (public)
		/// <summary>
		/// Returns a content as a string (weak RTF format).
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "";
		}
		#endregion
	}

	/// <summary>
	/// Defines a base RTF document object with border support - tables, cells, paragraphs, etc.
	/// </summary>
	public abstract class RtfBorderObject : RtfObject
	{
		#region Ctor, Fields, Init
		private float _topBorderWidth;
		private float _leftBorderWidth;
		private float _rightBorderWidth;
		private float _bottomBorderWidth;
		private float _horizontalGridWidth;
		private float _verticalGridWidth;
		private float _topSpace;
		private float _leftSpace;
		private float _rightSpace;
		private float _bottomSpace;
		private Color _topBorderColor;
		private Color _leftBorderColor;
		private Color _rightBorderColor;
		private Color _bottomBorderColor;
		private Color _horizontalGridColor;
		private Color _verticalGridColor;
		private RtfBorderStyle _topBorderStyle;
		private RtfBorderStyle _leftBorderStyle;
		private RtfBorderStyle _rightBorderStyle;
		private RtfBorderStyle _bottomBorderStyle;
		private RtfBorderStyle _horizontalGridStyle;
		private RtfBorderStyle _verticalGridStyle;

		internal RtfBorderObject(RtfObject parent) : base(parent)
		{
			InvalidateData();
		}

		internal RtfBorderObject()
		{
			InvalidateData();
		}

		private void InvalidateData()
		{
			_topBorderWidth = 0;
			_leftBorderWidth = 0;
			_rightBorderWidth = 0;
			_bottomBorderWidth = 0;
			_horizontalGridWidth = 0;
			_verticalGridWidth = 0;

			_topBorderColor = Color.FromArgb(255, 0, 0, 0);
			_leftBorderColor = Color.FromArgb(255, 0, 0, 0);
			_rightBorderColor = Color.FromArgb(255, 0, 0, 0);
			_bottomBorderColor = Color.FromArgb(255, 0, 0, 0);
			_horizontalGridColor = Color.FromArgb(255, 0, 0, 0);
			_verticalGridColor = Color.FromArgb(255, 0, 0, 0);

			_topBorderStyle = RtfBorderStyle.Undefined;
			_leftBorderStyle = RtfBorderStyle.Undefined;
			_rightBorderStyle = RtfBorderStyle.Undefined;
			_bottomBorderStyle = RtfBorderStyle.Undefined;
			_horizontalGridStyle = RtfBorderStyle.Undefined;
			_verticalGridStyle = RtfBorderStyle.Undefined;
		}
		#endregion

		#region Properties (public)
		#region Property (TopBorderWidth)
		/// <summary>
		///	Gets or sets the border width for the top side of the paragraph.
		/// </summary>
		/// <remarks>
		///	The method converts the value to integer first, and it draws
		///	the border without anti-aliasing. 
		/// </remarks>
		public float TopBorderWidth
		{
			get { return _topBorderWidth; }
			set { _topBorderWidth = value; }
		}
		#endregion
		#region Property (LeftBorderWidth)
		/// <summary>
		///	Gets or sets the border width for the left side of the paragraph. 
		/// </summary>
		/// <remarks>
		///	The method converts the value to integer first, and it draws
		///	the border without anti-aliasing. 
		/// </remarks>
		public float LeftBorderWidth
		{
			get { return _leftBorderWidth; }
			set { _leftBorderWidth = value; }
		}
		#endregion
		#region Property (RightBorderWidth)
		/// <summary>
		///	Gets or sets the border width for the right side of the paragraph. 
		/// </summary>
		/// <remarks>
		///	The method converts the value to integer first, and it draws
		///	the border without anti-aliasing. 
		/// </remarks>
		public float RightBorderWidth
		{
			get { return _rightBorderWidth; }
			set { _rightBorderWidth = value; }
		}
		#endregion
		#region Property (BottomBorderWidth)
		/// <summary>
		///	Gets or sets the border width for the bottom side of the
		///	paragraph. 
		/// </summary>
		/// <remarks>
		///	The method converts the value to integer first, and it draws
		///	the border without anti-aliasing. 
		/// </remarks>
		public float BottomBorderWidth
		{
			get { return _bottomBorderWidth; }
			set { _bottomBorderWidth = value; }
		}
		#endregion
		
		#region Property (HorizontalGridWidth)
		/// <summary>
		/// Gets or sets horizontal grid width (only for cells).
		/// </summary>
		public float HorizontalGridWidth
		{
			get { return _horizontalGridWidth; }
			set { _horizontalGridWidth = value; }
		}
		#endregion
		#region Property (VerticalGridWidth)
		/// <summary>
		/// Gets or sets vertical grid width (only for cells).
		/// </summary>
		public float VerticalGridWidth
		{
			get { return _verticalGridWidth; }
			set { _verticalGridWidth = value; }
		}
		#endregion

		#region Property (TopSpace)
		/// <summary>
		/// Gets or sets spacing between top paragrath text and its border.
		/// </summary>
		public float TopSpace
		{
			get { return _topSpace; }
			set { _topSpace = value; }
		}
		#endregion
		#region Property (LeftSpace)
		/// <summary>
		/// Gets or sets spacing between left paragrath text and its border.
		/// </summary>
		public float LeftSpace
		{
			get { return _leftSpace; }
			set { _leftSpace = value; }
		}
		#endregion
		#region Property (RightSpace)
		/// <summary>
		/// Gets or sets spacing between right paragrath text and its border.
		/// </summary>
		public float RightSpace
		{
			get { return _rightSpace; }
			set { _rightSpace = value; }
		}
		#endregion
		#region Property (BottomSpace)
		/// <summary>
		/// Gets or sets spacing between bottom paragrath text and its border.
		/// </summary>
		public float BottomSpace
		{
			get { return _bottomSpace; }
			set { _bottomSpace = value; }
		}
		#endregion

		#region Property (TopBorderColor)
		/// <summary>
		/// Gets or sets top border color for paragraph and table cell.
		/// </summary>
		public Color TopBorderColor
		{
			get { return _topBorderColor; }
			set { _topBorderColor = value; }
		}
		#endregion
		#region Property (LeftBorderColor)
		/// <summary>
		/// Gets or sets left border color for paragraph and table cell.
		/// </summary>
		public Color LeftBorderColor
		{
			get { return _leftBorderColor; }
			set { _leftBorderColor = value; }
		}
		#endregion
		#region Property (RightBorderColor)
		/// <summary>
		/// Gets or sets right border color for paragraph and table cell.
		/// </summary>
		public Color RightBorderColor
		{
			get { return _rightBorderColor; }
			set { _rightBorderColor = value; }
		}
		#endregion
		#region Property (BottomBorderColor)
		/// <summary>
		/// Gets or sets bottom border color for paragraph and table cell.
		/// </summary>
		public Color BottomBorderColor
		{
			get { return _bottomBorderColor; }
			set { _bottomBorderColor = value; }
		}
		#endregion
		#region Property (HorizontalGridColor)
		/// <summary>
		/// Gets or sets horizontal grid color for table cell.
		/// </summary>
		public Color HorizontalGridColor
		{
			get { return _horizontalGridColor; }
			set { _horizontalGridColor = value; }
		}
		#endregion
		#region Property (VerticalGridColor)
		/// <summary>
		/// Gets or sets vertical grid color for table cell.
		/// </summary>
		public Color VerticalGridColor
		{
			get { return _verticalGridColor; }
			set { _verticalGridColor = value; }
		}
		#endregion

		#region Property (TopBorderStyle)
		/// <summary>
		/// Gets or sets top border style for paragraph and table cell.
		/// </summary>
		public RtfBorderStyle TopBorderStyle
		{
			get { return _topBorderStyle; }
			set { _topBorderStyle = value; }
		}
		#endregion
		#region Property (LeftBorderStyle)
		/// <summary>
		/// Gets or sets left border style for paragraph and table cell.
		/// </summary>
		public RtfBorderStyle LeftBorderStyle
		{
			get { return _leftBorderStyle; }
			set { _leftBorderStyle = value; }
		}
		#endregion
		#region Property (RightBorderStyle)
		/// <summary>
		/// Gets or sets right border style for paragraph and table cell.
		/// </summary>
		public RtfBorderStyle RightBorderStyle
		{
			get { return _rightBorderStyle; }
			set { _rightBorderStyle = value; }
		}
		#endregion
		#region Property (BottomBorderStyle)
		/// <summary>
		/// Gets or sets bottom border style for paragraph and table cell.
		/// </summary>
		public RtfBorderStyle BottomBorderStyle
		{
			get { return _bottomBorderStyle; }
			set { _bottomBorderStyle = value; }
		}
		#endregion
		#region Property (HorizontalGridStyle)
		/// <summary>
		/// Gets or sets horizontal grid style for table cell.
		/// </summary>
		public RtfBorderStyle HorizontalGridStyle
		{
			get { return _horizontalGridStyle; }
			set { _horizontalGridStyle = value; }
		}
		#endregion
		#region Property (VerticalGridStyle)
		/// <summary>
		/// Gets or sets vertical grid style for table cell.
		/// </summary>
		public RtfBorderStyle VerticalGridStyle
		{
			get { return _verticalGridStyle; }
			set { _verticalGridStyle = value; }
		}
		#endregion
		#endregion

		#region Methods (public)
		/// <summary>
		/// Set all rectangle borders of specified style, color and width.
		/// </summary>
		/// <param name="style">Border style.</param>
		/// <param name="clr">Color of border.</param>
		/// <param name="width">Width of border.</param>
		public void SetRectBorder(RtfBorderStyle style, Color clr, float width)
		{
			TopBorderStyle = LeftBorderStyle = RightBorderStyle = BottomBorderStyle = style;
			TopBorderColor = LeftBorderColor = RightBorderColor = BottomBorderColor = clr;
			TopBorderWidth = LeftBorderWidth = RightBorderWidth = BottomBorderWidth = width;
		}
		#endregion

		#region Methods (internal)
		internal bool HasTopBorder
		{
			get
			{
				return TopBorderWidth > 0 || TopBorderStyle != RtfBorderStyle.Undefined;
			}
		}
		internal bool HasLeftBorder
		{
			get
			{
				return LeftBorderWidth > 0 || LeftBorderStyle != RtfBorderStyle.Undefined;
			}
		}
		internal bool HasRightBorder
		{
			get
			{
				return RightBorderWidth > 0 || RightBorderStyle != RtfBorderStyle.Undefined;
			}
		}
		internal bool HasBottomBorder
		{
			get
			{
				return BottomBorderWidth > 0 || BottomBorderStyle != RtfBorderStyle.Undefined;
			}
		}

		internal bool HasHorizontalGrid
		{
			get
			{
				return HorizontalGridWidth > 0 || HorizontalGridStyle != RtfBorderStyle.Undefined;
			}
		}
		internal bool HasVerticalGrid
		{
			get
			{
				return VerticalGridWidth > 0 || VerticalGridStyle != RtfBorderStyle.Undefined;
			}
		}

		internal virtual bool HasAnyBorder
		{
			get
			{
				if (TopBorderWidth > 0
					|| LeftBorderWidth > 0
					|| RightBorderWidth > 0
					|| BottomBorderWidth > 0
					|| HorizontalGridWidth > 0
					|| VerticalGridWidth > 0
					|| TopBorderStyle != RtfBorderStyle.Undefined
					|| LeftBorderStyle != RtfBorderStyle.Undefined
					|| RightBorderStyle != RtfBorderStyle.Undefined
					|| BottomBorderStyle != RtfBorderStyle.Undefined
					|| HorizontalGridStyle != RtfBorderStyle.Undefined
					|| VerticalGridStyle != RtfBorderStyle.Undefined)
					return true;
				return false;
			}
		}

		internal bool HasNoBoxBorder
		{
			get
			{
				if (TopBorderWidth == 0
					&& TopBorderStyle == RtfBorderStyle.Undefined
					&& LeftBorderWidth == 0
					&& LeftBorderStyle == RtfBorderStyle.Undefined
					&& RightBorderWidth == 0
					&& RightBorderStyle == RtfBorderStyle.Undefined
					&& BottomBorderWidth == 0
					&& BottomBorderStyle == RtfBorderStyle.Undefined)
					return true;
				return false;
			}
		}

		internal void ReadBorder(RtfReader reader, out float width, out Color clr, out RtfBorderStyle style)
		{
			width = 0;
			clr = Color.FromArgb(255, 0, 0, 0);
			style = RtfBorderStyle.Single;
			while (reader.ReadNextElement(false, false))
			{
				if (reader.CurrentControlWord == "brdrnone")
				{
					width = -1;
					clr = Color.FromArgb(0, 0, 0, 0);
					style = RtfBorderStyle.Undefined;
					break;
				}
				else if (reader.CurrentControlWord == "brdrw")
				{
					C1WordDocument.Assert(reader.CurrentElementType == RtfTokenKind.ValuedControlWord);
					width = ((ValuedControlWordToken)reader.CurrentElement).Value / 20f;
				}
				else if (reader.CurrentControlWord == "brdrcf")
				{
					C1WordDocument.Assert(reader.CurrentElementType == RtfTokenKind.ValuedControlWord);
					clr = Document.GetColor(((ValuedControlWordToken)reader.CurrentElement).Value - 1);
				}
				else
				{
					if (reader.CurrentElementType == RtfTokenKind.ControlWord)
					{
						C1WordDocument.Assert(reader.CurrentElementType == RtfTokenKind.ControlWord);
						RtfBorderStyle borderStyle = C1WordDocument.DecodeBorderStyle(reader.CurrentControlWord);
						if (borderStyle != RtfBorderStyle.Undefined)
						{
							style = borderStyle;
							continue;
						}
					}
					reader.RepeatNextElement();
					return;
				}
			}
		}
		#region Recursion (Reader)
		internal virtual void ReadBorderSide(RtfReader reader, string keyword)
		{
			float width = 0;
			Color clr = Color.FromArgb(255, 0, 0, 0);
			RtfBorderStyle style = RtfBorderStyle.Undefined;
			ReadBorder(reader, out width, out clr, out style);

			string side = keyword.Substring(keyword.Length - 2);
			switch (side)
			{
				case ("rt"):
					_topBorderColor = clr;
					_topBorderWidth = width;
					_topBorderStyle = style;
					break;
				case ("rl"):
					_leftBorderColor = clr;
					_leftBorderWidth = width;
					_leftBorderStyle = style;
					break;
				case ("rr"):
					_rightBorderColor = clr;
					_rightBorderWidth = width;
					_rightBorderStyle = style;
					break;
				case ("rb"):
					_bottomBorderColor = clr;
					_bottomBorderWidth = width;
					_bottomBorderStyle = style;
					break;
				case ("rh"):
					_horizontalGridColor = clr;
					_horizontalGridWidth = width;
					_horizontalGridStyle = style;
					break;
				case ("rv"):
					_verticalGridColor = clr;
					_verticalGridWidth = width;
					_verticalGridStyle = style;
					break;
			}
		}
		#endregion

		#region Recursion (Writer)
		internal void WriteBorder(RtfWriter writer, float width, Color clr, RtfBorderStyle style)
		{
			if (style == RtfBorderStyle.None)
				return;
			writer.WriteControlWord(C1WordDocument.EncodeBorderStyle(style));
			writer.WriteControlWordValue("brdrw", width);
			if (!RtfColor.IsBlack(clr))
				writer.WriteControlWordValue("brdrcf", Document.AddColorRef(clr) + 1);
		}
		internal virtual void WriteBorderSide(RtfWriter writer, string keyword)
		{
			float width = 0;
			Color clr = Color.FromArgb(255, 0, 0, 0);
			RtfBorderStyle style= RtfBorderStyle.Undefined;
			string side = keyword.Substring(keyword.Length - 2);
			switch (side)
			{
				case ("rt"):
					clr = _topBorderColor;
					width = _topBorderWidth;
					style = _topBorderStyle;
					break;
				case ("rl"):
					clr = _leftBorderColor;
					width = _leftBorderWidth;
					style = _leftBorderStyle;
					break;
				case ("rr"):
					clr = _rightBorderColor;
					width = _rightBorderWidth;
					style = _rightBorderStyle;
					break;
				case ("rb"):
					clr = _bottomBorderColor;
					width = _bottomBorderWidth;
					style = _bottomBorderStyle;
					break;
				case ("rh"):
					clr = _horizontalGridColor;
					width = _horizontalGridWidth;
					style = _horizontalGridStyle;
					break;
				case ("rv"):
					clr = _verticalGridColor;
					width = _verticalGridWidth;
					style = _verticalGridStyle;
					break;
			}
			if (width > 0)
			{
				writer.WriteControlWord(keyword);
				WriteBorder(writer, width, clr, style);
			}
			else if (keyword.StartsWith("ts"))
				writer.WriteControlWord(keyword);
		}
		internal virtual void WriteBorders(RtfWriter writer)
		{
			WriteBorderSide(writer, "brdrt");
			WriteBorderSide(writer, "brdrl");
			WriteBorderSide(writer, "brdrb");
			WriteBorderSide(writer, "brdrr");
			WriteBorderSide(writer, "brdrh");
			WriteBorderSide(writer, "brdrv");
		}
		#endregion
		#endregion

		#region Recursion (Reader)
		internal override void ReadRtf(RtfReader reader)
		{
		}
		#endregion

		#region Recursion (Writer)
		internal override void WriteRtf(RtfWriter writer)
		{
			WriteBorders(writer);
		}
		#endregion

		#region Methods (XML Reader)
		internal override void ReadXml(XmlReader reader)
		{
		}
		#endregion

		#region Methods (XML Writer)
		internal override void WriteXml(XmlWriter writer)
		{
		}

		#endregion
		#region Recursion (Cloner)
		internal override void Reset()
		{
			base.Reset();
			InvalidateData();
		}
		internal override void RegisterColors(C1WordDocument document)
		{
			document.AddColorRef(TopBorderColor);
			document.AddColorRef(LeftBorderColor);
			document.AddColorRef(BottomBorderColor);
			document.AddColorRef(RightBorderColor);
			document.AddColorRef(HorizontalGridColor);
			document.AddColorRef(VerticalGridColor);
			base.RegisterColors(document);
		}
		#endregion
	}

	/// <summary>
	/// Defines a base RTF document object with background filling - tables, cells, paragraphs, etc.
	/// </summary>
	public abstract class RtfFilledObject : RtfBorderObject
	{
		#region Ctor, Fields, Init
		private RtfPatternType _pattern;
		private Color _foreFilling;
		private Color _backFilling;

		internal RtfFilledObject(RtfObject parent) : base(parent)
		{
			InvalidateData();
		}

		internal RtfFilledObject()
		{
			InvalidateData();
		}

		private void InvalidateData()
		{
			_pattern = RtfPatternType.Automatic;
			_foreFilling = Color.FromArgb(0, 255, 255, 255);
			_backFilling = Color.FromArgb(0, 255, 255, 255);
		}
		#endregion

		#region Properties (public)
		#region Property (ForeFilling)
		/// <summary>
		/// Gets or sets fore color of fill with pattern (for cells only) or default color otherwice.
		/// </summary>
		public virtual Color ForeFilling
		{
			get { return _foreFilling; }
			set { _foreFilling = value; }
		}
		#endregion

		#region Property (BackFilling)
		/// <summary>
		/// Gets or sets back color of fill with pattern or fill color of solid (for cells only).
		/// </summary>
		public virtual Color BackFilling
		{
			get { return _backFilling; }
			set { _backFilling = value; }
		}
		#endregion

		#region Property (Pattern)
		/// <summary>
		/// Gets or sets pattern of filling (for cells only).
		/// </summary>
		public virtual RtfPatternType Pattern
		{
			get { return _pattern; }
			set { _pattern = value; }
		}
		#endregion
		#endregion

		#region Methods (internal)
		internal bool HasFilling
		{
			get
			{
				if (!RtfColor.IsTransparent(_backFilling) || !RtfColor.IsTransparent(_foreFilling))
					return true;
				if (_pattern != RtfPatternType.Automatic)
					return true;
				return false;
			}
		}

		#region Recursion (Reader)
		internal bool ReadFillingColor(RtfReader reader, string keyword)
		{
			ValuedControlWordToken ival = reader.CurrentElement as ValuedControlWordToken;
			if (ival != null)
			{
				if (reader.CurrentControlWord == keyword + "cfpat" || reader.CurrentControlWord == keyword + "cfpatraw")
				{
					_foreFilling = Document.GetColor(ival.Value - 1);
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "cbpat" || reader.CurrentControlWord == keyword + "cbpatraw")
				{
					_backFilling = Document.GetColor(ival.Value - 1);
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Recursion (Writer)
		internal void WriteFilling(RtfWriter writer, string keyword)
		{
			WriteFillingColors(writer, keyword, ForeFilling, BackFilling);
		}
		internal void WriteFillingColors(RtfWriter writer, string keyword, Color foreFilling, Color backFilling)
		{
			if (RtfColor.IsTransparent(backFilling))
				return;

			string raw = string.IsNullOrEmpty(keyword) ? "raw" : string.Empty;
			if (_foreFilling.A > 0)
			{
				foreFilling = _foreFilling;
				raw = string.Empty;
			}
			if (foreFilling.A > 0)
				writer.WriteControlWordValue(keyword + "cfpat" + raw, 1 + Document.AddColorRef(foreFilling));

			raw = string.IsNullOrEmpty(keyword) ? "raw" : string.Empty;
			if (_backFilling.A > 0)
			{
				backFilling = _backFilling;
				raw = string.Empty;
			}
			if (backFilling.A > 0)
				writer.WriteControlWordValue(keyword + "cbpat" + raw, 1 + Document.AddColorRef(backFilling));
		}

		internal bool ReadShadingPattern(RtfReader reader, string keyword)
		{
			ValuedControlWordToken ival = reader.CurrentElement as ValuedControlWordToken;
			if (ival != null)
			{
				if (reader.CurrentControlWord == "shading" || reader.CurrentControlWord == keyword + "shdng" || reader.CurrentControlWord == keyword + "shdngraw")
				{
					int result = (int)Math.Round(ival.Value / 250.0) * 250;
					switch (result)
					{
						case 10000:
							_pattern = RtfPatternType.Solid;
							break;

						case 250:
							_pattern = RtfPatternType.Percent2_5;
							break;
						case 500:
							_pattern = RtfPatternType.Percent5;
							break;
						case 750:
							_pattern = RtfPatternType.Percent7_5;
							break;

						case 1000:
							_pattern = RtfPatternType.Percent10;
							break;
						case 1250:
							_pattern = RtfPatternType.Percent12_5;
							break;
						case 1500:
							_pattern = RtfPatternType.Percent15;
							break;
						case 1750:
							_pattern = RtfPatternType.Percent17_5;
							break;

						case 2000:
							_pattern = RtfPatternType.Percent20;
							break;
						case 2250:
							_pattern = RtfPatternType.Percent22_5;
							break;
						case 2500:
							_pattern = RtfPatternType.Percent25;
							break;
						case 2750:
							_pattern = RtfPatternType.Percent27_5;
							break;

						case 3000:
							_pattern = RtfPatternType.Percent30;
							break;
						case 3250:
							_pattern = RtfPatternType.Percent32_5;
							break;
						case 3500:
							_pattern = RtfPatternType.Percent35;
							break;
						case 3750:
							_pattern = RtfPatternType.Percent37_5;
							break;

						case 4000:
							_pattern = RtfPatternType.Percent40;
							break;
						case 4250:
							_pattern = RtfPatternType.Percent42_5;
							break;
						case 4500:
							_pattern = RtfPatternType.Percent45;
							break;
						case 4750:
							_pattern = RtfPatternType.Percent47_5;
							break;

						case 5000:
							_pattern = RtfPatternType.Percent50;
							break;
						case 5250:
							_pattern = RtfPatternType.Percent52_5;
							break;
						case 5500:
							_pattern = RtfPatternType.Percent55;
							break;
						case 5750:
							_pattern = RtfPatternType.Percent57_5;
							break;

						case 6000:
							_pattern = RtfPatternType.Percent60;
							break;
						case 6250:
							_pattern = RtfPatternType.Percent62_5;
							break;
						case 6500:
							_pattern = RtfPatternType.Percent65;
							break;
						case 6750:
							_pattern = RtfPatternType.Percent67_5;
							break;

						case 7000:
							_pattern = RtfPatternType.Percent70;
							break;
						case 7250:
							_pattern = RtfPatternType.Percent72_5;
							break;
						case 7500:
							_pattern = RtfPatternType.Percent75;
							break;
						case 7750:
							_pattern = RtfPatternType.Percent77_5;
							break;

						case 8000:
							_pattern = RtfPatternType.Percent80;
							break;
						case 8250:
							_pattern = RtfPatternType.Percent82_5;
							break;
						case 8500:
							_pattern = RtfPatternType.Percent85;
							break;
						case 8750:
							_pattern = RtfPatternType.Percent87_5;
							break;

						case 9000:
							_pattern = RtfPatternType.Percent90;
							break;
						case 9250:
							_pattern = RtfPatternType.Percent92_5;
							break;
						case 9500:
							_pattern = RtfPatternType.Percent95;
							break;
						case 9750:
							_pattern = RtfPatternType.Percent97_5;
							break;
					}
					return true;
				}
			}
			else if (reader.CurrentElement is ControlWordToken)
			{
				if (reader.CurrentControlWord == keyword + "bgdkhoriz" || reader.CurrentControlWord == keyword + "bgdkhorizraw")
				{
					_pattern = RtfPatternType.DarkHorizontal;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgdkvert" || reader.CurrentControlWord == keyword + "bgdkvertraw")
				{
					_pattern = RtfPatternType.DarkVertical;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgdkfdiag" || reader.CurrentControlWord == keyword + "bgdkfdiagraw")
				{
					_pattern = RtfPatternType.DarkForwardDiagonal;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgdkbdiag" || reader.CurrentControlWord == keyword + "bgdkbdiagraw")
				{
					_pattern = RtfPatternType.DarkBackwardDiagonal;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgdkcross" || reader.CurrentControlWord == keyword + "bgdkcrossraw")
				{
					_pattern = RtfPatternType.DarkCross;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgdkdcross" || reader.CurrentControlWord == keyword + "bgdkdcrossraw")
				{
					_pattern = RtfPatternType.DarkDiagonalCross;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bghoriz" || reader.CurrentControlWord == keyword + "bghorizraw")
				{
					_pattern = RtfPatternType.Horizontal;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgvert" || reader.CurrentControlWord == keyword + "bgvertraw")
				{
					_pattern = RtfPatternType.Vertical;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgfdiag" || reader.CurrentControlWord == keyword + "bgfdiagraw")
				{
					_pattern = RtfPatternType.ForwardDiagonal;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgbdiag" || reader.CurrentControlWord == keyword + "bgbdiagraw")
				{
					_pattern = RtfPatternType.BackwardDiagonal;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgcross" || reader.CurrentControlWord == keyword + "bgcrossraw")
				{
					_pattern = RtfPatternType.Cross;
					return true;
				}
				else if (reader.CurrentControlWord == keyword + "bgdcross" || reader.CurrentControlWord == keyword + "bgdcrossraw")
				{
					_pattern = RtfPatternType.DiagonalCross;
					return true;
				}
			}
			return false;
		}

		internal void WritePattern(RtfWriter writer, string keyword)
		{
			WritePatternAs(writer, keyword, Pattern);
		}
		internal void WritePatternAs(RtfWriter writer, string keyword, RtfPatternType pattern)
		{
			if (pattern == RtfPatternType.Automatic)
				return;

			string raw = string.IsNullOrEmpty(keyword) ? "raw" : string.Empty;
			if (_pattern != RtfPatternType.Automatic)
			{
				pattern = _pattern;
				raw = string.Empty;
			}
			string keysh = keyword.Length > 0 ? keyword + "shdng" + raw : "shading";
			switch (pattern)
			{
				case RtfPatternType.Solid:
					writer.WriteControlWordValue(keysh, 100 * 100);
					break;

				case RtfPatternType.Percent2_5:
				case RtfPatternType.Percent5:
				case RtfPatternType.Percent7_5:
				case RtfPatternType.Percent10:
				case RtfPatternType.Percent12_5:
				case RtfPatternType.Percent15:
				case RtfPatternType.Percent17_5:
				case RtfPatternType.Percent20:
				case RtfPatternType.Percent22_5:
				case RtfPatternType.Percent25:
				case RtfPatternType.Percent27_5:
				case RtfPatternType.Percent30:
				case RtfPatternType.Percent32_5:
				case RtfPatternType.Percent35:
				case RtfPatternType.Percent37_5:
				case RtfPatternType.Percent40:
				case RtfPatternType.Percent42_5:
				case RtfPatternType.Percent45:
				case RtfPatternType.Percent47_5:
				case RtfPatternType.Percent50:
				case RtfPatternType.Percent52_5:
				case RtfPatternType.Percent55:
				case RtfPatternType.Percent57_5:
				case RtfPatternType.Percent60:
				case RtfPatternType.Percent62_5:
				case RtfPatternType.Percent65:
				case RtfPatternType.Percent67_5:
				case RtfPatternType.Percent70:
				case RtfPatternType.Percent72_5:
				case RtfPatternType.Percent75:
				case RtfPatternType.Percent77_5:
				case RtfPatternType.Percent80:
				case RtfPatternType.Percent82_5:
				case RtfPatternType.Percent85:
				case RtfPatternType.Percent87_5:
				case RtfPatternType.Percent90:
				case RtfPatternType.Percent92_5:
				case RtfPatternType.Percent95:
				case RtfPatternType.Percent97_5:
					float percent = Convert.ToSingle(pattern.ToString().Substring(7).Replace('_', '.'), CultureInfo.InvariantCulture);
					writer.WriteControlWordValue(keysh, (int)Math.Round(percent * 100));
					break;

				case RtfPatternType.DarkHorizontal:
					writer.WriteControlWord(keyword + "bgdkhoriz" + raw);
					break;
				case RtfPatternType.DarkVertical:
					writer.WriteControlWord(keyword + "bgdkvert" + raw);
					break;
				case RtfPatternType.DarkForwardDiagonal:
					writer.WriteControlWord(keyword + "bgdkfdiag" + raw);
					break;
				case RtfPatternType.DarkBackwardDiagonal:
					writer.WriteControlWord(keyword + "bgdkbdiag" + raw);
					break;
				case RtfPatternType.DarkCross:
					writer.WriteControlWord(keyword + "bgdkcross" + raw);
					break;
				case RtfPatternType.DarkDiagonalCross:
					writer.WriteControlWord(keyword + "bgdkdcross" + raw);
					break;

				case RtfPatternType.Horizontal:
					writer.WriteControlWord(keyword + "bghoriz" + raw);
					break;
				case RtfPatternType.Vertical:
					writer.WriteControlWord(keyword + "bgvert" + raw);
					break;
				case RtfPatternType.ForwardDiagonal:
					writer.WriteControlWord(keyword + "bgfdiag" + raw);
					break;
				case RtfPatternType.BackwardDiagonal:
					writer.WriteControlWord(keyword + "bgbdiag" + raw);
					break;
				case RtfPatternType.Cross:
					writer.WriteControlWord(keyword + "bgcross" + raw);
					break;
				case RtfPatternType.DiagonalCross:
					writer.WriteControlWord(keyword + "bgdcross" + raw);
					break;
			}
		}
		#endregion
		#endregion

		#region Recursion (Reader)
		internal override void ReadRtf(RtfReader reader)
		{
		}
		#endregion

		#region Recursion (Writer)
		internal override void WriteRtf(RtfWriter writer)
		{
			base.WriteRtf(writer);
			WritePattern(writer, "");
			WriteFilling(writer, "");
		}
		#endregion

		#region Methods (XML Reader)
		internal override void ReadXml(XmlReader reader)
		{
		}
		#endregion

		#region Methods (XML Writer)
		internal override void WriteXml(XmlWriter writer)
		{
		}
		#endregion

		#region Methods (Cloner)
		internal override void Reset()
		{
			base.Reset();
			InvalidateData();
		}
		internal override void RegisterColors(C1WordDocument document)
		{
			if (!RtfColor.IsTransparent(_foreFilling))
			{
				document.AddColorRef(_foreFilling);
			}
			if (!RtfColor.IsTransparent(_backFilling))
			{
				document.AddColorRef(_backFilling);
			}

			base.RegisterColors(document);
		}
		#endregion
	}
}
