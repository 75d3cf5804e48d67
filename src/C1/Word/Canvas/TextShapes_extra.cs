/*
 * Defines a family of TextBoxShape subclasses that differ only in which AutoShapeType member their
 * Geometry property returns; every class returns ShapeTextLayout.Default2 from TextMode. Each
 * class has four constructors that all end in the container overload. The parameterless one
 * supplies corners (0, 0) and (-1, -1), the Point overload unpacks X and Y, and the
 * plain-coordinate overload passes a null container. The container overload first runs the
 * TextBoxShape constructor with the container, then assigns StartPoint and EndPoint in that order.
 * Geometry and TextMode are internal overrides, so only code with internal access to this assembly
 * reads them.
 */
using System.Drawing;

namespace C1.Word.Canvas
{
    /// <summary>
    /// Octagon text layout shape.
    /// </summary>
    public class TextOctagonShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextOctagonShape"/> class.
        /// </summary>
        public TextOctagonShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOctagonShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextOctagonShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOctagonShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextOctagonShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOctagonShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextOctagonShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // This runs after base(container) has finished, so the TextBoxShape constructor sees
            // these members before the corners are written. For example, new TextOctagonShape(10,
            // 20, 110, 70) stores StartPoint (10, 20).
            StartPoint = new Point(x1, y1);
            // This completes the box: with the example above, EndPoint is (110, 70), a span of 100
            // by 50. Nothing reorders or checks the corners, so swapped arguments leave EndPoint
            // above and to the left of StartPoint.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// The outline is picked by returning a fixed AutoShapeType member. This line is the only
        /// one that sets the octagon apart from its sibling classes, which share every other line.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item25;

        /// <summary>
        /// Every class in this file returns Default2. Changing the value here would make this shape
        /// the only one whose text layout differs from the rest.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Hexagon text layout shape.
    /// </summary>
    public class TextHexagonShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextHexagonShape"/> class.
        /// </summary>
        public TextHexagonShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextHexagonShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextHexagonShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextHexagonShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextHexagonShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextHexagonShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextHexagonShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The parameterless constructor reaches this line with x1 = 0 and y1 = 0, so
            // StartPoint becomes the origin.
            StartPoint = new Point(x1, y1);
            // The parameterless path also gives x2 = -1 and y2 = -1. EndPoint is then one unit
            // left of and above the origin, and the stored span works out to -1 by -1.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// Each class here returns a different AutoShapeType member. Reusing a member that another
        /// class already returns would make two public classes produce the same outline.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item26;

        /// <summary>
        /// Because the property is expression-bodied, it yields the same Default2 value on every
        /// read and keeps no per-instance state that could change.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Curve text layout shape.
    /// </summary>
    public class TextCurveShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextCurveShape"/> class.
        /// </summary>
        public TextCurveShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCurveShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextCurveShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCurveShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextCurveShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCurveShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextCurveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The Point overload copies pt1.X and pt1.Y into x1 and y1 before arriving here.
            // Because Point is a struct, later changes to the caller's variable do not move this
            // shape.
            StartPoint = new Point(x1, y1);
            // The same copy applies to pt2. new TextCurveShape(new Point(5, 5), new Point(45, 25))
            // ends with EndPoint (45, 25) and a span of 40 by 20.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// The AutoShapeType member is read on each access rather than stored, so nothing a caller
        /// sets on the instance can change which outline this class uses.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item27;

        /// <summary>
        /// This matches its siblings' Default2. Since Geometry is the only member that varies, the
        /// text layout of the shapes in this file changes together only if every override is
        /// edited.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Wave text layout shape.
    /// </summary>
    public class TextWaveShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextWaveShape"/> class.
        /// </summary>
        public TextWaveShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextWaveShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextWaveShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextWaveShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextWaveShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextWaveShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextWaveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // This line is reached from the four-coordinate overload with a null container. The
            // container goes only to base(container), and the corners are stored the same way
            // whether or not a container was given.
            StartPoint = new Point(x1, y1);
            // The values are passed through as ints with no arithmetic, so no overflow can occur
            // here. A call such as (0, 0, 0, 0) stores two equal corners and a span of 0 by 0.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is an internal override, so a subclass of TextWaveShape in another assembly cannot
        /// replace it and always inherits this outline.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item28;

        /// <summary>
        /// The layout is fixed per class, not per instance, so two TextWaveShape objects always
        /// report the same TextMode.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Ring text layout shape.
    /// </summary>
    public class TextRingShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextRingShape"/> class.
        /// </summary>
        public TextRingShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextRingShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextRingShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextRingShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The assignment comes after the base constructor, so x1 and y1 overwrite whatever
            // StartPoint held when TextBoxShape finished.
            StartPoint = new Point(x1, y1);
            // EndPoint is written second, so between the two assignments the shape holds the new
            // start and the previous end.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This outline choice is the whole identity of TextRingShape; its constructors and
        /// TextMode are the same as in the other classes.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item29;

