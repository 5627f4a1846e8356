using BraveRex.Data;
using EC2.Data;
using EC2.Math;
using Xunit;

namespace EC2.Tests.Math
{
    /// <summary>
    /// Beam moment curves (BeamCurve) that the single-beam envelopes are built from (Calculator.BendingMoments).
    /// </summary>
    public class BeamCurveTests
    {
        [Fact]
        public void SelfWeightAddsToPointLoadOnSameSupports()
        {
            // Span 4 on supports with end moments 0, P = 10 at 1 and a self weight of 25 · 0.2 = 5:
            // M(2) = 2.5 · 2 from P plus 5 · 2 · 2 / 2 from the self weight.
            var beamCase = new BeamCase { Scheme = ReinforcementScheme.PointSupportedSupported, Length = (DataCell)4.0 };
            beamCase.Offset = (DataCell)1.0;
            beamCase.P = (DataCell)10.0;
            beamCase.ConcreteSelfWeight = 25;
            beamCase.SectionArea = 0.2;
            beamCase.ConsiderSelfWeight = true;
            Assert.Equal(15, new BeamCurve(beamCase, 1, 1).CalculateValue(2), 9);
        }

        [Fact]
        public void FixedPinnedSpanTakesTheProppedCantileverEndMoment()
        {
            // Span 4 fixed at A and pinned at C, P = 10 at 2: MA = -P·a·b·(L + b)/(2L²) = -7.5.
            var beamCase = new BeamCase { Scheme = ReinforcementScheme.PointSupportedPinned, Length = (DataCell)4.0 };
            beamCase.Offset = (DataCell)2.0;
            beamCase.P = (DataCell)10.0;
            Assert.Equal(-7.5, new BeamCurve(beamCase, 1, 1).CalculateValue(0), 9);
            // A self weight of 5 adds -q·L²/8 = -10.
            beamCase.ConcreteSelfWeight = 25;
            beamCase.SectionArea = 0.2;
            beamCase.ConsiderSelfWeight = true;
            Assert.Equal(-17.5, new BeamCurve(beamCase, 1, 1).CalculateValue(0), 9);
        }
    }
}
