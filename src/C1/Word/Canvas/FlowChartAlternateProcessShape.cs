/*
 * Provides a filled canvas shape described only by its two corner points plus a constant layout
 * mode and shape-type code. Each public constructor delegates to the container overload, supplying
 * null when no container is given, so the base constructor always runs first and the points are
 * set afterwards. The parameterless version uses (0, 0) for the start and (-1, -1) for the end.
 */
using System.Drawing;

namespace C1.Word.Canvas {
    /// <summary>
    /// Defines the AlternateProcess shape.
    /// </summary>
    public class FlowChartAlternateProcessShape : FilledShape {
        #region ** constructors
        /// <summary>
        /// Initialize a new instance of the FlowChartAlternateProcessShape class.
        /// </summary>
        public FlowChartAlternateProcessShape()
            : this(null, 0, 0, -1, -1) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartAlternateProcessShape class.
        /// </summary>
        /// <param name="pt1">Initial point.</param>
        /// <param name="pt2">Last point.</param>
        public FlowChartAlternateProcessShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) {
        }

        /// <summary>
        /// Initialize a new instance of the FlowChartAlternateProcessShape class.
        /// </summary>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartAlternateProcessShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2) {
        }
        /// <summary>
        /// Initialize a new instance of the FlowChartAlternateProcessShape class.
        /// </summary>
        /// <param name="container">The shape container.</param>
        /// <param name="x1">Horizontal coordinate of first point</param>
        /// <param name="y1">Vertical coordinate of first point.</param>
        /// <param name="x2">Horizontal coordinate of last point.</param>
        /// <param name="y2">Vertical coordinate of last point.</param>
        public FlowChartAlternateProcessShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container) {
            // Whatever is passed is stored unchanged; with (0, 0, -1, -1) the end point lies one
            // unit left of and above the start.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }
        #endregion ** constructors

        #region ** overrides and private members
        /// <summary>
        /// The layout is a per-class constant, unaffected by size or container.
        /// </summary>
        internal override ShapeTextLayout TextMode {
            get {
                return ShapeTextLayout.Default2;
            }
        }

        /// <summary>
        /// Item176 is the code that distinguishes this class; it falls outside the Item131 to
        /// Item135 run used by the other flowchart shapes, which is shown only as a fact about the
        /// values, not their meaning.
        /// </summary>
        internal override AutoShapeType Geometry {
            get { return AutoShapeType.Item176; }
        }
        #endregion ** overrides and private members
    }
}
