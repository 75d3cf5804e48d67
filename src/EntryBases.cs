/*
 * Bases of the entries that wrap an outside object (DivBlock, FrameElement, PageView). Nothing in
 * the markup parser creates them; they keep the wrapped object and take the context's root style.
 */

/// <summary>
/// Entry that wraps an object for a parent context.
/// </summary>
internal class ElementBase : Entry
{
    private readonly object wrapped;

    internal ElementBase(object wrapped, ParentContext owner, object tag)
        : base(owner?.RootBox)
    {
        this.wrapped = wrapped;
    }
}

/// <summary>
/// Entry that wraps a frame source for a parent context.
/// </summary>
internal class FrameBase : Entry
{
    private readonly object source;

    internal FrameBase(object source, ParentContext owner, object tag)
        : base(owner?.RootBox)
    {
        this.source = source;
    }
}

/// <summary>
/// Container that shows the entries of a wrapped view.
/// </summary>
internal class ViewBase : BoxContainer
{
    private readonly object view;

    internal ViewBase(object view, TextStyle2 style)
        : base(style)
    {
        this.view = view;
    }
}
