/*
 * Implements a filled canvas shape that keeps only two corner points and reports constant layout
 * and shape-type codes. Every constructor routes to the container overload, passing null when no
 * container is given, and that overload stores the points once the base constructor has finished.
 * The parameterless constructor produces a shape from (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the IsoscelesTriangle shape.
    /// </summary>
    public class IsoscelesTriangleShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the IsoscelesTriangleShape class.
        /// </summary>
        public IsoscelesTriangleShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the IsoscelesTriangleShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public IsoscelesTriangleShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the IsoscelesTriangleShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public IsoscelesTriangleShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the IsoscelesTriangleShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public IsoscelesTriangleShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The order of the points is preserved rather than normalised, so swapping the two
            // arguments yields a shape with swapped start and end.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Fixed for every instance, whatever its points or container.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item5 identifies this class; no other shape in this set returns it.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item5; }
        }
        #endregion ** overrides and private members
    }
}
