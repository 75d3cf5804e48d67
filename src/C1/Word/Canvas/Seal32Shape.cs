/*
 * Represents a filled canvas shape defined by a start point, an end point and two fixed codes. All
 * constructors lead to the container overload, passing null when no container is supplied, where
 * the points are stored after the base constructor. With no arguments the shape runs from (0, 0)
 * to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Seal32 shape.
    /// </summary>
    public class Seal32Shape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the Seal32Shape class.
        /// </summary>
        public Seal32Shape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the Seal32Shape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public Seal32Shape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the Seal32Shape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public Seal32Shape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the Seal32Shape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public Seal32Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are assigned unchanged, so nothing prevents an empty or reversed shape.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// This layout mode is fixed for every instance.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item60 is the value that sets this class apart from the other seal shapes, which
            // otherwise match it member for member.
            get { return AutoShapeType.Item60; }
        }
        #endregion ** overrides and private members
    }
}
