using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using C1.Word.Objects;

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents filled auto shape.
	/// </summary>
	/// <remarks>
	/// <para>FilledShape is the base class for drawing shape such as Curve, Polygon, FreeForm, RectangleShape,
	/// Callout auto shapes and other auto shapes with filling.</para>
	/// </remarks>
	public abstract class FilledShape : DrawingShape, IRtfContent, IEnumerable
	{
		private RtfInnerContent _content;
		private Color _fillColor;
		private DrawingFill _fill;

		internal FilledShape()
			: this(null)
		{ }

		internal FilledShape(IShapeContainer owner)
			: base(owner)
		{
			_content = new RtfInnerContent(owner as RtfObject);
			_fillColor = Color.FromArgb(0, 255, 255, 255);
		}

		RtfObject IRtfContent.Current
		{
			get { return _content.Current; }
		}
		int IRtfContent.Count
		{
			get { return _content.Count; }
		}
		void IRtfContent.Add(RtfObject item)
		{
			((RtfInnerContent)_content).Add(item);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((RtfInnerContent)_content).GetEnumerator();
		}
		/// <summary>
		/// Gets the content of the shape.
		/// </summary>
		public RtfInnerContent Content
		{
			get
			{
				if (_content.Owner == null && Owner is RtfObject)
					_content.Owner = (RtfObject)Owner;

				return _content;
			}
			internal set { _content = value; }
		}

		/// <summary>
		/// Gets whether shape is filled or not.
		/// </summary>
		public bool IsFilled
		{
			get { return  _fill != null && (_fill.Color.A > 0 || _fill.Image != null); }
		}

		/// <summary>
		/// Gets the fill of shape.
		/// </summary>
		public DrawingFill Fill
		{
			get
			{
				if (_fill == null)
				{
					_fill = new DrawingFill(this);
				}
				return _fill;
			}
			internal set { _fill = value; }
		}

		public bool IsFitShapeToText
		{
			get { return (Options & ShapeOptions.FitShapeToText) != 0; }
			set
			{
				if (value)
					Options |= ShapeOptions.FitShapeToText;
				else
					Options &= ~ShapeOptions.FitShapeToText;
			}
		}
		public bool IsFitTextToShape
		{
			get { return (Options & ShapeOptions.FitTextToShape) != 0; }
			set
			{
				if (value)
					Options |= ShapeOptions.FitTextToShape;
				else
					Options &= ~ShapeOptions.FitTextToShape;
			}
		}
		public bool IsWrapText
		{
			get { return (Options & ShapeOptions.WrapText) != 0; }
			set
			{
				if (value)
					Options |= ShapeOptions.WrapText;
				else
					Options &= ~ShapeOptions.WrapText;
			}
		}
	}
}
