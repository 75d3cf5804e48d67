/*
 * Models a filled canvas shape as a pair of corner points plus a constant layout mode and
 * shape-type code. The coordinate, Point and parameterless constructors all forward to the
 * container constructor with null, so the points are always set after base(container) has
 * finished. A shape created with no arguments spans (0, 0) to (-1, -1) until its points are
 * changed.
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the MagneticDisk shape.
    /// </summary>
    public class FlowChartMagneticDiskShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDiskShape class.
        /// </summary>
        public FlowChartMagneticDiskShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDiskShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public FlowChartMagneticDiskShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDiskShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartMagneticDiskShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticDiskShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartMagneticDiskShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are kept raw and are not normalised, so for (10, 40, 5, 20)
            // StartPoint is (10, 40) and EndPoint is (5, 20).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The layout is fixed per class and does not react to the shape's size.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item132 differs from every other code in these shapes, so it alone tells this class
        /// apart from its flowchart neighbours.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item132; }
        }
        #endregion ** overrides and private members
    }
}
