/*
 * Flowchart shapes (shape types 109-130 and 177): filled shapes that the shape factory (RtfShape.ShapeType) makes
 * and gives their bounds.
 */
namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents the flowchart process shape.
	/// </summary>
	public class FlowChartProcessShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item109;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart decision shape.
	/// </summary>
	public class FlowChartDecisionShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item110;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart data (input/output) shape.
	/// </summary>
	public class FlowChartInputOutputShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item111;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart predefined process shape.
	/// </summary>
	public class FlowChartPredefinedProcessShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item112;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart internal storage shape.
	/// </summary>
	public class FlowChartInternalStorageShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item113;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart document shape.
	/// </summary>
	public class FlowChartDocumentShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item114;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart multidocument shape.
	/// </summary>
	public class FlowChartMultidocumentShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item115;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart terminator shape.
	/// </summary>
	public class FlowChartTerminatorShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item116;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart preparation shape.
	/// </summary>
	public class FlowChartPreparationShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item117;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart manual input shape.
	/// </summary>
	public class FlowChartManualInputShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item118;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart manual operation shape.
	/// </summary>
	public class FlowChartManualOperationShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item119;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart connector shape.
	/// </summary>
	public class FlowChartConnectorShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item120;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart punched card shape.
	/// </summary>
	public class FlowChartPunchedCardShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item121;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart punched tape shape.
	/// </summary>
	public class FlowChartPunchedTapeShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item122;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart summing junction shape.
	/// </summary>
	public class FlowChartSummingJunctionShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item123;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart or shape.
	/// </summary>
	public class FlowChartOrShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item124;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart collate shape.
	/// </summary>
	public class FlowChartCollateShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item125;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart sort shape.
	/// </summary>
	public class FlowChartSortShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item126;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart extract shape.
	/// </summary>
	public class FlowChartExtractShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item127;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart merge shape.
	/// </summary>
	public class FlowChartMergeShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item128;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart offline storage shape.
	/// </summary>
	public class FlowChartOfflineStorageShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item129;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart online storage (stored data) shape.
	/// </summary>
	public class FlowChartOnlineStorageShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item130;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart off-page connector shape.
	/// </summary>
	public class FlowChartOffpageConnectorShape : FilledShape
	{
		internal override AutoShapeType Geometry => AutoShapeType.Item177;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}
}
