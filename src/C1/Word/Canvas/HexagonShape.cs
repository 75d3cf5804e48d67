/*
 * Holds a filled canvas shape as two corner points and reports constant layout and shape-type
 * codes. All constructors lead to the container overload, passing null when no container is given,
 * where the points are set after the base constructor has run. Without arguments the shape goes
 * from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Hexagon shape.
    /// </summary>
    public class HexagonShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the HexagonShape class.
        /// </summary>
        public HexagonShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the HexagonShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public HexagonShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the HexagonShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public HexagonShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the HexagonShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public HexagonShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are taken exactly as given, so zero-size, reversed or negative-coordinate
            // shapes are stored without complaint.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors
        #region ** overrides and private members
        /// <summary>
        /// A fixed layout that is the same for every instance.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item9 identifies this class; apart from the class name, it is the only member that
        /// differs from its sibling shapes.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item9; }
        }
        #endregion ** overrides and private members
    }
}
