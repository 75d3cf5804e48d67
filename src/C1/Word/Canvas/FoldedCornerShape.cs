/*
 * Describes a filled canvas shape as two corner points with a fixed layout mode and shape-type
 * code. Every constructor chains into the container overload, passing null when no container is
 * given, so the points are always assigned after base(container) has run. A default instance spans
 * (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the FoldedCorner shape.
    /// </summary>
    public class FoldedCornerShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the FoldedCornerShape class.
        /// </summary>
        public FoldedCornerShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the FoldedCornerShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public FoldedCornerShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the FoldedCornerShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FoldedCornerShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the FoldedCornerShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FoldedCornerShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The coordinates are stored exactly as passed, with no swapping or clamping, so a
            // reversed or zero-size pair is kept as is.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The same layout for all instances, whatever their points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        internal override AutoShapeType Geometry {
            // Item65 is the value that distinguishes this class; apart from its name, nothing else
            // in it differs from the other shapes here.
            get { return AutoShapeType.Item65; }
        }
        #endregion ** overrides and private members
    }
}
