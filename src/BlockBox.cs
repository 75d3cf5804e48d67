#pragma warning disable 1591, 169

// A Box class that is represent <p> (Paragraph)
internal class BlockBox : BlockContainer
{
    internal BlockBox(TextStyle2 style)
      : base(style)
    {
        this.TagName = "p";
    }

    public override bool CanContain(string tag) => this.TagName == "center" || this.TagName == "pre";
}
