/*
 * Image box built on ImageContent whose TagName reads and writes the private source field, set to
 * "img" at construction; Parse does nothing.
 */
#pragma warning disable 1591, 169

// A Box class that is represent Image
internal class ImageBox : ImageContent, IRenderable, ILayoutNode, IDrawable, IEntryHost
{
    private string source;

    internal ImageBox(TextStyle2 style)
      : base(style, null)
    {
        this.TagName = "img";
    }

    public void Parse(RenderContext context)
    {
    }

    public string TagName
    {
        get => this.source;
        set => this.source = value;
    }
}
