// Stand-in for the GrapeCity.Documents.Text namespace (an outside text library no registry serves):
// only the types the library names.
using System;

namespace GrapeCity.Documents.Text
{
    /// <summary>
    /// Lines drawn with text.
    /// </summary>
    [Flags]
    public enum TextDecorations
    {
        /// <summary>No line.</summary>
        None = 0,
        /// <summary>A line under the text.</summary>
        Underline = 1,
        /// <summary>A line through the text.</summary>
        Strikethrough = 2,
    }

    /// <summary>
    /// Alignment of text along a line (the library only names the type, in an alias).
    /// </summary>
    public enum AlignmentType
    {
    }
}
