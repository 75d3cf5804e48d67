/*
 * Represents a filled canvas shape that holds only two corner points and two fixed codes, with no
 * outline math of its own. All four constructors chain into the one taking a container and pass
 * null when none is given, so the base initialiser always runs before the points are stored. The
 * parameterless form starts at (0, 0) and ends at (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the MagneticTape shape.
    /// </summary>
    public class FlowChartMagneticTapeShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticTapeShape class.
        /// </summary>
        public FlowChartMagneticTapeShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticTapeShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public FlowChartMagneticTapeShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticTapeShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartMagneticTapeShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the FlowChartMagneticTapeShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartMagneticTapeShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are stored exactly as given, with no swapping or range check, so a start
            // that lies right of or below the end is kept as is. The Point overload copies X and Y
            // out, since Point is a struct.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Every instance returns this same layout, whatever its points or container.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item131 is the only value that sets this class apart from the sibling flowchart shapes,
        /// which share its constructors and layout.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item131; }
        }
        #endregion ** overrides and private members
    }
}
