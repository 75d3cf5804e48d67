/*
 * Where FontSubSet's fonts come from: FontFileSubSet reads the tables of one font in a TrueType
 * (.ttf), OpenType (.otf) or collection (.ttc) file, and FontSubSet.GetFontSubSet finds the file of
 * a family in the system font folders, reading each font's family name and style with FontSubSet's
 * own head and name readers. A family that is not installed falls back to an installed one as
 * fontconfig does on Linux (Arial, Helvetica, Symbol, Wingdings and unknown names to DejaVu Sans,
 * Times to DejaVu Serif, Courier to DejaVu Sans Mono).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace C1.Util
{
    /// <summary>
    /// Identifies a font by family name (compared ignoring case), boldness and italicness.
    /// </summary>
    public struct FontKey : IEquatable<FontKey>
    {
        /// <summary>
        /// Initializes a new key.
        /// </summary>
        /// <param name="name">The family name.</param>
        /// <param name="bold">Whether the font is bold.</param>
        /// <param name="italic">Whether the font is italic.</param>
        public FontKey(string name, bool bold, bool italic)
        {
            Name = name ?? string.Empty;
            Bold = bold;
            Italic = italic;
        }

        /// <summary>Gets the family name.</summary>
        public string Name { get; }

        /// <summary>Gets whether the font is bold.</summary>
        public bool Bold { get; }

        /// <summary>Gets whether the font is italic.</summary>
        public bool Italic { get; }

        /// <summary>Gets whether another key names the same font.</summary>
        public bool Equals(FontKey other)
        {
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) && Bold == other.Bold && Italic == other.Italic;
        }

        /// <summary>Gets whether another object is a key naming the same font.</summary>
        public override bool Equals(object obj)
        {
            return obj is FontKey other && Equals(other);
        }

        /// <summary>Gets a hash code consistent with <see cref="Equals(FontKey)"/>.</summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty), Bold, Italic);
        }
    }

    /// <summary>
    /// A <see cref="FontSubSet"/> that reads its tables from a font file.
    /// </summary>
    internal class FontFileSubSet : FontSubSet
    {
        private readonly string path;
        // Offset and length of each table, keyed by the tag read as a little-endian integer
        // (the key GetTableCode makes of a tag name).
        private readonly Dictionary<int, (long Offset, int Length)> tables = new Dictionary<int, (long Offset, int Length)>();

        /// <summary>
        /// Reads the table directory of a font in a file.
        /// </summary>
        /// <param name="path">The font file.</param>
        /// <param name="fontIndex">The index of the font in a collection (.ttc); 0 otherwise.</param>
        internal FontFileSubSet(string path, int fontIndex)
        {
            this.path = path;
            using (FileStream stream = File.OpenRead(path))
            {
                using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
                {
                    if (reader.ReadUInt32() == 0x74746366) // 'ttcf'
                    {
                        reader.BaseStream.Position = 12L + 4L * fontIndex;
                        reader.BaseStream.Position = reader.ReadUInt32() + 4L;
                    }
                    int tableCount = reader.ReadUInt16();
                    reader.BaseStream.Position += 6L;
                    for (int index = 0; index < tableCount; index++)
                    {
                        int tag = reader.ReadByte() | reader.ReadByte() << 8 | reader.ReadByte() << 16 | reader.ReadByte() << 24;
                        reader.ReadUInt32();
                        long offset = reader.ReadUInt32();
                        tables[tag] = (offset, reader.ReadInt32());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the number of fonts in a font file (more than one in a collection).
        /// </summary>
        internal static int GetFontCount(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                using (BigEndianBinaryReader reader = new BigEndianBinaryReader(stream))
                {
                    if (reader.ReadUInt32() != 0x74746366)
                        return 1;
                    reader.ReadUInt32();
                    return (int)reader.ReadUInt32();
                }
            }
        }

        /// <summary>
        /// Gets whether the font has a table.
        /// </summary>
        internal bool HasTable(string name)
        {
            return tables.ContainsKey(GetTableCode(name));
        }

        /// <summary>
        /// Gets a stream over a table of the font, or null when the font has no such table.
        /// </summary>
        /// <param name="name">The 4-character table tag.</param>
        /// <returns>A stream over the table's bytes, or null.</returns>
        public override Stream GetFontTableStream(string name)
        {
            (long Offset, int Length) table;
            if (!tables.TryGetValue(GetTableCode(name), out table))
                return null;
            byte[] data = new byte[table.Length];
            using (FileStream stream = File.OpenRead(path))
            {
                stream.Position = table.Offset;
                stream.ReadExactly(data, 0, data.Length);
            }
            return new MemoryStream(data, false);
        }
    }

    public partial class FontSubSet
    {
        private static readonly object s_fontLock = new object();
        private static readonly Dictionary<FontKey, FontSubSet> s_fontCache = new Dictionary<FontKey, FontSubSet>();
        // The installed TrueType fonts: family name, macStyle, weight, file and index in the file.
        private static List<(string Family, int MacStyle, int Weight, string File, int Index)> s_installedFonts;

        /// <summary>
        /// Finds an installed font by family name and style, falling back to an installed family
        /// when the one asked for is missing; fonts are read once and kept.
        /// </summary>
        /// <param name="key">The family name and style.</param>
        /// <returns>The font, or null when no installed font can stand for it.</returns>
        public static FontSubSet GetFontSubSet(FontKey key)
        {
            lock (s_fontLock)
            {
                FontSubSet font;
                if (!s_fontCache.TryGetValue(key, out font))
                {
                    if (s_installedFonts == null)
                        s_installedFonts = FindInstalledFonts();
                    font = LoadInstalledFont(key.Name, key.Bold, key.Italic);
                    if (font == null)
                    {
                        string name = key.Name.ToLowerInvariant();
                        string substitute = name.StartsWith("times") ? "DejaVu Serif" : name.StartsWith("courier") ? "DejaVu Sans Mono" : "DejaVu Sans";
                        font = LoadInstalledFont(substitute, key.Bold, key.Italic);
                    }
                    s_fontCache[key] = font;
                }
                return font;
            }
        }

        // Loads the installed font of the family whose style comes nearest: boldness first, then
        // italicness, then the weight nearest 400 (700 for bold).
        private static FontSubSet LoadInstalledFont(string family, bool bold, bool italic)
        {
            (string Family, int MacStyle, int Weight, string File, int Index) best = default;
            int bestScore = int.MinValue;
            foreach (var font in s_installedFonts)
            {
                if (!string.Equals(font.Family, family, StringComparison.OrdinalIgnoreCase))
                    continue;
                int score = (((font.MacStyle & 1) != 0) == bold ? 4000 : 0) + (((font.MacStyle & 2) != 0) == italic ? 2000 : 0) - Math.Abs(font.Weight - (bold ? 700 : 400));
                if (score > bestScore)
                {
                    bestScore = score;
                    best = font;
                }
            }
            if (best.File == null)
                return null;
            FontFileSubSet result = new FontFileSubSet(best.File, best.Index);
            result.Init();
            return result.IsInvalid ? null : result;
        }

        // Reads family name, macStyle and weight of every TrueType-outline font in the system font
        // folders.
        private static List<(string Family, int MacStyle, int Weight, string File, int Index)> FindInstalledFonts()
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string[] folders =
            {
                "/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(home, ".fonts"), Path.Combine(home, ".local/share/fonts"),
                Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Windows", "Fonts"),
                "/System/Library/Fonts", "/Library/Fonts", Path.Combine(home, "Library/Fonts"),
            };
            EnumerationOptions options = new EnumerationOptions() { RecurseSubdirectories = true, IgnoreInaccessible = true };
            List<(string Family, int MacStyle, int Weight, string File, int Index)> fonts = new List<(string Family, int MacStyle, int Weight, string File, int Index)>();
            foreach (string folder in folders)
            {
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    continue;
                foreach (string file in Directory.EnumerateFiles(folder, "*", options))
                {
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    if (extension != ".ttf" && extension != ".ttc" && extension != ".otf")
                        continue;
                    try
                    {
                        int count = FontFileSubSet.GetFontCount(file);
                        for (int index = 0; index < count; index++)
                        {
                            FontFileSubSet font = new FontFileSubSet(file, index);
                            FontSubSet reader = font;
                            if (font.HasTable("glyf") && reader.LoadFontMetrics() && reader.LoadNameTable())
                                fonts.Add((reader.familyName, reader.macStyle, reader.weightClass, file, index));
                        }
                    }
                    catch (Exception)
                    {
                        // A damaged or unreadable file is left out.
                    }
                }
            }
            return fonts;
        }

        /// <summary>
        /// Gets the index of the PDF standard font (0-3 Courier, 4-7 Helvetica, 8-11 Times, each
        /// plus 1 for bold and 2 for italic, 12 Symbol, 13 ZapfDingbats) that stands for a font.
        /// </summary>
        /// <returns>The index, or -1 when no standard font stands for the name.</returns>
        internal static int GetBuiltInIndex(string name, bool bold, bool italic, bool a, bool b, bool c)
        {
            string key = (name ?? string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty).ToLowerInvariant();
            int style = (bold ? 1 : 0) + (italic ? 2 : 0);
            switch (key)
            {
                case "courier":
                case "couriernew":
                    return 0 + style;
                case "helvetica":
                case "arial":
                    return 4 + style;
                case "times":
                case "timesroman":
                case "timesnewroman":
                    return 8 + style;
                case "symbol":
                    return 12;
                case "zapfdingbats":
                    return 13;
            }
            return -1;
        }

        /// <summary>
        /// Converts a string to bytes, one byte per character (Latin-1).
        /// </summary>
        internal static byte[] GetDefaultBytes(string text)
        {
            return Encoding.Latin1.GetBytes(text);
        }

        /// <summary>
        /// Converts bytes to a string, one character per byte (Latin-1); the inverse of <see cref="GetDefaultBytes"/>.
        /// </summary>
        internal static string GetDefaultString(byte[] data)
        {
            return Encoding.Latin1.GetString(data);
        }
    }
}
