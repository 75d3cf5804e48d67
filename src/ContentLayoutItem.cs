/*
 * Abstract entry that draws an object supplied by a subclass and, on Draw, resizes itself when the
 * layout is dirty and auto-sized, using the measured object plus the style's outer rect.
 */
using System.Drawing;

internal abstract class ContentLayoutItem : Entry
{
    public ContentLayoutItem(TextStyle2 owner) : base(owner) { }

    public abstract object Content();

    public override void DrawContent(RectangleF bounds)
    {
        DrawObject(Style, Content(), bounds);
    }

    public override void Draw()
    {
        if (IsLayoutDirty == true)
        {
            if (IsAutoSize == true)
            {
                TextStyle2 layoutContext = Style;
                RectangleF s = ContentRect;
                // Auto-width passes -1 instead of the content rect's current width, so only
                // fixed-width items are measured against their existing width.
                s.Size = MeasureObject(layoutContext, Content(), IsAutoWidth ? -1f : s.Width);
                RectangleF bounds = layoutContext.ApplyOuterRect(s);
                SetSize(bounds.Size);
            }

            // The flag is cleared even without auto-sizing, so measuring runs at most once until
            // the layout is marked dirty again.
            SetLayoutDirty(false);
        }
    }
    public override string ToString()
    {
        return string.Format("{0}: [{1}]", GetType(), Content());
    }
}
