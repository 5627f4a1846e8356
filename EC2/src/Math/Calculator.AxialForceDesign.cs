/*
 * Sizes the reinforcement of an axial-force member. Each valid ULS load case gets a steel area
 * from its normal force, which is then raised to a minimum area before bar counts and
 * reinforcement ratios are worked out. The critical ULS case then feeds a stress and crack check
 * for every SLS case. The governing case's results are copied into the current calculation data.
 * Helpers cover shrinkage strain, clearing deflection results, turning bar counts back into areas,
 * crack width, and applying a minimum area to an SLS case.
 */
using EC2.Data;
using BraveRex.Data;
using System;
using System.Collections.ObjectModel;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// RH is taken as a fraction, since RH_0 is 1. For example, RH = 0.5 gives beta_RH = 1.55 ×
        /// (1 − 0.125) ≈ 1.356. The strength term decays exponentially with f_cm / 10.
        /// </summary>
        private static double CalcDryingShrinkageStrain(double f_cm, double RH)
        {
            double alpha_ds1 = 4;
            double alpha_ds2 = 0.12;
            double f_cmo = 10;
            double RH_0 = 1;
            double beta_RH = 1.55 * (1 - System.Math.Pow(RH / RH_0, 3));
            return 0.85 * ((220 + 110 * alpha_ds1) * System.Math.Exp(-alpha_ds2 * f_cm / f_cmo)) * 1e-6 * beta_RH;
        }

        /// <summary>
        /// Writing NaN marks the deflection, maximum deflection and moment as having no value, and
        /// the issue is flagged as not calculated.
        /// </summary>
        private static void ResetDeflection(ProjectData data)
        {
            DeflectionData deflection = data.Issue.Deflection.Current;
            double value = double.NaN;
            deflection.Deflection = value;
            deflection.MaxDeflection = value;
            deflection.Case.Load.M = value;
            data.Issue.IsCalculated = false;
        }

        public static void DesignCalcAxialForce(ProjectData data)
        {
            // The general design pass and both refreshes run before the shape is cloned, so the
            // area below is read after they have updated the data.
            CalculateDesign(data, null);
            data.Issue.Current.Current.Refresh();
            data.Issue.Element.ShapeData.Refresh();
            ElementData e = data.Element;

            ShapeSettings shapeSettings = (ShapeSettings)e.ShapeData.CloneBaseData();
            AllCalcTypeData allCalcTypeData = data.Issue.Current.Current;
            double A_c = shapeSettings.Area;
            bool isBarForceCalculated = allCalcTypeData.IncludeMinimumReinforcement;
            bool useEnvelope = allCalcTypeData.UseCrackRestriction;
            uint reinforcementFlags = allCalcTypeData.Shear.NumberOfArms;

            Collection<LoadCase> ulsCases = GetValidLoadCases(data, LoadCaseType.ULS);
            foreach (LoadCase ulsCase in ulsCases)
            {
                // Acc is zero for tension (N > 0); under compression it equals the area just
                // computed from N.
                ulsCase.Area.As = ULSDesignCalcAxialForce((double)ulsCase.Load.N, A_c);
                ulsCase.Area.Acc = ulsCase.Load.N.Value > 0 ? 0 : ulsCase.Area.As.Value;
                double minimumAs = MinimumReinforcementArea(data, ulsCase);
                // The minimum reinforcement area acts as a floor: a computed 300 against a minimum
                // of 450 stores 450.
                ulsCase.Area.As = System.Math.Max(ulsCase.Area.As.Value, minimumAs);
                CalcNumRods(e, ulsCase, isBarForceCalculated, reinforcementFlags);
                CalcRoAndAsMaxMin(data, isBarForceCalculated, ulsCase);
            }
            // The critical ULS case is picked using the section type. It stays the governing case
            // when there are no SLS cases.
            LoadCase governingUlsCase = GetCriticalLoadCase(ulsCases, shapeSettings.SectionType);
            LoadCase governingCase = governingUlsCase;

            Collection<LoadCase> slsCases = GetValidLoadCases(data, LoadCaseType.SLS);
            if (slsCases.Count > 0)
            {
                foreach (LoadCase slsCase in slsCases)
                {
                    // Every SLS check starts from the reinforcement of the single governing ULS
                    // case.
                    StressAndCrack stressAndCrck = CalculateReinforcementForSLS(data, governingUlsCase, slsCase);
                    stressAndCrck.UpdateArea(slsCase, null, false);
                    stressAndCrck.UpdateResult(slsCase);
                }
                governingCase = GetGoverningLoadCase(slsCases, useEnvelope);
            }

            // Passing null makes the ratio helper work on the copied governing results rather than
            // on one load case.
            allCalcTypeData.Case.UpdateResults(governingCase);
            CalcNumRods(e, allCalcTypeData.Case, isBarForceCalculated, reinforcementFlags);
            CalcRoAndAsMaxMin(data, isBarForceCalculated, null);
            data.GoverningUlsCase = governingUlsCase;

            // When the flag is set, the stored areas become bar count times one bar's area,
            // replacing the computed values.
            if (isBarForceCalculated)
                SetAreasFromBarCounts(data.Issue.Current, data.Element.MainBarsThickness.SelectedClone.Value);
            WarnIfNoReinforcement(allCalcTypeData.Case.Area);
        }

        private static void SetAreasFromBarCounts(AllCalcTypeBase calcType, double barDiameter)
        {
            // Area of one bar: a diameter of 16 gives about 201.06.
            double Area = barDiameter * barDiameter * System.Math.PI / 4;
            switch (calcType.LoadType)
            {
                case LoadsType.AxialForce:
                    calcType.Current.Case.Area.As = calcType.Current.Case.Area.Rods.NumRods * Area;
                    break;
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    calcType.Current.Case.Area.As1 = calcType.Current.Case.Area.Rods.NumRods1 * Area;
                    calcType.Current.Case.Area.As2 = calcType.Current.Case.Area.Rods.NumRods2 * Area;
                    break;
            }
        }

        /// <summary>
        /// Tension: As = N / Fyd, so N = 435000 with Fyd = 435 gives 1000. Compression: the
        /// concrete carries A_c·Fcd and the steel takes any shortfall. For N = −2000000, A_c =
        /// 90000 and Fcd = 20, the shortfall is −200000, giving 200000 / (Fyd − Fcd) ≈ 481.9. Zero
        /// throws an exception.
        /// </summary>
        public static double ULSDesignCalcAxialForce(double N, double A_c)
        {
            double sigma_c;
            if (N == 0)
                throw new Exception((string)GetNMustBeNonZeroText());
            if (N >= 0)
            {
                sigma_c = N / Fyd;
            }
            else
            {
                sigma_c = N + A_c * Fcd;
                if (sigma_c < 0)
                    return -sigma_c / (Fyd - Fcd);
                return 0;
            }
            return sigma_c;
        }

        private static double CalculateCrackWidth(ElementData mainData, LoadCase lc, StressAndCrack stressAndCrack)
        {
            double alpha_e = mainData.MainProject.Issue.Deflection.Current.AlphaE;

            double k_t = 0.4;

            // Tension-stiffening term that is subtracted from the steel stress. It is built from
            // Fctm, the effective ratio ρ_p_eff and alpha_e, with k_t fixed at 0.4.
            double sigma_c = k_t * (Fctm / stressAndCrack.ρ_p_eff) * (1 + alpha_e * stressAndCrack.ρ_p_eff);

            double s_r_max = GetS_r_max(mainData, lc, stressAndCrack.ρ_p_eff, stressAndCrack.ε_s1, stressAndCrack.ε_s2);

            double eps_sm = (stressAndCrack.σ_s - sigma_c) / Es;
            double eps_min = 0.6 * stressAndCrack.σ_s / Es;

            // The floor always holds: the section's SLS cases carry no combination kind, so the
            // characteristic combination under EN 1992-3, which dropped it, cannot be chosen.
            if (eps_sm < eps_min)
                eps_sm = eps_min;
            // Crack width is the maximum crack spacing times the floored mean strain.
            return s_r_max * eps_sm;
        }

        /// <summary>
        /// Compares the minimum area with the ULS area, allowing a tolerance of zeroAccuracy, and
        /// writes the larger into the SLS case. For example, ULS 500 against minimum 600 stores 600
        /// and returns true. For bending, the static applyCoefficientTables flag selects whether
        /// face 1 or face 2 is written.
        /// </summary>
        private static bool ApplyAsMin(LoadCase ulsCase, LoadCase slsCase, double minimumAs)
        {
            double uls_As = ulsCase.Area.As;
            AreaData asMin = slsCase.Area;
            ResultData res = slsCase.Result;
            bool isOverReinforced = minimumAs > uls_As + zeroAccuracy;
            double appliedAs = isOverReinforced ? minimumAs : uls_As;
            switch (slsCase.Load.Type)
            {
                case LoadsType.AxialForce:
                    asMin.As = appliedAs;
                    res.IsOverReinforced = isOverReinforced;
                    break;
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    if (applyCoefficientTables)
                    {
                        asMin.As1 = appliedAs;
                        res.IsOverReinforced1 = isOverReinforced;
                    }
                    else
                    {
                        asMin.As2 = appliedAs;
                        res.IsOverReinforced2 = isOverReinforced;
                    }
                    break;
            }
            return isOverReinforced;
        }
    }
}
