/*
 * Models a filled canvas shape by two corner points plus fixed layout and shape-type codes. Each
 * public constructor forwards to the container overload, passing null when none is given, which
 * calls the base constructor and then writes the points. Without arguments the shape covers (0, 0)
 * to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Seal8 shape.
    /// </summary>
    public class Seal8Shape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the Seal8Shape class.
        /// </summary>
        public Seal8Shape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the Seal8Shape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public Seal8Shape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the Seal8Shape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public Seal8Shape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the Seal8Shape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public Seal8Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // No reordering or range check is applied, so reversed or negative coordinates pass
            // through unchanged.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// A constant layout, shared by all instances.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item58 is this class's code, and it differs from the codes returned by SealShape,
            // Seal16Shape and Seal32Shape.
            get { return AutoShapeType.Item58; }
        }
        #endregion ** overrides and private members
    }
}
