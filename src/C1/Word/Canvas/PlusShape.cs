/*
 * Implements a filled canvas shape with two corner points and one adjustment value limited to the
 * range 0 to 1. Every constructor chains into the container overload, which gets null when none is
 * supplied, runs base(container), stores the points and sets the adjustment to its starting value.
 * The shape reports a constant layout mode and shape-type code.
 */
using System;
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Plus shape.
    /// </summary>
    public class PlusShape : FilledShape {
        #region ** fields

        /// <summary>
        /// Backing value for Adjust; the setter keeps it within 0 to 1, and the constructor's
        /// starting value is already inside that range.
        /// </summary>
        private float adjust;

        #endregion ** fields

        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the PlusShape class.
        /// </summary>
        public PlusShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the PlusShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public PlusShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        /// <summary>
        /// Initialize a new instance of the PlusShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public PlusShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the PlusShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public PlusShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are stored unchanged, so a reversed pair is kept as passed; the default
            // constructor gives (0, 0) to (-1, -1).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
            // Starting adjustment for every constructor path; it is assigned directly to the
            // field, without going through the setter.
            this.adjust = 0.5f;
        }
        #endregion ** constructors

        #region ** properties
        /// <summary>
        /// Adjustment.
        /// </summary>
        public float Adjust {
            get { return this.adjust; }
            // The value is clamped on both sides: Min first caps it at 1, then Max raises it to at
            // least 0, so 1.7 becomes 1, -0.3 becomes 0 and 0.25 is kept.
            set { this.adjust = Math.Max(0f, Math.Min(1f, value)); }
        }
        #endregion ** properties

        #region ** overrides and private members
        /// <summary>
        /// The layout is the same whatever the adjustment holds.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item11 identifies this class, and it does not change with Adjust.
            get { return AutoShapeType.Item11; }
        }
        #endregion ** overrides and private members
    }
}
