/*
 * Holds a filled canvas shape as two corner points plus a constant layout mode and shape-type
 * code. The Point, coordinate and parameterless constructors all reach the container overload with
 * a null container, so the base constructor runs before the points are written. A default instance
 * goes from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Ellipse shape.
    /// </summary>
    public class EllipseShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the EllipseShape class.
        /// </summary>
        public EllipseShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the EllipseShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public EllipseShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the EllipseShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public EllipseShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the EllipseShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public EllipseShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // No validation takes place: equal points, reversed points or negative coordinates are
            // all stored exactly as given.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The layout mode is fixed and does not depend on the shape's proportions.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item3 is the one value that distinguishes this class from the others in this set.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item3; }
        }
        #endregion ** overrides and private members
    }
}
