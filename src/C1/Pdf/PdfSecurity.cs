using System;

namespace C1.Pdf
{
    /// <summary>
    /// The security settings of a PDF document.
    /// </summary>
    public class PdfSecurity
    {
        /// <summary>
        /// Gets or sets the time written as the signing time of the document's signatures (the time the document was made by default).
        /// </summary>
        public DateTime SignedTime { get; set; } = DateTime.Now;
    }
}
