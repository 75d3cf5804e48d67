using System;

namespace C1.Util
{
    /// <summary>
    /// Defines a particular format for text: the family name, size and style.
    /// </summary>
    public class Font
    {
        /// <summary>
        /// Initializes a new font of the given family and size, in points.
        /// </summary>
        /// <param name="name">The font family name.</param>
        /// <param name="size">The font size, in points.</param>
        public Font(string name, float size)
            : this(name, size, FontStyle.Regular)
        {
        }

        /// <summary>
        /// Initializes a new font of the given family, size, in points, and style.
        /// </summary>
        /// <param name="name">The font family name.</param>
        /// <param name="size">The font size, in points.</param>
        /// <param name="style">The font style.</param>
        public Font(string name, float size, FontStyle style)
        {
            Name = name ?? string.Empty;
            Size = size;
            Style = style;
        }

        /// <summary>
        /// Creates a new font of the given family, size, in points, and style.
        /// </summary>
        public static Font Create(string name, float size, FontStyle style)
        {
            return new Font(name, size, style);
        }

        /// <summary>
        /// Gets the font family name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the family name that was asked for; the document keeps it even where another font stands in.
        /// </summary>
        public string OriginalFontName => Name;

        /// <summary>
        /// Gets the font size, in points.
        /// </summary>
        public float Size { get; }

        /// <summary>
        /// Gets the font style.
        /// </summary>
        public FontStyle Style { get; }

        /// <summary>
        /// Gets whether the font is bold.
        /// </summary>
        public bool Bold => (Style & FontStyle.Bold) != 0;

        /// <summary>
        /// Gets whether the font is italic.
        /// </summary>
        public bool Italic => (Style & FontStyle.Italic) != 0;

        /// <summary>
        /// Gets whether the font is underlined.
        /// </summary>
        public bool Underline => (Style & FontStyle.Underline) != 0;

        /// <summary>
        /// Gets whether the font is struck out.
        /// </summary>
        public bool Strikeout => (Style & FontStyle.Strikeout) != 0;

        /// <summary>
        /// Gets or sets the character set of the font (1 is the default character set).
        /// </summary>
        public byte GdiCharSet { get; set; } = 1;

        /// <summary>
        /// Gets or sets whether the font is meant for vertical text.
        /// </summary>
        public bool GdiVerticalFont { get; set; }

        /// <summary>
        /// Gets the line spacing of the font, in points.
        /// </summary>
        public float Height
        {
            get
            {
                FontSubSet fs = GetSubSet();
                return fs == null ? Size * 1.2f : Size * (fs.Height + fs.ExternalLeading) / 1000f;
            }
        }

        internal FontSubSet GetSubSet()
        {
            return FontSubSet.GetFontSubSet(new FontKey(Name, Bold, Italic));
        }

        /// <summary>
        /// Gets whether another object is a font with the same name, size, style, character set and direction.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Font f && f.Name == Name && f.Size == Size && f.Style == Style
                && f.GdiCharSet == GdiCharSet && f.GdiVerticalFont == GdiVerticalFont;
        }

        /// <summary>
        /// Gets a hash code consistent with <see cref="Equals(object)"/>.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Name, Size, Style, GdiCharSet, GdiVerticalFont);
        }
    }
}
