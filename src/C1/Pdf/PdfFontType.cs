namespace C1.Pdf
{
    /// <summary>
    /// Represents the type of font used in the document.
    /// </summary>
    public enum PdfFontType
    {
        /// <summary>The font is a standard font.</summary>
        Standard = 0,
        /// <summary>The font is a TrueType font.</summary>
        TrueType = 1,
        /// <summary>The font is embedded in the document.</summary>
        Embedded = 2
    }
}
