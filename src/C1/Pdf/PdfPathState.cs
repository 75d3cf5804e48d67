namespace C1.Pdf
{
    /// <summary>
    /// Represents the state of adding shapes to path
    /// </summary>
    public enum PdfPathState
    {
        /// <summary>
        /// Nothing to save.
        /// </summary>
        None,

        /// <summary>
        /// Curve path open.
        /// </summary>
        Started,
        Building,

        /// <summary>
        /// Curve path close.
        /// </summary>
        Ended
    }
}
