/*
 * Provides a filled canvas shape made of a start point and an end point plus constant layout and
 * shape-type codes. The Point, coordinate and default constructors forward to the container
 * overload with null, which stores the points after base(container). The default instance spans
 * (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Arrow shape.
    /// </summary>
    public class ArrowShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the ArrowShape class.
        /// </summary>
        public ArrowShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the ArrowShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public ArrowShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the ArrowShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ArrowShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the ArrowShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // Start and end keep the order the caller gave; (0, 0, 100, 20) and (100, 20, 0, 0)
            // give shapes with opposite start and end.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        /// <summary>
        /// Fixed layout, identical for every instance.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item13 identifies this class; no other class here returns it.
            get { return AutoShapeType.Item13; }
        }
    }
}
