using System;

namespace C1.Util
{
    /// <summary>
    /// Font style.
    /// </summary>
    [Flags]
    public enum FontStyle : byte
    {
        /// <summary>
        /// Normal.
        /// </summary>
        Regular = 0,

        /// <summary>
        /// Bold.
        /// </summary>
        Bold = 1,

        /// <summary>
        /// Italic.
        /// </summary>
        Italic = 2,

        /// <summary>
        /// Underlined.
        /// </summary>
        Underline = 4,

        /// <summary>
        /// Strikeout.
        /// </summary>
        Strikeout = 8
    };

    /// <summary>
    /// Specifies the builtin fonts for a content stream.
    /// </summary>
    public enum BuildInFont : byte
    {
        /// <summary>
        /// The Courier.
        /// </summary>
        Courier,

        /// <summary>
        /// The Helvetica.
        /// </summary>
        Helvetica = 4,

        /// <summary>
        /// The Times Roman.
        /// </summary>
        TimesRoman = 8,

        /// <summary>
        /// The Symbol.
        /// </summary>
        Symbol = 12,

        /// <summary>
        /// The Zapf Dingbats.
        /// </summary>
        ZapfDingbats = 13,
    }
}
