using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using C1.Util;

namespace C1.Pdf
{
    public partial class C1PdfDocumentBase
    {
        // The font resources, named /F{index}; each is a Type0 font over an embedded TrueType file.
        internal List<AppearanceStream> xObjects = new List<AppearanceStream>();
        internal string currentFontName;
        private AppearanceStream _font;

        // The font entry of a family and style, created on first use.
        internal AppearanceStream FontEntry(Font font)
        {
            AppearanceStream entry = xObjects.Find(e => e.font.Name == font.Name && e.font.Bold == font.Bold && e.font.Italic == font.Italic);
            if (entry == null)
            {
                FontSubSet fss = font.GetSubSet();
                entry = new AppearanceStream { font = font, fontSubSet = fss, unitsPerEm = 1000, ascender = fss.Ascent, descender = fss.Height - fss.Ascent };
                xObjects.Add(entry);
            }
            return entry;
        }

        // Makes the font current; currentFontName is its Tf operator.
        internal void SetFont(Font font)
        {
            _font = FontEntry(font);
            currentFontName = "/F" + xObjects.IndexOf(_font) + " " + FmtDouble(font.Size) + " Tf\r\n";
        }

        // The glyph of the character (or surrogate pair, then i moves to its second half) at i, and its width in 1/1000 em.
        internal static ushort Glyph(AppearanceStream f, string s, ref int i, out int width)
        {
            GlyphMetrics m = char.IsSurrogatePair(s, i) ? f.fontSubSet.GetMetrics(s[i], s[++i]) : f.fontSubSet.GetMetrics(s[i], false);
            ushort g = m.IsEmpty ? (ushort)0 : (ushort)m.Index;
            width = f.fontSubSet.GetGlyphWidth(g);
            return g;
        }

        // The advance of each character of s in 1/1000 em (0 for the second half of a surrogate pair).
        internal static int[] Advances(AppearanceStream f, string s)
        {
            int[] w = new int[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                int start = i;
                Glyph(f, s, ref i, out w[start]);
            }
            return w;
        }

        // The 2-byte big-endian glyph codes of the text in the current font; the glyphs are recorded for the font's widths and ToUnicode map.
        internal byte[] GetCorrectedUTF(string text, bool flag)
        {
            List<byte> codes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                int start = i;
                ushort g = Glyph(_font, text, ref i, out int width);
                _font.glyphs[g] = text.Substring(start, i - start + 1);
                codes.Add((byte)(g >> 8));
                codes.Add((byte)g);
            }
            return codes.ToArray();
        }

