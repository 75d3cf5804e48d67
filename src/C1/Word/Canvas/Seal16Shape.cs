/*
 * Implements a filled canvas shape that stores two corner points and returns constant layout and
 * shape-type codes. The Point, coordinate and default constructors chain into the container
 * overload with null, so base(container) runs first and the points are set afterwards. A default
 * instance goes from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Seal16 shape.
    /// </summary>
    public class Seal16Shape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the Seal16Shape class.
        /// </summary>
        public Seal16Shape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the Seal16Shape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public Seal16Shape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the Seal16Shape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public Seal16Shape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the Seal16Shape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public Seal16Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are kept as given; for (60, 0, 0, 60) StartPoint is (60, 0) and
            // EndPoint is (0, 60).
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
            // Item59 identifies this class and sits between the codes of Seal8Shape and
            // Seal32Shape; that is a fact about the values only.
            get { return AutoShapeType.Item59; }
        }
        #endregion ** overrides and private members
    }
}
