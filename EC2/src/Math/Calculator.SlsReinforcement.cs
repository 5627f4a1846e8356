/*
 * Sizes reinforcement for serviceability checks. CalculateReinforcementForSLS takes As1 and As2
 * from the first load case and gets stresses and crack width for them through
 * CalculateCrackStresses. When compression-zone verification is on, it builds allowable limits and
 * lets IterateReinforcementArea search for the area that IsStressLessThan accepts. Every trial
 * area goes back through CalculateCrackStresses, so that method is the shared path for each stress
 * state. The static members applyCoefficientTables and coefficients, with the issue settings in
 * ProjectData, choose the moment used and the limits applied.
 */
using System;
using EC2.Data;
using BraveRex.Data;
using EC2.Data.Core;

namespace EC2.Math
{
	public static partial class Calculator
	{
		private static StressAndCrack CalculateCrackStresses(ProjectData project, CalculationType calculationType, LoadsType loadsType, LoadCase firstLoadCase, LoadCase secondLoadCase, double area, double crackWidthLimit, double secondArea)
		{
			double forceValue = 0.0;
			double momentValue = 0.0;
			// The forceValue chosen here is overwritten by the out argument below; the switch
			// matters for its writes to secondLoadCase.
			switch (loadsType)
			{
			case LoadsType.SimpleBending:
				forceValue = (double)(applyCoefficientTables ? secondLoadCase.Load.Mmax : secondLoadCase.Load.Mmin);
				break;
			case LoadsType.AxialForceWithBending:
				forceValue = (double)secondLoadCase.Load.N;
				// Splits N by sign into Nmax and Nmin and stores it on the load case itself: N =
				// -50 gives Nmax 0 and Nmin -50.
				if ((double)secondLoadCase.Load.Mmax == 0.0 || (double)secondLoadCase.Load.Mmin == 0.0)
				{
					secondLoadCase.Load.Nmax = ToDataCell(forceValue >= 0.0 ? forceValue : 0.0);
					secondLoadCase.Load.Nmin = ToDataCell(forceValue <= 0.0 ? forceValue : 0.0);
				}
				break;
			}
			ElementData element = project.Element;
			StressAndCrack phaseII = new StressAndCrack();
			double barDiameter = (double)(DataCell)element.MainBarsThickness.SelectedClone;
			ShapeSettings shape = element.ShapeData;
			bool isChecked = project.Issue.Current.Current.VerifyCompressionZone;
			// The phase II coefficients supply momentValue and forceValue, which the checks below
			// may still replace.
			phaseII.coeffs = CalculateSLSPhaseIICoefficients(project, shape.SectionType, calculationType, loadsType, firstLoadCase, secondLoadCase, area, crackWidthLimit, isChecked, barDiameter, secondArea, out momentValue, out forceValue);
			if (project.Issue.Current.LoadType == LoadsType.SimpleBending)
			{
				momentValue = (double)secondLoadCase.Load.M;
			}
			// The Reinforcement group takes the absolute moment, while the Section group keeps its
			// sign. With Mmin = -30, that is 30 for Reinforcement and -30 for Section.
			if (project.Issue.CalcGroup == CalculationGroup.Reinforcement)
			{
				forceValue = System.Math.Abs((double)(applyCoefficientTables ? secondLoadCase.Load.Mmax : secondLoadCase.Load.Mmin));
			}
			else if (project.Issue.CalcGroup == CalculationGroup.Section)
			{
				forceValue = (double)(applyCoefficientTables ? secondLoadCase.Load.Mmax : secondLoadCase.Load.Mmin);
			}
			StressAndCrack result = GetStresses(element, loadsType, phaseII.coeffs, momentValue, forceValue, area, crackWidthLimit, 0.0);
			// Uses the coefficients' A_ceff, so it must follow the coefficient step above.
			result.ρ_p_eff = area / phaseII.coeffs.A_ceff;
			result.coeffs = phaseII.coeffs;
			// Crack width is computed last because it reads the stresses just stored in result.
			result.w_k = CalculateCrackWidth(element, secondLoadCase, result);
			return result;
		}

