using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EC2.Calculation.Expertise;
using EC2.Data;
using EC2.Data.Expertise;
using EC2.Data.Expertise.Database.Rows;
using Xunit;

namespace EC2.Tests.Multispan
{
    /// <summary>
    /// The serviceability check of an existing section: a 0.3 × 0.5 rectangle under a bending
    /// moment. The routine is internal and Calculator, its caller, holds WPF fields that Mono
    /// cannot load, so the routine is called by reflection.
    /// </summary>
    public class ExpertiseTests
    {
        [Fact]
        public void ServiceabilityStressesOfTheUncrackedAndTheCrackedSection()
        {
            var design = new ExpertiseDesignData();
            foreach (var corner in new[] { new[] { 0d, 0d }, new[] { 0.3, 0d }, new[] { 0.3, 0.5 }, new[] { 0d, 0.5 } })
                design.DoNotUseMe.VertexTable.Insert(new VertexRow { X = corner[0], Y = corner[1] });
            design.DoNotUseMe.RodTable.Insert(new RodRow { X = 0.15, Y = 0.05 });
            design.DoNotUseMe.LoadTable.Insert(new ComplexLoadRow { CaseType = LoadCaseType.ULS, My = 90000 });
            design.DoNotUseMe.LoadTable.Insert(new ComplexLoadRow { CaseType = LoadCaseType.SLS, My = 50000 });

            var calculate = typeof(SLSCalculationExpertise).GetMethod("CalculateExpertiseSLS", BindingFlags.Instance | BindingFlags.NonPublic);
            var results = (List<SLSCalculationExpertiseResults>)calculate.Invoke(new SLSCalculationExpertise(),
                new object[] { design, new ExpertiseParametersData(), 6.67, 2e11, null, 0d, 435e6 });

            // Only the SLS load is checked.
            var sls = Assert.Single(results);
            // Phase I, M·y/I of the rectangle: 50 kNm × 0.25 m / 3.125e-3 m⁴ = 4 MPa, compression
            // (negative) below the axis.
            Assert.Equal(new[] { -4e6, -4e6, 4e6, 4e6 }, sls.ResultsForVerticesInPhaseI.Select(v => System.Math.Round(v.Stress)).ToArray());
            // The rod 0.2 m below the axis takes αe times the concrete stress there: 6.67 × 3.2 MPa.
            Assert.Equal(6.67 * 3.2e6, sls.ResultsForRodsInPhaseI.Single().Stress, 1.0);
            // Phase II keeps only the compressed part of the outline: the tensioned top is cut off.
            Assert.InRange(sls.CompressionAreaInPhaseII.SelectMany(zone => zone).Max(p => p.Y), 0.01, 0.49);
        }
    }
}
