/*
 * Packs shaped-glyph properties into one integer: single-bit flags plus three two-bit fields read
 * by masking.
 */
using System;

namespace C1.Util
{
    /// <summary>
    /// Specifies the properties of a shaped glyph.
    /// </summary>
    [Flags]
    public enum GlyphFlags
    {
        None = 0,
        ClusterStart = 1,
        RunStart = 2,
        GSubRunStart = 4,
        GPosRunStart = 8,
        BreakGPosContext = 16,
        Vertical = 32,
        Sideways = 64,
        NoKerning = 128,
        /// <summary>
        /// XN to XM share bits 256 and 512; flags &amp; ArabicJoiningMask yielding 768 means XM.
        /// </summary>
        XN = 0,
        XR = 256,
        XL = 512,
        XM = 768,
        ArabicJoiningMask = 768,
        IsInlineObject = 1024,
        IsTab = 2048,
        RomanBaseline = 0,
        IdeographicBaseline = 4096,
        MathBaseline = 8192,
        HangingBaseline = 12288,
        BaselineMask = 12288,
        /// <summary>
        /// Compare masked values: OtherClass is zero, so HasFlag(OtherClass) is always true.
        /// </summary>
        OtherClass = 0,
        BaseClass = 16384,
        LigatureClass = 32768,
        MarkClass = 49152,
        ClassMask = 49152,
        NoAdvance = 65536,
        TabWithAlignment = 131072,
    }
}
