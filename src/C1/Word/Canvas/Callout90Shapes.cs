/*
 * The 90-degree callout shapes (shape types 178-181): filled shapes that the shape factory (RtfShape.ShapeType)
 * makes and gives their bounds.
 */
namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents callout 90 auto shape (a callout with a perpendicular leader line).
	/// </summary>
	public class Callout90Shape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item178;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents accent callout 90 auto shape (with an accent bar).
	/// </summary>
	public class AccentCallout90Shape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item179;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents border callout 90 auto shape (with a border).
	/// </summary>
	public class BorderCallout90Shape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item180;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents accent border callout 90 auto shape (with an accent bar and a border).
	/// </summary>
	public class AccentBorderCallout90Shape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item181;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}
}
