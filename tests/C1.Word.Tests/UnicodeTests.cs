/*
 * Checks two utilities. One is a set of Unicode property lookups: bidi class, general category,
 * line-breaking class, script, joining type, East Asian width and grapheme break, each sampled at
 * a few code points. The other is a type converter that parses a comma-separated list of one, two
 * or four numbers into a BoxSpacing and formats one back into text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using C1.Util;
using Xunit;

namespace C1.Word.Tests
{
    public class UnicodeTests
    {
        [Fact]
        public void TablesAnswerForSampleCodePoints()
        {
            // The samples are given both as chars and as integer code points, so the lookups
            // accept either form.
            Assert.Equal(BidiClass.L, UnicodeTables.GetBidiClass('A'));
            Assert.Equal(BidiClass.R, UnicodeTables.GetBidiClass(0x05D0));
            Assert.Equal(BidiClass.AL, UnicodeTables.GetBidiClass(0x0627));
            Assert.Equal(BidiClass.EN, UnicodeTables.GetBidiClass('1'));
            Assert.Equal(GeneralCategory.Lu, UnicodeTables.GetGeneralCategory('A'));
            Assert.Equal(GeneralCategory.Nd, UnicodeTables.GetGeneralCategory('7'));
            Assert.Equal(LineBreakingClass.SP, UnicodeTables.GetLineBreakingClass(' '));
            Assert.Equal(LineBreakingClass.ID, UnicodeTables.GetLineBreakingClass(0x4E00));
            Assert.Equal(ScriptCode.Arab, UnicodeTables.GetScriptCode(0x0627));
            Assert.Equal(JoiningType.D, UnicodeTables.GetJoiningType(0x0628));
            Assert.Equal(EastAsianWidth.Wide, UnicodeTables.GetEastAsianWidth(0x4E00));
            Assert.Equal(EastAsianWidth.Narrow, UnicodeTables.GetEastAsianWidth('A'));
            Assert.Equal(GraphemeBreak.Extend, UnicodeTables.GetGraphemeBreak(0x0301));
        }

        [Fact]
        public void ThicknessConverterParsesOneTwoAndFourNumbersAndBack()
        {
            var conv = new ThicknessConverter();
            // Passing the invariant culture keeps the parsing and formatting independent of the
            // culture of the machine running the test.
            var inv = CultureInfo.InvariantCulture;
            var four = (BoxSpacing)conv.ConvertFrom(null, inv, "1, 2, 3, 4");
            Assert.Equal((1f, 2f, 3f, 4f), (four.Left, four.Top, four.Right, four.Bottom));
            // Two numbers are read as horizontal then vertical: "4, 2" gives Left = Right = 4 and
            // Top = Bottom = 2.
            var two = (BoxSpacing)conv.ConvertFrom(null, inv, "4, 2");
            Assert.Equal((4f, 2f, 4f, 2f), (two.Left, two.Top, two.Right, two.Bottom));
            // A single number fills all four sides, so checking Bottom is enough to show it was
            // copied past the first side.
            Assert.Equal(5f, ((BoxSpacing)conv.ConvertFrom(null, inv, "5")).Bottom);
            // Spaces are stripped first because only the numbers and their order are being
            // asserted, not the spacing the converter puts after each comma.
            Assert.Equal("1,2,3,4", ((string)conv.ConvertTo(null, inv, four, typeof(string))).Replace(" ", ""));
            // Three numbers match none of the accepted forms and are rejected with an
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => conv.ConvertFrom(null, inv, "1, 2, 3"));
        }
    }
}
