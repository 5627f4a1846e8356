using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using BraveRex.Kombinator.Interfaces;
using BraveRex.Kombinator.Tables;
using EC2.Calculation;
using EC2.Calculation.FEM;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database;
using EC2.Data.MultispanBeam.Database.Rows;
using Xunit;

namespace EC2.Tests.Multispan
{
    /// <summary>
    /// The multispan-beam chain from its input data: discretization, the linear static solve of
    /// each case, the combinations and their envelopes. Two equal spans on three pinned supports.
    /// </summary>
    public class MultispanBeamTests
    {
        private const double E = 30e9;
        private const double Q = 10000;
        private const double P = 20000;
        private static readonly SectionParameters Section = new SectionParameters { A = 0.15, Iy = 0.3 * 0.5 * 0.5 * 0.5 / 12 };

        /// <summary>
        /// An empty beam of two spans on three pinned supports with two cases of the given
        /// natures. The constructor is skipped: it adds its example cases through a WPF converter,
        /// which Mono lacks.
        /// </summary>
        private static BeamDesignData TwoSpans(LoadCaseExType type, LoadCaseNature first, LoadCaseNature second)
        {
            var beam = (BeamDesignData)FormatterServices.GetUninitializedObject(typeof(BeamDesignData));
            beam.DoNotUseMe = new StructureDatabase(true);
            beam.AddBars(0, 2, 4, 0.3);
            beam.DoNotUseMe.CaseTable.Insert(new CaseRow { UserName = "1", CaseExType = type, CaseNature = first });
            beam.DoNotUseMe.CaseTable.Insert(new CaseRow { UserName = "2", CaseExType = type, CaseNature = second });
            return beam;
        }

        private static double Span(BeamDesignData beam)
        {
            return beam.Supports[1].AxialPoint.X - beam.Supports[0].AxialPoint.X;
        }

        private static BeamStaticData Solve(BeamDesignData beam)
        {
            var input = new DiscretizationGenerator().GenerateInputDataToFEM(beam, E, Section, false, 0, 0);
            return new LinearStaticCalculator().Calculate(19, input, beam.Supports);
        }

        private static double At(List<Point> diagram, double x)
        {
            return diagram.Where(p => System.Math.Abs(p.X - x) < 1e-6).Select(p => p.Y).First();
        }

        [Fact]
        public void UniformAndPointLoadGiveHandMomentsAndDeflection()
        {
            var beam = TwoSpans(LoadCaseExType.DesignCase, LoadCaseNature.DeadLoad, LoadCaseNature.LiveLoadA);
            beam.AddLoad(beam.Cases[0].Id, beam.Spans[0].Id, LoadType.ContinuesLoad, Q, 0, 0, 0);
            beam.AddLoad(beam.Cases[0].Id, beam.Spans[1].Id, LoadType.ContinuesLoad, Q, 0, 0, 0);
            double L = Span(beam);
            beam.AddLoad(beam.Cases[1].Id, beam.Spans[0].Id, LoadType.ConcentratedForce, P, 0, L / 2, 0);

            var result = Solve(beam);

            // Uniform load on both spans: -qL²/8 over the middle support, 9qL²/128 in the spans,
            // the largest deflection 0.005416 qL⁴/EI.
            Assert.Equal(-Q * L * L / 8, At(result.BendingMomentDiagrams[0], L), 0.5);
            Assert.Equal(9 * Q * L * L / 128, result.BendingMomentDiagrams[0].Max(p => p.Y), 0.5);
            Assert.Equal(0.005416 * Q * L * L * L * L / (E * Section.Iy), result.DeflectionDiagrams[0].Max(p => System.Math.Abs(p.Y)), 1e-7);
            // Point load in the middle of the first span: -3PL/32 over the support, 13PL/64 under the load.
            Assert.Equal(-3 * P * L / 32, At(result.BendingMomentDiagrams[1], L), 0.5);
            Assert.Equal(13 * P * L / 64, At(result.BendingMomentDiagrams[1], L / 2), 0.5);
        }

        [Fact]
        public void TrapezoidalLoadEndingInTheSpanKeepsItsResultant()
        {
            // q to 3q over the first half of the first span: (q + 3q)/2 · L/2 = qL, no more.
            var beam = TwoSpans(LoadCaseExType.DesignCase, LoadCaseNature.DeadLoad, LoadCaseNature.LiveLoadA);
            double L = Span(beam);
            beam.AddLoad(beam.Cases[0].Id, beam.Spans[0].Id, LoadType.TrapezoidalLoad, Q, 3 * Q, 0, L / 2);

            var input = new DiscretizationGenerator().GenerateInputDataToFEM(beam, E, Section, false, 0, 0);

            var nodes = input.DiscreateModel.Nodes;
            Assert.Equal(Q * L, input.LoadCases[0].ElementContinuesLoad.Sum(e => e.Value.V * (nodes[e.Key + 1].U - nodes[e.Key].U)), 1e-6 * Q * L);
        }

        [Fact]
        public void CombinationEnvelopeOverTheSupport()
        {
            // Dead load on both spans, live load on the first span only.
            var beam = TwoSpans(LoadCaseExType.SimpleCase, LoadCaseNature.DeadLoad, LoadCaseNature.LiveLoadA);
            beam.AddLoad(beam.Cases[0].Id, beam.Spans[0].Id, LoadType.ContinuesLoad, Q, 0, 0, 0);
            beam.AddLoad(beam.Cases[0].Id, beam.Spans[1].Id, LoadType.ContinuesLoad, Q, 0, 0, 0);
            beam.AddLoad(beam.Cases[1].Id, beam.Spans[0].Id, LoadType.ContinuesLoad, Q, 0, 0, 0);
            double L = Span(beam);
            var result = Solve(beam);

            var kombinator = new BraveRex.Kombinator.Kombinator();
            kombinator.AddCoeffTable(CoefficientsTableFactory.Get(CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient));
            var combinations = kombinator.Combinate(beam.Cases.ToList<ILoadCase>())
                .Select(c => new EC2.Data.MultispanBeam.Combination { FinalFactors = c.FinalFactors }).ToList();
            var envelope = EnvelopeCalculator.Calculate(ConectedDiagramCalculator.CalculateForCombinations(combinations, result.BendingMomentDiagrams));

            // 1.35 × (-qL²/8) + 1.5 × (-qL²/16) over the support.
            Assert.Equal(-1.35 * Q * L * L / 8 - 1.5 * Q * L * L / 16, At(envelope.Negative, L), 0.5);
            // No combination lifts the support moment above the favourable dead load alone.
            Assert.Equal(0, At(envelope.Positive, L), 0.5);
        }
    }
}
