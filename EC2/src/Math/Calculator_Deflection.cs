/*
 * Designs the reinforcement of a multispan beam and then computes its crack results and
 * deflections, as part of the partial Calculator class. CalcMultispanBeamReinforcement copies the
 * beam parameters and the static moment and shear envelopes into the project's reinforcement
 * issue. It then runs the general Calculate under the reinforcement group and returns the rods,
 * sections, stirrup zones and shear values that run produced. CalculateDeflectionWithCrack takes
 * that result and fills crack and stress values into each section. It then runs a linear static
 * analysis, copies the deflection diagrams of chosen load cases and derives diagrams for
 * combinations. CalculateIteratedStep turns all of those diagrams into per-span deflections. Both
 * public methods write into the objects passed to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EC2.Data;
using EC2.Data.Core;
using EC2.Data.MultispanBeam;
using EC2.Calculation.FEM;
using EC2.Calculation;
using BraveRex.Data;
using BraveRex.Kombinator.Interfaces;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Returns the designed reinforcement for the beam. The settings and curves are written
        /// into the reinforcement issue of the given project, which is changed in place and still
        /// holds them after the method returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BeamReinforcementData CalcMultispanBeamReinforcement(ProjectData projectData, BeamStaticData beamStaticData, BeamParametersData beamParametersData)
        {
            // data is the same object as projectData, so every write through data or issue changes
            // the caller's project.
            ProjectData data;
            BeamDesignData inputData;
            BeamReinforcementData beamReinforcementData;
            Envelope momentRSLS;
            Envelope momentRULS;
            bool moreCases;
            int numCase;
            CalculationGroup calcGroup;

            ReinforcementBundle issue;     //to simplify writing
            data = projectData;
            // Design is set to load-driven with a manual envelope, so the calculation below uses
            // the curves filled in this method; it designs both the bending and the shear
            // reinforcement, because the result takes the rods, sections and stirrup zones.
            data.Issue.Reinforcement.DesignType = ReinforcementDesignType.Loads;
            data.Issue.Reinforcement.ReinforcementType = ReinforcementDesignType.BendingMoment | ReinforcementDesignType.VerticalForce;
            data.Issue.Reinforcement.EnvelopeType = BeamEnvelopeType.Manual;
            // inputData supplies the beam length and the supports used for cutting the envelopes
            // below.
            inputData = (BeamDesignData)projectData.Issue.MultispanBeam.DesignData.CloneBaseData();

            // issue is the same object as data.Issue.Reinforcement, so the results read back at
            // the end come from what Calculate left on it.
            issue = data.Issue.Reinforcement;
            issue.Length = (DataCell)inputData.Length;
            issue.Case.ConsiderSelfWeight = beamParametersData.ConsiderSelfWeight;
            issue.ReinforcementDraw.Step = beamParametersData.Step;

            //setting ShearForceData
            issue.VerticalForce.Arrangement = beamParametersData.ExtremeStirrupsArrangement;
            issue.VerticalForce.SpacingIncrement = (DataCell)beamParametersData.SpacingIncrement;
            issue.VerticalForce.OverrideMinimumReinforcement = beamParametersData.OverrideMinimumReinforcement;
            issue.VerticalForce.MinimumReinforcement = (DataCell)beamParametersData.MinimumReinforcement;
            issue.VerticalForce.Shear.NumberOfArms = beamParametersData.NumberOfStirrupArms;
            issue.VerticalForce.Shear.CtgTheta = (DataCell)beamParametersData.CtgTheta;

            //composing Bending Moment
            issue.BendingMoment.LongTermParticipation = (DataCell)beamParametersData.LongTermParticipation;
            issue.BendingMoment.ShiftMomentCurve = beamParametersData.ShiftMomentCurve;
            issue.BendingMoment.IncludeMinimumReinforcement = beamParametersData.IncludeMinimumReinforcement;
            issue.BendingMoment.UseCrackRestriction = beamParametersData.UseCrackRestriction;

            if (beamParametersData.DesignOnEdgeMoments)
            {
                // The envelopes are cut at the supports only when the design is on the edge
                // moments. Otherwise the static envelopes are used as they are.
                momentRULS = ListCutterCalculator.Calculate(beamStaticData.BendingMomentEnvelopeUls, inputData.Supports);
                momentRSLS = ListCutterCalculator.Calculate(beamStaticData.BendingMomentEnvelopeSls, inputData.Supports);
            }
            else
            {
                momentRULS = beamStaticData.BendingMomentEnvelopeUls;
                momentRSLS = beamStaticData.BendingMomentEnvelopeSls;
            }

            // Each curve is cleared before it is filled, so no points from an earlier run remain.
            // A point takes X and Y from the positive branch and only Y from the negative branch
            // at the same index, so the negative branch needs at least as many points. For
            // example, positive (2.0, 35) with negative (2.0, -12) gives a point at x 2.0 holding
            // 35 and -12.
            issue.BMCurveSLS.Points.Items.Clear();
            for (int i = 0; i < momentRSLS.Positive.Count; i++)
            {
                issue.BMCurveSLS.Add(new MinMaxPoint(momentRSLS.Positive[i].X, momentRSLS.Positive[i].Y, momentRSLS.Negative[i].Y));
            }

            issue.BMCurveULS.Points.Items.Clear();
            for (int i = 0; i < momentRULS.Positive.Count; i++)
            {
                issue.BMCurveULS.Add(new MinMaxPoint(momentRULS.Positive[i].X, momentRULS.Positive[i].Y, momentRULS.Negative[i].Y));
            }

            // The shear curve is always built from the static ULS shear envelope as it is, even
            // when DesignOnEdgeMoments cut the moment envelopes.
            issue.VFCurve.Points.Items.Clear();
            for (int i = 0; i < beamStaticData.ShearForceEnvelopeUls.Positive.Count; i++)
            {
                issue.VFCurve.Add(new MinMaxPoint(beamStaticData.ShearForceEnvelopeUls.Positive[i].X, beamStaticData.ShearForceEnvelopeUls.Positive[i].Y, beamStaticData.ShearForceEnvelopeUls.Negative[i].Y));
            }

            // Calculate works on data.Issue and runs the calculation of its group, here the beam
            // reinforcement; the issue's own group is restored afterwards. A false result stops
            // the method before any partial results are returned.
            calcGroup = data.Issue.CalcGroup;
            data.Issue.CalcGroup = CalculationGroup.Reinforcement;
            moreCases = Calculate(data, out numCase);
            data.Issue.CalcGroup = calcGroup;

            // Only a false return from Calculate leads here.
            if ((moreCases != true))
                throw new Exception("The calculation of the load cases could not be performed.");

            // ToList builds new lists, so later changes to the issue's collections don't change
            // these lists, though the items in them are the same objects.
            beamReinforcementData = new BeamReinforcementData();
            beamReinforcementData.RodList = System.Linq.Enumerable.ToList(issue.ReinforcementDraw.MainRodDataCollection.Items);
            beamReinforcementData.SectionList = System.Linq.Enumerable.ToList(issue.BendingMoment.SectionList.Items);
            beamReinforcementData.ZoneList = System.Linq.Enumerable.ToList(issue.VerticalForce.ZoneList.Items);
            // The DataCell values are cast to double, so the result holds plain numbers.
            beamReinforcementData.ExtremeStirrupsPosition = (double)issue.VerticalForce.ExtremeStirrupsPosition;
            beamReinforcementData.Crd = (double)issue.VerticalForce.Shear.Crd;
            return beamReinforcementData;
        }

        /// <summary>
        /// Calculation of deflection
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CalculateDeflectionWithCrack(ProjectData data, BeamDesignData inputData, BeamReinforcementData beamReinforcementData, BeamStaticData beamStaticData,
            bool considerSelfWeight, double gammaG = 0)
        {

            double concreteEquivalent;
            double minimalMoment;
            double elasticModulus;
            // A new generator and calculator are created on each call, so no state is kept between
            // calls.
            var generator = new DiscretizationGenerator();
            var staticCalculation = new LinearStaticCalculator();
            var section = SectionParametersCalculator.Calculate(data.Element);

            ReinforcementSection activeSection;
            ReinforcementSection criticalSection;
            List<CrackResultsForProvidedReinforcementArea> beamCrackLst;

            // The concrete equivalent is stored on the current analysis and also kept locally for
            // every SetData call in the loop.
            data.Issue.Analysis.Current.ConcreteEquivalent = concreteEquivalent = ComputeConcreteEquivalent(data);

            minimalMoment = 0;
            criticalSection = new ReinforcementSection();
            // beamCrackLst is read at the same index as SectionList, so it needs at least one
            // entry per section.
            beamCrackLst = beamReinforcementData.CrackResultForProvidedReinfo;

            #region Cracks Result By Moment Envelope
            if (beamReinforcementData.SectionList.Count > 0)
            {
                for (int i = 0; i < beamReinforcementData.SectionList.Count; i++)
                {
                    activeSection = beamReinforcementData.SectionList[i];
                    // minimalMoment stays 0 throughout this loop, so criticalSection ends up as
                    // the latest section with a characteristic moment above zero. Until one is
                    // found, it is an empty new ReinforcementSection.
                    if (minimalMoment < (double)activeSection.Mk1)
                        criticalSection = activeSection;

                    // If the SLS envelope has no points at all, the crack step is skipped and
                    // this section's Result fields keep their previous values.
                    if ((beamStaticData.BendingMomentEnvelopeSls.Positive.Count == 0) && (beamStaticData.BendingMomentEnvelopeSls.Negative.Count == 0))
                        continue;

                    // SetData gets the section being processed, the current critical section and
                    // the crack list; entry i of that list is read right after it.
                    SetData(data, concreteEquivalent, criticalSection, beamCrackLst, activeSection);
                    activeSection.Result.MaxCracksWidth = (DataCell)beamCrackLst[i].ResultForPositiveMoment.CrackWidth;
                    activeSection.Result.MaxCracksWidthNegative =(DataCell) beamCrackLst[i].ResultForNegativeMoment.CrackWidth;
                    activeSection.Result.McNegative = (DataCell)beamCrackLst[i].ResultForNegativeMoment.CriticalMoment;
                    // MkPositive is taken straight from the section's Mk1, not from the crack
                    // results.
                    activeSection.Result.MkPositive = activeSection.Mk1;
                    activeSection.Result.StressInAs1Positive = (DataCell)beamCrackLst[i].ResultForPositiveMoment.StressInAs1;
                    activeSection.Result.StressInAs2Positive = (DataCell)beamCrackLst[i].ResultForPositiveMoment.StressInAs2;
                    activeSection.Result.StressInAs1Negative = (DataCell)beamCrackLst[i].ResultForNegativeMoment.StressInAs1;
                    activeSection.Result.StressInAs2Negative = (DataCell)beamCrackLst[i].ResultForNegativeMoment.StressInAs2;
                }
            }
            #endregion

            // With UseCreepCoefficientForSLS set, the modulus comes from
            // ComputeEffectiveModulusWithCreep; otherwise it is E_cm of the selected concrete.
            elasticModulus = data.Element.UseCreepCoefficientForSLS ? ComputeEffectiveModulusWithCreep(data) : (double)data.Element.ConcreteMaterial.Selected.E_cm;
            // Self-weight enters the model only through considerSelfWeight, gammaG (0 unless
            // given) and the material's self-weight.
            var discretizationData = generator.GenerateInputDataToFEM(inputData, elasticModulus, section, considerSelfWeight, gammaG, (double)data.Element.ConcreteMaterial.Selected.SelfWeight);

            var tmpDeformations = staticCalculation.Calculate(DivisionsPerSpan, discretizationData, inputData.Supports);

            if (inputData.Cases.Count > 0)
            {
                for (int i = 0; i < inputData.Cases.Count; i++)
                {
                    // Only SLS design cases and simple cases take the new diagrams; every other
                    // case keeps what DeflectionDiagrams already held. Both lists are read at the
                    // case index, so each needs an entry for every case.
                    if (((inputData.Cases[i].CaseType == LoadCaseType.SLS) && (inputData.Cases[i].CaseExType == LoadCaseExType.DesignCase)) ||
                        (inputData.Cases[i].CaseExType == LoadCaseExType.SimpleCase))
                    {
                        beamStaticData.DeflectionDiagrams[i] = tmpDeformations.DeflectionDiagrams[i];
                    }
                }
            }

            //to calc combinations
            beamStaticData.DeflectionDiagramsFromCombinations = ConectedDiagramCalculator.CalculateForCombinations(beamStaticData.Combinations, beamStaticData.DeflectionDiagrams);

            // This runs last because it reads both DeflectionDiagrams and
            // DeflectionDiagramsFromCombinations, which are set just above.
            CalculateIteratedStep(beamStaticData, inputData);
        }

        /// <summary>
        /// Turns deflection diagrams into span deflections in three ways: for each case alone, for
        /// each combination alone, and pooled by load type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CalculateIteratedStep(BeamStaticData beamStaticData, BeamDesignData inputData)
        {
            List<List<Point>> diagrams;
            List<List<Point>> deflectionSLS = new List<List<Point>>();
            List<List<Point>> deflectionCHQP = new List<List<Point>>();

            #region for setting correctly SpanDeflection2
            // Cases of type SLS go into deflectionSLS and every other type into deflectionCHQP.
            // DeflectionDiagrams needs an entry for each case.
            for (int i = 0; i < inputData.Cases.Count; i++)
            {
                if (inputData.Cases[i].CaseType == LoadCaseType.SLS)
                    deflectionSLS.Add(beamStaticData.DeflectionDiagrams[i]);
                else
                    deflectionCHQP.Add(beamStaticData.DeflectionDiagrams[i]);
            }

            // Combinations are split the same way by their Type and added after the cases, so each
            // pool holds its cases first.
            for (int i = 0; i < beamStaticData.Combinations.Count; i++)
            {
                if (beamStaticData.Combinations[i].Type == LoadCaseType.SLS)
                    deflectionSLS.Add(beamStaticData.DeflectionDiagramsFromCombinations[i]);
                else
                    deflectionCHQP.Add(beamStaticData.DeflectionDiagramsFromCombinations[i]);
            }
            #endregion

            // SpanDeflectionCalculator.Calculate takes a list of diagrams, so each diagram is
            // wrapped in a list of one. With three diagrams, Deflection gets three lists, one per
            // diagram, each computed over inputData.Spans.
            beamStaticData.Deflection = new List<List<SpanDeflection>>(beamStaticData.DeflectionDiagrams.Count);
            for (int i = 0; i < beamStaticData.DeflectionDiagrams.Count; i++)
            {
                diagrams = new List<List<Point>>(1);
                diagrams.Add(beamStaticData.DeflectionDiagrams[i]);
                beamStaticData.Deflection.Add(SpanDeflectionCalculator.Calculate(diagrams, inputData.Spans));
            }

            // Same as above for the combination diagrams; the capacity matches their count.
            beamStaticData.DeflectionFromCombinations = new List<List<SpanDeflection>>(beamStaticData.DeflectionDiagramsFromCombinations.Count);
            for (int i = 0; i < beamStaticData.DeflectionDiagramsFromCombinations.Count; i++)
            {
                diagrams = new List<List<Point>>(1);
                diagrams.Add(beamStaticData.DeflectionDiagramsFromCombinations[i]);
                beamStaticData.DeflectionFromCombinations.Add(SpanDeflectionCalculator.Calculate(diagrams, inputData.Spans));
            }

            // Each call here gets every diagram of its pool at once, where the loops above passed
            // one at a time. The non-SLS pool fills DeflectionUls and the SLS pool fills
            // DeflectionSls.
            beamStaticData.DeflectionUls = SpanDeflectionCalculator.Calculate(deflectionCHQP, inputData.Spans);
            beamStaticData.DeflectionSls = SpanDeflectionCalculator.Calculate(deflectionSLS, inputData.Spans);
        }
    }
}
