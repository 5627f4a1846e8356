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
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BeamReinforcementData CalcMultispanBeamReinforcement(ProjectData projectData, BeamStaticData beamStaticData, BeamParametersData beamParametersData)
        {
            ProjectData data;
            BeamDesignData inputData;
            BeamReinforcementData beamReinforcementData;
            Envelope momentRSLS;
            Envelope momentRULS;
            bool moreCases;
            int numCase;

            ReinforcementBundle issue;     //to simplify writing
            data = (ProjectData)projectData;
            // Design is set to load-driven with a manual envelope, so the calculation below uses
            // the curves filled in this method.
            data.Issue.AddCalcGroup(CalculationGroup.Reinforcement);
            data.Issue.Reinforcement.DesignType = ReinforcementDesignType.Loads;
            data.Issue.Reinforcement.EnvelopeType = BeamEnvelopeType.Manual;
            inputData = (BeamDesignData)projectData.Issue.MultispanBeam.CloneBaseData();

            issue = data.Issue.Reinforcement;
            issue.BeamLength = (DataCell)inputData.TotalLength;
            issue.BeamParameters.ConsiderSelfWeight = beamParametersData.ConsiderSelfWeight;
            issue.DrawData.Step = beamParametersData.IterationStep;

            //setting ShearForceData
            issue.VerticalForce.MaxAreaRatio = (DataCell)beamParametersData.ShearForceMaximumReinforcingAreaOfConcreteWorkingArea;
            issue.VerticalForce.ExtremeStirrupsArrangement = beamParametersData.ExtremeStirrupsArrangement;
            issue.VerticalForce.IncreasingStep = (DataCell)beamParametersData.SpacingIncrement;
            issue.VerticalForce.Stirrups.ConcreteCover = (DataCell)beamParametersData.ConcreteCoverOfStirrups;
            issue.VerticalForce.Stirrups.Spacing.Maximum = beamParametersData.ShearForceMaximumDistanceBetweenStirrups;
            issue.VerticalForce.Stirrups.MaximumDiameter = beamParametersData.MaximumStirrupsDiameter;
            issue.VerticalForce.MinArea = beamParametersData.ShearForceMinimumRodArea;
            issue.VerticalForce.MinimumReinforcement = (DataCell)beamParametersData.ShearForceMinimumStirrupsSpacing;

            //composing Bending Moment
            issue.BendingMoment.MinArea = beamParametersData.BendingMomentMinimumRodArea;
            issue.BeamParameters.AdditionalIterationSteps = beamParametersData.AdditionalIterationSteps;
            issue.BeamParameters.ConcreteStrength = (DataCell)beamParametersData.ConcreteStrength;

            if (beamParametersData.CutEnvelopesAtSupports)
            {
                // The envelopes are cut at the supports only when CutEnvelopesAtSupports is set.
                // Otherwise the static envelopes are used as they are.
                momentRULS = ListCutterCalculator.Calculate(beamStaticData.MomentEnvelopeULS, inputData.Supports);
                momentRSLS = ListCutterCalculator.Calculate(beamStaticData.MomentEnvelopeSLS, inputData.Supports);
            }
            else
            {
                momentRULS = beamStaticData.MomentEnvelopeULS;
                momentRSLS = beamStaticData.MomentEnvelopeSLS;
            }

            // Each curve is cleared first, so repeated calls replace the points instead of
            // appending to them.
            issue.BMCurveSLS.Points.Items.Clear();
            for (int i = 0; i < momentRSLS.Positive.Count; i++)
            {
                // Positive and Negative are read at the same index, so both envelope sides must
                // have the same point count and order. The X coordinate comes from the positive
                // side only.
                issue.BMCurveSLS.AddPoint(new MinMaxPoint(momentRSLS.Positive[i].X, momentRSLS.Positive[i].Y, momentRSLS.Negative[i].Y));
            }

            issue.BMCurveULS.Points.Items.Clear();
            for (int i = 0; i < momentRULS.Positive.Count; i++)
            {
                issue.BMCurveULS.AddPoint(new MinMaxPoint(momentRULS.Positive[i].X, momentRULS.Positive[i].Y, momentRULS.Negative[i].Y));
            }

            issue.VFCurve.Points.Items.Clear();
            for (int i = 0; i < beamStaticData.ShearForceEnvelopeUls.Positive.Count; i++)
            {
                issue.VFCurve.AddPoint(new MinMaxPoint(beamStaticData.ShearForceEnvelopeUls.Positive[i].X, beamStaticData.ShearForceEnvelopeUls.Positive[i].Y, beamStaticData.ShearForceEnvelopeUls.Negative[i].Y));
            }

            // Calculate works on data.Issue. A false result stops the method before any partial
            // results are returned.
            moreCases = Calculate(data, out numCase);

            if ((moreCases != true))
                throw new Exception("The calculation of the load cases could not be performed.");

            beamReinforcementData = new BeamReinforcementData();
            // The lists are copied out of the issue collections into new List instances.
            beamReinforcementData.RodList = System.Linq.Enumerable.ToList(issue.DrawData.Rods.Items);
            beamReinforcementData.SectionList = System.Linq.Enumerable.ToList(issue.BendingMoment.Sections.Items);
            beamReinforcementData.ZoneList = System.Linq.Enumerable.ToList(issue.VerticalForce.Zones.Items);
            beamReinforcementData.ExtremeStirrupsPosition = (double)issue.VerticalForce.ExtremeStirrupsPosition;
            beamReinforcementData.ConcreteCoverOfStirrups = (double)issue.VerticalForce.Stirrups.ConcreteCover;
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
            var generator = new DiscretizationGenerator();
            var staticCalculation = new LinearStaticCalculator();
            var section = data.Element.Section;

            ReinforcementSection activeSection;
            ReinforcementSection criticalSection;
            List<CrackResultsForProvidedReinforcementArea> beamCrackLst;

            // The value is stored both on the issue and in the local used by the crack checks.
            data.Element.Issue.AllCalcType.ConcreteEquivalent = concreteEquivalent = ComputeConcreteEquivalent(data);

            minimalMoment = 0;
            criticalSection = new ReinforcementSection();
            beamCrackLst = data.Issue.MultispanBeam.CrackResultForProvidedReinfo;

            #region Cracks Result By Moment Envelope
            if (beamReinforcementData.SectionList.Count > 0)
            {
                for (int i = 0; i < beamReinforcementData.SectionList.Count; i++)
                {
                    activeSection = beamReinforcementData.SectionList[i];
                    // minimalMoment stays 0 throughout this loop, so criticalSection ends up as
                    // the latest section with a moment above zero. Until one is found, it is an
                    // empty new ReinforcementSection.
                    if (minimalMoment < (double)activeSection.Moment)
                        criticalSection = activeSection;

                    // If the SLS envelope has no extremes at all, the crack step is skipped and
                    // this section's Result fields keep their previous values.
                    if ((beamStaticData.MomentEnvelopeSLS.PositiveExtremes.Count == 0) && (beamStaticData.MomentEnvelopeSLS.NegativeExtremes.Count == 0))
                        continue;

                    KCDECCFLKJOKFNOMPNBAIGEPIEJAJLHOLMNG(data, concreteEquivalent, criticalSection, beamCrackLst, activeSection);
                    // beamCrackLst is indexed in step with SectionList, so it must hold at least
                    // one entry per section, in the same order.
                    activeSection.Result.MaxCracksWidthPositive = (DataCell)beamCrackLst[i].PositiveSide.Wk;
                    activeSection.Result.MaxCracksWidthNegative =(DataCell) beamCrackLst[i].CriticalSide.Wk;
                    activeSection.Result.SigmaC = (DataCell)beamCrackLst[i].PositiveSide.SigmaC;
                    activeSection.Result.CriticalDisplacement = (DataCell)beamCrackLst[i].CriticalSide.CriticalMoment;
                    activeSection.Result.Moment = activeSection.Moment;
                    activeSection.Result.Position = activeSection.Position;
                    // The comparison is strict, so a crack width exactly equal to WkMaximum gives
                    // "NOK".
                    activeSection.Result.IsMaxCrackWidthNegativeOk = ((double)activeSection.Result.MaxCracksWidthNegative < (double)activeSection.Result.WkMaximum ? "OK" : "NOK");
                    // MaxStress is compared by absolute value, so compressive and tensile stress
                    // are checked against the same limit.
                    activeSection.Result.IsStressInAs2NegativeOk = (System.Math.Abs((double)activeSection.Result.MaxStress) < (double)activeSection.Result.StressLimit ? "OK" : "NOK");
                    activeSection.Result.StressInAs1Positive = (DataCell)beamCrackLst[i].PositiveSide.SigmaS1;
                    activeSection.Result.StressInAs2Positive = (DataCell)beamCrackLst[i].PositiveSide.SigmaS;
                    activeSection.Result.StressInAs1Negative = (DataCell)beamCrackLst[i].CriticalSide.SigmaS1;
                    activeSection.Result.StressInAs2Negative = (DataCell)beamCrackLst[i].CriticalSide.SigmaS;
                }
            }
            #endregion

            // With creep considered, a separately computed modulus replaces E_cm for the FEM
            // model.
            elasticModulus = data.Element.ConsiderCreep ? LOOHJHOHIKEGLOMDHBHFGNNFACHIGIIEEPCK(data) : (double)data.Element.Material.Selected.E_cm;
            var discretizationData = generator.GenerateInputDataToFEM(inputData, elasticModulus, section, considerSelfWeight, gammaG, data.Element.Material.Selected.Fstrings);

            var tmpDeformations = staticCalculation.Calculate(EIJEIJMKLINKDLBMMCFDMHIFBBJELCLBGOPM, discretizationData, inputData.Supports);

            if (inputData.Cases.Count > 0)
            {
                for (int i = 0; i < inputData.Cases.Count; i++)
                {
                    // Only standard SLS cases and additional-load cases get their diagram replaced
                    // by the new calculation. All other cases keep the diagram already stored at
                    // that index.
                    if (((inputData.Cases[i].Type == LoadCaseType.SLS) && (inputData.Cases[i].CaseType3D == LoadCaseExType.Standard)) ||
                        (inputData.Cases[i].CaseType3D == LoadCaseExType.AdditionalLoad))
                    {
                        // The indexes of DeflectionDiagrams and the FEM result must match the
                        // order of inputData.Cases.
                        beamStaticData.DeflectionDiagrams[i] = tmpDeformations.DeflectionDiagrams[i];
                    }
                }
            }

            //to calc combinations
            beamStaticData.DeflectionDiagramsFromCombinations = ConectedDiagramCalculator.CalculateForCombinations(beamStaticData.Combinations, beamStaticData.DistancesIterationStep);

            // This must run after the combination diagrams are rebuilt, because it reads
            // DeflectionDiagramsFromCombinations.
            CalculateIteratedStep(beamStaticData, inputData);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CalculateIteratedStep(BeamStaticData beamStaticData, BeamDesignData inputData)
        {
            List<List<Point>> diagrams;
            List<List<Point>> deflectionSLS = new List<List<Point>>();
            List<List<Point>> deflectionCHQP = new List<List<Point>>();

            #region for setting correctly SpanDeflection2
            for (int i = 0; i < inputData.Cases.Count; i++)
            {
                // Any case that is not SLS goes into the CHQP group. The grouped lists are built
                // from the cases first and then from the combinations.
                if (inputData.Cases[i].Type == LoadCaseType.SLS)
                    deflectionSLS.Add(beamStaticData.DeflectionDiagrams[i]);
                else
                    deflectionCHQP.Add(beamStaticData.DeflectionDiagrams[i]);
            }

            for (int i = 0; i < beamStaticData.Combinations.Count; i++)
            {
                if (beamStaticData.Combinations[i].Type == LoadCaseType.SLS)
                    deflectionSLS.Add(beamStaticData.DeflectionDiagramsFromCombinations[i]);
                else
                    deflectionCHQP.Add(beamStaticData.DeflectionDiagramsFromCombinations[i]);
            }
            #endregion

            // Each case gets its own span deflection list, calculated from a one-element diagram
            // list.
            beamStaticData.DeflectionFromCases = new List<List<SpanDeflection>>(beamStaticData.DeflectionDiagrams.Count);
            for (int i = 0; i < beamStaticData.DeflectionDiagrams.Count; i++)
            {
                diagrams = new List<List<Point>>(1);
                diagrams.Add(beamStaticData.DeflectionDiagrams[i]);
                beamStaticData.DeflectionFromCases.Add(SpanDeflectionCalculator.Calculate(diagrams, inputData.Spans));
            }

            beamStaticData.DeflectionFromCombinations = new List<List<SpanDeflection>>(beamStaticData.DeflectionDiagramsFromCombinations.Count);
            for (int i = 0; i < beamStaticData.DeflectionDiagramsFromCombinations.Count; i++)
            {
                diagrams = new List<List<Point>>(1);
                diagrams.Add(beamStaticData.DeflectionDiagramsFromCombinations[i]);
                beamStaticData.DeflectionFromCombinations.Add(SpanDeflectionCalculator.Calculate(diagrams, inputData.Spans));
            }

            // These two grouped results combine every diagram of their type. For example, two SLS
            // cases and one SLS combination give three diagrams in deflectionSLS.
            beamStaticData.DeflectionCHQP = SpanDeflectionCalculator.Calculate(deflectionCHQP, inputData.Spans);
            beamStaticData.DeflectionSLS = SpanDeflectionCalculator.Calculate(deflectionSLS, inputData.Spans);
        }
    }
}
