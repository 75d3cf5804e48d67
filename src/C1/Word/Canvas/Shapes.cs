namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents callout 1 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>Callout1Shape is represents a callout 1 auto shape which draws like
	/// a callout 1 with arrow.</para>
	/// </remarks>
	public class Callout1Shape : FilledShape
	{
		public Callout1Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public Callout1Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public Callout1Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public Callout1Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.Callout1; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents callout 2 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>Callout2Shape is represents a callout 2 auto shape which draws like
	/// a callout 2 with arrow.</para>
	/// </remarks>
	public class Callout2Shape : FilledShape
	{
		public Callout2Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public Callout2Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public Callout2Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public Callout2Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.Callout2; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents callout 3 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>Callout3Shape is represents a callout 3 auto shape which draws like
	/// a callout 3 with arrow.</para>
	/// </remarks>
	public class Callout3Shape : FilledShape
	{
		public Callout3Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public Callout3Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public Callout3Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public Callout3Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.Callout3; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents accent callout 1 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>AccentCallout1Shape is represents an accent callout 1 auto shape which draws like
	/// an accent callout 1 with arrow.</para>
	/// </remarks>
	public class AccentCallout1Shape : FilledShape
	{
		public AccentCallout1Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public AccentCallout1Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public AccentCallout1Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public AccentCallout1Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.AccentCallout1; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents accent callout 2 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>AccentCallout2Shape is represents an accent callout 2 auto shape which draws like
	/// an accent callout 2 with arrow.</para>
	/// </remarks>
	public class AccentCallout2Shape : FilledShape
	{
		public AccentCallout2Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public AccentCallout2Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public AccentCallout2Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public AccentCallout2Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.AccentCallout2; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents accent callout 3 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>AccentCallout3Shape is represents an accent callout 3 auto shape which draws like
	/// an accent callout 3 with arrow.</para>
	/// </remarks>
	public class AccentCallout3Shape : FilledShape
	{
		public AccentCallout3Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public AccentCallout3Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public AccentCallout3Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public AccentCallout3Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.AccentCallout3; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents border callout 1 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>BorderCallout1Shape is represents a border callout 1 auto shape
	/// which draws like a border callout 1 with arrow.</para>
	/// </remarks>
	public class BorderCallout1Shape : FilledShape
	{
		public BorderCallout1Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public BorderCallout1Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public BorderCallout1Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public BorderCallout1Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.BorderCallout1; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents border callout 2 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>BorderCallout2Shape is represents a border callout 2 auto shape
	/// which draws like a border callout 2 with arrow.</para>
	/// </remarks>
	public class BorderCallout2Shape : FilledShape
	{
		public BorderCallout2Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public BorderCallout2Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public BorderCallout2Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public BorderCallout2Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.BorderCallout2; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents border callout 3 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>BorderCallout3Shape is represents a border callout 3 auto shape
	/// which draws like a border callout 3 with arrow.</para>
	/// </remarks>
	public class BorderCallout3Shape : FilledShape
	{
		public BorderCallout3Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public BorderCallout3Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public BorderCallout3Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public BorderCallout3Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.BorderCallout3; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents accentborder callout 1 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>AccentBorderCallout1Shape is represents an accentborder callout 1 auto shape
	/// which draws like a accentborder callout 1 with arrow.</para>
	/// </remarks>
	public class AccentBorderCallout1Shape : FilledShape
	{
		public AccentBorderCallout1Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public AccentBorderCallout1Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public AccentBorderCallout1Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public AccentBorderCallout1Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.AccentBorderCallout1; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents accentborder callout 2 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>AccentBorderCallout2Shape is represents an accentborder callout 2 auto shape
	/// which draws like a accentborder callout 2 with arrow.</para>
	/// </remarks>
	public class AccentBorderCallout2Shape : FilledShape
	{
		public AccentBorderCallout2Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public AccentBorderCallout2Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public AccentBorderCallout2Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public AccentBorderCallout2Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.AccentBorderCallout2; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents accentborder callout 3 auto shape.
	/// </summary>
	/// <remarks>
	/// <para>AccentBorderCallout3Shape is represents an accentborder callout 3 auto shape
	/// which draws like a accentborder callout 3 with arrow.</para>
	/// </remarks>
	public class AccentBorderCallout3Shape : FilledShape
	{
		public AccentBorderCallout3Shape()
			: this(null, 0, 0, -1, -1)
		{ }
		public AccentBorderCallout3Shape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public AccentBorderCallout3Shape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public AccentBorderCallout3Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.AccentBorderCallout3; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents wedgerectangle callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>WedgeRectCalloutShape is represents a wedgerectangle callout auto shape
	/// which draws like a wedgerectangle callout with arrow.</para>
	/// </remarks>
	public class WedgeRectCalloutShape : FilledShape
	{
		public WedgeRectCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public WedgeRectCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public WedgeRectCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public WedgeRectCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.WedgeRectCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents wedgeroundrectangle callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>WedgeRRectCalloutShape is represents a wedgeroundrectangle callout auto shape
	/// which draws like a wedgeroundrectangle callout with arrow.</para>
	/// </remarks>
	public class WedgeRRectCalloutShape : FilledShape
	{
		public WedgeRRectCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public WedgeRRectCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public WedgeRRectCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public WedgeRRectCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.WedgeRRectCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents wedgeellipse callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>WedgeEllipseCalloutShape is represents a wedgeellipse callout auto shape
	/// which draws like a wedgeellipse callout with arrow.</para>
	/// </remarks>
	public class WedgeEllipseCalloutShape : FilledShape
	{
		public WedgeEllipseCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public WedgeEllipseCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public WedgeEllipseCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public WedgeEllipseCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.WedgeEllipseCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents left arrow callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>LeftArrowCalloutShape is represents a left arrow callout auto shape
	/// which draws like a left arrow callout with arrow.</para>
	/// </remarks>
	public class LeftArrowCalloutShape : FilledShape
	{
		public LeftArrowCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public LeftArrowCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public LeftArrowCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public LeftArrowCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.LeftArrowCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents right arrow callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>RightArrowCalloutShape is represents a right arrow callout auto shape
	/// which draws like a right arrow callout with arrow.</para>
	/// </remarks>
	public class RightArrowCalloutShape : FilledShape
	{
		public RightArrowCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public RightArrowCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public RightArrowCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public RightArrowCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.RightArrowCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents up arrow callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>UpArrowCalloutShape is represents an up arrow callout auto shape
	/// which draws like an up arrow callout with arrow.</para>
	/// </remarks>
	public class UpArrowCalloutShape : FilledShape
	{
		public UpArrowCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public UpArrowCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public UpArrowCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public UpArrowCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.UpArrowCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents down arrow callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>DownArrowCalloutShape is represents a down arrow callout auto shape
	/// which draws like a down arrow callout with arrow.</para>
	/// </remarks>
	public class DownArrowCalloutShape : FilledShape
	{
		public DownArrowCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public DownArrowCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public DownArrowCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public DownArrowCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.DownArrowCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents leftright arrow callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>LeftRightArrowCalloutShape is represents a leftright arrow callout auto shape
	/// which draws like a leftright arrow callout with arrow.</para>
	/// </remarks>
	public class LeftRightArrowCalloutShape : FilledShape
	{
		public LeftRightArrowCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public LeftRightArrowCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public LeftRightArrowCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public LeftRightArrowCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.LeftRightArrowCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents updown arrow callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>UpDownArrowCalloutShape is represents a updown arrow callout auto shape
	/// which draws like a updown arrow callout with arrow.</para>
	/// </remarks>
	public class UpDownArrowCalloutShape : FilledShape
	{
		public UpDownArrowCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public UpDownArrowCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public UpDownArrowCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public UpDownArrowCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.UpDownArrowCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents quad arrow callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>QuadArrowCalloutShape is represents a quad arrow callout auto shape
	/// which draws like a quad arrow callout with arrow.</para>
	/// </remarks>
	public class QuadArrowCalloutShape : FilledShape
	{
		public QuadArrowCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public QuadArrowCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public QuadArrowCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public QuadArrowCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.QuadArrowCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

	/// <summary>
	/// Represents cloud callout auto shape.
	/// </summary>
	/// <remarks>
	/// <para>CloudCalloutShape is represents an cloud callout auto shape
	/// which draws like a cloud callout with arrow.</para>
	/// </remarks>
	public class CloudCalloutShape : FilledShape
	{
		public CloudCalloutShape()
			: this(null, 0, 0, -1, -1)
		{ }
		public CloudCalloutShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public CloudCalloutShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public CloudCalloutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.CloudCallout; }
		}
		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}

}
