/*
 * Saves the built Word document to the output folder, then reloads the written file and prints its
 * path, byte size, and paragraph and run counts.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Example
{
    internal static partial class Program
    {
        // A Word document saved as Word 2003 XML (C1.Word.C1WordDocument.Save with ".xml").
        private static void XmlSave(string outDir)
        {
            string path = Path.Combine(outDir, "document.xml");
            BuildWordDocument().Save(path);
            XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml";
            XElement root = XDocument.Load(path).Root;
            // Descendants counts elements at any depth, not only the root's direct children.
            Console.WriteLine("xml: wrote {0}, {1} bytes, {2} paragraphs, {3} runs", path, new FileInfo(path).Length,
                root.Descendants(w + "p").Count(), root.Descendants(w + "r").Count());
        }
    }
}