        /// <summary>
        /// TextRingShape keeps the shared Default2 layout rather than a layout of its own.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// On Curve text layout shape.
    /// </summary>
    public class TextOnCurveShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextOnCurveShape"/> class.
        /// </summary>
        public TextOnCurveShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOnCurveShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextOnCurveShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOnCurveShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextOnCurveShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOnCurveShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextOnCurveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // Negative corners are accepted. new TextOnCurveShape(-20, -10, 30, 40) stores
            // StartPoint (-20, -10).
            StartPoint = new Point(x1, y1);
            // Continuing that example, EndPoint is (30, 40), giving a span of 50 by 50 that
            // crosses both axes; nothing here clamps the values to zero.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is the only member that distinguishes TextOnCurveShape from TextCurveShape above.
        /// The two classes return different AutoShapeType members but are built identically.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item30;

        /// <summary>
        /// The layout value matches the rest, so the on-curve and curve shapes differ in outline
        /// only and not in text mode.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// On Ring text layout shape.
    /// </summary>
    public class TextOnRingShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextOnRingShape"/> class.
        /// </summary>
        public TextOnRingShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOnRingShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextOnRingShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOnRingShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextOnRingShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextOnRingShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextOnRingShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // new TextOnRingShape(new Point(0, 0), new Point(80, 80)) passes through the Point
            // overload and stores StartPoint (0, 0).
            StartPoint = new Point(x1, y1);
            // In that example EndPoint becomes (80, 80), a square span of 80 by 80. The Point
            // overload adds nothing beyond unpacking the coordinates.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This constant is evaluated on each read, so the outline is fixed for every instance no
        /// matter which constructor built it.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item31;

        /// <summary>
        /// TextOnRingShape follows the same Default2 rule as every other class in the file.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Plain text layout shape.
    /// </summary>
    public class TextPlainTextShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextPlainTextShape"/> class.
        /// </summary>
        public TextPlainTextShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextPlainTextShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextPlainTextShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextPlainTextShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextPlainTextShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextPlainTextShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextPlainTextShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // TextPlainTextShape stores its corners exactly like the outlined shapes, so callers
            // place it with the same two-corner convention.
            StartPoint = new Point(x1, y1);
            // For the corners (0, 0) and (200, 40), the stored box is 200 wide and 40 high. No
            // minimum size is enforced here.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// Even the plain-text class names an AutoShapeType member rather than leaving Geometry
        /// unset, so every class in the file has a definite outline value.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item136;

        /// <summary>
        /// This keeps the plain-text shape on Default2, consistent with the outlined shapes.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Stop text layout shape.
    /// </summary>
    public class TextStopShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextStopShape"/> class.
        /// </summary>
        public TextStopShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStopShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextStopShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStopShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextStopShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStopShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextStopShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The container passed to this constructor is handed to base(container) before this
            // line runs. This line only records the first corner.
            StartPoint = new Point(x1, y1);
            // If x2 equals x1, the stored width is zero. That degenerate box is kept as given
            // rather than rejected.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// TextStopShape is distinguished only by this return value. Copying the class and changing
        /// this member is how another shape of this family is built.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item137;

        /// <summary>
        /// This is the shared Default2 layout; TextStopShape overrides it only to satisfy
        /// TextBoxShape, not to vary it.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Triangle text layout shape.
    /// </summary>
    public class TextTriangleShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleShape"/> class.
        /// </summary>
        public TextTriangleShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextTriangleShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextTriangleShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextTriangleShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // new TextTriangleShape(100, 100, 50, 50) stores StartPoint (100, 100) even though it
            // lies below and to the right of the second corner.
            StartPoint = new Point(x1, y1);
            // In that case EndPoint is (50, 50), and the span computed end minus start is -50 by
            // -50. Nothing here swaps the points into order.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This member differs from the one TextTriangleInvertedShape returns, and that difference
        /// is the only thing separating the two classes.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item138;

        /// <summary>
        /// Both triangle classes use Default2, so flipping between them changes the outline but not
        /// the text layout.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// TriangleInverted text layout shape.
    /// </summary>
    public class TextTriangleInvertedShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleInvertedShape"/> class.
        /// </summary>
        public TextTriangleInvertedShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleInvertedShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextTriangleInvertedShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleInvertedShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextTriangleInvertedShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextTriangleInvertedShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextTriangleInvertedShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The assignment order is the same in every class here: StartPoint first, then
            // EndPoint, both after the base constructor.
            StartPoint = new Point(x1, y1);
            // With the parameterless constructor, the corners end at (0, 0) and (-1, -1), the same
            // as for every sibling class.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is paired with TextTriangleShape but returns its own AutoShapeType member. Swapping
        /// the two return values would swap the outlines of the two public classes.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item139;

