using System.Drawing;

namespace C1.Word.Canvas
{
    /// <summary>
    /// Represents extrusion of a drawing.
    /// </summary>
    public class DrawingExtrusion
    {
        private DrawingShape m_shape;
        private Point m_viewpoint;
        private Point m_viewpointOrigin;
        private float m_skewAngle;
        private int m_lightPosition;
        private int m_lightPosition2;

        internal DrawingExtrusion(DrawingShape shape)
        {
            m_shape = shape;
        }

        /// <summary>
        /// Gets or sets vanishing Point in twelfths of points.
        /// </summary>
        /// <value>A Point.</value>
        public Point Viewpoint
        {
            get { return m_viewpoint; }
            set { m_viewpoint = value; }
        }

        /// <summary>
        /// Gets or sets position of the origin of the 2-D plane in which the shape resides.
        /// </summary>
        /// <value>A Point representing the viewpoint origin.</value>
        public Point ViewpointOrigin
        {
            get
            {
                return m_viewpointOrigin;
            }
            set { m_viewpointOrigin = value; }
        }

        /// <summary>
        /// Gets or sets a float representing the skew angle of the extrusion.
        /// </summary>
        /// <value>
        /// A float value representing the skew of angle.
        /// </value>
        public float SkewAngle
        {
            get { return m_skewAngle; }
            set { m_skewAngle = value; }
        }

        /// <summary>
        /// Gets or sets the directionality of the first light source.
        /// </summary>
        /// <value>The LightPosition value represent the directionality of the first light source.</value>
        public int LightPosition
        {
            get { return m_lightPosition; }
            set { m_lightPosition = value; }
        }

        /// <summary>
        /// Gets or sets the directionality of the second light source.
        /// </summary>
        /// <value>The LightPosition2 value represent the directionality of the second light source.</value>
        public int LightPosition2
        {
            get { return m_lightPosition2; }
            set { m_lightPosition2 = value; }
        }

        internal DrawingShape Shape
        {
            get { return m_shape; }
        }

        internal DrawingExtrusion CloneFor(DrawingShape shape)
        {
            DrawingExtrusion clone = (DrawingExtrusion)this.MemberwiseClone();
            clone.m_shape = shape;
            return clone;
        }
    }
}
