/*
 * Holds a filled canvas shape as two corner points and reports a fixed layout mode and shape-type
 * code. All constructors lead to the container overload, passing null when no container is given,
 * where the points are set after the base constructor. With no arguments the shape spans (0, 0) to
 * (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Plaque shape.
    /// </summary>
    public class PlaqueShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the PlaqueShape class.
        /// </summary>
        public PlaqueShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the PlaqueShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public PlaqueShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the PlaqueShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public PlaqueShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the PlaqueShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public PlaqueShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are stored unchanged, so a zero-width, reversed or negative pair is
            // kept as given.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors
        #region ** overrides and private members
        /// <summary>
        /// A constant layout, identical for all instances.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item21 is the value that distinguishes this class from the other shapes.
            get { return AutoShapeType.Item21; }
        }
        #endregion ** overrides and private members
    }
}
