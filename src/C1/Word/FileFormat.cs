namespace C1.Word
{
    /// <summary>
    /// Determines a format of doument. Provides members for RTF and OpenXml.
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// Rich Text File.
        /// </summary>
        Rtf,
        /// <summary>
        /// Open XML.
        /// </summary>
        OpenXml,
        /// <summary>
        /// Word 2003 XML.
        /// </summary>
        Xml,
        /// <summary>
        /// Text file.
        /// </summary>
        Text,
    }
}