		/// <summary>
		/// Reads stressAndCrack.coeffs.Ai, so the coefficients must be assigned before the call.
		/// The stress parameter is not read.
		/// </summary>
		private static void SetStressesFromAxialForce(double area, StressAndCrack stressAndCrack, ShapeSettings shape, double stress, double force)
		{
			// All three steel stresses get the same value; a zero area gives infinite or NaN
			// values under double arithmetic.
			double steelStress = force / area;
			stressAndCrack.σ_s2 = steelStress;
			stressAndCrack.σ_s1 = steelStress;
			stressAndCrack.σ_s = steelStress;
			stressAndCrack.σ_cu = force / shape.Area;
			stressAndCrack.σ_c = force / stressAndCrack.coeffs.Ai;
		}

		private static StressAndCrack CalculateReinforcementForSLS(ProjectData project, LoadCase firstLoadCase, LoadCase secondLoadCase)
		{
			CalculationType calculationType = project.Issue.CalcType;
			LoadsType loadsType = project.Issue.Current.LoadType;
			bool symmetric = project.Issue.Current.Current.UseSymmetricalReinforcement;
			// Never below 0.05: if 0.2 * H were 0.03, xMin is 0.05.
			double xMin = System.Math.Max(0.05, 0.2 * H);
			double crackWidthLimit = (double)project.Element.Calculation.Wmax;
			double area = firstLoadCase.Area.As1;
			double secondArea = firstLoadCase.Area.As2;
			StressAndCrack result = CalculateCrackStresses(project, calculationType, loadsType, firstLoadCase, secondLoadCase, area, crackWidthLimit, secondArea);
			// Keeps the starting As1 for AsULS in case the search below changes area.
			double ulsArea = area;
			if (project.Issue.Current.Current.VerifyCompressionZone)
			{
				CalculationData calculation = project.Element.Calculation;
				StressAndCrack allowable = new StressAndCrack();
				StressCoefficients stressCoefficients = coefficients.StressCoefficients;
				double k1 = (double)stressCoefficients.K1;
				double k3 = (double)stressCoefficients.K3;
				allowable.w_k = (double)project.Element.Calculation.Wmax;
				// Compressive limit is negative, so a stress below it is more compressive than
				// allowed.
				allowable.σ_cu = -k1 * Fck;
				allowable.σ_s = k3 * Fyk;
				allowable.x_min = xMin;
				CalculationData.StrengthCriterionType criterion = calculation.StrengthCriterion;
				if (calculation.CrackCalculationStandard == CalculationData.CrackCalculationStandardType.EN1992_3 && object.Equals(calculation.ConstructionStandard.Name, ""))
				{
					allowable.σ_s = System.Math.Min(k3 * Fyk, 2e+08);
					if (project.Issue.Current.Current.UseCrackRestriction)
					{
						if (calculation.WaterProof == CalculationData.WaterProofType.one)
						{
							allowable.w_k = 0.00015;
						}
						if (calculation.WaterProof == CalculationData.WaterProofType.two)
						{
							allowable.w_k = 0.00012;
						}
					}
				}
				double bendingArea = area;
				// Both areas are passed by ref, so area and secondArea leave this call at the
				// value the search settled on.
				IterateReinforcementArea(project, firstLoadCase, secondLoadCase, calculationType, loadsType, crackWidthLimit, ref area, ref result, allowable, criterion, ref secondArea, symmetric);
				// A zero x after the bending search reruns the search as pure axial force,
				// starting from the area already found.
				if (result.coeffs.x == 0.0 && project.Issue.Current.LoadType == LoadsType.AxialForceWithBending)
				{
					double axialArea = 2.0 * System.Math.Min((double)(DataCell)firstLoadCase.Area.As1, (double)firstLoadCase.Area.As2);
					IterateReinforcementArea(project, firstLoadCase, secondLoadCase, calculationType, LoadsType.AxialForce, crackWidthLimit, ref area, ref result, allowable, criterion, ref secondArea, symmetric);
					bendingArea = area;
					// Equivalent to max(bendingArea, min(As1, As2)).
					if (bendingArea > axialArea / 2.0)
					{
						area = bendingArea;
					}
					else
					{
						area = axialArea / 2.0;
					}
				}
			}
			result.AsSLS = area;
			result.AsULS = ulsArea;
			if (project.Issue.Current.Current.VerifyCompressionZone)
			{
				result.AsULS = area;
			}
			result.x_min = xMin;
			result.isMomentPositive = applyCoefficientTables;
			return result;
		}

