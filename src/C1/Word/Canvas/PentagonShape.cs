/*
 * Describes a filled canvas shape holding a start point, an end point and two constant codes. The
 * Point, coordinate and parameterless constructors chain into the container overload with null, so
 * a single body calls base(container) and then records the points. A default instance runs from
 * (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Pentagon shape.
    /// </summary>
    public class PentagonShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the PentagonShape class.
        /// </summary>
        public PentagonShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the PentagonShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public PentagonShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the PentagonShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public PentagonShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the PentagonShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public PentagonShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are copied into the points unchanged, with no clamping or order
            // check.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// This layout is constant for all instances, regardless of the points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item56 is the value that distinguishes this class from the other shapes in this set.
            get { return AutoShapeType.Item56; }
        }
        #endregion ** overrides and private members
    }
}
