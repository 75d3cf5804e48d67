/*
 * Implements a filled canvas shape that keeps only two corner points and constant layout and
 * shape-type codes. All constructors chain into the container overload, passing null when no
 * container is given, and the points are assigned after the base constructor completes. The
 * parameterless form places the start at (0, 0) and the end at (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Balloon shape.
    /// </summary>
    public class BalloonShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the BalloonShape class.
        /// </summary>
        public BalloonShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the BalloonShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public BalloonShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the BalloonShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public BalloonShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the BalloonShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public BalloonShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are stored raw; for (10, 10, 10, 10) start and end coincide and nothing
            // rejects that.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The layout mode is the same for every instance.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item17 is the value that sets this class apart from the rest of the set.
            get { return AutoShapeType.Item17; }
        }
        #endregion ** overrides and private members
    }
}
