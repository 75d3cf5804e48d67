using System.Drawing;

namespace C1.Word.Canvas
{
    /// <summary>
    /// Represents a polygon in the shape of a help button that jumps to the [help] topic.
    /// If no [help] topic is specified, the same action as that of AutoShapeType.ActionButtonHome is applied.
    /// </summary>
    public class ActionButtonHelpShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonHelpShape.
        /// </summary>
        public ActionButtonHelpShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonHelpShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonHelpShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonHelpShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonHelpShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonHelpShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonHelpShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonHelp; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an information button that jumps to the [information] topic.
    /// If no [information] topic is specified, the same action as that of AutoShapeType.ActionButtonHome is applied.
    /// </summary>
    public class ActionButtonInformationShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonInformationShape.
        /// </summary>
        public ActionButtonInformationShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonInformationShape Shape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonInformationShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonInformationShape Shape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonInformationShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonInformationShape Shape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonInformationShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonInformation; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of fast forward button that jumps to the next topic(document).
    /// If no next topic is specified, the same action as that of AutoShapeType.ActionButtonHome is applied.
    /// </summary>
    public class ActionButtonForwardNextShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonForwardNextShape.
        /// </summary>
        public ActionButtonForwardNextShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonForwardNextShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonForwardNextShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonForwardNextShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonForwardNextShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonForwardNextShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonForwardNextShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonForwardNext; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of back or previous button that jumps to the previous topic(document).
    /// If no previous topic is specified, the same action as that of AutoShapeType.ActionButtonHome is applied.
    /// </summary>
    public class ActionButtonBackPreviousShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonBackPreviousShape.
        /// </summary>
        public ActionButtonBackPreviousShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonBackPreviousShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonBackPreviousShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonBackPreviousShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonBackPreviousShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonBackPreviousShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonBackPreviousShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonBackPrevious; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of last button that jumps to the last topic(document).
    /// </summary>
    public class ActionButtonEndShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonEndShape.
        /// </summary>
        public ActionButtonEndShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonEndShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonEndShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonEndShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonEndShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonEndShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonEndShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonEnd; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of the beginning button that jumps to the first topic.
    /// </summary>
    public class ActionButtonBeginningShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonBeginningShape.
        /// </summary>
        public ActionButtonBeginningShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonBeginningShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonBeginningShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonBeginningShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonBeginningShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonBeginningShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonBeginningShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonBeginning; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of return button that jumps to the last topic visited.
    /// </summary>
    public class ActionButtonReturnShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonReturnShape.
        /// </summary>
        public ActionButtonReturnShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonReturnShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonReturnShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonReturnShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonReturnShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonReturnShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonReturnShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonReturn; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of document button that jumps to the document.
    /// </summary>
    public class ActionButtonDocumentShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonDocumentShape.
        /// </summary>
        public ActionButtonDocumentShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonDocumentShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonDocumentShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonDocumentShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonDocumentShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonDocumentShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonDocumentShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonDocument; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of sound button that plays a sound.
    /// </summary>
    public class ActionButtonSoundShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonSoundShape.
        /// </summary>
        public ActionButtonSoundShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonSoundShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonSoundShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonSoundShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonSoundShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonSoundShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonSoundShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonSound; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of movie button that plays a video.
    /// </summary>
    public class ActionButtonMovieShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of ActionButtonMovieShape.
        /// </summary>
        public ActionButtonMovieShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of ActionButtonMovieShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public ActionButtonMovieShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of ActionButtonMovieShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonMovieShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of ActionButtonMovieShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public ActionButtonMovieShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.ActionButtonMovie; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which head is left and tail is right.
    /// </summary>
    public class LeftArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of LeftArrowShape.
        /// </summary>
        public LeftArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of LeftArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public LeftArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of LeftArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of LeftArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.LeftArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which head is down and tail is in the top.
    /// </summary>
    public class DownArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of DownArrowShape.
        /// </summary>
        public DownArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of DownArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public DownArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of DownArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public DownArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of DownArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public DownArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.DownArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which head is up and tail is in the bottom.
    /// </summary>
    public class UpArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of UpArrowShape.
        /// </summary>
        public UpArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of UpArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public UpArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of UpArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public UpArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of UpArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public UpArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.UpArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which both heads are left and right.
    /// </summary>
    public class LeftRightArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of LeftRightArrowShape.
        /// </summary>
        public LeftRightArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of LeftRightArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public LeftRightArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of LeftRightArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftRightArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of LeftRightArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftRightArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.LeftRightArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which both heads are up and down.
    /// </summary>
    public class UpDownArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of UpDownArrowShape.
        /// </summary>
        public UpDownArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of UpDownArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public UpDownArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of UpDownArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public UpDownArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of UpDownArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public UpDownArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.UpDownArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which all heads are up, down, left and right.
    /// </summary>
    public class QuadArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of QuadArrowShape.
        /// </summary>
        public QuadArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of QuadArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public QuadArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of QuadArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public QuadArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of QuadArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public QuadArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.QuadArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which heads are left and up.
    /// </summary>
    public class LeftUpArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of LeftUpArrowShape.
        /// </summary>
        public LeftUpArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of LeftUpArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public LeftUpArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of LeftUpArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftUpArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of LeftUpArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftUpArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.LeftUpArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which bends up after some horizontals.
    /// </summary>
    public class BentUpArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of BentUpArrowShape.
        /// </summary>
        public BentUpArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of BentUpArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public BentUpArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of BentUpArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public BentUpArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of BentUpArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public BentUpArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.BentUpArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which bends right after some horizontals.
    /// </summary>
    public class BentArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of BentArrowShape.
        /// </summary>
        public BentArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of BentArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public BentArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of BentArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public BentArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of BentArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public BentArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.BentArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which head is arrow and some stripes are in tail.
    /// </summary>
    public class StripedRightArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of StripedRightArrowShape.
        /// </summary>
        public StripedRightArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of StripedRightArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public StripedRightArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of StripedRightArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public StripedRightArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of StripedRightArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public StripedRightArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.StripedRightArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which head is arrow and some notches are in tail.
    /// </summary>
    public class NotchedRightArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of NotchedRightArrowShape.
        /// </summary>
        public NotchedRightArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of NotchedRightArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public NotchedRightArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of NotchedRightArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public NotchedRightArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of NotchedRightArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public NotchedRightArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.NotchedRightArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which belongs to a circle.
    /// </summary>
    public class CircularArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of CircularArrowShape.
        /// </summary>
        public CircularArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of CircularArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public CircularArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of CircularArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CircularArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of CircularArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CircularArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.CircularArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which belongs to a notched circle.
    /// </summary>
    public class NotchedCircularArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of NotchedCircularArrowShape.
        /// </summary>
        public NotchedCircularArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of NotchedCircularArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public NotchedCircularArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of NotchedCircularArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public NotchedCircularArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of NotchedCircularArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public NotchedCircularArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.NotchedCircularArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an U-turn arrow.
    /// </summary>
    public class UturnArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of UturnArrowShape.
        /// </summary>
        public UturnArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of UturnArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public UturnArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of UturnArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public UturnArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of UturnArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public UturnArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.UturnArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an curved arrow which head is right.
    /// </summary>
    public class CurvedRightArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of CurvedRightArrowShape.
        /// </summary>
        public CurvedRightArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of CurvedRightArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public CurvedRightArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of CurvedRightArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedRightArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of CurvedRightArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedRightArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.CurvedRightArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an curved arrow which head is left.
    /// </summary>
    public class CurvedLeftArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of CurvedLeftArrowShape.
        /// </summary>
        public CurvedLeftArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of CurvedLeftArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public CurvedLeftArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of CurvedLeftArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedLeftArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of CurvedLeftArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedLeftArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.CurvedLeftArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an curved arrow which head is up.
    /// </summary>
    public class CurvedUpArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of CurvedUpArrowShape.
        /// </summary>
        public CurvedUpArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of CurvedUpArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public CurvedUpArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of CurvedUpArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedUpArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of CurvedUpArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedUpArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.CurvedUpArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an curved arrow which head is down.
    /// </summary>
    public class CurvedDownArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of CurvedDownArrowShape.
        /// </summary>
        public CurvedDownArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of CurvedDownArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public CurvedDownArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of CurvedDownArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedDownArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of CurvedDownArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public CurvedDownArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.CurvedDownArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }

    /// <summary>
    /// Represents a polygon in the shape of an arrow which all heads are left and right and up.
    /// </summary>
    public class LeftRightUpArrowShape : FilledShape
    {
        /// <summary>
        /// Initialize an instance of LeftRightUpArrowShape.
        /// </summary>
        public LeftRightUpArrowShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Initialize an instance of LeftRightUpArrowShape.
        /// </summary>
        /// <param name="pt1">Specifies location of left-top corner.</param>
        /// <param name="pt2">Specifies location of right-bottom corner.</param>
        public LeftRightUpArrowShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Initialize an instance of LeftRightUpArrowShape.
        /// </summary>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftRightUpArrowShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Initialize an instance of LeftRightUpArrowShape.
        /// </summary>
        /// <param name="container">Represents parent container object of the shape.</param>
        /// <param name="x1">x-axis coordinates of left-top corner.</param>
        /// <param name="y1">y-axis coordinates of left-top corner.</param>
        /// <param name="x2">x-axis coordinates of right-bottom corner.</param>
        /// <param name="y2">y-axis coordinates of right-bottom corner.</param>
        public LeftRightUpArrowShape(IShapeContainer container, int x1, int y1, int x2, int y2) : base(container)
        {
            this.StartPoint = new Point(x1, y1);
            this.EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry
        {
            get { return AutoShapeType.LeftRightUpArrow; }
        }

        internal override ShapeTextLayout TextMode
        {
            get { return ShapeTextLayout.Default2; }
        }
    }
}