        // A PDF name: the characters outside ! to ~ and the delimiters are written as #XX (UTF-8 bytes).
        internal static string PdfName(string s)
        {
            StringBuilder sb = new StringBuilder("/");
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                sb.Append(b < 33 || b > 126 || "()<>[]{}/%#".IndexOf((char)b) >= 0 ? "#" + b.ToString("X2") : ((char)b).ToString());
            }
            return sb.ToString();
        }

        // The tables a TrueType font needs to be drawn (sorted by tag, as the table directory must be).
        private static readonly string[] s_fontTables = { "OS/2", "cmap", "cvt ", "fpgm", "gasp", "glyf", "head", "hhea", "hmtx", "loca", "maxp", "name", "post", "prep" };

        // A TrueType file of the font's tables as FontSubSet reads them (one font even from a collection).
        private static byte[] FontFile(FontSubSet fss, SortedDictionary<string, byte[]> tables)
        {
            foreach (string tag in s_fontTables)
            {
                using (Stream s = fss.GetFontTableStream(tag))
                {
                    if (s != null)
                    {
                        MemoryStream table = new MemoryStream();
                        s.CopyTo(table);
                        tables[tag] = table.ToArray();
                    }
                }
            }
            int n = tables.Count, log = (int)Math.Log2(n), offset = 12 + 16 * n;
            MemoryStream ms = new MemoryStream();
            Action<long, int> be = (v, size) => ms.Write(Enumerable.Range(0, size).Select(i => (byte)(v >> (8 * (size - 1 - i)))).ToArray());
            be(0x10000, 4);
            be(n, 2);
            be(16 << log, 2);
            be(log, 2);
            be(16 * n - (16 << log), 2);
            foreach (KeyValuePair<string, byte[]> t in tables)
            {
                // The checksum of the table padded to 4 bytes.
                byte[] d = t.Value;
                uint sum = 0;
                for (int i = 0; i < d.Length; i++)
                {
                    sum += (uint)d[i] << (24 - 8 * (i % 4));
                }
                ms.Write(Encoding.ASCII.GetBytes(t.Key));
                be(sum, 4);
                be(offset, 4);
                be(t.Value.Length, 4);
                offset += (d.Length + 3) & ~3;
            }
            foreach (byte[] data in tables.Values)
            {
                ms.Write(data);
                ms.Write(new byte[(4 - data.Length % 4) % 4]);
            }
            return ms.ToArray();
        }

        // A signed 16-bit value of a font table, in 1/1000 em.
        private static int FontUnits(byte[] table, int offset, byte[] head)
        {
            return 1000 * (short)(table[offset] << 8 | table[offset + 1]) / (head[18] << 8 | head[19]);
        }

        // Writes the Type0 font (at its reserved number) with its CIDFontType2 descendant, descriptor, font file and ToUnicode map.
        private void WriteFont(AppearanceStream f)
        {
            FontSubSet fss = f.fontSubSet;
            string name = PdfName(f.font.Name.Replace(" ", "") + (f.font.Bold ? (f.font.Italic ? ",BoldItalic" : ",Bold") : (f.font.Italic ? ",Italic" : "")));
            SortedDictionary<string, byte[]> tables = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            byte[] file = FontFile(fss, tables), head = tables["head"], os2 = tables.GetValueOrDefault("OS/2"), post = tables["post"];
            int fontFile = WriteStreamObject("/Length1 " + file.Length, file, true);

            StringBuilder cmap = new StringBuilder("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n"
                + "/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n"
                + "1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n");
            foreach (KeyValuePair<ushort, string>[] block in f.glyphs.Where(g => g.Key != 0).Chunk(100))
            {
                cmap.Append(block.Length + " beginbfchar\n");
                foreach (KeyValuePair<ushort, string> g in block)
                {
                    cmap.Append("<" + g.Key.ToString("X4") + "> <" + Convert.ToHexString(Encoding.BigEndianUnicode.GetBytes(g.Value)) + ">\n");
                }
                cmap.Append("endbfchar\n");
            }
            cmap.Append("endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n");
            int toUnicode = WriteStreamObject(null, Encoding.ASCII.GetBytes(cmap.ToString()), IsCompressed);

            int descriptor = BeginObj("Font descriptor");
            BeginDict();
            AddDictEntry("Type", "/FontDescriptor");
            AddDictEntry("FontName", name);
            AddDictEntry("Flags", (fss.IsFixedPitch ? 1 : 0) | 32 | (f.font.Italic ? 64 : 0));
            AddDictEntry("FontBBox", "[" + string.Join(" ", Enumerable.Range(0, 4).Select(i => FontUnits(head, 36 + 2 * i, head))) + "]");
            AddDictEntry("ItalicAngle", FmtDouble((post[4] << 24 | post[5] << 16 | post[6] << 8 | post[7]) / 65536.0));
            AddDictEntry("Ascent", f.ascender);
            AddDictEntry("Descent", -f.descender);
            AddDictEntry("CapHeight", os2 != null && os2.Length >= 90 && os2[1] >= 2 ? FontUnits(os2, 88, head) : f.ascender);
            AddDictEntry("StemV", 80);
            AddDictEntry("FontFile2", FmtReference(fontFile));
            EndDict();
            EndObj();

            // Widths as runs of consecutive glyph ids: g [w1 w2 ...].
            StringBuilder widths = new StringBuilder("[");
            int last = -2;
            foreach (ushort g in f.glyphs.Keys)
            {
                widths.Append((g == last + 1 ? " " : (last < 0 ? "" : "]") + g + " [") + fss.GetGlyphWidth(g));
                last = g;
            }
            widths.Append(last < 0 ? "]" : "]]");
            int cidFont = BeginObj("CID font");
            BeginDict();
            AddDictEntry("Type", "/Font");
            AddDictEntry("Subtype", "/CIDFontType2");
            AddDictEntry("BaseFont", name);
            AddDictEntry("CIDSystemInfo", "<< /Registry (Adobe) /Ordering (Identity) /Supplement 0 >>");
            AddDictEntry("FontDescriptor", FmtReference(descriptor));
            AddDictEntry("W", widths.ToString());
            AddDictEntry("CIDToGIDMap", "/Identity");
            EndDict();
            EndObj();

            BeginObj(f.reference);
            BeginDict();
            AddDictEntry("Type", "/Font");
            AddDictEntry("Subtype", "/Type0");
            AddDictEntry("BaseFont", name);
            AddDictEntry("Encoding", "/Identity-H");
            AddDictEntry("DescendantFonts", "[" + FmtReference(cidFont) + "]");
            AddDictEntry("ToUnicode", FmtReference(toUnicode));
            EndDict();
            EndObj();
        }
    }
}
