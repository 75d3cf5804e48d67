/*
 * Represents a filled canvas shape that stores two corner points and returns fixed layout and
 * shape-type codes. Construction always ends in the container overload, with null passed from the
 * shorter overloads, and the points are set there after the base constructor. A shape made with no
 * arguments runs from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Star shape.
    /// </summary>
    public class StarShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the StarShape class.
        /// </summary>
        public StarShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the StarShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public StarShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the StarShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public StarShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the StarShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public StarShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are not checked or reordered, so any pair, including identical points, is
            // stored as given.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// A single layout mode shared by every instance.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item12 is the value that sets this class apart from the other shapes in this set.
            get { return AutoShapeType.Item12; }
        }
        #endregion ** overrides and private members
    }
}
