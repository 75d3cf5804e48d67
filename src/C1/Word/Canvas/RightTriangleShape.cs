/*
 * Supplies a filled canvas shape defined by two corner points with a constant layout mode and
 * shape-type code. The shorter constructors forward to the container overload with null, which
 * runs base(container) and then records the points. An instance built with no arguments covers (0,
 * 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the RightTriangle shape.
    /// </summary>
    public class RightTriangleShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the RightTriangleShape class.
        /// </summary>
        public RightTriangleShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the RightTriangleShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public RightTriangleShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the RightTriangleShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public RightTriangleShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the RightTriangleShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public RightTriangleShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are stored as given, with no swapping, so the relative position of start
            // and end is kept exactly as the caller chose it.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The layout is the same for every instance and ignores the points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item6 is the only value that tells this class apart from the other filled shapes here.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item6; }
        }
        #endregion ** overrides and private members
    }
}
