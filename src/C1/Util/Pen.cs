using System.Drawing;

namespace C1.Util
{
    /// <summary>
    /// Defines the colour and width of lines and outlines.
    /// </summary>
    public class Pen
    {
        /// <summary>
        /// Initializes a new pen of the given colour, one point wide.
        /// </summary>
        public Pen(Color color)
            : this(color, 1f)
        {
        }

        /// <summary>
        /// Initializes a new pen of the given colour and width, in points.
        /// </summary>
        public Pen(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        /// <summary>
        /// Gets or sets the colour of the pen.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the width of the pen, in points.
        /// </summary>
        public float Width { get; set; }
    }

    /// <summary>
    /// Specifies how the interior of a closed path is filled.
    /// </summary>
    public enum FillMode
    {
        /// <summary>
        /// The even-odd (alternate) rule.
        /// </summary>
        Alternate,

        /// <summary>
        /// The non-zero winding rule.
        /// </summary>
        Winding,
    }
}
