using System;
using System.Collections.Generic;
using System.Drawing;

using C1.Word.Objects;

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents floating shape in document.
	/// </summary>
	/// <remarks>DrawingShape is the base class for AutoShape and Line shape.</remarks>
	public abstract class DrawingShape
	{
		private IShapeContainer _owner;
		private int _id;
		private Point _startPoint;
		private Point _endPoint;
		private float _rotation;
		private int _lineWidth;
		private Color _lineColor;
		private String _hyperlink;
		private ShapeWrapType _wrap;
		private ZIndexType _zIndex;
		private ShapeOptions _options;
		private ShapeLineStyle _lineStyle;
		private ShapeDashedLineStyle _dashedLineStyle;

		private DrawingExtrusion _extrusion;
		private DrawingShadow _shadow;

		private bool _isHidden;
		private object _layoutCore;

		internal DrawingShape()
			: this(null)
		{ }

		internal DrawingShape(IShapeContainer owner)
		{
			this._owner = owner;
			this._id = -1;
			this._lineColor = Color.FromArgb(255, 0, 0, 0);
		}

		/// <summary>
		/// Gets drawing ID.
		/// </summary>
		public int Id
		{
			get { return _id; }
			internal set { _id = value; }
		}

		/// <summary>
		/// Gets owner of the drawing shape.
		/// </summary>
		public IShapeContainer Owner
		{
			get { return _owner; }
			internal set { _owner = value; }
		}

		/// <summary>
		/// Gets or sets start point of the drawing shape.
		/// </summary>
		public Point StartPoint
		{
			get { return _startPoint; }
			set
			{
				if (Owner is RtfShape && ((RtfShape)Owner).Canvas != null)
				{
					var c = ((RtfShape)Owner).Canvas;
					c.Left = Math.Max(0f, Math.Min(c.Left, value.X / 20f));
					c.Top = Math.Max(0f, Math.Min(c.Top, value.Y / 20f));
				}
				_startPoint = value;
			}
		}

		/// <summary>
		/// Gets or sets end point of the drawing shape.
		/// </summary>
		public Point EndPoint
		{
			get { return _endPoint; }
			set
			{
				if (Owner is RtfShape && ((RtfShape)Owner).Canvas != null)
				{
					var c = ((RtfShape)Owner).Canvas;
					c.Bottom = Math.Max(c.Bottom, value.Y / 20f);
					c.Right = Math.Max(c.Right, value.X / 20f);
				}
				_endPoint = value;
			}
		}

		/// <summary>
		/// Gets or sets the rectangle that encloses the shape.
		/// </summary>
		/// <remarks>
		/// The values of <see cref="Left"/>, <see cref="Top"/>, <see cref="Right"/>, and <see cref="Bottom"/>
		/// properties correspond to the Rectangle's Left, Top, Right, and Bottom properties respectively.
		/// </remarks>
		public Rectangle Rectangle
		{
			get { return new Rectangle(this.Left, this.Top, this.Width, this.Height); }
			set
			{
				if (value != this.Rectangle)
				{
					this.StartPoint = new Point(value.Left, value.Top);
					this.EndPoint = new Point(value.Right, value.Bottom);
				}
			}
		}

		/// <summary>
		/// Gets minimal value of the <see cref="StartPoint"/> and <see cref="EndPoint"/> X-coordinate.
		/// </summary>
		public int Left
		{
			get { return Math.Min(_startPoint.X, _endPoint.X); }
		}
		/// <summary>
		/// Gets maximum value of the <see cref="StartPoint"/> and <see cref="EndPoint"/> X-coordinate.
		/// </summary>
		public int Right
		{
			get { return Math.Max(_startPoint.X, _endPoint.X); }
		}
		/// <summary>
		/// Gets minimal value of the <see cref="StartPoint"/> and <see cref="EndPoint"/> Y-coordinate.
		/// </summary>
		public int Top
		{
			get { return Math.Min(_startPoint.Y, _endPoint.Y); }
		}
		/// <summary>
		/// Gets maximum value of the <see cref="StartPoint"/> and <see cref="EndPoint"/> Y-coordinate.
		/// </summary>
		public int Bottom
		{
			get { return Math.Max(_startPoint.Y, _endPoint.Y); }
		}
		/// <summary>
		/// Gets the shape width which is calculated as a difference between maximum and minimal values
		/// of the last point X-coordinate and first point X-coordinate.
		/// </summary>
		public int Width
		{
			get { return Math.Abs(this._startPoint.X - this._endPoint.X); }
		}
		/// <summary>
		/// Gets the shape height which is calculated as a difference between maximum and minimal values
		/// of the last point Y-coordinate and first point Y-coordinate.
		/// </summary>
		public int Height
		{
			get { return Math.Abs(this._startPoint.Y - this._endPoint.Y); }
		}
		/// <summary>
		/// Gets or sets rotation for the drawing shape, in degrees.
		/// </summary>
		public float Rotation
		{
			get { return _rotation; }
			set { _rotation = value; }
		}
		/// <summary>
		/// Gets or sets z-index of the drawing shape.
		/// </summary>
		public ZIndexType ZIndex
		{
			get { return _zIndex; }
			set { _zIndex = value; }
		}

		/// <summary>
		/// Gets or sets whether shape has shadow.
		/// </summary>
		public bool IsShadow
		{
			get { return _shadow != null; }
			set
			{
				if (value != IsShadow)
				{
					_shadow = value ? new DrawingShadow(this) : null;
				}
			}
		}

		public bool IsHidden
		{
			get { return _isHidden; }
			set { _isHidden = value; }
		}

		public DrawingShadow Shadow
		{
			get { return _shadow; }
			internal set { _shadow = value; }
		}

		/// <summary>
		/// Gets or sets whether shape has extrusion.
		/// </summary>
		public bool IsExtrusion
		{
			get { return _extrusion != null; }
			set
			{
				if (value != IsExtrusion)
				{
                    _extrusion = value ? new DrawingExtrusion(this) : null;
				}
			}
		}

		public DrawingExtrusion Extrusion
		{
			get { return _extrusion; }
			internal set { _extrusion = value; }
		}
		/// <summary>
		/// Gets or sets the width of the lines that constitute the shape.
		/// </summary>
		public int LineWidth
		{
			get { return _lineWidth; }
			set { _lineWidth = value; }
		}
		/// <summary>
		/// Gets or sets the color of the lines that constitute the shape.
		/// </summary>
		public Color LineColor
		{
			get { return _lineColor; }
			set { _lineColor = value; }
		}

		/// <summary>
		/// Gets or sets the style for the line.
		/// </summary>
		public ShapeLineStyle LineStyle
		{
			get { return _lineStyle; }
			set { _lineStyle = value; }
		}
		/// <summary>
		/// Gets or sets the dash style for the line.
		/// </summary>
		public ShapeDashedLineStyle DashedLineStyle
		{
			get { return _dashedLineStyle; }
			set { _dashedLineStyle = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Hyperlink"/> attached to this <see cref="DrawingShape"/>.
		/// </summary>
		/// <remarks>
		/// This property gets or sets the string hyperlink.
		/// </remarks>
		public string Hyperlink
		{
			get { if (_hyperlink == null) return string.Empty; return _hyperlink; }
			set { _hyperlink = value; }
		}

		/// <summary>
		/// Gets or sets type of wrapping of the drawing shape.
		/// </summary>
		public ShapeWrapType Wrap
		{
			get { return _wrap; }
			set { _wrap = value; }
		}
		internal object Tag
		{
			get { return _layoutCore; }
			set { _layoutCore = value; }
		}
		internal ShapeOptions Options
		{
			get { return _options; }
			set { _options = value; }
		}

		internal virtual Dictionary<string, object> SerializedProperties
		{
			get
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				if (!RtfColor.IsBlack(this.LineColor))
					dictionary["lineColor"] = this.LineColor;
				if (LineWidth != 9525)
					dictionary["lineWidth"] = LineWidth;

				return dictionary;
			}
			set
			{
			}
		}

		/// <summary>
		/// Creates a copy of the drawing shape.
		/// </summary>
		/// <returns>
		/// A new object representing a copy of the current <see cref="DrawingShape"/>.
		/// </returns>
		public DrawingShape Clone()
		{
			var drawingShape = (DrawingShape)MemberwiseClone();
			if (IsExtrusion)
			{
				drawingShape._extrusion = _extrusion.CloneFor(drawingShape);
			}
			if (IsShadow)
			{
				drawingShape._shadow = _shadow.CloneFor(drawingShape);
			}
			return drawingShape;
		}

		abstract internal AutoShapeType Geometry
		{
			get;
		}

		abstract internal ShapeTextLayout TextMode
		{
			get;
		}
	}
}
