namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents lined auto shape.
	/// </summary>
	/// <remarks>
	/// <para>LinedShape is the base class for drawing shape such as Line, RectangleShape and
	/// other auto shapes that have border.</para>
	/// </remarks>
	public abstract class LinedShape : DrawingShape
	{
		internal LinedShape()
			: this(null)
		{ }
		internal LinedShape(IShapeContainer owner)
			: base(owner)
		{ }
	}
}
