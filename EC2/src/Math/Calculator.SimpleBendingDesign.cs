/*
 * Designs bending reinforcement for an element over its load cases. DesignCalcSimpleBending
 * designs each valid ULS case through ULSDesignCalcSimpleBending, raises the areas to the minimum,
 * and counts rods and ratios. It then picks a critical ULS case, runs SLS stress and crack checks
 * against it, and writes the governing results into the category's case.
 * ULSDesignCalcSimpleBending designs the positive and negative moments separately, each as a
 * positive-moment problem, and keeps the larger value for each face. Class-level values such as H,
 * B, Fcd, the covers, zeroAccuracy and applyCoefficientTables are read here, and the SLS loop also
 * writes applyCoefficientTables.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using EC2.Data;

namespace EC2.Math
{
	public static partial class Calculator
	{
		#region Расчет сечений на изгиб

		/// <summary>
		/// Подбор армирования элемента по всем загружениям
		/// </summary>
		/// <param name="data">Данные проекта</param>
		/// <param name="isBMCalculated">Нужен ли для принятия окончательного решения расчет параметров ШТК</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double DesignCalcSimpleBending(ProjectData data, bool isBMCalculated)
		{
			CalculateDesign(data, null);
			bool useSymmetricalReinforcement = data.Issue.Current.Current.UseSymmetricalReinforcement;
			ElementData element = data.Element;
			var shape = (ShapeSettings)element.ShapeData;
			AllCalcTypeData categoryData = data.Issue.Current.Current;
			bool useDilution = categoryData.IncludeMinimumReinforcement;
			bool useCrackRestriction = categoryData.UseCrackRestriction;
			uint numberOfArms = categoryData.Shear.NumberOfArms;
			var reinforcementType = ((CalculationData)element.Calculation).Reinforcement;

			// For each ULS case the steps run in this order: design areas, apply the minimum area,
			// then rods and ratios, so that the last two see the raised areas.
			Collection<LoadCase> ulsCases = GetValidLoadCases(data, LoadCaseType.ULS);
			foreach (var loadCase in ulsCases)
			{
				ULSDesignCalcSimpleBending(data, loadCase);
				double minimalArea = MinimumReinforcementArea(data, loadCase);
				ApplyMinimalArea(loadCase, reinforcementType, minimalArea);
				CalcNumRods(element, loadCase, useDilution, numberOfArms);
				CalcRoAndAsMaxMin(data, useDilution, loadCase);
			}

			// maxCase stays the reference for the SLS checks and for the returned area, while
			// criticalCase can be replaced by the SLS governing case.
			LoadCase maxCase = GetCriticalLoadCase(ulsCases, shape.SectionType);
			LoadCase criticalCase = maxCase;

			Collection<LoadCase> slsCases = GetValidLoadCases(data, LoadCaseType.SLS);
			if (slsCases.Count > 0)
			{
				foreach (var loadCase in slsCases)
				{
					StressAndCrack a = null;
					// A positive moment gives result a. A negative moment gives result b, with
					// applyCoefficientTables switched off only for that call and restored
					// afterwards.
					if (loadCase.Load.Mmax > zeroAccuracy)
						a = CalculateReinforcementForSLS(data, maxCase, loadCase);

					StressAndCrack b = null;
					if (loadCase.Load.Mmin < -zeroAccuracy)
					{
						applyCoefficientTables = false;
						b = CalculateReinforcementForSLS(data, maxCase, loadCase);
						applyCoefficientTables = true;
					}

					if (a == null && b == null)
						continue;

					StressAndCrack amaxCase;
					if (a == null)
					{
						amaxCase = b;
						// Reached only when the negative moment is present; an SLS case with
						// neither moment beyond zeroAccuracy is skipped above.
						b.UpdateArea(loadCase, maxCase, useSymmetricalReinforcement);
					}
					else if (b == null)
					{
						amaxCase = a;
						a.UpdateArea(loadCase, maxCase, useSymmetricalReinforcement);
					}
					else
					{
						// When both signs are present, the result with the larger crack width is
						// reported, with a winning ties. Both update their areas without a
						// reference case or symmetry.
						amaxCase = a.w_k >= b.w_k ? a : b;
						a.UpdateArea(loadCase, null, false);
						b.UpdateArea(loadCase, null, false);
					}
					amaxCase.UpdateResult(loadCase);
				}
				// Runs only when SLS cases exist; otherwise the ULS maxCase stays critical.
				criticalCase = GetGoverningLoadCase(slsCases, useCrackRestriction);
			}

			categoryData.Case.UpdateResults(criticalCase);

			// By default the total As of maxCase is returned. With isBMCalculated the tension face
			// is used instead; if both faces are in tension, the smaller face area is taken from
			// the updated category case. For example, As1 = 4 and As2 = 2 give 2.
			double area = maxCase.Area.As;
			if (isBMCalculated)
			{
				if (maxCase.Area.IsTension1 && maxCase.Area.IsTension2)
					area = System.Math.Min(categoryData.Case.Area.As1, categoryData.Case.Area.As2);
				else if (maxCase.Area.IsTension1)
					area = maxCase.Area.As1;
				else if (maxCase.Area.IsTension2)
					area = maxCase.Area.As2;
			}

			// Rods and ratios are recomputed for the summary case; the null load case passed to
			// CalcRoAndAsMaxMin marks this summary pass.
			CalcNumRods(element, categoryData.Case, useDilution, numberOfArms);
			CalcRoAndAsMaxMin(data, useDilution, null);
			SetCalcResult(data, maxCase);
			categoryData.Case.Area.Refresh();

			// With minimum reinforcement included, the rod thickness follows the selected main bar
			// thickness.
			if (useDilution)
				data.Issue.CurrentRods.RodThickness = data.Element.MainBarsThickness.SelectedClone.Value;

			return area;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void WarnIfNoReinforcement(AreaData a)
		{
			// The warning is raised only when all five areas are below 5e-08 in magnitude.
			if (System.Math.Abs(a.As) < 5e-08 && System.Math.Abs(a.As1) < 5e-08 && System.Math.Abs(a.As2) < 5e-08 && System.Math.Abs(a.As3) < 5e-08 && System.Math.Abs(a.As4) < 5e-08)
			{
				warningCollector.AddWarning((string)GetReinforcementNotRequiredText(), null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ApplyMinimalArea(LoadCase loadCase, CalculationData.ReinforcementType reinforcementType, double area)
		{
			var areaData = (AreaData)loadCase.Area;
			// Column raises both faces and marks both as tension. Beam and User always set Asmin,
			// but raise only the faces whose moment sign is present. If neither moment exceeds
			// zeroAccuracy, only Asmin changes. Other types leave the areas untouched. For
			// example, As1 = 3 with area = 5 becomes 5.
			switch (reinforcementType)
			{
				case CalculationData.ReinforcementType.Column:
					areaData.As1 = System.Math.Max(areaData.As1, area);
					areaData.As2 = System.Math.Max(areaData.As2, area);
					areaData.IsTension1 = areaData.IsTension2 = true;
					areaData.Asmin = area;
					break;
				case CalculationData.ReinforcementType.Beam:
				case CalculationData.ReinforcementType.User:
					areaData.Asmin = area;
					if (loadCase.Load.Mmin < -zeroAccuracy && loadCase.Load.Mmax > zeroAccuracy)
					{
						areaData.As1 = System.Math.Max(areaData.As1, area);
						areaData.As2 = System.Math.Max(areaData.As2, area);
						areaData.IsTension1 = areaData.IsTension2 = true;
					}
					else if (System.Math.Abs(loadCase.Load.Mmin) < zeroAccuracy && loadCase.Load.Mmax > zeroAccuracy)
					{
						areaData.As1 = System.Math.Max(areaData.As1, area);
						areaData.IsTension1 = true;
					}
					else if (System.Math.Abs(loadCase.Load.Mmax) < zeroAccuracy && loadCase.Load.Mmin < -zeroAccuracy)
					{
						areaData.As2 = System.Math.Max(areaData.As2, area);
						areaData.IsTension2 = true;
					}
					break;
			}
		}

		/// <summary>
		/// Метод расчета армирования сечений
		/// </summary>
		/// <param name="data">Элемент</param>
		/// <param name="ULSCase">Загружение для элемента</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ULSDesignCalcSimpleBending(ProjectData data, LoadCase ULSCase)
		{
			// Moments within zeroAccuracy snap to zero. After that Mmax must be non-negative and
			// Mmin non-positive, or an exception is thrown.
			double positiveMoment = System.Math.Abs(ULSCase.Load.Mmax) < zeroAccuracy ? 0d : (double)ULSCase.Load.Mmax;
			double negativeMoment = System.Math.Abs(ULSCase.Load.Mmin) < zeroAccuracy ? 0d : (double)ULSCase.Load.Mmin;
			double axialForce = 0d;

			if (positiveMoment < -zeroAccuracy)
				throw new Exception("Положительный момент загружения имеет отрицательное значение");
			if (negativeMoment > zeroAccuracy)
				throw new Exception("Отрицательный момент загружения имеет положительное значение");

			var shape = (ShapeSettings)data.Element.ShapeData;
			SBData positive = null;
			SBData negative = null;
			switch (shape.SectionType)
			{
				case SectionType.Rectangular:
					positive = ULSDesignCalcSimpleBendingForRectangleForPositiveMoment(BottomCover, TopCover, positiveMoment);
					// The negative moment is designed as a positive one with the two cover values
					// swapped and the sign flipped; Swap12 then maps the faces back.
					negative = ULSDesignCalcSimpleBendingForRectangleForPositiveMoment(TopCover, BottomCover, -negativeMoment);
					break;
				case SectionType.LShape:
				// L, T and H sections share the flanged routine, which takes the flange sizes and
				// the shape itself.
				case SectionType.TShape:
				case SectionType.HShape:
					positive = ULSDesignCalcSimpleBendingForTForPositiveMoment_Obvivel(B, FlangeWidth, FlangeThickness, shape,
						BottomCover, TopCover, positiveMoment, axialForce);
					negative = ULSDesignCalcSimpleBendingForTForPositiveMoment_Obvivel(B, FlangeWidth, FlangeThickness, shape,
						TopCover, BottomCover, -negativeMoment, axialForce);
					break;
			}
			negative.Swap12();

			// Each face takes the larger of the two designs. For example, positive As1 = 6, As2 =
			// 0 and swapped negative As1 = 0, As2 = 4 give 6 and 4.
			ULSCase.Area.As1 = System.Math.Max(positive.A_s1, negative.A_s1);
			ULSCase.Area.As2 = System.Math.Max(positive.A_s2, negative.A_s2);

			// The factor obtained from Fck scales the governing x into the depth passed to
			// GetCompressedArea. negativeMoment >= 0 holds only when the negative moment snapped
			// to zero.
			double zoneWidth = GetReductionFactor(Fck);
			double x = System.Math.Max(positive.x, negative.x);
			ULSCase.Result.CompressionZoneHeight = x;
			ULSCase.Area.Acc = GetCompressedArea(shape.SectionType, true, negativeMoment >= 0d, x * zoneWidth);
			ULSCase.Area.As = ULSCase.Area.As1 + ULSCase.Area.As2;
			// Strains are stored as the absolute maxima over both designs.
			ULSCase.Result.StrainsInConcrete = System.Math.Max(System.Math.Abs(positive.ε_c), System.Math.Abs(negative.ε_c));
			ULSCase.Result.StrainsInSteel1 = System.Math.Max(System.Math.Abs(positive.ε_s1), System.Math.Abs(negative.ε_s1));
			ULSCase.Result.StrainsInSteel2 = System.Math.Max(System.Math.Abs(positive.ε_s2), System.Math.Abs(negative.ε_s2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SBData ULSDesignCalcSimpleBendingForRectangleForPositiveMoment(double d1, double d2, double M_sd)
		{
			var sbData = new SBData();

			// A zero moment returns the SBData with its defaults, so its areas and x add nothing
			// to the maxima in the caller.
			if (System.Math.Abs(M_sd) < zeroAccuracy)
				return sbData;

			sbData.ε_c = StrainInConcrete2;
			// Limiting relative depth from the strains. For example, EpsilonYd = 0.002 and |εc2| =
			// 0.0035 give 1 / 1.571 ≈ 0.636.
			double ξ_lim = 1d / (1d + EpsilonYd / System.Math.Abs(StrainInConcrete2));
			double h0 = H - d1;
			double rigidity = B * h0 * Fcd;
			// μ_c = M / (B·h0²·fcd). For example, M = 100, B = 0.3, h0 = 0.5 and fcd = 20000 give
			// a rigidity of 3000 and μ_c = 100 / 1500 ≈ 0.067.
			double μ_c = System.Math.Abs(M_sd) / (h0 * rigidity);

			double ξ;
			// At or above the table maximum, ξ is set just above ξ_lim, so x below is capped at
			// ξ_lim·h0. A NaN from the table interpolation raises the ratio-too-big message.
			if (μ_c >= TableDataInterpolation.μ_cs_max_62c)
				ξ = ξ_lim * 1.0001;
			else
				ξ = TableDataInterpolation.KsiFromTable62FromCapacityCoeff(μ_c, assignCombinationTypes);

			if (double.IsNaN(ξ))
				throw new Exception((string)GetRequiredReinforcementRatioTooBigMessage());

			CommonCalcSimpleBendingDesignCalcForRect(ξ, ξ_lim, h0, rigidity, μ_c, d1, d2, sbData);
			// x = min(ξ, ξ_lim)·h0.
			sbData.x = ξ >= ξ_lim ? ξ_lim * h0 : ξ * h0;
			return sbData;
		}
		#endregion
	}
}
