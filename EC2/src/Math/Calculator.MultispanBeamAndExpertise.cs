/*
 * Runs two calculations on a ProjectData and stores their results in its Issue data. The
 * multi-span beam path runs static analysis first, then reinforcement and then cracked deflection,
 * and marks the beam as calculated. The expertise path takes its material strengths from the
 * project element and validates the section shape and rods. It then hands off to CalcExpertise.
 * CalcExpertise runs the ULS and SLS checks, flags SLS stresses over the allowed limits and
 * returns one result list ordered like the loads.
 */
using System;
using System.Windows;
using BraveRex.Data;
using EC2.Data;
using EC2.Data.MultispanBeam;
using EC2.Data.Expertise;
using EC2.Calculation.Expertise;
using System.Collections.Generic;
using System.Linq;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Method that calculates spans in the multi-span beam
        /// </summary>
        public static void
        CalcConcreteBeams(ProjectData proj)
        {   
            // These self-weight settings are read once and passed to both the static and the
            // deflection step, so both steps use the same loading.
            bool ConsiderSelfWeight = proj.Issue.MultispanBeam.ParametersData.ConsiderSelfWeight;
            double SelfWeightGamma = proj.Issue.MultispanBeam.ParametersData.SelfWeightGamma;

            // when there are no cases it can break so skip it   
            if (proj.Issue.MultispanBeam.DesignData.Cases.Count > 0)
            {
                //static data calculation
                BeamStaticData staticData = Calculator.CalcMultispanBeamStatic(proj.Issue.MultispanBeam.DesignData, proj.Element, proj.General, ConsiderSelfWeight, SelfWeightGamma);
                if (staticData != null)
                {
                    // The reinforcement is stored on proj before the deflection call, which reads
                    // it back from proj, so these two steps must stay in this order.
                    proj.Issue.MultispanBeam.ReinforcementData = Calculator.CalcMultispanBeamReinforcement(proj, staticData, proj.Issue.MultispanBeam.ParametersData);
                    // calculate deflections
                    Calculator.CalculateDeflectionWithCrack(proj, proj.Issue.MultispanBeam.DesignData, proj.Issue.MultispanBeam.ReinforcementData, staticData, ConsiderSelfWeight, SelfWeightGamma);
                    //bundling
                    proj.Issue.MultispanBeam.StaticData = staticData;
                    // The flag is set only when cases exist and the static data is not null;
                    // otherwise the earlier results and flag stay as they were.
                    proj.Issue.MultispanBeam.IsCalculated = true;
                }
            }
        }

        /// <summary>
        /// Method that calculates expertise
        /// </summary>
        public static void
        CalcConcreteBeamsExpertise(ProjectData proj)
        {
            // The steel modulus that the concrete equivalent divides is read with the materials.
            GetMaterialsData(proj);
            double alphaE = Calculator.ComputeConcreteEquivalent(proj);
            BraveRex.Data.Material concrete = proj.Element.ConcreteMaterial.SelectedClone;
            CalculationData CalculationParameters = proj.Element.Calculation;
            // For example, AlphaCC 1.0, fck 30 and SafetyC 1.5 give fcd 20, and 500 / 1.15 gives
            // fyd ≈ 434.8, so plasticFactor ≈ 434.8 / 20 − 1 ≈ 20.7.
            double fcd = (double)CalculationParameters.AlphaCC * (double)concrete.Resistance / (double)CalculationParameters.SafetyC;
            double fyd = ((double)proj.Element.MainBarsMaterial.Selected.Resistance / (double)CalculationParameters.SafetyS);
            double fctk005 = (double)concrete.f_ctk005;
            double plasticFactor = fyd / fcd - 1d;

            // An invalid outline or rods outside the shape stop the calculation with an exception.
            // Cover and spacing problems only show a blocking message box, and the calculation
            // then goes on.
            if (proj.Issue.Expertise.DesignData.AreVerticesValid == false)
                throw new System.Exception(Properties.Resources.WrongSectionShape);
            if (proj.Issue.Expertise.DesignData.AreRodsInShape == false)
                throw new System.Exception(Properties.Resources.WrongRodsArrangement);
            if (proj.Issue.Expertise.DesignData.AreRodsInCover == false)
                MessageBox.Show(Properties.Resources.RodsOutsideCover);
            if (proj.Issue.Expertise.DesignData.AreRodsToClose == true)
                MessageBox.Show(Properties.Resources.RodsAreTooClose);

            // The previous results are replaced and the flag is set only when none of the checks
            // above threw.
            proj.Issue.Expertise.ResultsData = Calculator.CalcExpertise(proj.Issue.Expertise.DesignData, proj.Issue.Expertise.ParametersData, alphaE, plasticFactor, concrete, fcd, fyd, fctk005);
            proj.Issue.Expertise.IsCalculated = true;
        }

        /// <summary>
        /// Checks the existing section under each of its loads: ULS loads with the plastic stress
        /// block, SLS loads with the stresses of phases I and II against the allowed stresses of
        /// the parameters. One result per load, in the order of the loads.
        /// </summary>
        public static ExpertiseResultsData CalcExpertise(ExpertiseDesignData designData, ExpertiseParametersData parametersData, double alphaE, double plasticFactor, BraveRex.Data.Material concrete, double fcd, double fyd, double fctk005)
        {
            List<ULSCalculationExpertiseResults> ulsResults = new ULSCalculationExpertise().CalculateExpertiseULS(designData, plasticFactor, fcd, fyd);
            List<SLSCalculationExpertiseResults> slsResults = new SLSCalculationExpertise().CalculateExpertiseSLS(designData, parametersData, alphaE, Es, concrete, 0d, fyd);
            // Tension in the concrete is positive and is compared with fctk,0.05, compression with fck.
            double maxPositive = parametersData.MaxPositiveStressInConcreteRatio * fctk005;
            // For example, a ratio of 0.6 with fck 30 gives a limit of 18. A vertex at −18 is
            // negated to 18, which is not over 18, so it is not flagged, because the comparison is
            // strict.
            double maxNegative = parametersData.MaxNegativeStressInConcreteRatio * (double)concrete.Resistance;
            foreach (SLSCalculationExpertiseResults sls in slsResults)
            {
                foreach (ResultForVertices vertex in sls.ResultsForVerticesInPhaseI)
                {
                    // The flag is overwritten on every run, so turning both concrete checks off
                    // clears any earlier flags.
                    vertex.IsExceededMaximumAllowableStress = (parametersData.CheckMaxPositiveStressInConcrete && vertex.Stress > maxPositive)
                        || (parametersData.CheckMaxNegativeStressInConcrete && -vertex.Stress > maxNegative);
                }
                // Rods in both phases are checked against the absolute stress, so tension and
                // compression share one limit.
                foreach (ResultsForRod rod in sls.ResultsForRodsInPhaseI.Concat(sls.ResultsForRodsInPhaseII))
                {
                    rod.IsExceededMaximumAllowableStress = parametersData.CheckMaxAbsoluteStressInSteel && System.Math.Abs(rod.Stress) > parametersData.MaxAbsoluteStressInSteel;
                }
            }

            ExpertiseResultsData results = new ExpertiseResultsData();
            // Separate counters interleave the two lists in load order. For example, ULS, SLS, ULS
            // gives uls[0], sls[0], uls[1]. The ULS list is indexed without a bound check, so it
            // must hold one entry per ULS load.
            int ulsIndex = 0, slsIndex = 0;
            foreach (var load in designData.Loads)
            {
                // Any case type other than ULS takes the SLS branch.
                if (load.CaseType == LoadCaseType.ULS)
                    results.ExpertiseResults.Add(ulsResults[ulsIndex++]);
                else if (slsIndex < slsResults.Count)
                    results.ExpertiseResults.Add(slsResults[slsIndex++]);
            }
            // This can hold fewer results than there are loads when the SLS list is shorter than
            // the number of non-ULS loads.
            return results;
        }
    }
}