        /// <summary>
        /// TextTriangleInvertedShape uses the uniform Default2 text layout.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// Chevron text layout shape.
    /// </summary>
    public class TextChevronShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronShape"/> class.
        /// </summary>
        public TextChevronShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextChevronShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextChevronShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextChevronShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // x1 and y1 are plain ints, so any value in the int range is stored as it is. Only the
            // base class and whatever consumes StartPoint decide how it is interpreted.
            StartPoint = new Point(x1, y1);
            // new TextChevronShape(new Point(10, 0), new Point(130, 30)) yields EndPoint (130, 30)
            // and a span of 120 by 30.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// TextChevronShape and TextChevronInvertedShape are paired, and this member is what
        /// separates them.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item140;

        /// <summary>
        /// TextChevronShape shares the fixed Default2 layout with the inverted chevron and every
        /// other class in the file.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// ChevronInverted text layout shape.
    /// </summary>
    public class TextChevronInvertedShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronInvertedShape"/> class.
        /// </summary>
        public TextChevronInvertedShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronInvertedShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextChevronInvertedShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronInvertedShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextChevronInvertedShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextChevronInvertedShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextChevronInvertedShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The null container supplied by the three shorter overloads reaches only
            // base(container). Storing the corners here does not depend on it.
            StartPoint = new Point(x1, y1);
            // EndPoint takes x2 and y2 unchanged, so for (0, 0, 60, 20) the inverted chevron spans
            // 60 by 20.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This returns a member distinct from TextChevronShape's, so each class keeps its own
        /// outline.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item141;

        /// <summary>
        /// The inverted chevron uses the same Default2 text layout as the other classes.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// RingInside text layout shape.
    /// </summary>
    public class TextRingInsideShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextRingInsideShape"/> class.
        /// </summary>
        public TextRingInsideShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingInsideShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextRingInsideShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingInsideShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextRingInsideShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingInsideShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextRingInsideShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // TextRingInsideShape positions itself the same way as TextRingShape and
            // TextRingOutsideShape; only Geometry distinguishes the ring variants.
            StartPoint = new Point(x1, y1);
            // The corner pair is stored exactly, so the ring's bounding box is whatever rectangle
            // the two points span, for example 100 by 100 for (0, 0) and (100, 100).
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is one of the ring-named members; the inside and outside ring classes return
        /// neighbouring but different AutoShapeType members.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item142;

        /// <summary>
        /// The Default2 layout is the same for all ring variants, so the inside ring does not
        /// change how text is laid out.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// RingOutside text layout shape.
    /// </summary>
    public class TextRingOutsideShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextRingOutsideShape"/> class.
        /// </summary>
        public TextRingOutsideShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingOutsideShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextRingOutsideShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingOutsideShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextRingOutsideShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextRingOutsideShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextRingOutsideShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // Both corners are set on every construction path, so no TextRingOutsideShape leaves
            // this constructor with unassigned corners.
            StartPoint = new Point(x1, y1);
            // For the corners (-50, -50) and (50, 50), the box is centred on the origin with a
            // span of 100 by 100.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This value must stay different from TextRingInsideShape's, or the inside and outside
        /// ring classes would become interchangeable.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item143;

        /// <summary>
        /// The outside ring keeps the class-wide Default2 layout.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// ArchUpCurve text layout shape.
    /// </summary>
    public class TextArchUpCurveShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpCurveShape"/> class.
        /// </summary>
        public TextArchUpCurveShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpCurveShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextArchUpCurveShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpCurveShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchUpCurveShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpCurveShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchUpCurveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // TextArchUpCurveShape takes its first corner exactly as given. The arch's direction
            // comes from Geometry, not from the order of the corners.
            StartPoint = new Point(x1, y1);
            // Passing the corners in reverse order does not flip the arch. It only stores a box
            // whose end lies before its start.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// The up and down arch-curve classes differ only in the AutoShapeType member returned
        /// here.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item144;

        /// <summary>
        /// TextArchUpCurveShape uses the same Default2 layout as TextArchDownCurveShape and the
        /// rest of the file.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// ArchDownCurve text layout shape.
    /// </summary>
    public class TextArchDownCurveShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownCurveShape"/> class.
        /// </summary>
        public TextArchDownCurveShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownCurveShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextArchDownCurveShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownCurveShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchDownCurveShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownCurveShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchDownCurveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The constructor body is the same as TextArchUpCurveShape's, so both arches are
            // placed by identical corner rules.
            StartPoint = new Point(x1, y1);
            // For the corners (0, 0) and (300, 100), the arch is bounded by a span of 300 by 100.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is the down-arch member; it is the sole difference from the up-arch class.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item145;

