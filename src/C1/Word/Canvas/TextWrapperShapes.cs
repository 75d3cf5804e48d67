using System.Drawing;

namespace C1.Word.Canvas
{
    /// <summary>
    /// TextDeflateTop TextEffect
    /// </summary>
    public class TextDeflateTopShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateTopShape"/>.
        /// </summary>
        public TextDeflateTopShape()
            : this(null, 0, 0, -1, -1)
        {
        }

        /// <summary>
        /// creates a new instance of <see cref="TextDeflateTopShape"/>.
        /// </summary>
        public TextDeflateTopShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {
        }
        /// <summary>
        ///creates a new instance of <see cref="TextDeflateTopShape"/>.
        /// </summary>
        public TextDeflateTopShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }

        /// <summary>
        /// creates a new instance of <see cref="TextDeflateTopShape"/>.
        /// </summary>
        public TextDeflateTopShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextDeflateTop;
            }
        }
        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextDeflateInflateShape TextEffect
    /// </summary>
    public class TextDeflateInflateShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateShape"/>
        /// </summary>
        public TextDeflateInflateShape()
            : this(null, 0, 0, -1, -1)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateShape"/>
        /// </summary>
        public TextDeflateInflateShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateShape"/>
        /// </summary>
        public TextDeflateInflateShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateShape"/>
        /// </summary>
        public TextDeflateInflateShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextDeflateInflate;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextDeflateInflateDeflate TextEffect
    /// </summary>
    public class TextDeflateInflateDeflateShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateDeflateShape"/>.
        /// </summary>
        public TextDeflateInflateDeflateShape()
            : this(null, 0, 0, -1, -1)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateDeflateShape"/>.
        /// </summary>
        public TextDeflateInflateDeflateShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateDeflateShape"/>.
        /// </summary>
        public TextDeflateInflateDeflateShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextDeflateInflateDeflateShape"/>.
        /// </summary>
        public TextDeflateInflateDeflateShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextDeflateInflateDeflate;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextFadeRight TextEffect
    /// </summary>
    public class TextFadeRightShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextFadeRightShape"/>.
        /// </summary>
        public TextFadeRightShape()
            : this(null, 0, 0, -1, -1)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeRightShape"/>.
        /// </summary>
        public TextFadeRightShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeRightShape"/>.
        /// </summary>
        public TextFadeRightShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeRightShape"/>.
        /// </summary>
        public TextFadeRightShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextFadeRight;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextFadeLeft TextEffect
    /// </summary>
    public class TextFadeLeftShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextFadeLeftShape"/>.
        /// </summary>
        public TextFadeLeftShape()
            : this(null, 0, 0, -1, -1)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeLeftShape"/>.
        /// </summary>
        public TextFadeLeftShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeLeftShape"/>.
        /// </summary>
        public TextFadeLeftShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeLeftShape"/>.
        /// </summary>
        public TextFadeLeftShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextFadeLeft;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextFadeUp TextEffect
    /// </summary>
    public class TextFadeUpShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextFadeUpShape"/>.
        /// </summary>
        public TextFadeUpShape()
            : this(null, 0, 0, -1, -1)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeUpShape"/>.
        /// </summary>
        public TextFadeUpShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {
        }

        /// <summary>
        /// creates a new instance of <see cref="TextFadeUpShape"/>.
        /// </summary>
        public TextFadeUpShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeUpShape"/>.
        /// </summary>
        public TextFadeUpShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextFadeUp;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextFadeDown TextEffect
    /// </summary>
    public class TextFadeDownShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextFadeDownShape"/>.
        /// </summary>
        public TextFadeDownShape()
            : this(null, 0, 0, -1, -1)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeDownShape"/>.
        /// </summary>
        public TextFadeDownShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeDownShape"/>.
        /// </summary>
        public TextFadeDownShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextFadeDownShape"/>.
        /// </summary>
        public TextFadeDownShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextFadeDown;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextSlantUp TextEffect
    /// </summary>
    public class TextSlantUpShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextSlantUpShape"/>.
        /// </summary>
        public TextSlantUpShape()
            : this(null, 0, 0, -1, -1)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextSlantUpShape"/>.
        /// </summary>
        public TextSlantUpShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextSlantUpShape"/>.
        /// </summary>
        public TextSlantUpShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextSlantUpShape"/>.
        /// </summary>
        public TextSlantUpShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextSlantUp;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextSlantDown TextEffect
    /// </summary>
    public class TextSlantDownShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextSlantDownShape"/>.
        /// </summary>
        public TextSlantDownShape()
            : this(null, 0, 0, -1, -1)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextSlantDownShape"/>.
        /// </summary>
        public TextSlantDownShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextSlantDownShape"/>.
        /// </summary>
        public TextSlantDownShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextSlantDownShape"/>.
        /// </summary>
        public TextSlantDownShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextSlantDown;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextCanUp TextEffect
    /// </summary>
    public class TextCanUpShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextCanUpShape"/>.
        /// </summary>
        public TextCanUpShape()
            : this(null, 0, 0, -1, -1)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextCanUpShape"/>.
        /// </summary>
        public TextCanUpShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {

        }
        /// <summary>
        /// creates a new instance of <see cref="TextCanUpShape"/>.
        /// </summary>
        public TextCanUpShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextCanUpShape"/>.
        /// </summary>
        public TextCanUpShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextCanUp;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
    /// <summary>
    /// TextCanDown TextEffect
    /// </summary>
    public class TextCanDownShape : TextBoxShape
    {
        /// <summary>
        /// creates a new instance of <see cref="TextCanDownShape"/>.
        /// </summary>
        public TextCanDownShape()
            : this(null, 0, 0, -1, -1)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextCanDownShape"/>.
        /// </summary>
        public TextCanDownShape(Point pt1, Point pt2)
            : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextCanDownShape"/>.
        /// </summary>
        public TextCanDownShape(int x1, int y1, int x2, int y2)
            : this(null, x1, y1, x2, y2)
        {
        }
        /// <summary>
        /// creates a new instance of <see cref="TextCanDownShape"/>.
        /// </summary>
        public TextCanDownShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get
            {
                return AutoShapeType.TextCanDown;
            }
        }

        internal override ShapeTextLayout TextMode
        {
            get
            {
                return ShapeTextLayout.Default2;
            }
        }
    }
}
