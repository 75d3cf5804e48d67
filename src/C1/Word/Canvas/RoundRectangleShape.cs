/*
 * Describes a filled canvas shape with two corner points and a roundness value. The constructors
 * chain into the container overload with null when none is given, and that overload sets the
 * points and then the starting roundness after the base constructor. The roundness can be raised
 * without limit but never drops below zero.
 */
using System;
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the RoundRectangle shape.
    /// </summary>
    public class RoundRectangleShape : FilledShape {
        #region ** fields

        /// <summary>
        /// Backing value for ArcSize; the constructor writes it directly, so its starting value
        /// bypasses the setter's clamp.
        /// </summary>
        private int arcSize;

        #endregion ** fields

        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the RoundRectangleShape class.
        /// </summary>
        public RoundRectangleShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the RoundRectangleShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public RoundRectangleShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        /// <summary>
        /// Initialize a new instance of the RoundRectangleShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public RoundRectangleShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the RoundRectangleShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public RoundRectangleShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are kept exactly as passed, with no reordering; the parameterless form
            // gives (0, 0) to (-1, -1).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
            // Starting roundness for every constructor path, since all of them end here; the
            // number itself is left unexplained by this code.
            this.arcSize = 10923;
        }
        #endregion ** constructors

        #region ** properties
        /// <summary>
        /// Degree of roundness; 0 gives a rectangle.
        /// </summary>
        public int ArcSize {
            // Returns the stored value with no scaling relative to the shape's size.
            get { return this.arcSize; }
            // Only the lower bound is enforced: -5 becomes 0, while 20000 is stored unchanged.
            set { this.arcSize = Math.Max(0, value); }
        }
        #endregion ** properties

        #region ** overrides and private members
        /// <summary>
        /// The layout does not vary with roundness or size.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item2 is this class's code, and it stays the same whatever ArcSize holds.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item2; }
        }
        #endregion ** overrides and private members
    }
}
