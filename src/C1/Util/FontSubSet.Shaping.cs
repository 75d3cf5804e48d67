/*
 * Turns a string into per-code-point Unicode data and a shaped glyph list, and also measures text
 * and maps characters to glyphs in the font subset. GetMetrics is the character lookup used by
 * MeasureText and the support checks, and it tries several character maps in a fixed order.
 * RecalculateGlyphs, entered through Shaping after it stores direction and format, converts the
 * text to code points in codePointBuffer and then fills parallel per-code-point arrays in a fixed
 * order: bidi classes and levels, brackets, categories, grapheme and word flags, widths, line
 * breaks, scripts, and finally glyph runs, layout and positioning. The bidi steps compact the
 * arrays by removing explicit formatting characters, so every later step indexes the compacted
 * positions. At the end the glyph list and code point buffer are rewritten in glyph order, so
 * CodePointCount, CodePoints and ClusterMap describe the shaped result rather than the input text.
 */
namespace C1.Util
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The <see cref="FontSubSet"/> class is used to provide a subset
    /// of an OpenType font containing only the glyphs used by a given string.
    /// </summary>
    public partial class FontSubSet
    {
        /// <summary>
        /// Stack entries in OnHandleParagraph pack the embedding level into these low eight bits,
        /// and the higher bits hold the override and isolate markers below.
        /// </summary>
        private const int LevelRunLevelMask = 0xFF;
        /// <summary>
        /// A push that would raise the level above 125 is refused and counted as an overflow
        /// instead, which also keeps pushes within the 127-entry embeddingStack.
        /// </summary>
        private const int MaxExplicitLevel = 125;
        /// <summary>
        /// Set on an entry pushed by LRO, so characters under it are rewritten to class L; the next
        /// constant does the same for RLO and class R.
        /// </summary>
        private const int LevelRunDirOverrideLeftToRight = 0x1000;
        private const int LevelRunDirOverrideRightToLeft = 0x2000;
        /// <summary>
        /// Selects both override bits so one switch can tell no override, left-to-right or
        /// right-to-left.
        /// </summary>
        private const int LevelRunDirOverrideMask = 0x3000;
        /// <summary>
        /// Marks an entry pushed by RLI, LRI or FSI; PDI pops down to the nearest such entry, and
        /// PDF never pops one.
        /// </summary>
        private const int LevelRunIsolate = 0x4000;

        /// <summary>
        /// Gets the metrics for a specified character in the font.
        /// </summary>
        /// <param name="ch">The character.</param>
        /// <param name="vertical">For vertical writing or not.</param>
        /// <returns>The metrics for a specified character.</returns>
        public GlyphMetrics GetMetrics(char ch, bool vertical)
        {
            ushort uv;
            GlyphMetrics metrics = GlyphMetrics.Empty;
            // Lookup order is aez, then fallbackMap, then symbolMap; the first hit wins, and each
            // later step runs only while metrics is still empty.
            if (this.aez != null && this.aez.TryGetValue(ch, out uv))
            {
                metrics = new GlyphMetrics() { Char = ch, Index = (char)uv, Width = this.GetGlyphWidth(uv) };
            }

            if (metrics.IsEmpty)
            {
                // fallbackMap is skipped only when the font has a symbol cmap and symbolMap
                // exists, so such fonts go straight to symbolMap.
                if (!this.isSymbolCmap || this.symbolMap == null)
                {
                    if (this.fallbackMap != null && this.fallbackMap.TryGetValue(ch, out uv))
                    {
                        metrics = new GlyphMetrics() { Char = ch, Index = (char)uv, Width = this.GetGlyphWidth(uv) };
                    }
                }
            }

            if (metrics.IsEmpty && this.symbolMap != null)
            {
                // Use the second map as a last resort.
                if (this.symbolMap.TryGetValue(ch, out uv))
                {
                    metrics = new GlyphMetrics() { Char = ch, Index = (char)uv, Width = this.GetGlyphWidth(uv) };
                }
                else if (this.isSymbolCmap)
                {
                    ushort surrogatedChar;
                    // For a symbol cmap a miss is retried with the character moved between the
                    // byte range and the 0xF000 range: 'A' (0x41) becomes 0xF041, and 0xF041
                    // becomes 0x041 by keeping its low twelve bits.
                    if (ch <= 0xff)
                    {
                        surrogatedChar = (ushort)(ch + 0xf000);
                    }
                    else
                    {
                        surrogatedChar = (ushort)(ch & 0x0fff);
                    }

                    if (this.symbolMap.TryGetValue(surrogatedChar, out uv))
                    {
                        metrics = new GlyphMetrics() { Char = ch, Index = (char)uv, Width = this.GetGlyphWidth(uv) };
                    }
                }
            }

            ushort verticalGlyphIndex;
            // Vertical substitution runs only after a glyph was found; afd is keyed by glyph index
            // rather than by character, and it replaces Index while the horizontal Width is kept.
            if (vertical && !metrics.IsEmpty && afd != null && afd.TryGetValue(metrics.Index, out verticalGlyphIndex))
            {
                metrics.Index = (char)verticalGlyphIndex;
            }

            return metrics;
        }

        /// <summary>
        /// Gets the number of supported characters in the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The number of supported characters.</returns>
        public int GetCountMetrics(string text)
        {
            // Whitespace counts even when the font has no glyph for it, so the result can exceed
            // the count IsCharSupported alone would give; a null text throws because Length is
            // read.
            int total = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text, i) || this.IsCharSupported(text[i]))
                {
                    total++;
                }
            }

            return total;
        }

        /// <summary>
        /// Gets a value indicating whether all characters in the text are supported.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>True if all characters are supported by the font, otherwise - false.</returns>
        public bool IsSupportAllSymbols(string text)
        {
            // Control characters are skipped, so an empty string or one made only of control
            // characters returns true.
            for (int i = 0; i < text.Length; i++)
            {
                if (!char.IsControl(text[i]) && !this.IsCharSupported(text[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets a character in the subset's character map corresponding to the provided glyph index.
        /// </summary>
        /// <param name="glyphIndex">The glyph index.</param>
        /// <returns>The character mapped to the glyph index.</returns>
        public char GetCharForGlyph(int glyphIndex)
        {
            // When the font can't be both embedded and subset, no map is searched and the glyph
            // index itself comes back cast to char.
            if (this.CanEmbed && this.CanSubset)
            {
                Dictionary<ushort, ushort> characterMap = null;
                // Same preference as GetMetrics: fallbackMap unless the font is font-specific and
                // has a symbolMap, with symbolMap as the last choice.
                if (!this.IsFontSpecific || symbolMap == null)
                {
                    if (this.fallbackMap != null)
                    {
                        characterMap = this.fallbackMap;
                    }
                }

                if (characterMap == null && this.symbolMap != null)
                {
                    characterMap = this.symbolMap;
                }

                if (characterMap != null)
                { 
                    // The reverse lookup is a linear scan over every key; if several characters
                    // share the glyph, whichever one Dictionary enumeration reaches first is
                    // returned.
                    foreach (ushort keyCh in characterMap.Keys)
                    {
                        if (characterMap[keyCh] == glyphIndex)
                        {
                            return (char)keyCh;
                        }
                    }
                    // '\0' means a map was available but no character in it maps to this glyph
                    // index.
                    return '\0';
                }
            }
            // Return the glyphIndex passed in.
            return (char)glyphIndex;
        }

        /// <summary>
        /// Measures the specified string with this font.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="vertical">True for vertical writing otherwise, false.</param>
        /// <param name="width">The calculated width in design units.</param>
        /// <param name="height">The calculated height in design units.</param>
        /// <param name="defaultWidth">The typical width of a space character in design units. Default is 1000.</param>
        /// <returns>The number of glyphs used to measure the string.</returns>
        public int MeasureText(string text, bool vertical, out int width, out int height, int defaultWidth = 1000)
        {
            // Delegates to the overload below and discards the per-character widths.
            int[] charWidths;
            return this.MeasureText(text, vertical, out width, out height, out charWidths, defaultWidth);
        }

        /// <summary>
        /// Measures the specified string with this font.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="vertical">True for vertical writing otherwise, false.</param>
        /// <param name="width">The calculated width in design units.</param>
        /// <param name="height">The calculated height in design units.</param>
        /// <param name="charWidths">An Int32 array of character widths for each character in string
        /// including escaped and unsupported charcaters.</param>
        /// <param name="defaultWidth">The typical width of a space character in design units. Default is 1000.</param>
        /// <returns>The number of glyphs used to measure the string.</returns>
        public int MeasureText(string text, bool vertical, out int width, out int height, out int[] charWidths,
            int defaultWidth = 1000)
        {
            // Counts line breaks, tabs, spaces and characters the font has metrics for; characters
            // without metrics still add width but not to this count.
            int supportedCharsCount = 0;
            int lineLength = 0;
            charWidths = new int[text.Length];

            int maxLineWidth = 0;

            width = 0;

            int lineHeight;
            int lineSpacing = 0;
            // When the font has no external leading and its internal leading exceeds the x-height,
            // the line box drops the internal leading and adds a fifth of the result as spacing
            // between lines; e.g. Height 1200, InternalLeading 600, XHeight 500 gives lineHeight
            // 600 and lineSpacing 120. Otherwise lines are ExternalLeading + Height apart with no
            // extra spacing.
            if (ExternalLeading == 0 && InternalLeading > XHeight)
            {
                lineHeight = Height - InternalLeading;
                lineSpacing = lineHeight / 5;
            }
            else
            {
                lineHeight = ExternalLeading + Height;
            }

            // Height always covers one line, even for empty text.
            height = lineHeight;

            GlyphMetrics metrics = this.GetMetrics(' ', vertical);
            // Falls back to half of defaultWidth when the font has no space glyph, so the default
            // 1000 gives 500.
            int spaceWidth = metrics.IsEmpty ? defaultWidth / 2 : metrics.Width;

            for (int i = 0; i < text.Length; i++)
            {
                int ch = text[i];

                // Each break closes the current line, keeps the widest line in maxLineWidth and
                // adds one line plus spacing to height; the break character itself is given width
                // 0.
                if (ch == '\n' || ch == '\r')
                {
                    height += lineSpacing + lineHeight;
                    maxLineWidth = Math.Max(width, maxLineWidth);
                    width = 0;
                    charWidths[i] = width;
                    lineLength = 0;
                    supportedCharsCount++;
                    // CR followed by LF counts as one break: the LF is skipped, and its charWidths
                    // entry stays 0.
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                }
                else if (ch == '\t')
                {
                    // Assume tabs are 8 characters wide.
                    int tabWidth = 8 - (lineLength % 8);
                    // Tabs advance to the next multiple of eight columns counted in lineLength: at
                    // column 3 the tab spans 5 columns, is 5 * spaceWidth wide, and lineLength
                    // becomes 8.
                    width += charWidths[i] = tabWidth * spaceWidth;
                    lineLength += tabWidth;
                    supportedCharsCount++;
                }
                else if (ch == ' ' || ch == 0xA0)
                {
                    // Both the ordinary space and U+00A0 take the space width, whether or not the
                    // font maps U+00A0.
                    width += charWidths[i] = spaceWidth;
                    lineLength++;
                    supportedCharsCount++;
                }
                else
                {
                    // For a surrogate pair the metrics come from the two-char GetMetrics overload,
                    // and i moves to the low surrogate before the width is stored, so the width
                    // lands in the low surrogate's slot and the high surrogate's slot stays 0.
                    if (CodeRange.IsSurrogatePair(text, i))
                    {
                        metrics = this.GetMetrics((char)ch, text[i + 1]);
                        i++;
                    }
                    else
                    {
                        metrics = this.GetMetrics((char)ch, vertical);
                    }

                    // Characters without metrics still take defaultWidth so the measured width
                    // does not collapse.
                    int charWidth = defaultWidth;

                    if (metrics.IsEmpty == false)
                    {
                        charWidth = metrics.Width;
                        supportedCharsCount++;
                    }

                    width += charWidths[i] = charWidth;
                    lineLength++;
                }
            }

            // The last line has no break after it, so it is compared here; width ends as the
            // widest line.
            width = Math.Max(width, maxLineWidth);
            return supportedCharsCount;
        }

        /// <summary>
        /// Gets the number of code points in the text after shaping.
        /// </summary>
        /// <value>The number of code points in the text after shaping.</value>
        public int CodePointCount
        {
            // After RecalculateGlyphs this is the number of glyph entries produced by shaping,
            // which can differ from the number of code points in the input.
            get { return this.codePointTotal; }
        }

        /// <summary>
        /// Gets the code points in the text after shaping.
        /// </summary>
        /// <value>The code points in the text after shaping.</value>
        public int[] CodePoints
        {
            // Sized by RoundUpCapacity, so the array can be longer than CodePointCount; entries
            // past that count are zero after shaping.
            get { return this.codePointBuffer; }
        }

        /// <summary>
        /// Units per EM.
        /// </summary>
        /// <value>Units per EM.</value>
        public int UnitsPerEm
        {
            get { return this.unitsPerEm; }
        }

        /// <summary>
        /// Gets an array of <see cref="GlyphInfo"/> that specify text display order.
        /// </summary>
        /// <value>An array of <see cref="GlyphInfo"/> that specify text display order.</value>
        public GlyphInfo[] ClusterMap
        {
            // Holds CodePointCount entries in glyph order after shaping; the remaining slots are
            // null.
            get { return this.glyphList; }
        }

        internal static int CountCodePoints(string a)
        {
            int b = 0;
            if (a != null)
            {
                b = a.Length;
            }

            if (b == 0)
            {
                return 0;
            }

            int num2 = 0;
            for (int i = 0; i < b; i++)
            {
                char ch = a[i];
                if (ch < '\ud800')
                {
                    num2++;
                    continue;
                }

                // A high surrogate consumes the next unit, which must be a low surrogate for the
                // pair to count.
                if (ch <= '\udbff')
                {
                    i++;
                    if (i < b && a[i] >= '\udc00' && a[i] <= '\udfff')
                    {
                        num2++;
                        continue;
                    }

                    return 0;
                }

                // Units above the surrogate range count singly; reaching the final return means a
                // low surrogate with no high surrogate before it.
                if (ch > '\udfff')
                {
                    num2++;
                    continue;
                }

                return 0;
            }

            return num2;
        }

        /// <summary>
        /// Writes the code points of a into b from index c, one entry per code point. A high
        /// surrogate is taken to be followed by a low one, so the text must already have passed
        /// CountCodePoints, and b needs room for every code point.
        /// </summary>
        internal static void FillCodePoints(string a, int[] b, int c)
        {
            int num = a.Length;
            int num2 = 0;
            while (num2 < num)
            {
                char ch = a[num2];
                if ((ch < '\ud800') || (ch > '\udbff'))
                {
                    b[c] = ch;
                }
                else
                {
                    // Combines the pair in one expression, since 0x35FDC00 equals (0xD800 << 10) +
                    // 0xDC00 - 0x10000; for U+1F600, stored as 0xD83D 0xDE00, 0x360F400 + 0xDE00 -
                    // 0x35FDC00 = 0x1F600.
                    b[c] = ((ch << 10) + a[num2 + 1]) - 0x35fdc00;
                    num2++;
                }

                num2++;
                c++;
            }
        }

        /// <summary>
        /// True for the variation selector ranges U+180B to U+180D, U+FE00 to U+FE0F and U+E0100 to
        /// U+E01EF; the higher ranges are tested first.
        /// </summary>
        internal static bool IsVariationSelector(int a)
        {
            if (a >= 0xfe00)
            {
                if (a >= 0xe0100)
                {
                    return (a <= 0xe01ef);
                }

                return (a <= 0xfe0f);
            }

            if (a < 0x180b)
            {
                return false;
            }

            return (a <= 0x180d);
        }

        /// <summary>
        /// All per-code-point arrays are reallocated together, with one rounded capacity, whenever
        /// the buffer is missing or shorter than codePointTotal; otherwise they are reused, so
        /// slots past codePointTotal can hold data from an earlier call. The two bit arrays are
        /// sized in 32-bit words for the same capacity.
        /// </summary>
        private void EnsureCodePointAndTextFormatArraysCapacity()
        {
            int[] arrayZ = this.codePointBuffer;
            int num = codePointTotal;
            if (arrayZ == null || arrayZ.Length < num)
            {
                num = RoundUpCapacity(num);
                this.codePointBuffer = new int[num];
                this.textFormats = new TextFormat[num];
                this.bidiClasses = new BidiClass[num];
                this.embeddingLevels = new byte[num];
                int num2 = BitWordCount(num);
                this.lineBreakBits = new uint[num2];
                this.reserveBits = new uint[num2];
                this.generalCategories = new GeneralCategory[num];
                this.codePointFlags = new CodePointFlags[num];
                this.lineBreakClasses = new byte[num];
                this.scriptCodes = new ScriptCode[num];
                this.scriptExtensions = new ScriptExtension[num];
                this.scriptTags = new ScriptTag[num];
                this.glyphList = new GlyphInfo[num];
            }
        }

        /// <summary>
        /// Below 32 the result is 32; below 0x4000 the value is rounded up to the next power of two
        /// by smearing its highest set bit rightwards; from 0x4000 on it is returned unchanged.
        /// E.g. 100 becomes 99, then 127 after the shifts, then 128, while 64 stays 64.
        /// </summary>
        internal static int RoundUpCapacity(int a) // Returns not less than a.
        {
            if (a < 0x20)
            {
                a = 0x20;
            }
            else if (a < 0x4000)
            {
                a--;
                a |= a >> 1;
                a |= a >> 2;
                a |= a >> 4;
                a |= a >> 8;
                a++;
            }

            return a;
        }

        /// <summary>
        /// Number of 32-bit words needed for a bits, rounded up: 32 gives 1, 33 gives 2, and zero
        /// or negative gives 0.
        /// </summary>
        internal static int BitWordCount(int a) // Returns not less than a / 32.
        {
            if (a <= 0)
            {
                return 0;
            }

            return ((a - 1) >> 5) + 1;
        }

        /// <summary>
        /// Needs codePointBuffer and generalCategories to hold at least codePointTotal entries, as
        /// EnsureCodePointAndTextFormatArraysCapacity provides.
        /// </summary>
        private void OnGetGeneralCategory()
        {
            int cpCount = this.codePointTotal;
            int[] codePoints = this.codePointBuffer;
            GeneralCategory[] chMajorCategories = this.generalCategories;

            for (int i = 0; i < cpCount; ++i)
            {
                chMajorCategories[i] = UnicodeTables.GetGeneralCategory(codePoints[i]);
            }
        }

        /// <summary>
        /// Builds each code point's flags: GetCpFlag first marks every code point as a grapheme and
        /// word start with its width, whitespace, tab and soft hyphen bits, then the rules below
        /// clear WordStart or GraphemeStart where neighbours join. Index 0 is read unconditionally,
        /// so this must run only with codePointTotal of at least 1, as RecalculateGlyphs ensures.
        /// </summary>
        private void OnContextualize()
        {
            CodePointFlags[] cpFlags = this.codePointFlags;
            int[] codePoints = this.codePointBuffer;
            TextFormat[] formatRuns = this.textFormats;

            int cpCount = this.codePointTotal;
            int codePoint = codePoints[0];

            // Number of regional indicators directly before the current code point; an odd count
            // means the current one pairs with the previous one.
            int consecutiveRIs = 0;
            GraphemeBreak grapheme = UnicodeTables.GetGraphemeBreak(codePoint);
            WordBreak word = UnicodeTables.GetWordBreak(codePoint);
            // previousWord and beforePreviousWord hold the two word classes before the current
            // one, with ignorable code points skipped, for rules that look two back.
            WordBreak previousWord = WordBreak.Other;
            bool isVertical = this.isVertical;
            bool pictographicSeen = false;
            CodePointFlags cpFlag = GetCpFlag(codePoint);
            // In vertical text, fonts flagged GdiVerticalFont take orientation from the Unicode
            // vertical orientation property; other fonts turn every grapheme sideways.
            if (isVertical)
            {
                if (formatRuns[0].Font.GdiVerticalFont)
                {
                    cpFlag |= GetVerOrFlag(codePoint);
                }
                else
                {
                    cpFlag |= CodePointFlags.Sideways;
                }
            }

            cpFlags[0] = cpFlag;
            for (int i = 1; i < cpCount; ++i)
            {
                codePoint = codePoints[i];
                GraphemeBreak previousGrapheme = grapheme;
                grapheme = UnicodeTables.GetGraphemeBreak(codePoint);
                WordBreak beforePreviousWord = previousWord;
                previousWord = word;
                word = UnicodeTables.GetWordBreak(codePoint);
                WordBreak nextWord = WordBreak.Other;
                // Looks ahead to the next word class that is not Extend, Format or Zwj, for rules
                // such as letter, apostrophe, letter that need context after the current code
                // point.
                for (int j = i + 1; j < cpCount; ++j)
                {
                    nextWord = UnicodeTables.GetWordBreak(codePoints[j]);
                    if (!IsIgnorableWord(nextWord))
                    {
                        break;
                    }
                }

                cpFlag = GetCpFlag(codePoint);
                // Counts the previous code point, so the first code point is counted only once the
                // loop reaches the second.
                if (previousGrapheme == GraphemeBreak.RegionalIndicator)
                {
                    ++consecutiveRIs;
                }
                else
                {
                    consecutiveRIs = 0;
                }

                // CR LF is never split into two words; a line-break class on either side otherwise
                // leaves WordStart set.
                if (previousWord == WordBreak.CR && word == WordBreak.LF)
                {
                    cpFlag &= ~CodePointFlags.WordStart;
                }
                else if (!IsLineBreakWord(previousWord) && !IsLineBreakWord(word))
                {
                    if (previousWord == WordBreak.Zwj && (word == WordBreak.GlueAfterZwj || word == WordBreak.EBaseGaz))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (IsIgnorableWord(word))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                        word = previousWord;
                        previousWord = beforePreviousWord;
                    }
                    else if (IsLetterWord(previousWord) &&
                        (IsLetterWord(word) || word == WordBreak.Numeric ||
                        ((word == WordBreak.MidLetter || IsMidLetterWord(word)) && IsLetterWord(nextWord))))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (IsLetterWord(beforePreviousWord) &&
                        (previousWord == WordBreak.MidLetter || IsMidLetterWord(previousWord)) && IsLetterWord(word))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (previousWord == WordBreak.HebrewLetter &&
                        (word == WordBreak.SingleQuote || (word == WordBreak.DoubleQuote && nextWord == WordBreak.HebrewLetter)))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (beforePreviousWord == WordBreak.HebrewLetter && previousWord == WordBreak.DoubleQuote && word == WordBreak.HebrewLetter)
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (previousWord == WordBreak.Numeric &&
                        (word == WordBreak.Numeric || IsLetterWord(word) ||
                        ((word == WordBreak.MidNum || IsMidLetterWord(word)) && nextWord == WordBreak.Numeric)))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (beforePreviousWord == WordBreak.Numeric &&
                        (previousWord == WordBreak.MidNum || IsMidLetterWord(previousWord)) && word == WordBreak.Numeric)
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (previousWord == WordBreak.Katakana && word == WordBreak.Katakana)
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (word == WordBreak.ExtendNumLet &&
                        (IsLetterWord(previousWord) || previousWord == WordBreak.Numeric ||
                        previousWord == WordBreak.Katakana || previousWord == WordBreak.ExtendNumLet))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (previousWord == WordBreak.ExtendNumLet &&
                        (IsLetterWord(word) || word == WordBreak.Numeric || word == WordBreak.Katakana))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if (word == WordBreak.EModifier && (previousWord == WordBreak.EBase || previousWord == WordBreak.EBaseGaz))
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                    else if ((consecutiveRIs & 1) != 0 && word == WordBreak.RegionalIndicator)
                    {
                        cpFlag &= ~CodePointFlags.WordStart;
                    }
                }

                // Tracks whether an emoji base was seen with only Extend code points since, so an
                // emoji modifier after it still joins the grapheme.
                if (previousGrapheme == GraphemeBreak.EBase || previousGrapheme == GraphemeBreak.EBaseGaz)
                {
                    pictographicSeen = true;
                }
                else if (previousGrapheme != GraphemeBreak.Extend)
                {
                    pictographicSeen = false;
                }

                bool joinsPrevious;
                if (previousGrapheme == GraphemeBreak.CR && grapheme == GraphemeBreak.LF)
                {
                    joinsPrevious = true;
                }
                else if (previousGrapheme == GraphemeBreak.CR || previousGrapheme == GraphemeBreak.LF ||
                    previousGrapheme == GraphemeBreak.Control || grapheme == GraphemeBreak.CR ||
                    grapheme == GraphemeBreak.LF || grapheme == GraphemeBreak.Control)
                {
                    joinsPrevious = false;
                }
                else if (previousGrapheme == GraphemeBreak.L &&
                    (grapheme == GraphemeBreak.L || grapheme == GraphemeBreak.V ||
                    grapheme == GraphemeBreak.LV || grapheme == GraphemeBreak.LVT))
                {
                    joinsPrevious = true;
                }
                else if ((previousGrapheme == GraphemeBreak.LV || previousGrapheme == GraphemeBreak.V) &&
                    (grapheme == GraphemeBreak.V || grapheme == GraphemeBreak.T))
                {
                    joinsPrevious = true;
                }
                else if ((previousGrapheme == GraphemeBreak.LVT || previousGrapheme == GraphemeBreak.T) &&
                    grapheme == GraphemeBreak.T)
                {
                    joinsPrevious = true;
                }
                else
                {
                    // Otherwise the code point joins when it extends the previous one, follows a
                    // Prepend, is a modifier after an emoji base, glues after a ZWJ, or is the
                    // second of a regional indicator pair.
                    joinsPrevious = grapheme == GraphemeBreak.Extend || grapheme == GraphemeBreak.Zwj ||
                        grapheme == GraphemeBreak.SpacingMark || previousGrapheme == GraphemeBreak.Prepend ||
                        (pictographicSeen && grapheme == GraphemeBreak.EModifier) ||
                        (previousGrapheme == GraphemeBreak.Zwj && (grapheme == GraphemeBreak.GlueAfterZwj || grapheme == GraphemeBreak.EBaseGaz)) ||
                        ((consecutiveRIs & 1) != 0 && grapheme == GraphemeBreak.RegionalIndicator);
                }

                // A joining code point inherits the SidewaysIfNotTransformed bits of the previous
                // code point so a grapheme keeps one orientation; only grapheme starts look up
                // their own orientation.
                if (joinsPrevious)
                {
                    cpFlag &= ~CodePointFlags.GraphemeStart;
                    if (isVertical)
                    {
                        cpFlag |= cpFlags[i - 1] & CodePointFlags.SidewaysIfNotTransformed;
                    }
                }
                else if (isVertical)
                {
                    if (formatRuns[i].Font.GdiVerticalFont)
                    {
                        cpFlag |= GetVerOrFlag(codePoint);
                    }
                    else
                    {
                        cpFlag |= CodePointFlags.Sideways;
                    }
                }

                cpFlags[i] = cpFlag;
            }
        }

        private static bool IsLineBreakWord(WordBreak a)
        {
            return a == WordBreak.Newline || a == WordBreak.CR || a == WordBreak.LF;
        }

        /// <summary>
        /// Classes the word rules treat as transparent, attached to whatever precedes them.
        /// </summary>
        private static bool IsIgnorableWord(WordBreak a)
        {
            return a == WordBreak.Extend || a == WordBreak.Format || a == WordBreak.Zwj;
        }

        private static bool IsLetterWord(WordBreak a)
        {
            return a == WordBreak.ALetter || a == WordBreak.HebrewLetter;
        }

        /// <summary>
        /// Classes accepted between letters as well as between digits, in addition to MidLetter or
        /// MidNum.
        /// </summary>
        private static bool IsMidLetterWord(WordBreak a)
        {
            return a == WordBreak.MidNumLet || a == WordBreak.SingleQuote;
        }

        /// <summary>
        /// A width class not listed below adds no width bit, and ResolveAmbiguousEastAsianWidths
        /// later gives such code points the width of their context.
        /// </summary>
        private static CodePointFlags GetCpFlag(int a)
        {
            CodePointFlags b = CodePointFlags.GraphemeStart | CodePointFlags.WordStart;
            switch (UnicodeTables.GetEastAsianWidth(a))
            {
                case EastAsianWidth.Neutral:
                    b |= CodePointFlags.NeutralWidth;
                    break;
                case EastAsianWidth.Fullwidth:
                case EastAsianWidth.Wide:
                    b |= CodePointFlags.Wide;
                    break;
                case EastAsianWidth.Halfwidth:
                case EastAsianWidth.Narrow:
                    b |= CodePointFlags.Narrow;
                    break;
            }

            if (UnicodeTables.IsWhiteSpace(a))
            {
                b |= CodePointFlags.Whitespace;
            }

            if (UnicodeTables.IsTab(a))
            {
                b |= CodePointFlags.Tabulation;
            }

            if (UnicodeTables.IsSoftHyphen(a))
            {
                b |= CodePointFlags.SoftHyphen;
            }

            return b;
        }

        /// <summary>
        /// R becomes Sideways and Tr becomes SidewaysIfNotTransformed; every other orientation adds
        /// nothing and stays upright.
        /// </summary>
        private static CodePointFlags GetVerOrFlag(int a)
        {
            VerticalOrientation b = UnicodeTables.GetVerticalOrientation(a);
            if (b == VerticalOrientation.R)
            {
                return CodePointFlags.Sideways;
            }

            if (b == VerticalOrientation.Tr)
            {
                return CodePointFlags.SidewaysIfNotTransformed;
            }

            return CodePointFlags.None;
        }

        /// <summary>
        /// Called by <see cref="RecalculateGlyphs(string)"/> to resolve ambiguous East Asian widths.
        /// </summary>
        /// <param name="cpFlags">The array of code point flags.</param>
        /// <param name="length">The number of code point flags in <paramref name="cpFlags"/>.</param>
        protected virtual void ResolveAmbiguousEastAsianWidths(CodePointFlags[] cpFlags, int length)
        {
            // Gives each code point without width bits the width of its context; the width bits
            // are read as cpFlags & NeutralWidth and compared with None and Wide. Code points are
            // handled left to right, so earlier entries are already resolved when the back scan
            // reads them.
            for (int i = 0; i < length; ++i)
            {
                CodePointFlags f = cpFlags[i] & CodePointFlags.NeutralWidth;
                if (f == CodePointFlags.None)
                {
                    // Looks back past Wide neighbours to the first other one; if every earlier one
                    // is Wide, f ends as Wide, and at index 0 it stays NeutralWidth.
                    int j = i - 1;
                    f = CodePointFlags.NeutralWidth;
                    for (; j >= 0; --j)
                    {
                        f = cpFlags[j] & CodePointFlags.NeutralWidth;
                        if (f != CodePointFlags.Wide)
                        {
                            break;
                        }
                    }

                    // Only a NeutralWidth result from the back scan starts a forward scan, which
                    // skips unresolved and Wide code points and takes the first other width; e.g.
                    // an unresolved first code point followed by a Wide one and then a Narrow one
                    // becomes Narrow. If nothing is found it stays NeutralWidth.
                    if (f == CodePointFlags.NeutralWidth)
                    {
                        j = i + 1;
                        for (; j < length; ++j)
                        {
                            CodePointFlags g = cpFlags[j] & CodePointFlags.NeutralWidth;
                            switch (g)
                            {
                                case CodePointFlags.None:
                                case CodePointFlags.Wide:
                                    continue;
                                default:
                                    f = g;
                                    break;
                            }

                            break;
                        }
                    }

                    cpFlags[i] |= f;
                }
            }
        }

        /// <summary>
        /// Does the shaping.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="vertical">If set to <see langword="true"/> is vertical.</param>
        /// <param name="rightToLeft">If set to <see langword="true"/> is right to left.</param>
        /// <param name="format">The text format.</param>
        public void Shaping(string text, bool vertical, bool rightToLeft, TextFormat format)
        {
            // Stores the orientation, format and base direction that RecalculateGlyphs and its
            // steps read, then shapes.
            this.isVertical = vertical;
            this.currentFormat = format;
            this.isRightToLeft = rightToLeft;
            this.RecalculateGlyphs(text);
        }

        /// <summary>
        /// Recalculates the glyphs.
        /// </summary>
        /// <param name="text">The text.</param>
        public void RecalculateGlyphs(string text)
        {
            // Scratch state is recreated on every call; embeddingStack holds the base level plus
            // pushes that stay within MaxExplicitLevel.
            this.glyphCount = 0;
            this.embeddingStack = new short[127];
            this.shapingRecords = new ShapingRecord[63];
            this.pendingLigatures = new List<ShapingLigature>();

            // Only textFormats and glyphList are cleared; the other per-code-point arrays keep old
            // values until the steps below overwrite them.
            if (this.glyphList != null)
            {
                int length = this.glyphList.Length;

                Array.Clear(this.textFormats, 0, length);
                Array.Clear(this.glyphList, 0, length);
            }

            // Null, empty, or text holding an unpaired surrogate gives 0 here, and the call ends
            // with no glyphs shaped and CodePointCount 0.
            this.codePointTotal = CountCodePoints(text);
            if (this.codePointTotal == 0)
            {
                return;
            }

            this.EnsureCodePointAndTextFormatArraysCapacity();
            FillCodePoints(text, this.codePointBuffer, 0);
            // Every code point starts with the same format, currentFormat as stored by Shaping.
            for (int i = 0; i < this.codePointTotal; ++i)
            {
                this.textFormats[i] = this.currentFormat;
            }

            // Order matters: OnResolveEmbeddingLevels removes explicit bidi formatting characters
            // and shortens codePointTotal, so every later step works on the compacted arrays, and
            // a text made only of such characters ends at the next check.
            this.OnGetBidiClasses();
            this.OnResolveEmbeddingLevels();
            if (this.codePointTotal == 0)
            {
                return;
            }

            this.OnGetBidiBrackets();
            this.OnGetGeneralCategory();
            // OnContextualize must fill codePointFlags before the width resolution reads them.
            this.OnContextualize();
            ResolveAmbiguousEastAsianWidths(this.codePointFlags, this.codePointTotal);
            this.OnAnalyzeLineBreaking();
            this.FillScriptCodes();
            this.AssignScriptCodes();
            this.ResolveScriptRuns(this.scriptCodes, this.codePointTotal);
            this.FillScriptTags();
            this.AssignScriptTags();
            this.OnIsolateScriptExtensions();
            this.OnIsolateFdlIgnorables();
            this.OnResolveGeneralEmojiPresentationCombinations();
            this.BuildGlyphRuns();
            this.LayoutRuns();
            this.ApplyPositioning();

            List<int> newCodepoints = new List<int>();
            List<GlyphInfo> newClusterMap = new List<GlyphInfo>();
            // Shaping leaves the glyphs as a linked list starting at glyphList[0]; it is walked in
            // NextGlyph order, and each entry's CodePointIndex picks the code point it came from.
            for (GlyphInfo a2 = this.glyphList[0]; a2 != null; a2 = a2.NextGlyph)
            {
                a2.Structize();
                newClusterMap.Add(a2);
                int cpIndex = a2.CodePointIndex;
                if (cpIndex >= 0 && cpIndex < codePointBuffer.Length)
                {
                    newCodepoints.Add(codePointBuffer[cpIndex]);
                }
            }

            // From here CodePointCount, CodePoints and ClusterMap describe the glyph list: both
            // arrays are cleared and refilled from index 0 with one entry per glyph.
            this.codePointTotal = newClusterMap.Count;

            Array.Clear(this.glyphList, 0, this.glyphList.Length);
            Array.Copy(newClusterMap.ToArray(), this.glyphList, this.codePointTotal);

            Array.Clear(this.codePointBuffer, 0, this.codePointBuffer.Length);
            Array.Copy(newCodepoints.ToArray(), this.codePointBuffer, this.codePointTotal);
        }

        /// <summary>
        /// Needs bidiClasses sized by EnsureCodePointAndTextFormatArraysCapacity for codePointTotal
        /// entries.
        /// </summary>
        private void OnGetBidiClasses()
        {
            BidiClass[] chBidiClasses = this.bidiClasses;
            int[] codePoints = this.codePointBuffer;

            int cpCount = this.codePointTotal;
            for (int i = 0; i < cpCount; ++i)
            {
                chBidiClasses[i] = UnicodeTables.GetBidiClass(codePoints[i]);
            }
        }

        /// <summary>
        /// Splits the text at paragraph separators of class B. Each paragraph first tries the fast
        /// path in OnDetermineParagraphLevel and goes through full explicit level resolution only
        /// when that returns true. The text after the last separator runs after the loop and may be
        /// empty, in which case nothing changes. OnResetTextLevel then drops the explicit
        /// formatting characters.
        /// </summary>
        private void OnResolveEmbeddingLevels()
        {
            BidiClass[] chBidiClasses = this.bidiClasses;

            int paraStart = 0;
            byte paragraphDefaultLevel = (byte)(this.isRightToLeft ? 1 : 0);

            int i = 0;
            for (; i < this.codePointTotal; ++i)
            {
                if (chBidiClasses[i] == BidiClass.B)
                {
                    if (this.OnDetermineParagraphLevel(paraStart, i))
                    {
                        this.OnHandleParagraph(paraStart, i);
                    }

                    // The separator itself always gets the paragraph base level, whatever its
                    // paragraph contained.
                    this.embeddingLevels[i] = paragraphDefaultLevel;
                    paraStart = i + 1;
                }
            }

            if (this.OnDetermineParagraphLevel(paraStart, i))
            {
                this.OnHandleParagraph(paraStart, i);
            }

            this.OnResetTextLevel();
        }

        /// <summary>
        /// Fast path for the paragraph [left, right). With a left-to-right base, if no R, AL, RLE,
        /// RLO or isolate initiator appears, every character except BN, LRE, LRO and PDF becomes L
        /// at level 0 and false is returned. The right-to-left base mirrors this, forcing R at
        /// level 1 unless L, a number, LRE, LRO or an isolate initiator is found. True means the
        /// paragraph needs OnHandleParagraph.
        /// </summary>
        private bool OnDetermineParagraphLevel(int left, int right)
        {
            BidiClass[] chBidiClasses = this.bidiClasses;
            byte[] chEmbeddingLevels = this.embeddingLevels;
            int i;
            BidiClass p;

            if (!this.isRightToLeft)
            {
                for (i = left; i < right; ++i)
                {
                    p = chBidiClasses[i];
                    switch (p)
                    {
                        case BidiClass.AL:
                        case BidiClass.FSI:
                        case BidiClass.LRI:
                        case BidiClass.R:
                        case BidiClass.RLE:
                        case BidiClass.RLI:
                        case BidiClass.RLO:
                            return true;
                    }
                }

                for (i = left; i < right; ++i)
                {
                    p = chBidiClasses[i];
                    switch (p)
                    {
                        case BidiClass.BN:
                        case BidiClass.LRE:
                        case BidiClass.LRO:
                        case BidiClass.PDF:
                            continue;
                        default:
                            chBidiClasses[i] = BidiClass.L;
                            chEmbeddingLevels[i] = 0;
                            continue;
                    }
                }
            }
            else
            {
                for (i = left; i < right; ++i)
                {
                    p = chBidiClasses[i];
                    switch (p)
                    {
                        case BidiClass.AN:
                        case BidiClass.EN:
                        case BidiClass.FSI:
                        case BidiClass.L:
                        case BidiClass.LRE:
                        case BidiClass.LRI:
                        case BidiClass.LRO:
                        case BidiClass.RLI:
                            return true;
                        default:
                            continue;
                    }
                }

                for (i = left; i < right; ++i)
                {
                    p = chBidiClasses[i];
                    switch (p)
                    {
                        case BidiClass.BN:
                        case BidiClass.PDF:
                        case BidiClass.RLE:
                        case BidiClass.RLO:
                            continue;
                        default:
                            chBidiClasses[i] = BidiClass.R;
                            chEmbeddingLevels[i] = 1;
                            continue;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves explicit levels for [left, right) with a stack of packed entries, where
        /// stackTop counts live entries. Embedding and override characters push the next odd or
        /// even level; isolate initiators take the enclosing level themselves and then push; PDI
        /// and PDF pop. Pushes that would pass MaxExplicitLevel are counted as overflow instead,
        /// and the matching closers consume those counts first.
        /// </summary>
        private void OnHandleParagraph(int left, int right)
        {
            BidiClass[] chBidiClasses = this.bidiClasses;
            byte[] chEmbeddingLevels = this.embeddingLevels;
            short[] levels = this.embeddingStack;

            int overflowIsolateCount = 0;
            int overflowEmbeddingCount = 0;
            int validIsolateCount = 0;
            int stackTop = 1;
            // The base entry carries no override or isolate bits, and the PDF and PDI handling
            // below never removes it.
            levels[0] = (short)(this.isRightToLeft ? 1 : 0);
            for (int i = left; i < right; ++i)
            {
                BidiClass c = chBidiClasses[i];
                switch (c)
                {
                    case BidiClass.RLE:
                        // Embeddings and overrides inside an overflowed isolate are ignored
                        // entirely.
                        if (overflowIsolateCount > 0)
                        {
                            continue;
                        }

                        int newLevel = levels[stackTop - 1] & LevelRunLevelMask;
                        // Next odd level above the current one: 0 gives 1, 1 gives 3, 2 gives 3.
                        newLevel = ((newLevel + 1) & ~1) + 1;
                        if (newLevel <= MaxExplicitLevel && overflowEmbeddingCount == 0)
                        {
                            levels[stackTop] = (short)newLevel;
                            ++stackTop;
                        }
                        else
                        {
                            ++overflowEmbeddingCount;
                        }

                        continue;
                    case BidiClass.LRE:
                        if (overflowIsolateCount > 0)
                        {
                            continue;
                        }

                        newLevel = levels[stackTop - 1] & LevelRunLevelMask;
                        // Next even level above the current one: 0 gives 2, 1 gives 2, 2 gives 4.
                        newLevel = (newLevel & ~1) + 2;
                        if (newLevel <= MaxExplicitLevel && overflowEmbeddingCount == 0)
                        {
                            levels[stackTop] = (short)newLevel;
                            ++stackTop;
                        }
                        else
                        {
                            ++overflowEmbeddingCount;
                        }

                        continue;
                    case BidiClass.RLO:
                        if (overflowIsolateCount > 0)
                        {
                            continue;
                        }

                        newLevel = levels[stackTop - 1] & LevelRunLevelMask;
                        newLevel = ((newLevel + 1) & ~1) + 1;
                        if (newLevel <= MaxExplicitLevel && overflowEmbeddingCount == 0)
                        {
                            // Same level rule as RLE, with the entry marked as a right-to-left
                            // override.
                            levels[stackTop] = (short)(newLevel | LevelRunDirOverrideRightToLeft);
                            ++stackTop;
                        }
                        else
                        {
                            ++overflowEmbeddingCount;
                        }

                        continue;
                    case BidiClass.LRO:
                        if (overflowIsolateCount > 0)
                        {
                            continue;
                        }

                        newLevel = levels[stackTop - 1] & LevelRunLevelMask;
                        newLevel = (newLevel & ~1) + 2;
                        if (newLevel <= MaxExplicitLevel && overflowEmbeddingCount == 0)
                        {
                            levels[stackTop] = (short)(newLevel | LevelRunDirOverrideLeftToRight);
                            ++stackTop;
                        }
                        else
                        {
                            ++overflowEmbeddingCount;
                        }

                        continue;
                    case BidiClass.RLI:
                        // The initiator itself belongs to the enclosing level and takes the
                        // enclosing override before its own entry is pushed.
                        newLevel = levels[stackTop - 1];
                        switch (newLevel & LevelRunDirOverrideMask)
                        {
                            case LevelRunDirOverrideLeftToRight:
                                chBidiClasses[i] = BidiClass.L;
                                break;
                            case LevelRunDirOverrideRightToLeft:
                                chBidiClasses[i] = BidiClass.R;
                                break;
                        }

                        newLevel &= LevelRunLevelMask;
                        chEmbeddingLevels[i] = (byte)newLevel;
                        newLevel = ((newLevel + 1) & ~1) + 1;
                        // Unlike embeddings, an isolate is refused while any embedding or isolate
                        // overflow is pending.
                        if (newLevel <= MaxExplicitLevel && overflowIsolateCount == 0 && overflowEmbeddingCount == 0)
                        {
                            ++validIsolateCount;
                            levels[stackTop] = (short)(newLevel | LevelRunIsolate);
                            ++stackTop;
                        }
                        else
                        {
                            ++overflowIsolateCount;
                        }

                        continue;
                    case BidiClass.LRI:
                        newLevel = levels[stackTop - 1];
                        switch (newLevel & LevelRunDirOverrideMask)
                        {
                            case LevelRunDirOverrideLeftToRight:
                                chBidiClasses[i] = BidiClass.L;
                                break;
                            case LevelRunDirOverrideRightToLeft:
                                chBidiClasses[i] = BidiClass.R;
                                break;
                        }

                        newLevel &= LevelRunLevelMask;
                        chEmbeddingLevels[i] = (byte)newLevel;
                        newLevel = (newLevel & ~1) + 2;
                        if (newLevel <= MaxExplicitLevel && overflowIsolateCount == 0 && overflowEmbeddingCount == 0)
                        {
                            ++validIsolateCount;
                            levels[stackTop] = (short)(newLevel | LevelRunIsolate);
                            ++stackTop;
                        }
                        else
                        {
                            ++overflowIsolateCount;
                        }

                        continue;
                    case BidiClass.FSI:
                        newLevel = levels[stackTop - 1];
                        switch (newLevel & LevelRunDirOverrideMask)
                        {
                            case LevelRunDirOverrideLeftToRight:
                                chBidiClasses[i] = BidiClass.L;
                                break;
                            case LevelRunDirOverrideRightToLeft:
                                chBidiClasses[i] = BidiClass.R;
                                break;
                        }

                        newLevel &= LevelRunLevelMask;
                        chEmbeddingLevels[i] = (byte)newLevel;
                        // FSI takes its direction from the first strong character of its content:
                        // the next odd level if it is right-to-left, the next even level
                        // otherwise.
                        if (this.OnFsiIsolatedIsRightToLeft(i + 1, right))
                        {
                            newLevel = ((newLevel + 1) & ~1) + 1;
                        }
                        else
                        {
                            newLevel = (newLevel & ~1) + 2;
                        }

                        if (newLevel <= MaxExplicitLevel && overflowIsolateCount == 0 && overflowEmbeddingCount == 0)
                        {
                            ++validIsolateCount;
                            levels[stackTop] = (short)(newLevel | LevelRunIsolate);
                            ++stackTop;
                        }
                        else
                        {
                            ++overflowIsolateCount;
                        }

                        continue;
                    case BidiClass.PDI:
                        // A PDI first closes an overflowed isolate if there is one; otherwise,
                        // with a valid isolate open, it drops pending embedding overflow and pops
                        // down to that isolate, closing embeddings left open inside it. A PDI with
                        // no open isolate leaves the stack as it is, and in every case it takes
                        // the level of the top entry.
                        if (overflowIsolateCount > 0)
                        {
                            --overflowIsolateCount;
                        }
                        else if (validIsolateCount > 0)
                        {
                            overflowEmbeddingCount = 0;
                            // The loop stops with stackTop at the isolate entry's own index, so
                            // that entry is dropped too.
                            for (--stackTop; (levels[stackTop] & LevelRunIsolate) == 0; --stackTop)
                                ;
                            --validIsolateCount;
                        }

                        newLevel = levels[stackTop - 1];
                        chEmbeddingLevels[i] = (byte)(newLevel & LevelRunLevelMask);
                        switch (newLevel & LevelRunDirOverrideMask)
                        {
                            case LevelRunDirOverrideLeftToRight:
                                chBidiClasses[i] = BidiClass.L;
                                continue;
                            case LevelRunDirOverrideRightToLeft:
                                chBidiClasses[i] = BidiClass.R;
                                continue;
                        }
                        continue;
                    case BidiClass.PDF:
                        // PDF is ignored inside an overflowed isolate, first cancels an overflowed
                        // embedding, and otherwise pops unless only the base entry is left or the
                        // top entry is an isolate.
                        if (overflowIsolateCount > 0)
                        {
                            continue;
                        }

                        if (overflowEmbeddingCount > 0)
                        {
                            --overflowEmbeddingCount;
                            continue;
                        }

                        if (stackTop < 2 || (levels[stackTop - 1] & LevelRunIsolate) != 0)
                        {
                            continue;
                        }

                        --stackTop;
                        continue;
                }

                // Every other class except BN takes the top level and, under an override, becomes
                // L or R; BN, embedding, override and PDF characters get no level here, as
                // OnResetTextLevel removes them afterwards.
                if (c != BidiClass.BN)
                {
                    int level = levels[stackTop - 1];
                    chEmbeddingLevels[i] = (byte)(level & LevelRunLevelMask);
                    switch (level & LevelRunDirOverrideMask)
                    {
                        case LevelRunDirOverrideLeftToRight:
                            chBidiClasses[i] = BidiClass.L;
                            continue;
                        case LevelRunDirOverrideRightToLeft:
                            chBidiClasses[i] = BidiClass.R;
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Scans from just after an FSI to the paragraph end for the first strong class outside
        /// nested isolates: AL, R or RLO mean right-to-left, L or LRO left-to-right. A PDI at depth
        /// zero ends the FSI's content, and no strong character at all gives false, so FSI then
        /// counts as left-to-right.
        /// </summary>
        private bool OnFsiIsolatedIsRightToLeft(int left, int right)
        {
            BidiClass[] chBidiClasses = this.bidiClasses;
            int isolateCount = 0;

            for (; left < right; ++left)
            {
                BidiClass c = chBidiClasses[left];
                if (isolateCount == 0)
                {
                    switch (c)
                    {
                        case BidiClass.LRE:
                        case BidiClass.NSM:
                        case BidiClass.ON:
                        case BidiClass.PDF:
                        case BidiClass.RLE:
                            break;
                        case BidiClass.L:
                        case BidiClass.LRO:
                        case BidiClass.PDI:
                            return false;
                        case BidiClass.AL:
                        case BidiClass.R:
                        case BidiClass.RLO:
                            return true;
                        case BidiClass.FSI:
                        case BidiClass.LRI:
                        case BidiClass.RLI:
                            ++isolateCount;
                            break;
                    }

                    continue;
                }

                // Inside nested isolates only initiators and PDI matter, tracking depth until it
                // returns to zero.
                switch (c)
                {
                    case BidiClass.PDI:
                        --isolateCount;
                        continue;
                    case BidiClass.FSI:
                    case BidiClass.LRI:
                    case BidiClass.RLI:
                        ++isolateCount;
                        continue;
                }
            }

            return false;
        }

        /// <summary>
        /// Compacts the arrays in place, dropping BN and the embedding, override and PDF
        /// characters. Code point, format, bidi class and level move together; the other
        /// per-code-point arrays are not filled yet, which is why this runs before every other
        /// analysis. E.g. [a, RLE, b, PDF, c] becomes [a, b, c] and codePointTotal drops from 5 to
        /// 3.
        /// </summary>
        private void OnResetTextLevel()
        {
            BidiClass[] chBidiClasses = this.bidiClasses;
            byte[] chEmbeddingLevels = this.embeddingLevels;
            int[] codePoints = this.codePointBuffer;
            TextFormat[] formatRuns = this.textFormats;

            int overwriteOffset = 0;
            int i = 0;
            while (i < this.codePointTotal)
            {
                switch (chBidiClasses[i])
                {
                    case BidiClass.BN:
                    case BidiClass.LRE:
                    case BidiClass.LRO:
                    case BidiClass.PDF:
                    case BidiClass.RLE:
                    case BidiClass.RLO:
                        ++i;
                        break;
                    default:
                        if (i != overwriteOffset)
                        {
                            codePoints[overwriteOffset] = codePoints[i];
                            formatRuns[overwriteOffset] = formatRuns[i];
                            chBidiClasses[overwriteOffset] = chBidiClasses[i];
                            chEmbeddingLevels[overwriteOffset] = chEmbeddingLevels[i];
                        }

                        ++i;
                        ++overwriteOffset;
                        break;
                }
            }

            // Every later step sees only this shortened length.
            this.codePointTotal = overwriteOffset;
        }

        /// <summary>
        /// Calls ResolveBidiRun over each paragraph, split at class B, using lineBreakBits as a
        /// scratch bit set indexed by code point and cleared for codePointTotal first. After the
        /// run from the paragraph start, each later position whose bit is still unset gets another
        /// ResolveBidiRun call from that position to the paragraph end.
        /// </summary>
        private void OnGetBidiBrackets()
        {
            BidiClass[] chBidiClasses = this.bidiClasses;
            uint[] bidiBrackets = this.lineBreakBits;
            BitSetHelper.ClearWords(bidiBrackets, this.codePointTotal);
            int i = 0;
            int left = 0;
            for (; i < this.codePointTotal; ++i)
            {
                if (chBidiClasses[i] == BidiClass.B)
                {
                    if (left < i)
                    {
                        this.ResolveBidiRun(left, i);
                        for (int right = left + 1; right < i; ++right)
                        {
                            if (BitSetHelper.TestBit(bidiBrackets, right) == false)
                            {
                                this.ResolveBidiRun(right, i);
                            }
                        }
                    }

                    left = i + 1;
                }
            }

            // The text after the last separator, or the whole text when there is none, is handled
            // the same way.
            if (left < i)
            {
                this.ResolveBidiRun(left, i);
                for (int right = left + 1; right < i; ++right)
                {
                    if (BitSetHelper.TestBit(bidiBrackets, right) == false)
                    {
                        this.ResolveBidiRun(right, i);
                    }
                }
            }
        }
    }
}
