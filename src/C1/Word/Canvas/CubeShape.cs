/*
 * Models a filled canvas shape by its two corner points plus a constant layout mode and shape-type
 * code. The Point, coordinate and parameterless constructors forward to the container overload
 * with null, so a single body calls base(container) and then writes the points. A default instance
 * runs from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Cube shape.
    /// </summary>
    public class CubeShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the CubeShape class.
        /// </summary>
        public CubeShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the CubeShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public CubeShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the CubeShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public CubeShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the CubeShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public CubeShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // No check keeps the shape non-empty or ordered; the coordinates are stored exactly as
            // passed.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Every instance returns this layout, whatever its points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item16 identifies this class; no other class in this set returns it.
            get { return AutoShapeType.Item16; }
        }
        #endregion ** overrides and private members
    }
}
