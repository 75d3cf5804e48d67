namespace C1.Word.Canvas
{
    /// <summary>
    /// Specifies the picture view mode.
    /// </summary>
    public enum PictureViewType
    {
        /// <summary>
        /// Indicates automatic view.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// Indicates grayscale view.
        /// </summary>
        GrayScale = 1,

        /// <summary>
        /// Indicates black and white.
        /// </summary>
        BlackAndWhite = 2
    }

    /// <summary>
    /// Specifies options for the type of fill.
    /// </summary>
    public enum FillType : byte
    {
        /// <summary>
        /// Solid fill.
        /// </summary>
        Solid,

        /// <summary>
        /// Pattern.
        /// </summary>
        Pattern,

        /// <summary>
        /// Texture.
        /// </summary>
        Texture,

        /// <summary>
        /// Image.
        /// </summary>
        Picture,

        /// <summary>
        /// Gradient shade vary along a single linear path.
        /// </summary>
        Shade,

        /// <summary>
        /// Shades the shape from the center to the border.
        /// </summary>
        ShadeCenter,

        /// <summary>
        /// Gradient shade vary based on the shapes outline.
        /// </summary>
        ShadeShape,

        /// <summary>
        /// Vary from title colors to end colors.
        /// </summary>
        ShadeScale,

        /// <summary>
        /// Apply a single tint to the shapes fill.
        /// </summary>
        ShadeTitle,

        /// <summary>
        /// Applies the background fill.
        /// </summary>
        Background
    }

    /// <summary>
    /// Determines optional shadow types.
    /// </summary>
    public enum ShadowType : byte
    {
        /// <summary>
        /// Offset shadow behind the shape.
        /// </summary>
        Offset,

        /// <summary>
        /// Double shadow offset from the shape.
        /// </summary>
        Double,

        /// <summary>
        /// Shadow interacts with the background.
        /// </summary>
        Rich,

        /// <summary>
        /// Shadow placed at the back left corner of the shape.
        /// </summary>
        Shape,

        /// <summary>
        /// Shadow placed at the back left corner of the shape.
        /// </summary>
        Drawing,

        /// <summary>
        /// Emboss shadow filter on top of shape.
        /// </summary>
        Emboss
    }
}
