/*
 * Flowchart shapes (shape types 109-130 and 177), filled shapes built like FlowChartDelayShape.
 */
using System.Drawing;

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents the flowchart process shape.
	/// </summary>
	public class FlowChartProcessShape : FilledShape
	{
		public FlowChartProcessShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartProcessShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartProcessShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartProcessShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item109;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart decision shape.
	/// </summary>
	public class FlowChartDecisionShape : FilledShape
	{
		public FlowChartDecisionShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartDecisionShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartDecisionShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartDecisionShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item110;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart data (input/output) shape.
	/// </summary>
	public class FlowChartInputOutputShape : FilledShape
	{
		public FlowChartInputOutputShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartInputOutputShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartInputOutputShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartInputOutputShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item111;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart predefined process shape.
	/// </summary>
	public class FlowChartPredefinedProcessShape : FilledShape
	{
		public FlowChartPredefinedProcessShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartPredefinedProcessShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartPredefinedProcessShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartPredefinedProcessShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item112;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart internal storage shape.
	/// </summary>
	public class FlowChartInternalStorageShape : FilledShape
	{
		public FlowChartInternalStorageShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartInternalStorageShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartInternalStorageShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartInternalStorageShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item113;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart document shape.
	/// </summary>
	public class FlowChartDocumentShape : FilledShape
	{
		public FlowChartDocumentShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartDocumentShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartDocumentShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartDocumentShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item114;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart multidocument shape.
	/// </summary>
	public class FlowChartMultidocumentShape : FilledShape
	{
		public FlowChartMultidocumentShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartMultidocumentShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartMultidocumentShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartMultidocumentShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item115;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart terminator shape.
	/// </summary>
	public class FlowChartTerminatorShape : FilledShape
	{
		public FlowChartTerminatorShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartTerminatorShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartTerminatorShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartTerminatorShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item116;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart preparation shape.
	/// </summary>
	public class FlowChartPreparationShape : FilledShape
	{
		public FlowChartPreparationShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartPreparationShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartPreparationShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartPreparationShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item117;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart manual input shape.
	/// </summary>
	public class FlowChartManualInputShape : FilledShape
	{
		public FlowChartManualInputShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartManualInputShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartManualInputShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartManualInputShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item118;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart manual operation shape.
	/// </summary>
	public class FlowChartManualOperationShape : FilledShape
	{
		public FlowChartManualOperationShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartManualOperationShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartManualOperationShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartManualOperationShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item119;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart connector shape.
	/// </summary>
	public class FlowChartConnectorShape : FilledShape
	{
		public FlowChartConnectorShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartConnectorShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartConnectorShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartConnectorShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item120;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart punched card shape.
	/// </summary>
	public class FlowChartPunchedCardShape : FilledShape
	{
		public FlowChartPunchedCardShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartPunchedCardShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartPunchedCardShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartPunchedCardShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item121;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart punched tape shape.
	/// </summary>
	public class FlowChartPunchedTapeShape : FilledShape
	{
		public FlowChartPunchedTapeShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartPunchedTapeShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartPunchedTapeShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartPunchedTapeShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item122;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart summing junction shape.
	/// </summary>
	public class FlowChartSummingJunctionShape : FilledShape
	{
		public FlowChartSummingJunctionShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartSummingJunctionShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartSummingJunctionShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartSummingJunctionShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item123;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart or shape.
	/// </summary>
	public class FlowChartOrShape : FilledShape
	{
		public FlowChartOrShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartOrShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartOrShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartOrShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item124;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart collate shape.
	/// </summary>
	public class FlowChartCollateShape : FilledShape
	{
		public FlowChartCollateShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartCollateShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartCollateShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartCollateShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item125;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart sort shape.
	/// </summary>
	public class FlowChartSortShape : FilledShape
	{
		public FlowChartSortShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartSortShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartSortShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartSortShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item126;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart extract shape.
	/// </summary>
	public class FlowChartExtractShape : FilledShape
	{
		public FlowChartExtractShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartExtractShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartExtractShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartExtractShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item127;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart merge shape.
	/// </summary>
	public class FlowChartMergeShape : FilledShape
	{
		public FlowChartMergeShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartMergeShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartMergeShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartMergeShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item128;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart offline storage shape.
	/// </summary>
	public class FlowChartOfflineStorageShape : FilledShape
	{
		public FlowChartOfflineStorageShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartOfflineStorageShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartOfflineStorageShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartOfflineStorageShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item129;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart online storage (stored data) shape.
	/// </summary>
	public class FlowChartOnlineStorageShape : FilledShape
	{
		public FlowChartOnlineStorageShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartOnlineStorageShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartOnlineStorageShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartOnlineStorageShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item130;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}

	/// <summary>
	/// Represents the flowchart off-page connector shape.
	/// </summary>
	public class FlowChartOffpageConnectorShape : FilledShape
	{
		public FlowChartOffpageConnectorShape() : this(null, 0, 0, -1, -1) { }
		public FlowChartOffpageConnectorShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }
		public FlowChartOffpageConnectorShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }
		public FlowChartOffpageConnectorShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}

		internal override AutoShapeType Geometry => AutoShapeType.Item177;
		internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
	}
}
