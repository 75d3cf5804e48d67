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
    /// Gets the part below the baseline: none.
    /// </summary>
    public override float Ascent
    {
        get
        {
            return 0;
        }
    }
}
