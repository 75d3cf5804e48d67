namespace C1.Word.Canvas
{
    /// <summary>
    /// Determines the image scaling.
    /// </summary>
    public enum ImageScaling
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Clip.
        /// </summary>
        Clip = 1,

        /// <summary>
        /// Scale.
        /// </summary>
        Scale = 2,

        /// <summary>
        /// Stretch.
        /// </summary>
        Stretch = 3
    }
}
