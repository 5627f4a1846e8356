using EC2.Math;
using Xunit;

namespace EC2.Tests.Math
{
    /// <summary>
    /// Column moment curves (ColumnCurve_Z) that the vertical-force envelopes differentiate (Calculator.ColumnVerticalForces).
    /// </summary>
    public class ColumnCurveTests
    {
        [Fact]
        public void StraightMomentLineGivesConstantShear()
        {
            // End moments only: M(x) = 10 + 5x, so V = dM/dx = 5 all along the column.
            var curve = new ColumnCurve_Z { b1 = 5, c1 = 10 };
            Assert.True(curve.Differentiate());
            Assert.Equal(5, curve.CalculateValue(1.5), 9);
        }
    }
}
