/*
 * Holds a filled canvas shape as two corner points and reports a fixed layout mode and shape-type
 * code. Each public constructor funnels into the container overload, using null when no container
 * is supplied, where base(container) runs and the points are then stored. With no arguments the
 * shape spans (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the HomePlate shape.
    /// </summary>
    public class HomePlateShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the HomePlateShape class.
        /// </summary>
        public HomePlateShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the HomePlateShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public HomePlateShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the HomePlateShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public HomePlateShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the HomePlateShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public HomePlateShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are taken as given; a reversed pair such as (80, 40, 0, 0) is kept in
            // that order.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The same layout mode comes back for every instance.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item15 is this class's distinguishing value; the constructors and layout match those
            // of the other shapes.
            get { return AutoShapeType.Item15; }
        }
        #endregion ** overrides and private members
    }
}
