using EC2.Data;
using Xunit;

namespace EC2.Tests.Data
{
    /// <summary>
    /// Tables 6.2–6.4 that the bending design reads (Calculator.BendingResistance, .CompressionInteraction, .SimpleBendingDesign, .CallHelpers.ShearAndMessages …): parabola-rectangle
    /// block, ε_cu2 = 3.5‰; 6.2a keeps ε_s1 at 10‰, 6.3 is for the whole section compressed.
    /// </summary>
    public class TableInterpolationTests
    {
        [Fact]
        public void MechanicalRatioGivesSteelStrain()
        {
            // ω = 0.1: ξ = 21/17·0.1 = 0.1235, ε_s1 = 3.5‰·(1 − ξ)/ξ; with 6.2a ε_s1 stays at 10‰.
            Assert.Equal(0.024833, TableDataInterpolation.Es1FromTable6FromOmega(0.1, 0.1, false), 6);
            Assert.Equal(0.01, TableDataInterpolation.Es1FromTable6FromOmega(0.1, 0.1, true), 6);
        }

        [Theory]
        [InlineData(true, 0.1, false, 0.1235)]    // ω in 6.2c
        [InlineData(true, 0.0632, true, 0.12)]    // ω on a 6.2a row (ε_c = 1.36‰)
        [InlineData(true, 0.95, false, 1.2143)]   // ω above 6.2c's maximum: Table 6.3, ξ > 1 + d1/d
        [InlineData(false, 0.1, false, 0.1306)]   // μ_cs in 6.2c
        [InlineData(false, 0.0437, true, 0.10)]   // μ_cs on a 6.2a row
        public void DepthFollowsTheTableThatHoldsTheValue(bool fromOmega, double value, bool use62a, double ksi)
        {
            double actual = fromOmega ? TableDataInterpolation.KsiFromTable6FromOmega(value, 0.1, use62a)
                : use62a ? TableDataInterpolation.KsiFromTable62FromCapacityCoeff(value, true)
                : TableDataInterpolation.KsiFromTable6FromCapacityCoeff(value, 0.1, false);
            Assert.Equal(ksi, actual, 3);
        }

        [Fact]
        public void CapacityCoeffWith62aGivesTheDepthOfTable62a()
        {
            // μ_cs = 0.0437 on the 6.2a row ξ = 0.10: the depth comes from 6.2a, as CapacityCoeffFromTable6 does.
            Assert.Equal(0.10, TableDataInterpolation.KsiFromTable6FromCapacityCoeff(0.0437, 0.1, true), 3);
        }

        [Theory]
        [InlineData(-0.002, 0.6667, 0.375)]     // node at ε_c2
        [InlineData(-0.0035, 0.8095, 0.4160)]   // node at ε_cu2 (17/21 and 33/98 ÷ 17/21)
        [InlineData(-0.00125, 0.4948, 0.3553)]  // between nodes
        public void FlangeTableGivesStressBlockOfTheStrain(double strain, double omegaX, double kc)
        {
            Assert.Equal(omegaX, TableDataInterpolation.OmegaXFromTable64(strain), 3);
            Assert.Equal(kc, TableDataInterpolation.KcFromTable64(strain), 3);
        }
    }
}
