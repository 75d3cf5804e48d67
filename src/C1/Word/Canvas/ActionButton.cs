using System;
using System.Drawing;
using C1.Util;

namespace C1.Word.Canvas
{
	/// <summary>
	/// Defines a Action Button Blank Shape.
	/// </summary>
	public class ActionButtonBlankShape : FilledShape
	{
		#region ctors
		/// <summary>
		/// Create an instance of ActionButtonBlankShape
		/// </summary>
		public ActionButtonBlankShape()
			: this(null, 0, 0, -1, -1)
		{ }
		/// <summary>
		/// Create an instance of ActionButtonBlankShape
		/// </summary>
		/// <param name="pt1">The top left point</param>
		/// <param name="pt2">The bottom right point</param>
		public ActionButtonBlankShape(Point pt1, Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		/// <summary>
		/// Create an instance of ActionButtonBlankShape
		/// </summary>
		/// <param name="x1">X value of the top left point.</param>
		/// <param name="y1">Y value of the top left point.</param>
		/// <param name="x2">X value of the bottom right point.</param>
		/// <param name="y2">Y value of the bottom right point.</param>
		public ActionButtonBlankShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }


		/// <summary>
		/// Create an instance of ActionButtonBlankShape
		/// </summary>
		/// <param name="container">Container of the bound(s) parameter.</param>
		/// <param name="x1">X value of the top left point.</param>
		/// <param name="y1">Y value of the top left point.</param>
		/// <param name="x2">X value of the bottom right point.</param>
		/// <param name="y2">Y value of the bottom right point.</param>
		public ActionButtonBlankShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1);
			EndPoint = new Point(x2, y2);
		}
		#endregion

		internal override AutoShapeType Geometry
		{
			get
			{
				return AutoShapeType.ActionButtonBlank;
			}
		}
		internal override ShapeTextLayout TextMode
		{
			get
			{
				return ShapeTextLayout.Default2;
			}
		}
	}

	/// <summary>
	/// Defines a Action Button Home Shape
	/// </summary>
	public class ActionButtonHomeShape : FilledShape
	{
		#region ctors
		/// <summary>
		/// Create an instance of ActionButtonHomeShape
		/// </summary>
		public ActionButtonHomeShape()
			: this(null, 0, 0, -1, -1)
		{ }
		/// <summary>
		/// Create an instance of ActionButtonHomeShape
		/// </summary>
		/// <param name="pt1">The top left point</param>
		/// <param name="pt2">The bottom right point</param>
		public ActionButtonHomeShape(Point pt1, Point pt2)
			: this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
		{ }
		/// <summary>
		/// Create an instance of ActionButtonHomeShape
		/// </summary>
		/// <param name="x1">X value of the top left point.</param>
		/// <param name="y1">Y value of the top left point.</param>
		/// <param name="x2">X value of the bottom right point.</param>
		/// <param name="y2">Y value of the bottom right point.</param>
		public ActionButtonHomeShape(int x1, int y1, int x2, int y2)
			: this(null, x1, y1, x2, y2)
		{ }


		/// <summary>
		/// Create an instance of ActionButtonHomeShape
		/// </summary>
		/// <param name="container">Container of the bound(s) parameter.</param>
		/// <param name="x1">X value of the top left point.</param>
		/// <param name="y1">Y value of the top left point.</param>
		/// <param name="x2">X value of the bottom right point.</param>
		/// <param name="y2">Y value of the bottom right point.</param>
		public ActionButtonHomeShape(IShapeContainer container, int x1, int y1, int x2, int y2)
			: base(container)
		{
			StartPoint = new Point(x1, y1); 
			EndPoint = new Point(x2, y2);
		}
		#endregion
		internal override AutoShapeType Geometry
		{
			get
			{
				return AutoShapeType.ActionButtonHome;
			}
		}
		internal override ShapeTextLayout TextMode
		{
			get {
				return ShapeTextLayout.Default2;
			}
		}
	}
}
