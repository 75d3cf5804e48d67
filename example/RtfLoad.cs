/*
 * Writes an RTF file by hand and loads it into a C1WordDocument. All flattens the content so the
 * code can pick out a table, a picture, a red run, a bookmark, a hyperlink and a page field, and
 * the document is then saved as plain text. Next it saves the BuildWordDocument result as RTF,
 * loads it and saves it again. Through All it prints the joined text and counts tables, pictures
 * and nested sections.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using C1.Word;
using C1.Word.Objects;

namespace Example
{
    internal static partial class Program
    {
        // Loading RTF into a C1WordDocument (C1WordDocument.Load).
        private static void RtfLoad(string outDir)
        {
            // 1. An RTF file written by hand.
            string hand = Path.Combine(outDir, "handwritten.rtf");
            File.WriteAllText(hand, @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\froman Times New Roman;}{\f1\fswiss Arial;}}
{\colortbl;\red255\green0\blue0;\red0\green0\blue255;}
\pard\plain\f0\fs24 Plain \b bold\b0  and \i italic\i0  text \endash  \ldblquote\u26085 ?\u26412 ?\u35486 ?\rdblquote .\par
\pard\plain\f1\fs20\cf1 Arial caf\'e9 \u8364? red.\par
\pard\plain{\*\bkmkstart intro}Marked{\*\bkmkend intro}\par
\pard\plain{\field{\*\fldinst HYPERLINK ""https://example.com/""}{\fldrslt\cf2\ul Example}}\par
\pard\plain Page {\field{\*\fldinst PAGE}{\fldrslt 1}}\par
\trowd\cellx2000\cellx4000\pard\intbl A1\cell B1\cell\row
\trowd\cellx2000\cellx4000\pard\intbl A2\cell B2\cell\row
\pard{\pict\pngblip\picwgoal240\pichgoal120 " + Convert.ToHexString(MakeImage().Data) + @"}\par}");
            var doc = new C1WordDocument();
            doc.Load(hand);
            var all = All(doc.MainSection).ToList();
            var table = all.OfType<RtfTable>().Single();
            var picture = all.OfType<RtfPicture>().Single();
            // Colours are compared through ToArgb because Color equality also compares names, so a
            // colour read from the file would not equal Color.Red even with the same value.
            var red = all.OfType<RtfString>().First(s => s.ForeColor.ToArgb() == Color.Red.ToArgb());
            // MainSection.Content.Count counts only top-level items. The other values come from
            // the flattened list.
            Console.WriteLine($"rtf load: read {hand}: {doc.MainSection.Content.Count} items, red run \"{red.Text}\" in {red.Font.Name}, " +
                $"table {table.Rows.Count} rows, picture {picture.Width}x{picture.Height} pt, bookmark {all.OfType<RtfBookmarkStart>().Single().Name}, " +
                $"hyperlink {all.OfType<RtfHyperlink>().Single().Target}, field {all.OfType<RtfPageField>().Single().UniqueName}");
            string text = Path.ChangeExtension(hand, ".txt");
            // The .txt extension makes this save write plain text. The first line of that text is
            // printed.
            doc.Save(text);
            Console.WriteLine($"rtf load: saved it as {text}: {File.ReadLines(text).First()}");

            // 2. Round trip: the document of the RTF-save job saved, loaded and saved again.
            string first = Path.Combine(outDir, "roundtrip-1.rtf"), second = Path.Combine(outDir, "roundtrip-2.rtf");
            BuildWordDocument().Save(first);
            var loaded = new C1WordDocument();
            loaded.Load(first);
            loaded.Save(second);
            // Walking the loaded document with All also reaches runs inside table cells and the
            // second section, so they are counted and joined too.
            var items = All(loaded.MainSection).ToList();
            Console.WriteLine($"rtf round trip: wrote {first}, loaded it and wrote {second}: text \"{string.Concat(items.OfType<RtfString>().Select(s => s.Text))}\", " +
                $"{items.OfType<RtfTable>().Count()} table, {items.OfType<RtfPicture>().Count()} picture, {items.OfType<RtfSection>().Count()} more section");
        }

        // Every object of the content, tables' cells included.
        private static System.Collections.Generic.IEnumerable<object> All(IEnumerable content)
        {
            // The walk is depth-first, and each object is yielded before its children. A table's
            // children are its cells' contents, row by row. Any other IEnumerable object is walked
            // as its own children, and anything else is a leaf.
            foreach (object o in content)
            {
                yield return o;
                // Tables get special handling because their own children are rows and cells, not
                // content. Each cell's Content collection is yielded as an object and then walked
                // by the recursive call.
                IEnumerable inner = o is RtfTable t ? t.Rows.Cast<RtfRow>().SelectMany(r => r.Cells.Cast<RtfCell>()).Select(c => c.Content) : o as IEnumerable;
                if (inner != null)
                    foreach (object x in All(inner))
                        yield return x;
            }
        }
    }
}
