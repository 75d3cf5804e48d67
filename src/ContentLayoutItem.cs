using System.Drawing;

internal abstract class ContentLayoutItem : Entry
{
    public ContentLayoutItem(TextStyle2 owner) : base(owner) { }

    public abstract object Content();

    public override void bs(RectangleF bounds)
    {
        x(al, Content(), bounds);
    }

    public override void Draw()
    {
        if (ac == true)
        {
            if (af == true)
            {
                TextStyle2 layoutContext = al;
                RectangleF s = w;
                s.Size = p(layoutContext, Content(), ag ? -1f : s.Width);
                RectangleF bounds = layoutContext.ApplyOuterRect(s);
                bf(bounds.Size);
            }

            f(false);
        }
    }
    public override string ToString()
    {
        return string.Format("{0}: [{1}]", GetType(), Content());
    }
}
