using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EC2.Calculation.Expertise;
using EC2.Data;
using EC2.Data.Expertise;
using EC2.Data.Expertise.Database.Rows;
using EC2.Data.Expertise.Database.Rows.Base;
using Xunit;

namespace EC2.Tests.Multispan
{
    /// <summary>
    /// The check of an existing section: a 0.3 × 0.5 rectangle with 3Ø20 at d = 0.45 m under a
    /// bending moment that compresses its bottom face. The routines are internal and Calculator,
    /// their caller, holds WPF fields that Mono cannot load, so they are called by reflection.
    /// </summary>
    public class ExpertiseTests
    {
        private const double Fcd = 20e6;
        private const double Fyd = 434.78e6;
        private const double AlphaE = 6.67;
        private static readonly double As = 3 * System.Math.PI * 0.02 * 0.02 / 4;

        /// <summary>
        /// The section and its rods. A rod's diameter is written to its field: the Diameter setter
        /// names its change through the hidden string table, which is absent here.
        /// </summary>
        private static ExpertiseDesignData Section(params ComplexLoadRow[] loads)
        {
            var design = new ExpertiseDesignData();
            foreach (var corner in new[] { new[] { 0d, 0d }, new[] { 0.3, 0d }, new[] { 0.3, 0.5 }, new[] { 0d, 0.5 } })
                design.DoNotUseMe.VertexTable.Insert(new VertexRow { X = corner[0], Y = corner[1] });
            var diameter = typeof(RodRow).GetField("diameter", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (double x in new[] { 0.05, 0.15, 0.25 })
            {
                var rod = new RodRow { X = x, Y = 0.45 };
                diameter.SetValue(rod, 0.02);
                design.DoNotUseMe.RodTable.Insert(rod);
            }
            foreach (var load in loads)
                design.DoNotUseMe.LoadTable.Insert(load);
            return design;
        }

        [Fact]
        public void UltimateCheckHoldsBelowAndFailsAboveTheHandResistance()
        {
            // The rods yield: Fs = As·fyd, stress block a = Fs / (fcd·b), MRd = Fs·(d − a/2) ≈ 170.4 kNm.
            double fs = As * Fyd;
            double mRd = fs * (0.45 - fs / (Fcd * 0.3) / 2);
            var design = Section(new ComplexLoadRow { CaseType = LoadCaseType.ULS, My = 0.95 * mRd },
                new ComplexLoadRow { CaseType = LoadCaseType.ULS, My = 1.05 * mRd });

            var calculate = typeof(ULSCalculationExpertise).GetMethod("CalculateExpertiseULS", BindingFlags.Instance | BindingFlags.NonPublic);
            var results = (List<ULSCalculationExpertiseResults>)calculate.Invoke(new ULSCalculationExpertise(),
                new object[] { design, Fyd / Fcd - 1, Fcd, Fyd });

            Assert.Equal(170.4e3, mRd, 50.0);
            Assert.Equal(2, results.Count);
            Assert.All(results[0].ResultsForRods, rod => Assert.False(rod.IsExceededMaximumAllowableStress));
            Assert.All(results[1].ResultsForRods, rod => Assert.True(rod.IsExceededMaximumAllowableStress));
            // The tensioned rods yield, with tension positive.
            Assert.Equal(new[] { Fyd, Fyd, Fyd }, results[0].ResultsForRods.Select(rod => rod.Stress));
            // The compressed zone is the stress block along the bottom face.
            Assert.Equal(fs / (Fcd * 0.3), results[0].CompressionArea.SelectMany(zone => zone).Max(p => p.Y), 1e-4);
        }

        [Fact]
        public void ServiceabilityStressesOfTheUncrackedSection()
        {
            var design = Section(new ComplexLoadRow { CaseType = LoadCaseType.ULS, My = 90000 },
                new ComplexLoadRow { CaseType = LoadCaseType.SLS, My = 50000 });

            var calculate = typeof(SLSCalculationExpertise).GetMethod("CalculateExpertiseSLS", BindingFlags.Instance | BindingFlags.NonPublic);
            var results = (List<SLSCalculationExpertiseResults>)calculate.Invoke(new SLSCalculationExpertise(),
                new object[] { design, new ExpertiseParametersData(), AlphaE, 2e11, null, 0d, 435e6 });

            // Only the SLS load is checked.
            var sls = Assert.Single(results);
            // Phase I, the uncracked section with the rods counted αe times: centroid ȳ and I of
            // the transformed section, M·(y − ȳ)/I at the faces, compression (negative) at the bottom.
            double area = 0.15 + AlphaE * As;
            double centroid = (0.15 * 0.25 + AlphaE * As * 0.45) / area;
            double inertia = 0.3 * 0.5 * 0.5 * 0.5 / 12 + 0.15 * (centroid - 0.25) * (centroid - 0.25) + AlphaE * As * (0.45 - centroid) * (0.45 - centroid);
            double bottom = -50000 * centroid / inertia, top = 50000 * (0.5 - centroid) / inertia;
            Assert.Collection(sls.ResultsForVerticesInPhaseI, vertex => Assert.Equal(bottom, vertex.Stress, 1.0), vertex => Assert.Equal(bottom, vertex.Stress, 1.0),
                vertex => Assert.Equal(top, vertex.Stress, 1.0), vertex => Assert.Equal(top, vertex.Stress, 1.0));
            // The rods take αe times the concrete stress at their level; the SLS rod stresses
            // carry the bending with the opposite sign, so the tensioned rods come out negative.
            double rodStress = -AlphaE * 50000 * (0.45 - centroid) / inertia;
            Assert.Equal(3, sls.ResultsForRodsInPhaseI.Count(rod => System.Math.Abs(rod.Stress - rodStress) < 1.0));
        }

        [Fact]
        public void ServiceabilityCrackedSectionUnderBendingAndCompression()
        {
            var design = Section(new ComplexLoadRow { CaseType = LoadCaseType.SLS, My = 50000, N = 100000 });

            var calculate = typeof(SLSCalculationExpertise).GetMethod("CalculateExpertiseSLS", BindingFlags.Instance | BindingFlags.NonPublic);
            var sls = Assert.Single((List<SLSCalculationExpertiseResults>)calculate.Invoke(new SLSCalculationExpertise(),
                new object[] { design, new ExpertiseParametersData(), AlphaE, 2e11, null, 0d, 435e6 }));

            // Phase II, the cracked section: the compressed depth x along the bottom face and the
            // rods counted αe times, with N = 100 kN (compression) at its centroid ȳ. The stress
            // −N/A + M·(y − ȳ)/I is zero at y = x, so x = ȳ + N·I/(A·M): x = 0.1545 m by hand.
            const double x = 0.1545;
            var zone = Assert.Single(sls.CompressionAreaInPhaseII);
            Assert.Equal(0, zone.Min(p => p.Y), 6);
            Assert.Equal(x, zone.Max(p => p.Y), 3);
            double area = 0.3 * x + AlphaE * As;
            double centroid = (0.3 * x * x / 2 + AlphaE * As * 0.45) / area;
            double inertia = 0.3 * x * x * x / 12 + 0.3 * x * (x / 2 - centroid) * (x / 2 - centroid) + AlphaE * As * (0.45 - centroid) * (0.45 - centroid);
            // The rods take αe times the concrete stress at their level, compression positive:
            // the bending tension less the compression of N, about −114 MPa.
            double rodStress = -AlphaE * (50000 * (0.45 - centroid) / inertia - 100000 / area);
            Assert.All(sls.ResultsForRodsInPhaseII, rod => Assert.Equal(rodStress, rod.Stress, 2e5));
            // The peak concrete compression is at the bottom face, −N/A − M·ȳ/I.
            Assert.Equal(-100000 / area - 50000 * centroid / inertia, sls.MaximumStressInConcretePHII, 5e4);

            // The same section turned a quarter, (x, y) → (y, 0.3 − x): 0.5 (x) × 0.3 (y) with the rods
            // at x = 0.45 under Mz = 50 kNm, which compresses its left face as My does the bottom one.
            design = Section(new ComplexLoadRow { CaseType = LoadCaseType.SLS, Mz = 50000, N = 100000 });
            foreach (var row in design.DoNotUseMe.VertexTable.Items.Concat<PointRow>(design.DoNotUseMe.RodTable.Items))
            {
                double y = row.Y;
                row.Y = 0.3 - row.X;
                row.X = y;
            }
            var turned = Assert.Single((List<SLSCalculationExpertiseResults>)calculate.Invoke(new SLSCalculationExpertise(),
                new object[] { design, new ExpertiseParametersData(), AlphaE, 2e11, null, 0d, 435e6 }));
            zone = Assert.Single(turned.CompressionAreaInPhaseII);
            Assert.Equal(0, zone.Min(p => p.X), 6);
            Assert.Equal(x, zone.Max(p => p.X), 3);
            Assert.All(turned.ResultsForRodsInPhaseII, rod => Assert.Equal(rodStress, rod.Stress, 2e5));
        }
    }
}
