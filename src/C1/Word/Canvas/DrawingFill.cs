using System;

using C1.Word.Objects;
using GrapeCity.Documents.Drawing;
using Color = System.Drawing.Color;

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents fill of drawing shape.
	/// </summary>
	/// <remarks>
	/// <para>DrawingFill is responsible for settings inner shape of the drawing shape.</para>
	/// </remarks>
	public class DrawingFill
	{
		private DrawingShape _shape;
		private string _title;
		private Image _image;
		private Color _fillColor;
		private int _opacity;
		private FillType _fillType;
		private bool _recolorFillAsPicture;

		internal DrawingFill(DrawingShape shape)
		{
			_fillColor = Color.FromArgb(0, 255, 255, 255);
			_opacity = 65536;
			_shape = shape;
		}

		/// <summary>
		/// Gets or sets the title (caption) for the picture representing this <see cref="DrawingShape"/> fill.
		/// </summary>
		public string Title
		{
			get { if (_title == null) return string.Empty; return _title; }
			set { _title = value; }
		}

		/// <summary>
		/// Gets or sets the image for the fill of a shape.
		/// </summary>
		public Image Image
		{
			get { return _image; }
			set { _image = value; }
		}
		/// <summary>
		/// Gets or sets the type of fill for a shape.
		/// </summary>
		public FillType FillType
		{
			get { return _fillType; }
			set { _fillType = value; }
		}

		/// <summary>
		/// Gets or sets the color of the filling for shape.
		/// </summary>
		public Color Color
		{
			get { return _fillColor; }
			set { _fillColor = value; }
		}
		/// <summary>
		/// Gets or sets an opacity of the fill.
		/// </summary>
		public int Opacity
		{
			get { return _opacity; }
			set { _opacity = Math.Max(0, Math.Min(value, 65536)); }
		}
		/// <summary>
		/// Gets or sets whether to recolor the background special fill of an image fill of a shape.
		/// </summary>
		public bool RecolorFillAsPicture
		{
			get { return _recolorFillAsPicture; }
			set { _recolorFillAsPicture = value; }
		}
		internal DrawingShape Shape
		{
			get { return _shape; }
		}

		internal DrawingFill WithShape(DrawingShape shape)
		{
			var clone = (DrawingFill)MemberwiseClone();
			clone._shape = shape;
			return clone;
		}
	}
}
