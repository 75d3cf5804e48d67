/*
 * Adds more TextBoxShape subclasses built the same way. Each has four constructors that end in the
 * container overload, which runs the base constructor and then stores StartPoint and EndPoint,
 * plus a constant Geometry member and a Default2 TextMode. LegacyTextShape and LegacyPlainShape
 * are internal and declared outside any namespace, so other assemblies cannot see them unless
 * granted internal access. This using directive lets those two classes name TextBoxShape,
 * IShapeContainer and the enums. The public shapes sit in C1.Word.Canvas alongside the earlier
 * family.
 */
using System.Drawing;
using C1.Word.Canvas;

/// <summary>
/// This class is declared in the global namespace, so code in this assembly refers to it by its
/// bare name rather than through C1.Word.Canvas.
/// </summary>
internal class LegacyTextShape : TextBoxShape
{
    /// <summary>
    /// The cast to IShapeContainer makes explicit that null goes to the container parameter of the
    /// five-argument overload. The default corners are (0, 0) and (-1, -1).
    /// </summary>
    public LegacyTextShape(): this((IShapeContainer) null, 0, 0, -1, -1) { }

    /// <summary>
    /// Coordinates are copied out of the Point structs, so the shape keeps no link to the caller's
    /// values.
    /// </summary>
    public LegacyTextShape(Point pt1, Point pt2)
        : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

    public LegacyTextShape(int x1, int y1, int x2, int y2)
        : this((IShapeContainer)null, x1, y1, x2, y2) { }

    /// <summary>
    /// This is the only constructor with a body; every other overload forwards here.
    /// </summary>
    public LegacyTextShape(IShapeContainer container, int x1, int y1, int x2, int y2)
        : base(container)
    {
        // This runs after base(container), so the corners are the last state the constructor sets.
        StartPoint = new Point(x1, y1);
        EndPoint = new Point(x2, y2);
    }

    /// <summary>
    /// LegacyTextShape returns its own AutoShapeType member; no public class in this file returns
    /// the same one.
    /// </summary>
    internal override AutoShapeType Geometry => AutoShapeType.Item151;

    /// <summary>
    /// Default2 matches every public shape, so this internal class lays out text the same way.
    /// </summary>
    internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
}

namespace C1.Word.Canvas
{
    /// <summary>
    /// Unlike the internal classes, TextCurveUpShape is public and inside C1.Word.Canvas, so
    /// callers create it like the shapes in the other file.
    /// </summary>
    public class TextCurveUpShape : TextBoxShape
    {
        public TextCurveUpShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextCurveUpShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextCurveUpShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextCurveUpShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// TextCurveUpShape and TextCurveDownShape differ only in this returned member.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item152;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextCurveDownShape : TextBoxShape
    {
        public TextCurveDownShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextCurveDownShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextCurveDownShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextCurveDownShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // new TextCurveDownShape(0, 0, 150, 60) stores StartPoint (0, 0) here and EndPoint
            // (150, 60) next, a span of 150 by 60.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry => AutoShapeType.Item153;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextCascadeUpShape : TextBoxShape
    {
        public TextCascadeUpShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextCascadeUpShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextCascadeUpShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextCascadeUpShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// The up and down cascade classes are identical apart from this value.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item154;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextCascadeDownShape : TextBoxShape
    {
        public TextCascadeDownShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextCascadeDownShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextCascadeDownShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextCascadeDownShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry => AutoShapeType.Item155;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextWave1Shape : TextBoxShape
    {
        public TextWave1Shape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextWave1Shape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextWave1Shape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextWave1Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// The four wave classes share every line except this Geometry value, which is different
        /// for each.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item156;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextWave2Shape : TextBoxShape
    {
        public TextWave2Shape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextWave2Shape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextWave2Shape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextWave2Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // Point overloads reach this line too: new TextWave2Shape(new Point(10, 10), new
            // Point(90, 40)) stores StartPoint (10, 10).
            StartPoint = new Point(x1, y1);
            // In that example EndPoint is (90, 40) and the span is 80 by 30; the corners are
            // neither validated nor reordered.
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry => AutoShapeType.Item157;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextWave3Shape : TextBoxShape
    {
        public TextWave3Shape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextWave3Shape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextWave3Shape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextWave3Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry => AutoShapeType.Item158;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextWave4Shape : TextBoxShape
    {
        public TextWave4Shape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextWave4Shape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextWave4Shape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextWave4Shape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry => AutoShapeType.Item159;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextInflateShape : TextBoxShape
    {
        public TextInflateShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextInflateShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextInflateShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextInflateShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// TextInflateShape returns its own member, separate from the top and bottom inflate
        /// variants.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item160;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }
}

/// <summary>
/// This is the second internal class in the global namespace, built exactly like LegacyTextShape
/// but with its own Geometry value.
/// </summary>
internal class LegacyPlainShape : TextBoxShape
{
    public LegacyPlainShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

    public LegacyPlainShape(Point pt1, Point pt2)
        : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

    public LegacyPlainShape(int x1, int y1, int x2, int y2)
        : this((IShapeContainer)null, x1, y1, x2, y2) { }

    public LegacyPlainShape(IShapeContainer container, int x1, int y1, int x2, int y2)
        : base(container)
    {
        StartPoint = new Point(x1, y1);
        EndPoint = new Point(x2, y2);
    }

    /// <summary>
    /// LegacyPlainShape is distinguished from LegacyTextShape only by this returned member.
    /// </summary>
    internal override AutoShapeType Geometry => AutoShapeType.Item161;

    internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
}

namespace C1.Word.Canvas
{
    public class TextInflateBottomShape : TextBoxShape
    {
        public TextInflateBottomShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextInflateBottomShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextInflateBottomShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextInflateBottomShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            // The inflate and deflate classes are placed by the same two-corner rule; the outline
            // alone varies.
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry => AutoShapeType.Item162;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextDeflateBottomShape : TextBoxShape
    {
        public TextDeflateBottomShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextDeflateBottomShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextDeflateBottomShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextDeflateBottomShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        /// <summary>
        /// The deflate-bottom member is the only difference from TextInflateBottomShape.
        /// </summary>
        internal override AutoShapeType Geometry => AutoShapeType.Item163;

        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }

    public class TextInflateTopShape : TextBoxShape
    {
        public TextInflateTopShape() : this((IShapeContainer)null, 0, 0, -1, -1) { }

        public TextInflateTopShape(Point pt1, Point pt2) : this((IShapeContainer)null, pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        public TextInflateTopShape(int x1, int y1, int x2, int y2) : this((IShapeContainer)null, x1, y1, x2, y2) { }

        public TextInflateTopShape(IShapeContainer container, int x1, int y1, int x2, int y2)
            : base(container)
        {
            StartPoint = new Point(x1, y1);
            EndPoint = new Point(x2, y2);
        }

        internal override AutoShapeType Geometry => AutoShapeType.Item164;

        /// <summary>
        /// The last class also returns Default2, so every shape in both files reports the same text
        /// layout.
        /// </summary>
        internal override ShapeTextLayout TextMode => ShapeTextLayout.Default2;
    }
}
