/*
 * Represents a filled canvas shape holding a start point, an end point and two constant codes.
 * Each constructor delegates to the container overload, supplying null when no container is given,
 * so the points are always set after the base constructor. The parameterless form produces a shape
 * from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Parallelogram shape.
    /// </summary>
    public class ParallelogramShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the ParallelogramShape class.
        /// </summary>
        public ParallelogramShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the ParallelogramShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public ParallelogramShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the ParallelogramShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ParallelogramShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the ParallelogramShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ParallelogramShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // No range or order check is made; (100, 0, 0, 100) stores its start at (100, 0) and
            // its end at (0, 100).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// One layout mode for all instances, independent of size.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item7 is this class's distinguishing value; every other member matches the sibling
        /// shapes.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item7; }
        }
        #endregion ** overrides and private members
    }
}
