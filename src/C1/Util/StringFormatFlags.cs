using System;

namespace C1.Util
{
    /// <summary>
    /// Specifies the display and layout information for text strings.
    /// </summary>
    [Flags]
    public enum StringFormatFlags
    {
        /// <summary>
        /// Text is displayed from right to left.
        /// </summary>
        DirectionRightToLeft = 1,

        /// <summary>
        /// Text is vertically aligned.
        /// </summary>
        DirectionVertical = 2,

        /// <summary>
        /// Control characters are shown in the output.
        /// </summary>
        DisplayFormatControl = 32,

        /// <summary>
        /// Parts of characters may overhang the layout rectangle.
        /// </summary>
        FitBlackBox = 4,

        /// <summary>
        /// Only entire lines are laid out in the layout rectangle.
        /// </summary>
        LineLimit = 8192,

        /// <summary>
        /// Trailing spaces are included in measurement.
        /// </summary>
        MeasureTrailingSpaces = 2048,

        /// <summary>
        /// Text extending outside the layout rectangle is not clipped.
        /// </summary>
        NoClip = 16384,

        /// <summary>
        /// Fallback to alternate fonts for unsupported characters is disabled.
        /// </summary>
        NoFontFallback = 1024,

        /// <summary>
        /// Text wrapping is disabled.
        /// </summary>
        NoWrap = 4096,
    }

    /// <summary>
    /// Specifies how to trim characters that do not completely fit into a layout shape.
    /// </summary>
    public enum StringTrimming
    {
        /// <summary>
        /// No trimming.
        /// </summary>
        None = 0,

        /// <summary>
        /// Text is trimmed to the nearest character.
        /// </summary>
        Character = 1,

        /// <summary>
        /// Text is trimmed to the nearest word.
        /// </summary>
        Word = 2,

        /// <summary>
        /// Text is trimmed to the nearest character and an ellipsis is inserted.
        /// </summary>
        EllipsisCharacter = 3,

        /// <summary>
        /// Text is trimmed to the nearest word and an ellipsis is inserted.
        /// </summary>
        EllipsisWord = 4,

        /// <summary>
        /// The center of the text is replaced by an ellipsis.
        /// </summary>
        EllipsisPath = 5,
    }
}
