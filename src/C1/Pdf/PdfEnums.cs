namespace C1.Pdf
{
    /// <summary>
    /// Specifies the icon of a file attachment.
    /// </summary>
    public enum AttachmentIcon
    {
        Paperclip = 0,
        PushPin = 1,
        Tag = 2,
        Graph = 3,
    }

    /// <summary>
    /// Specifies the action performed by a button.
    /// </summary>
    public enum ButtonAction
    {
        CallMenu = 0,
        OpenUrl = 1,
        OpenFile = 2,
        GotoPage = 3,
        ClearFields = 4,
        ShowField = 5,
        HideField = 6,
    }

    /// <summary>
    /// Specifies how the text and image of a button are laid out.
    /// </summary>
    public enum ButtonLayout
    {
        TextOnly = 0,
        ImageOnly = 1,
        ImageTopTextBottom = 2,
        TextTopImageBottom = 3,
        ImageLeftTextRight = 4,
        TextLeftImageRight = 5,
        TextOverImage = 6,
    }

    /// <summary>
    /// Specifies the button state change that triggers an action.
    /// </summary>
    public enum ButtonStateChange
    {
        Released = 0,
        Pressed = 1,
        MouseEnter = 2,
        MouseLeave = 3,
        GotFocus = 4,
        LostFocus = 5,
    }

    /// <summary>
    /// Specifies the check mark shown in a check box.
    /// </summary>
    public enum CheckmarkType
    {
        Default = 0,
        Check = 1,
        Circle = 2,
        Cross = 3,
        Diamond = 4,
        Square = 5,
        Star = 6,
    }

    /// <summary>
    /// Specifies the compression level.
    /// </summary>
    public enum CompressionLevel
    {
        NoCompression = 0,
        BestSpeed = 1,
        BestCompression = 9,
        DefaultCompression = -1,
    }

    /// <summary>
    /// Specifies the paper handling option for printing.
    /// </summary>
    public enum Duplex
    {
        Simplex = 0,
        DuplexFlipShortEdge = 1,
        DuplexFlipLongEdge = 2,
    }

    /// <summary>
    /// Specifies the border style of a field.
    /// </summary>
    public enum FieldBorderStyle
    {
        Solid = 0,
        Dashed = 1,
        Beveled = 2,
        Inset = 3,
        Underline = 4,
    }

    /// <summary>
    /// Specifies the border width of a field.
    /// </summary>
    public enum FieldBorderWidth
    {
        None = 0,
        Thin = 1,
        Medium = 2,
        Thick = 3,
    }

    /// <summary>
    /// Specifies the visibility of a field.
    /// </summary>
    public enum FieldVisibility
    {
        Visible = 0,
        Hidden = 1,
        VisibleNotPrintable = 2,
        HiddenPrintable = 3,
    }

    /// <summary>
    /// Specifies the quality of images.
    /// </summary>
    public enum ImageQuality
    {
        Low = 0,
        Medium = 1,
        Default = 2,
        High = 3,
    }

    /// <summary>
    /// Specifies the page layout used when the document is opened.
    /// </summary>
    public enum PageLayout
    {
        ViewerDefault = 0,
        SinglePage = 1,
        OneColumn = 2,
        TwoColumnLeft = 3,
        TwoColumnRight = 4,
        TwoPageLeft = 5,
        TwoPageRight = 6,
    }

    /// <summary>
    /// Specifies how the document is displayed when opened.
    /// </summary>
    public enum PageMode
    {
        Automatic = 0,
        UseNone = 1,
        UseOutlines = 2,
        UseThumbs = 3,
        FullScreen = 4,
        UseOC = 5,
        UseAttachments = 6,
    }

    /// <summary>
    /// Specifies the PDF/A conformance level.
    /// </summary>
    public enum PdfAConformanceLevel
    {
        None = 0,
        PdfA1a = 1,
        PdfA1b = 2,
        PdfA2a = 3,
        PdfA2b = 4,
        PdfA2u = 5,
        PdfA3a = 6,
        PdfA3b = 7,
        PdfA3u = 8,
    }
}
