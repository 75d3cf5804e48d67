using GrapeCity.Documents.Drawing;

/// <summary>
/// Provides formatting interface for images.
/// </summary>
internal class ImageContent : InlineObject2
{
    private Image picture;
    private System.Drawing.SizeF pictureSize;

    public ImageContent(TextStyle2 style, Image picture = null) : base(style)
    {
        this.Picture = picture;
    }

    /// <summary>
    /// Gets or sets the image to display.
    /// </summary>
    public Image Picture
    {
        get
        {
            return picture;
        }
        set
        {
            if (!ReferenceEquals(picture, value))
            {
                var change = value == null ? System.Drawing.SizeF.Empty : new System.Drawing.SizeF(value.Width, value.Height);
                picture = value;

                if (!IsAutoSize || pictureSize == change)
                    InvalidateMeasure();
                else
                    InvalidateParent();

                pictureSize = change;
            }
        }
    }

    public override object Content()
    {
        return Picture;
    }

    /// <summary>
    /// Gets the part below the baseline: an image has none.
    /// </summary>
    public override float Ascent
    {
        get
        {
            return 0;
        }
    }
}
