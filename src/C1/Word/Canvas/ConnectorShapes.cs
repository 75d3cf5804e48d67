/*
 * Connector shapes (shape types 32-39) and the generic shape (40). Connectors are lines between two
 * points, built on LinedShape like LineShape. The shape factory (RtfShape.ShapeType) makes them and sets their bounds.
 */
namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents a straight connector.
	/// </summary>
	public class StraightConnector1Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item32;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with one bend.
	/// </summary>
	public class BentConnector2Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item33;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with two bends.
	/// </summary>
	public class BentConnector3Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item34;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with three bends.
	/// </summary>
	public class BentConnector4Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item35;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents an elbow connector with four bends.
	/// </summary>
	public class BentConnector5Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item36;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a curved connector with one bend.
	/// </summary>
	public class CurvedConnector2Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item37;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a curved connector with two bends.
	/// </summary>
	public class CurvedConnector3Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item38;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a curved connector with three bends.
	/// </summary>
	public class CurvedConnector4Shape : LinedShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item39;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents a generic auto shape (shape type 40, the curved connector with four bends).
	/// </summary>
	public class GenericShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item40;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}
}
