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
        Background,

        /// <summary>
        /// No fill type set.
        /// </summary>
        None = 255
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

    /// <summary>
    /// The object that holds a shape (an RTF shape of a drawing canvas).
    /// </summary>
    public interface IShapeContainer { }

    internal enum ShapeTextLayout { Default2 = 0, Limited = 1 }

    [System.Flags]
    internal enum ShapeOptions { None = 0, FitShapeToText = 1, FitTextToShape = 2, WrapText = 4 }

    /// <summary>
    /// Specifies how text wraps around a shape (the values of the WrapText shape property).
    /// </summary>
    public enum ShapeWrapType
    {
        /// <summary>Default wrapping (square).</summary>
        Default = 0,
        /// <summary>The shape stays in line with the text.</summary>
        Inline = 0,
        /// <summary>Text wraps around the shape's bounds.</summary>
        Around = 1,
        /// <summary>Text wraps tightly around the shape (no wrapping inside the shape).</summary>
        Tight = 2,
        /// <summary>Text flows through the shape.</summary>
        Through = 3,
        /// <summary>Text stays above and below the shape.</summary>
        TopBottom = 4
    }

    /// <summary>
    /// Specifies the z-order of a shape relative to the text.
    /// </summary>
    public enum ZIndexType
    {
        /// <summary>Not set.</summary>
        Default = 0,
        /// <summary>In front of the text.</summary>
        Top = 1
    }

    /// <summary>
    /// Specifies the compound style of a shape's line.
    /// </summary>
    public enum ShapeLineStyle
    {
        /// <summary>Single line.</summary>
        Simple = 0,
        /// <summary>Double line.</summary>
        Double = 1,
        /// <summary>Thick line then thin line.</summary>
        ThickThin = 2,
        /// <summary>Thin line then thick line.</summary>
        ThinThick = 3,
        /// <summary>Three lines.</summary>
        Triple = 4
    }

    /// <summary>
    /// Specifies the dash style of a shape's line.
    /// </summary>
    public enum ShapeDashedLineStyle
    {
        /// <summary>Solid line.</summary>
        Solid = 0,
        /// <summary>Dashes.</summary>
        Dash = 1,
        /// <summary>Dots.</summary>
        Dot = 2,
        /// <summary>Dash, dot.</summary>
        DashDot = 3,
        /// <summary>Dash, dot, dot.</summary>
        DashDotDot = 4,
        /// <summary>Square dots.</summary>
        SquareDot = 5,
        /// <summary>Short dashes.</summary>
        ShortDash = 6,
        /// <summary>Long dashes.</summary>
        LongDash = 7,
        /// <summary>Short dash, dot.</summary>
        ShortDashDot = 8,
        /// <summary>Long dash, dot.</summary>
        LongDashDot = 9,
        /// <summary>Long dash, dot, dot.</summary>
        LongDashDotDot = 10
    }
}
