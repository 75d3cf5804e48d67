/*
 * Models a filled canvas shape with two corner points and a constant layout mode and shape-type
 * code. Three constructors forward to the container overload with null, so only one body calls
 * base(container) and then stores the points. The parameterless constructor places the start at
 * (0, 0) and the end at (-1, -1).
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the Octagon shape.
    /// </summary>
    public class OctagonShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the OctagonShape class.
        /// </summary>
        public OctagonShape()
            : this(null, 0, 0, -1, -1) {
        }
        /// <summary>
        /// Initialize a new instance of the OctagonShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public OctagonShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }
        
        /// <summary>
        /// Initialize a new instance of the OctagonShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public OctagonShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the OctagonShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public OctagonShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // No normalisation is applied; for (30, 30, 10, 10) StartPoint stays (30, 30) and
            // EndPoint (10, 10).
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// This layout mode is returned for every instance, regardless of the points.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item10 is the code that marks this class; no other class here returns it.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item10; }
        }
        #endregion ** overrides and private members
    }
}
