/*
 * Represents a filled canvas shape made of two corner points with a fixed layout mode and
 * shape-type code. All constructors forward to the container overload, passing null when none is
 * given, and the points are assigned after base(container). Unlike most shapes in this set, the
 * parameterless constructor uses (0, 0, 0, 0), so start and end coincide rather than ending at
 * (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Rectangle shape.
    /// </summary>
    public class RectangleShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the RectangleShape class.
        /// </summary>
        public RectangleShape()
            : this(null, 0, 0, 0, 0) {
        }
        /// <summary>
        /// Initialize a new instance of the RectangleShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public RectangleShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        /// <summary>
        /// Initialize a new instance of the RectangleShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public RectangleShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the RectangleShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public RectangleShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are stored as given, with no check that they form a non-empty box;
            // the default instance has both points at (0, 0).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Constant layout, identical for every instance and every shape class in this set.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item1 is the value that identifies this class, and every other class here uses a
        /// different one.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item1; }
        }
        #endregion ** overrides and private members
    }
}
