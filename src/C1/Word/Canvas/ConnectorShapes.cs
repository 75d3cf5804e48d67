/*
 * Connector shapes (shape types 32-39) and the generic shape (40). Connectors are lines between two
 * points, built on LinedShape like LineShape; all follow the four-constructor pattern of the other shapes.
 */
using System.Drawing;

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents a straight connector.
	/// </summary>
	public class StraightConnector1Shape : LinedShape
	{
		public StraightConnector1Shape() : this(null, 0, 0, -1, -1) { }
		public StraightConnector1Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public StraightConnector1Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public StraightConnector1Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item32;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with one bend.
	/// </summary>
	public class BentConnector2Shape : LinedShape
	{
		public BentConnector2Shape() : this(null, 0, 0, -1, -1) { }
		public BentConnector2Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public BentConnector2Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public BentConnector2Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item33;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with two bends.
	/// </summary>
	public class BentConnector3Shape : LinedShape
	{
		public BentConnector3Shape() : this(null, 0, 0, -1, -1) { }
		public BentConnector3Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public BentConnector3Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public BentConnector3Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item34;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with three bends.
	/// </summary>
	public class BentConnector4Shape : LinedShape
	{
		public BentConnector4Shape() : this(null, 0, 0, -1, -1) { }
		public BentConnector4Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public BentConnector4Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public BentConnector4Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item35;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with four bends.
	/// </summary>
	public class BentConnector5Shape : LinedShape
	{
		public BentConnector5Shape() : this(null, 0, 0, -1, -1) { }
		public BentConnector5Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public BentConnector5Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public BentConnector5Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item36;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a curved connector with one bend.
	/// </summary>
	public class CurvedConnector2Shape : LinedShape
	{
		public CurvedConnector2Shape() : this(null, 0, 0, -1, -1) { }
		public CurvedConnector2Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public CurvedConnector2Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public CurvedConnector2Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item37;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a curved connector with two bends.
	/// </summary>
	public class CurvedConnector3Shape : LinedShape
	{
		public CurvedConnector3Shape() : this(null, 0, 0, -1, -1) { }
		public CurvedConnector3Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public CurvedConnector3Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public CurvedConnector3Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item38;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a curved connector with three bends.
	/// </summary>
	public class CurvedConnector4Shape : LinedShape
	{
		public CurvedConnector4Shape() : this(null, 0, 0, -1, -1) { }
		public CurvedConnector4Shape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public CurvedConnector4Shape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public CurvedConnector4Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item39;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a generic auto shape (shape type 40, the curved connector with four bends).
	/// </summary>
	public class GenericShape : FilledShape
	{
		public GenericShape() : this(null, 0, 0, -1, -1) { }
		public GenericShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public GenericShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public GenericShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item40;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}
}
