/*
 * Describes a filled canvas shape through its two corner points plus a fixed layout mode and
 * shape-type code. The Point, coordinate and default constructors all chain into the container
 * overload with null, so base(container) always runs before the points are assigned. A default
 * instance spans (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Trapezoid shape.
    /// </summary>
    public class TrapezoidShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the TrapezoidShape class.
        /// </summary>
        public TrapezoidShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the TrapezoidShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public TrapezoidShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the TrapezoidShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public TrapezoidShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the TrapezoidShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public TrapezoidShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are copied into new Point values exactly as passed, with no
            // reordering, clamping or size check.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Returns the same layout for every trapezoid, whatever its points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item8 is the value that sets this class apart from the other shapes shown.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item8; }
        }
        #endregion ** overrides and private members
    }
}
