/*
 * Describes a filled canvas shape with two corner points, an adjustment limited to 0 to 1, and an
 * optional two-dimensional integer array. Every constructor chains into the container overload,
 * which passes null when none is given, runs base(container), stores the points and sets the
 * adjustment. The array stays null after construction, because no constructor assigns it. The
 * layout mode and shape-type code are constants.
 */
using System;
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Arc shape.
    /// </summary>
    public class ArcShape : FilledShape {
        #region ** fields

        /// <summary>
        /// Backing value for Adjust; the setter keeps it within 0 to 1.
        /// </summary>
        private float adjust;
        /// <summary>
        /// Left null by every constructor; only the Verticies setter changes it.
        /// </summary>
        private int[,] verticies;

        #endregion ** fields

        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the ArcShape class.
        /// </summary>
        public ArcShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the ArcShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public ArcShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the ArcShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ArcShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the ArcShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public ArcShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are kept as passed, with no reordering; the default constructor gives (0,
            // 0) to (-1, -1).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
            // Starting adjustment written straight to the field, bypassing the setter's clamp,
            // though it already lies inside 0 to 1.
            this.adjust = 0.5f;
        }
        #endregion ** constructors
        #region ** properties
        /// <summary>
        /// Adjustment.
        /// </summary>
        public float Adjust {
            get { return this.adjust; }
            // Min caps the value at 1, then Max lifts it to at least 0, so 2.5 becomes 1, -1
            // becomes 0 and 0.75 is kept.
            set { this.adjust = Math.Max(0f, Math.Min(1f, value)); }
        }

        /// <summary>
        /// Per segment line indices (-1 then 0 for curve) in the original shape path
        /// (segment number. If null, it is treated like disabled.
        /// </summary>
        public int[,] Verticies {
            // Returns the stored array itself, not a copy, so a caller that changes its elements
            // changes this shape's data.
            get { return this.verticies; }
            // Accepts any array or null and stores the reference without copying or checking its
            // dimensions.
            set { this.verticies = value; }
        }
        #endregion ** properties

        #region ** overrides and private members
        /// <summary>
        /// The layout does not change with the adjustment or the array.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item19 identifies this class, whatever values Adjust and Verticies hold.
            get { return AutoShapeType.Item19; }
        }
        #endregion ** overrides and private members
    }
}
