using System;
using Xunit;

namespace EC2.Tests.Data
{
    /// <summary>
    /// The coefficients of the annexes that NationalAnnexContext.GetAnnex hands out (the choice
    /// itself reads BraveRex.Culture, whose hidden string table is absent here).
    /// k = 2, fck = 30 MPa, γc = 1.5, d = 0.7 m, cnom = 30 mm, c/φ = 50 mm, ε_cu2 = 3.5‰.
    /// </summary>
    public class NationalAnnexTests
    {
        [Theory]
        [InlineData("Variants.Annex00", 542218, 1.25, 3.4, 2.0)]     // no annex
        [InlineData("Variants.Annex03", 542218, 1.25, 3.4, 2.5)]     // recommended values
        [InlineData("Variants.Annex01", 547382, 1.25, 2.1419, 2.5)]  // France: 0.053/γc, k3 = 3.4 (25/c)^2/3
        [InlineData("SwedishNationalAnnex", 542218, 1.25, 11.667, 2.5)] // Sweden: k3 = 7φ/c
        [InlineData("Variants.Annex04", 464758, 0.8, 3.4, 2.5)]      // Netherlands: 0.035 → 0.025 from d = 600 to 800 mm
        [InlineData("Variants.Annex06", 542218, 1.0, 3.4, 2.5)]      // UK: k2 = 0.6 + 0.0014/ε_cu2
        public void AnnexGivesItsCoefficients(string annex, double vmin, double k2, double k3, double ctgTheta)
        {
            var type = typeof(EC2.NationalAnnex.NationalAnnex).Assembly.GetType("EC2.NationalAnnex." + annex);
            var na = (EC2.NationalAnnex.NationalAnnex)Activator.CreateInstance(type, true);
            Assert.Equal(vmin, na.ShearCoefficientNiMin(2, 30e6, 1.5, 0.7), 0);
            Assert.Equal(k2, na.Get_k2_ForRedistributionFactor(0.0035), 4);
            Assert.Equal(k3, na.Get_k3_ForCrackCalculation(0.03, 0.05), 3);
            Assert.Equal(ctgTheta, na.CtgThetaUpperLimit(), 4);
        }
    }
}
