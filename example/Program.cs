using System.IO;

namespace Example
{
    /// <summary>
    /// Runs each job of the library on input it makes itself and writes what it produces into the folder given.
    /// </summary>
    internal static partial class Program
    {
        private static void Main(string[] args)
        {
            string outDir = args.Length > 0 ? args[0] : "out";
            Directory.CreateDirectory(outDir);
            Fonts();
            Pdf(outDir);
            Word(outDir);
            WordDrawing(outDir);
            XmlSave(outDir);
            PdfNotes(outDir);
            DocxLoad(outDir);
            DocxSave(outDir);
            RtfLoad(outDir);
            Html(outDir);
        }
    }
}
