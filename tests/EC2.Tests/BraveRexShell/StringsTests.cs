using BraveRex.Converters;
using Xunit;

namespace EC2.Tests.BraveRexShell
{
    // The labels of reinforcement sections (letters, NumberToAAA) and zones (Roman numerals,
    // NumberToRoman) that EC2's data classes show and print.
    public class StringsTests
    {
        [Fact]
        public void ZoneNumbersBecomeRomanNumerals()
        {
            Assert.Equal("MCMXCIV", Strings.NumberToRoman(1994));
            // false gives lower case.
            Assert.Equal("xiv", Strings.NumberToRoman(14, false));
            // 4000 and negative numbers give an empty string instead of a numeral.
            Assert.Equal(string.Empty, Strings.NumberToRoman(4000));
            Assert.Equal(string.Empty, Strings.NumberToRoman(-1));
        }

        [Fact]
        public void SectionNumbersBecomeBase26LettersAndBack()
        {
            // A stands for 0, so 1 is B and 27 = 1×26 + 1 is BB.
            Assert.Equal("B", Strings.NumberToAAA(1));
            Assert.Equal("BB", Strings.NumberToAAA(27));
            Assert.Equal("bb", Strings.NumberToAAA(27, false));
            Assert.Equal(string.Empty, Strings.NumberToAAA(-5));
            // Reading back accepts lower case; any character other than a letter gives -1.
            Assert.Equal(27, Strings.AAAToNumber("bb"));
            Assert.Equal(-1, Strings.AAAToNumber("B1"));
            Assert.Equal(-1, Strings.AAAToNumber(" "));
        }
    }
}
