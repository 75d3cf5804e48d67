/*
 * Holds a filled canvas shape as two corner points and reports a constant layout mode and
 * shape-type code. All constructors route to the container overload, supplying null when no
 * container is given, and the points are set once base(container) has run. The parameterless form
 * spans (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the NoSmoking shape.
    /// </summary>
    public class NoSmokingShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the NoSmokingShape class.
        /// </summary>
        public NoSmokingShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the NoSmokingShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public NoSmokingShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the NoSmokingShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public NoSmokingShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the NoSmokingShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public NoSmokingShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are stored exactly as passed; for (5, 5, 5, 5) start and end coincide and
            // are kept that way.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Every instance returns this same layout mode.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item57 identifies this class; no other class here returns it.
            get { return AutoShapeType.Item57; }
        }
        #endregion ** overrides and private members
    }
}