		private static bool IterateReinforcementArea(ProjectData project, LoadCase firstLoadCase, LoadCase secondLoadCase, CalculationType calculationType, LoadsType loadsType, double crackWidthLimit, ref double area, ref StressAndCrack result, StressAndCrack allowable, CalculationData.StrengthCriterionType criterion, ref double secondArea, bool symmetric)
		{
			double step = 0.001;
			bool checkCrackWidth = project.Issue.Current.Current.UseCrackRestriction;
			// An area that already passes is returned unchanged, so the search never ends below
			// its starting area.
			bool satisfied = IsStressLessThan(result, loadsType, allowable, criterion, checkCrackWidth);
			if (satisfied)
			{
				return satisfied;
			}
			bool previous = satisfied;
			// Bisection: area rises by 0.001 until the check passes, then the step reverses and
			// halves at each change of outcome (0.001, -0.0005, 0.00025 …). After seven flips the
			// step is about 7.8e-6, below 1E-05. The seventh flip is a change to passing, so the
			// loop stops on a passing area.
			while (!satisfied || System.Math.Abs(step) > 1E-05)
			{
				if (symmetric)
				{
					// With symmetric reinforcement the second area moves in step with the first.
					secondArea += step;
				}
				area += step;
				result = CalculateCrackStresses(project, calculationType, loadsType, firstLoadCase, secondLoadCase, area, crackWidthLimit, secondArea);
				satisfied = IsStressLessThan(result, loadsType, allowable, criterion, checkCrackWidth);
				if (satisfied != previous)
				{
					step *= -0.5;
					previous = satisfied;
				}
			}
			// Raised only when the σ_cu criterion is enabled and the group is not Reinforcement;
			// otherwise the last result is returned as is.
			if (criterion.HasFlag(CalculationData.StrengthCriterionType.σ_cu) && result.σ_cu < allowable.σ_cu && project.Issue.CalcGroup != CalculationGroup.Reinforcement)
			{
				throw new Exception(EC2.Properties.Resources.AllowableCompressionStressesInConcreteOverLimit);
			}
			return satisfied;
		}

		public static double MaksimumTensionStressInConcreteFr(CalculationData calculationData)
		{
			double result = 0.0;
			// Compares Wmax exactly against three values; 0.00015, for example, gives Fctm.
			if ((double)calculationData.Wmax == 0.0001)
			{
				result = 0.7 * Fctm;
			}
			else if ((double)calculationData.Wmax == 0.00015)
			{
				result = Fctm;
			}
			else if ((double)calculationData.Wmax == 0.0002)
			{
				result = 1.5 * Fctm;
			}
			// Any other Wmax leaves result at zero and throws.
			if (result == 0.0)
			{
				throw new ArgumentOutOfRangeException();
			}
			return result;
		}

		public static void DesignCalcSimpleBending(ProjectData data)
		{
			double area = CalculateMinimumReinforcementArea(data);
			// Runs before the Max below, so the comparison uses whatever MinimalReinforcementArea
			// this call leaves behind.
			SetMaxAndMinReinforcementArea(data.Issue.Element, (AllCalcTypeBundle)data.Issue.Current);
			// The minimum area of the load cases holds where it is above the ratio minimum (the data
			// model keeps one minimum area, no separate specific value).
			AllCalcTypeData current = data.Issue.Current.Current;
			current.MinimalReinforcementArea = System.Math.Max(current.MinimalReinforcementArea, area);
		}
	}
}
