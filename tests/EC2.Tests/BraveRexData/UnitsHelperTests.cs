using System.Linq;
using BraveRex.Converters;
using BraveRex.Data;
using Xunit;

namespace EC2.Tests.BraveRexData
{
    /// <summary>
    /// The force units of the unit selector (its combo box lists ComboBoxForceUnit and sets ForceUnit).
    /// </summary>
    public class UnitsHelperTests
    {
        [Fact]
        public void TheSelectorOffersTheForceUnitsAndEachSetsItsFactor()
        {
            UnitsHelper units = UnitsHelper.Instance;
            string previous = units.ForceUnit;
            try
            {
                Assert.Equal(new[] { "N", "kN", "kgf", "tf", "MN" }, units.ComboBoxForceUnit.Select(u => u.Name));

                units.ForceUnit = "kN";
                Assert.Equal(1000.0, units.ForceFactor);
                units.ForceUnit = "N";
                Assert.Equal(1.0, units.ForceFactor);
                units.ForceUnit = "tf";
                Assert.Equal(9806.65, units.ForceFactor);
            }
            finally
            {
                units.ForceUnit = previous;
            }
        }

        [Fact]
        public void ImperialSelfWeightBecomesNewtonPerCubicMetre()
        {
            // Steel, 490 lb/ft3 = 0.2836e-3 kip/in3, weighs about 77 kN/m3.
            Assert.InRange(Units.KipOnCubicInchToNewtonOnCubicMeter(0.2836e-3), 76.5e3, 77.5e3);
        }
    }
}
