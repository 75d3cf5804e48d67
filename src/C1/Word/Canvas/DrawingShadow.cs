using System.Drawing;

namespace C1.Word.Canvas
{
    /// <summary>
    /// Represent the shadow format of objects in a document.
    /// </summary>
    public class DrawingShadow
    {
        private DrawingShape m_shape;
        private ShadowType m_type;
        private float m_opacity = 0.5f;
        private Point m_origin;
        private Size m_offset;
        private Color m_color = Color.FromArgb(0, 255, 255, 255);
        private int m_highlight = 0;
        private DrawingShadow m_twoshadow;

        internal DrawingShadow(DrawingShape shape)
        {
            this.m_shape = shape;
            m_opacity = 0.5f;
        }

        /// <summary>
        /// Gets or sets the object's shadow type.
        /// </summary>
        /// <value>A ShadowType enumeration value that represents the object's shadow.</value>
        public ShadowType ShadowType
        {
            get { return m_type; }
            set
            {
                m_type = value;
            }
        }

        /// <summary>
        /// Gets or sets the translucence of the shadow in float. 
        /// </summary>
        /// <remarks>
        /// True translucence in float(between 0.0f and 1.0f).
        /// </remarks>
        public float Opacity
        {
            get { return m_opacity; }
            set
            {
                if (value < 0 || value > 1)
                    throw new System.ArgumentOutOfRangeException();
                m_opacity = value;
            }
        }

        /// <summary>
        /// Gets or sets the Origin of the shadow.
        /// </summary>
        /// <value>The Point represent the location of the shadow origin.</value>
        public Point Origin
        {
            get { return m_origin; }
            set
            {
                m_origin = value;
            }
        }

        /// <summary>
        /// Gets or sets the Offset of the shadow.
        /// </summary>
        /// <value>The Size represent the size of the shadow Offset.</value>
        public Size Offset
        {
            get { return m_offset; }
            set
            {
                m_offset = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the shadow.
        /// </summary>
        /// <value>The Color represent the color of the shadow.</value>
        public Color Color
        {
            get { return m_color; }
            set
            {
                m_color = value;
            }
        }

        /// <summary>
        /// Gets or sets the Highlight of the shadow.
        /// </summary>
        /// <value>
        /// The highlight is represent the light of the shadow.
        /// </value>
        public int Highlight
        {
            get { return m_highlight; }
            set
            {
                m_highlight = value;
            }
        }

        /// <summary>
        /// Gets a DrawingShadow object that represents the second tone of a two-toned shadow. When the shadow is not a two-toned shadow, null is returned.
        /// </summary>
        /// <value>A DrawingShadow object that represents a two-toned shadow.</value>
        public DrawingShadow TwoShadow
        {
            get
            {
                if (ShadowType != ShadowType.Double)
                    return null;
                if (m_twoshadow == null)
                    m_twoshadow = new DrawingShadow(Shape);
                return m_twoshadow;
            }
        }

        internal DrawingShape Shape
        {
            get { return m_shape; }
        }

        internal DrawingShadow CloneFor(DrawingShape shape)
        {
            DrawingShadow clone = (DrawingShadow)this.MemberwiseClone();
            clone.m_shape = shape;
            return clone;
        }
    }
}