        /// <summary>
        /// TextArchDownCurveShape keeps the shared Default2 layout.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// CircleCurve text layout shape.
    /// </summary>
    public class TextCircleCurveShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextCircleCurveShape"/> class.
        /// </summary>
        public TextCircleCurveShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCircleCurveShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextCircleCurveShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCircleCurveShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextCircleCurveShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCircleCurveShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextCircleCurveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // Nothing forces a square box for TextCircleCurveShape. Unequal spans such as 200 by
            // 100 are stored as they are.
            StartPoint = new Point(x1, y1);
            // The second corner is stored directly, so whether the outline stays circular depends
            // on the base class and on the caller passing equal spans.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is the circle-curve member; it sets this class apart from TextCirclePourShape and
        /// TextButtonCurveShape.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item146;

        /// <summary>
        /// TextCircleCurveShape uses Default2, the same as every other class in the file.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// ButtonCurve text layout shape.
    /// </summary>
    public class TextButtonCurveShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextButtonCurveShape"/> class.
        /// </summary>
        public TextButtonCurveShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextButtonCurveShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextButtonCurveShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextButtonCurveShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextButtonCurveShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextButtonCurveShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextButtonCurveShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The button-curve shape is placed by the same two-corner rule as the other classes,
            // and the corners are written after base(container).
            StartPoint = new Point(x1, y1);
            // The span is taken straight from the arguments; for (20, 20, 120, 120) it is 100 by
            // 100.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This AutoShapeType member is the only part of TextButtonCurveShape that is specific to
        /// the button outline.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item147;

        /// <summary>
        /// TextButtonCurveShape keeps the uniform Default2 text layout.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// ArchUpPour text layout shape.
    /// </summary>
    public class TextArchUpPourShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpPourShape"/> class.
        /// </summary>
        public TextArchUpPourShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpPourShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextArchUpPourShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpPourShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchUpPourShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchUpPourShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchUpPourShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The "pour" classes store their corners exactly like the "curve" classes, so
            // switching from one to the other never changes placement.
            StartPoint = new Point(x1, y1);
            // The default path again gives (-1, -1) here, leaving a box with a span of -1 by -1
            // until the caller sets new points.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This member separates TextArchUpPourShape from TextArchUpCurveShape, which is otherwise
        /// built the same way.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item148;

        /// <summary>
        /// TextArchUpPourShape shares Default2 with its curve counterpart.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// ArchDownPour text layout shape.
    /// </summary>
    public class TextArchDownPourShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownPourShape"/> class.
        /// </summary>
        public TextArchDownPourShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownPourShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextArchDownPourShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownPourShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchDownPourShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextArchDownPourShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextArchDownPourShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // TextArchDownPourShape records its first corner with no offset or scaling applied.
            StartPoint = new Point(x1, y1);
            // For the corners (0, 50) and (240, 150), the box spans 240 by 100 starting 50 units
            // down.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is the down-pour member; it is the only difference from TextArchUpPourShape.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item149;

        /// <summary>
        /// TextArchDownPourShape uses the same Default2 layout as the up-pour class.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    /// <summary>
    /// CirclePour text layout shape.
    /// </summary>
    public class TextCirclePourShape : TextBoxShape
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TextCirclePourShape"/> class.
        /// </summary>
        public TextCirclePourShape() : this(null, 0, 0, -1, -1) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCirclePourShape"/> class.
        /// </summary>
        /// <param name="pt1">a point representing the upper left corner of the rectangle</param>
        /// <param name="pt2">a point representing the lower right corner of the rectangle</param>
        public TextCirclePourShape(Point pt1, Point pt2) : this(null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCirclePourShape"/> class.
        /// </summary>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextCirclePourShape(int x1, int y1, int x2, int y2) : this(null, x1, y1, x2, y2) { }

        /// <summary>
        /// Creates a new instance of the <see cref="TextCirclePourShape"/> class.
        /// </summary>
        /// <param name="container">the <see cref="IShapeContainer"/> to which the rectangle belongs to</param>
        /// <param name="x1">the x-position to set the upper left corner of the rectangle</param>
        /// <param name="y1">the y-position to set the upper left corner of the rectangle</param>
        /// <param name="x2">the x-position to set the lower right corner of the rectangle</param>
        /// <param name="y2">the y-position to set the lower right corner of the rectangle</param>
        public TextCirclePourShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The last class in the file follows the same rule: the container goes to the base
            // constructor, then the first corner is stored.
            StartPoint = new Point(x1, y1);
            // EndPoint completes the box; for (0, 0, 90, 90) the circle-pour outline is bounded by
            // 90 by 90.
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// This is the circle-pour member, distinct from TextCircleCurveShape's, so the two circle
        /// classes stay separate.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item150;

        /// <summary>
        /// Like every class above, TextCirclePourShape returns Default2, which keeps the text
        /// layout the same across the whole family.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }
}
