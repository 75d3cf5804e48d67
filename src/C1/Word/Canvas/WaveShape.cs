/*
 * Provides a filled canvas shape holding two corner points and constant layout and shape-type
 * codes. Three constructors forward to the container overload with null, which runs
 * base(container) and then stores the points. The parameterless constructor yields a shape from
 * (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Wave shape.
    /// </summary>
    public class WaveShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the WaveShape class.
        /// </summary>
        public WaveShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the WaveShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public WaveShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the WaveShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public WaveShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the WaveShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public WaveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // Start and end are kept in the order given, with no normalisation, so (90, 30, 10, 0)
            // stores exactly those two points.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// Every instance reports this same layout mode.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item64 identifies this class; no other class in this set returns it.
            get { return AutoShapeType.Item64; }
        }
        #endregion ** overrides and private members
    }
}
