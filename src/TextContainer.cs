#pragma warning disable 1591, 169

// preformatted text block (<pre> tag)
internal class TextContainer : BlockBox
{
    internal TextContainer(TextStyle2 style)
      : base(style)
    {
        this.TagName = "pre";
    }
}
