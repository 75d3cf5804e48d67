/*
 * Supplies a filled canvas shape whose only data are a start point, an end point and two constant
 * codes. Every constructor ends in the container overload, which calls base(container) first and
 * then records the points, so a null container is passed whenever the caller gives none. Without
 * arguments the shape goes from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the MagneticDrum shape.
    /// </summary>
    public class FlowChartMagneticDrumShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDrumShape class.
        /// </summary>
        public FlowChartMagneticDrumShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDrumShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public FlowChartMagneticDrumShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDrumShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartMagneticDrumShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDrumShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartMagneticDrumShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // No ordering is enforced between the two points: (50, 50, 0, 0) stores a start at
            // (50, 50) and an end at (0, 0) exactly as passed.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The same layout mode comes back for every instance and never depends on the points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item133 is this class's distinguishing value; the constructors and layout are identical
        /// to those of the other flowchart shapes.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item133; }
        }
        #endregion ** overrides and private members
    }
}
