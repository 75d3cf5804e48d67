/*
 * Models a filled canvas shape as a start point and an end point, with a fixed layout mode and
 * shape-type code. Three of the constructors delegate to the container overload and hand it null,
 * so there is one place where base(container) runs and the points are then set. With no arguments
 * the shape spans (0, 0) to (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Diamond shape.
    /// </summary>
    public class DiamondShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the DiamondShape class.
        /// </summary>
        public DiamondShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the DiamondShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public DiamondShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the DiamondShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public DiamondShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the DiamondShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public DiamondShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // The points are assigned exactly as passed; for (20, 10, 0, 0) StartPoint becomes
            // (20, 10) and EndPoint (0, 0).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The same layout is returned for all instances, independent of the points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item4 is the distinguishing value; apart from it and the class name, this class matches
        /// the other simple shapes here.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item4; }
        }
        #endregion ** overrides and private members
    }
}
