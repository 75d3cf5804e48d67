namespace C1.Pdf
{
    /// <summary>
    /// Indicates the scaling of document when it is sent for printing.
    /// </summary>
    public enum PrintScaling
    {
        /// <summary>It is useful when all the required settings for PDF viewer are specified manually.</summary>
        None = 0,
        /// <summary>Uses the print scaling option that is defined by the application that is used to open the PDF.</summary>
        AppDefault = 1
    }
}
