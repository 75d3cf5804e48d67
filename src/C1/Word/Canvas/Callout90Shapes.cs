/*
 * The 90-degree callout shapes (shape types 178-181), filled shapes built like Callout1Shape.
 */
using System.Drawing;

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents callout 90 auto shape (a callout with a perpendicular leader line).
	/// </summary>
	public class Callout90Shape : FilledShape
	{
		public Callout90Shape() : this(null, 0, 0, -1, -1) { }
		public Callout90Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public Callout90Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public Callout90Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item178;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents accent callout 90 auto shape (with an accent bar).
	/// </summary>
	public class AccentCallout90Shape : FilledShape
	{
		public AccentCallout90Shape() : this(null, 0, 0, -1, -1) { }
		public AccentCallout90Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public AccentCallout90Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public AccentCallout90Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item179;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents border callout 90 auto shape (with a border).
	/// </summary>
	public class BorderCallout90Shape : FilledShape
	{
		public BorderCallout90Shape() : this(null, 0, 0, -1, -1) { }
		public BorderCallout90Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public BorderCallout90Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public BorderCallout90Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item180;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents accent border callout 90 auto shape (with an accent bar and a border).
	/// </summary>
	public class AccentBorderCallout90Shape : FilledShape
	{
		public AccentBorderCallout90Shape() : this(null, 0, 0, -1, -1) { }
		public AccentBorderCallout90Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public AccentBorderCallout90Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public AccentBorderCallout90Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item181;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}
}
