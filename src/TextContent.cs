using GrapeCity.Documents.Drawing;

/// <summary>
/// Provides formatting interface for text.
/// </summary>
internal class TextContent
    : ContentLayoutItem
{
    private string text;

    public TextContent(TextStyle2 style)
        : base(style)
    {

    }

    public void SetText(string text)
    {
        this.text = text;
    }

    public override object Content()
    {
        if (!string.IsNullOrEmpty(text))
            return text;
        return ContentPlaceholder.a;
    }

    /// <summary>
    /// Gets the maximum width of the inner content of the item.
    /// </summary>
    public override float ReservedWidth
    {
        get
        {
            return 0;
        }
    }
}
