#pragma warning disable 1591, 169

// A Box class that is represent Image
internal class ImageBox : ImageContent, IRenderable, ILayoutNode, IDrawable, IEntryHost
{
    private string source;

    internal ImageBox(TextStyle2 style)
      : base(style, (RenderContext)null)
    {
        this.Source = "img";
    }

    public void ReadAttributes(RenderContext context)
    {
    }

    public string Source
    {
        get => this.source;
        set => this.source = value;
    }
}
