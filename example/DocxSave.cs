/*
 * Saves the built document as .docx twice: once as built, and once through
 * BuildWordDocument(true), which sets ShapesWord2007Compatible. Each file is reopened as a zip.
 * The first is checked for its part count, the second for a "<v:group" element in
 * word/document.xml.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Example
{
    internal static partial class Program
    {
        // Saving a C1WordDocument as DOCX (OpenXml).
        private static void DocxSave(string outDir)
        {
            string file = Path.Combine(outDir, "document.docx");
            BuildWordDocument().Save(file);
            using (var zip = ZipFile.OpenRead(file))
                Console.WriteLine($"docx: wrote {file}, {zip.Entries.Count} parts, {new FileInfo(file).Length} bytes");

            string vml = Path.Combine(outDir, "document-vml.docx");
            BuildWordDocument(true).Save(vml);
            using (var zip = ZipFile.OpenRead(vml))
            using (var reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
                Console.WriteLine($"docx: wrote {vml}, shapes as VML: {reader.ReadToEnd().Contains("<v:group")}");
        }
    }
}
