/*
 * Implements a filled canvas shape that keeps two corner points and constant layout and shape-type
 * codes. Each constructor chains into the container overload, passing null when none is given, and
 * the points are stored there after base(container). The default instance goes from (0, 0) to (-1,
 * -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Donut shape.
    /// </summary>
    public class DonutShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the DonutShape class.
        /// </summary>
        public DonutShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the DonutShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public DonutShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the DonutShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public DonutShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the DonutShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public DonutShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are taken exactly as given, so start and end may be equal, reversed or
            // negative.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// A fixed layout that does not vary between instances.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item23 is the value that sets this class apart from the others in this set.
            get { return AutoShapeType.Item23; }
        }
        #endregion ** overrides and private members
    }
}
