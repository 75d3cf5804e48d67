/*
 * Models a filled canvas shape through a start point and an end point plus a constant layout mode
 * and shape-type code. The shorter constructors all forward to the container overload with null,
 * so base(container) always runs before the points are written. The parameterless constructor
 * yields a shape from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Can shape.
    /// </summary>
    public class CanShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the CanShape class.
        /// </summary>
        public CanShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the CanShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public CanShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the CanShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public CanShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the CanShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public CanShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // No validation or reordering takes place; for (40, 60, 0, 0) StartPoint is (40, 60)
            // and EndPoint is (0, 0).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Every instance reports this layout mode, whatever its points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item22 identifies this class; no other class here returns it.
            get { return AutoShapeType.Item22; }
        }
        #endregion ** overrides and private members
    }
}
