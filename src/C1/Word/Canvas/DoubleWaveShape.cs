using System.Drawing;

#if SILVERLIGHT
using Colors = System.Windows.Media.Colors;
#endif

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents the double wave shape.
	/// </summary>
	public class DoubleWaveShape : FilledShape
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleWaveShape"/> class. 
		/// </summary>
		public DoubleWaveShape()
			: this(null, 0, 0, -1, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleWaveShape"/> class. 
		/// </summary>
		/// <param name="pt1">Start point of the shape.</param>
		/// <param name="pt2">End point of the shape.</param>
		public DoubleWaveShape(Point pt1, Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleWaveShape"/> class. 
		/// </summary>
		/// <param name="x1">X coordinate of start point of the shape.</param>
		/// <param name="y1">Y coordinate of start point of the shape.</param>
		/// <param name="x2">X coordinate of end point of the shape.</param>
		/// <param name="y2">Y coordinate of end point of the shape.</param>
		public DoubleWaveShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleWaveShape"/> class. 
		/// </summary>
		/// <param name="container">Container of the shape. The container can be the page or the <see cref="Fly"/>.</param>
		/// <param name="x1">X coordinate of start point of the shape.</param>
		/// <param name="y1">Y coordinate of start point of the shape.</param>
		/// <param name="x2">X coordinate of end point of the shape.</param>
		/// <param name="y2">Y coordinate of end point of the shape.</param>
		public DoubleWaveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new Point(x1, y1);
			this.EndPoint = new Point(x2, y2);
		}

		#region ** overrides

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.DoubleWave; }
		}

		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}

		#endregion ** overrides
	}
}
