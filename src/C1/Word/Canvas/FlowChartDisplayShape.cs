/*
 * Holds a filled canvas shape as two corner points and reports a constant layout mode and
 * shape-type code. The point-based, coordinate-based and parameterless constructors all route
 * through the container overload with null, so one body sets the points after the base constructor
 * has run. The default instance reaches from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Display shape.
    /// </summary>
    public class FlowChartDisplayShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the FlowChartDisplayShape class.
        /// </summary>
        public FlowChartDisplayShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartDisplayShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public FlowChartDisplayShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartDisplayShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartDisplayShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the FlowChartDisplayShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartDisplayShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The arguments are assigned unchanged, so negative or reversed coordinates are stored
            // as they are; the Point overload only splits each Point into its X and Y.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// This layout mode is constant and shared by every shape in this set.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item134 is the value that marks this class; nothing else in it differs from the other
        /// flowchart classes.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item134; }
        }
        #endregion ** overrides and private members
    }
}
