/*
 * Defines a filled shape with freeform geometry that keeps a raw vertex table and segment array
 * beside its two corner points; every constructor funnels into the container overload.
 */
namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents none auto shape.
	/// </summary>
	/// <remarks>
	/// <para>NoneShape is represents a none auto shape which draws like an irregular polygon.</para>
	/// </remarks>
	public class NoneShape : FilledShape
	{
		private int[,] _verticies;
		private int[] _segmentInfo;
		/// <summary>
		/// Both corners start at (-1, -1), so Width and Height are zero.
		/// </summary>
		public NoneShape()
			: this(null, -1, -1, -1, -1)
		{ }
		public NoneShape(System.Drawing.Point pt1, System.Drawing.Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		public NoneShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }
		public NoneShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			// Using the setters lets an RtfShape owner's canvas grow to include each point divided
			// by 20; a null container skips this.
			this.StartPoint = new System.Drawing.Point(x1, y1);
			this.EndPoint = new System.Drawing.Point(x2, y2);
		}

		public int[,] Verticies
		{
			get { return _verticies; }
			set { _verticies = value; }
		}
		public int[] SegmentInfo
		{
			get { return _segmentInfo; }
			set { _segmentInfo = value; }
		}

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.Freeform; }
		}

		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Default2; }
		}
	}
}
