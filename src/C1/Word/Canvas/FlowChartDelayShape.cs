/*
 * Implements a filled canvas shape that stores two corner points and returns fixed layout and
 * shape-type codes. Construction always flows to the container overload, which gets null from the
 * shorter overloads, and the points are written only after base(container) returns. A shape made
 * with no arguments runs from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Delay shape.
    /// </summary>
    public class FlowChartDelayShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the FlowChartDelayShape class.
        /// </summary>
        public FlowChartDelayShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartDelayShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public FlowChartDelayShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartDelayShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartDelayShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the FlowChartDelayShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartDelayShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are not validated or reordered, so a shape whose end lies above and left
            // of its start is kept exactly that way.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Returns one layout for all instances, regardless of the points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item135 is the single value that separates this class from the other flowchart shapes
        /// shown.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item135; }
        }
        #endregion ** overrides and private members
    }
}
