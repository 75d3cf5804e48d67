// Stand-in for the GrapeCity.Documents.Common namespace (an outside library no registry serves):
// only the types the library names. PaperKind uses the numbering of System.Drawing.Printing.PaperKind.

namespace GrapeCity.Documents.Common
{
    /// <summary>
    /// Standard paper sizes.
    /// </summary>
    public enum PaperKind
    {
        /// <summary>A size given by the caller.</summary>
        Custom = 0,
        /// <summary>Letter, 8.5 × 11 in.</summary>
        Letter = 1,
        /// <summary>Tabloid, 11 × 17 in.</summary>
        Tabloid = 3,
        /// <summary>Ledger, 17 × 11 in.</summary>
        Ledger = 4,
        /// <summary>Legal, 8.5 × 14 in.</summary>
        Legal = 5,
        /// <summary>Statement, 5.5 × 8.5 in.</summary>
        Statement = 6,
        /// <summary>Executive, 7.25 × 10.5 in.</summary>
        Executive = 7,
        /// <summary>A3, 297 × 420 mm.</summary>
        A3 = 8,
        /// <summary>A4, 210 × 297 mm.</summary>
        A4 = 9,
        /// <summary>A5, 148 × 210 mm.</summary>
        A5 = 11,
        /// <summary>B4, 250 × 353 mm.</summary>
        B4 = 12,
        /// <summary>B5, 176 × 250 mm.</summary>
        B5 = 13,
        /// <summary>Folio, 8.5 × 13 in.</summary>
        Folio = 14,
        /// <summary>Quarto, 215 × 275 mm.</summary>
        Quarto = 15,
        /// <summary>A6, 105 × 148 mm.</summary>
        A6 = 70,
    }
}
