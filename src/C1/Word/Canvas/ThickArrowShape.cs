/*
 * Describes a filled canvas shape holding two corner points with a constant layout mode and
 * shape-type code. All constructors route to the container overload, passing null when no
 * container is given, so the base constructor runs before the points are set. The parameterless
 * constructor gives a shape from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the ThickArrow shape.
    /// </summary>
    public class ThickArrowShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the ThickArrowShape class.
        /// </summary>
        public ThickArrowShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the ThickArrowShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public ThickArrowShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the ThickArrowShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ThickArrowShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the ThickArrowShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ThickArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are stored exactly as passed, with no swapping or clamping, so the
            // start may lie on either side of the end.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Constant for every instance, independent of the points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item14 is the value that distinguishes this class from the other arrow shape and the
            // rest of the set.
            get { return AutoShapeType.Item14; }
        }
        #endregion ** overrides and private members
    }
}
