using BraveRex.Data;
using Xunit;

namespace EC2.Tests.BraveRexData
{
    /// <summary>
    /// Concrete properties of EN 1992-1-1 Table 3.1 picked by the characteristic strength.
    /// </summary>
    public class MaterialTests
    {
        /// <summary>
        /// Only Type and Resistance (fck in Pa) feed the strength properties; the name "C" matters
        /// only to IsEuroConcrete.
        /// </summary>
        private static Material Concrete(double fck)
        {
            return new Material { Name = "C", Type = Material.MaterialType.Concrete, Resistance = fck };
        }

        /// <summary>
        /// Values in Pa: fck, Ecm, fctm, fcm, fctk,0.05. Each row has fcm = fck + 8 MPa, e.g. 30e6
        /// gives 38e6.
        /// </summary>
        [Theory]
        [InlineData(12e6, 27e9, 1.6e6, 20e6, 1.1e6)]
        [InlineData(30e6, 33e9, 2.9e6, 38e6, 2.0e6)]
        [InlineData(50e6, 37e9, 4.1e6, 58e6, 2.9e6)]
        [InlineData(90e6, 44e9, 5.0e6, 98e6, 3.5e6)]
        public void StrengthClassValues(double fck, double ecm, double fctm, double fcm, double fctk005)
        {
            Material m = Concrete(fck);
            Assert.Equal(ecm, (double)m.E_cm);
            Assert.Equal(fctm, (double)m.f_ctm);
            Assert.Equal(fcm, (double)m.f_cm);
            Assert.Equal(fctk005, (double)m.f_ctk005);
        }

        [Fact]
        public void StrainsOfHighStrengthConcreteAndOfOtherMaterials()
        {
            // 55 MPa lies above the 50 MPa class, where the compressive strains start to fall with
            // fck; 40 MPa keeps -0.0035. Compression strains are negative.
            Material c55 = Concrete(55e6);
            Assert.Equal(-0.0032, (double)c55.MaxAllowableStrain1);
            Assert.Equal(-0.0022, (double)c55.MaxAllowableStrain2);
            Assert.Equal(-0.0031, (double)c55.StrainInConcrete2);
            Assert.Equal(-0.0035, (double)Concrete(40e6).StrainInConcrete2);

            // A reinforcement material has no concrete modulus, so E_cm reads zero.
            var steel = new Material { Name = "B500B", Type = Material.MaterialType.Reinforcement, Resistance = 500e6 };
            Assert.Equal(0.0, (double)steel.E_cm);
            Assert.Equal(Material.SteelClass.B, steel.SteelType);
        }

        [Fact]
        public void EuroConcreteNames()
        {
            var c = new Material { Type = Material.MaterialType.Concrete, Name = "C30/37" };
            Assert.True(c.IsEuroConcrete);
            // The same figures swapped are not a class the check accepts.
            c.Name = "C37/30";
            Assert.False(c.IsEuroConcrete);
        }
    }
}
