namespace C1.Util
{
    /// <summary>
    /// Holds text layout information: alignment, line alignment, trimming and format flags.
    /// </summary>
    public class StringFormat
    {
        /// <summary>
        /// Gets a new default string format.
        /// </summary>
        public static StringFormat GenericDefault => new StringFormat();

        /// <summary>
        /// Gets or sets the format flags.
        /// </summary>
        public StringFormatFlags FormatFlags { get; set; }

        /// <summary>
        /// Gets or sets the horizontal alignment of the text.
        /// </summary>
        public HorizontalAlignment Alignment { get; set; }

        /// <summary>
        /// Gets or sets the vertical alignment of the text.
        /// </summary>
        public VerticalAlignment LineAlignment { get; set; }

        /// <summary>
        /// Gets or sets how text that doesn't fit is trimmed.
        /// </summary>
        public StringTrimming Trimming { get; set; }

        /// <summary>
        /// Creates a copy of this format.
        /// </summary>
        public StringFormat Clone()
        {
            return (StringFormat)MemberwiseClone();
        }
    }
}
