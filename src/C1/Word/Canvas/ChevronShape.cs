/*
 * Represents a filled canvas shape made of two corner points with a fixed layout mode and
 * shape-type code. Three constructors forward to the container overload with null, which runs the
 * base constructor and then stores the points. A shape built with no arguments spans (0, 0) to
 * (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Chevron shape.
    /// </summary>
    public class ChevronShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the ChevronShape class.
        /// </summary>
        public ChevronShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the ChevronShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public ChevronShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the ChevronShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ChevronShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the ChevronShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ChevronShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // Start and end keep the caller's order; there is no swapping, so the shape's start
            // point can lie to the right of its end.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The same layout mode is returned for every instance.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item55 identifies this class; apart from its name, it is the only member that
            // differs from its siblings.
            get { return AutoShapeType.Item55; }
        }
        #endregion ** overrides and private members
    }
}
