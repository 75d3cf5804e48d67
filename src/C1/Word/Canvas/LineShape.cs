/*
 * Provides a line-style canvas shape that derives from LinedShape rather than FilledShape, defined
 * by its two points and constant layout and shape-type codes. The Point, coordinate and default
 * constructors forward to the container overload with null, which calls base(container) and then
 * stores the points. A default instance runs from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Line shape.
    /// </summary>
    public class LineShape : LinedShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the LineShape class.
        /// </summary>
        public LineShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the LineShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public LineShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the LineShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public LineShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the LineShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public LineShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // Order matters here because the points are kept exactly as passed: (0, 0, 50, 0) and
            // (50, 0, 0, 0) store opposite start and end.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Returns the same layout mode as the filled shapes, even though this class has a
        /// different base.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item20 is the code that marks this class; it is the only class here built on
            // LinedShape.
            get { return AutoShapeType.Item20; }
        }
        #endregion ** overrides and private members
    }
}
