using BraveRex.Data;
using EC2.Data;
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

        [Fact]
        public void FixedPinnedColumnTakesTheProppedCantileverEndMoment()
        {
            // Column 4 fixed at A and pinned at C, P = 10 at 2: MA = -P·a·b·(L + b)/(2L²) = -7.5.
            var columnCase = new ColumnCase { Scheme = ReinforcementScheme.PointSupportedPinned, Length = (DataCell)4.0, GeomLength = (DataCell)4.0 };
            columnCase.Offset = (DataCell)2.0;
            columnCase.P = (DataCell)10.0;
            Assert.Equal(-7.5, new ColumnCurve_Z(columnCase, 1, 1).CalculateValue(0), 9);
        }
    }
}
