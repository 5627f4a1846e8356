/*
 * Computes reinforced-concrete section results from load-case data: crack widths and steel
 * stresses for one reinforcement section, a shear-based shift length, and bending-moment envelopes
 * along a column. SetData derives bar areas and section moduli, calls CalculateGeometryCoeff,
 * GetStresses and CalculateCrackWidth for the positive and then the negative SLS moment, and
 * appends one result to the caller's list. The envelope methods build a ColumnCurve, and in two of
 * them a ColumnCurve_Z, for each load case of the requested type. They use MomentFactorA as start
 * and MomentFactorC as end, then combine the curves' values with Interval1d addition. Class-level
 * values such as H, TopCover, BottomCover, B, Fctm, applyCoefficientTables and zeroAccuracy are
 * read, not changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BraveRex.Data;
using EC2.Data;

namespace EC2.Math
{
	public static partial class Calculator
	{
        /// <summary>
        /// Builds one crack/stress result for section0 and adds it to crackResultForProvidedReinfo.
        /// Positive moment Mk1 is checked against the tension bars RodsProvided1 and negative
        /// moment Mk2 against RodsProvided2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetData(ProjectData projectData, double ReinforcementSectionHeight, ReinforcementSection reinforcementSection, List<CrackResultsForProvidedReinforcementArea> crackResultForProvidedReinfo, ReinforcementSection section0)
        {
            CrackResultsForProvidedReinforcementArea crackResultForProvidedReinfoI =
                new CrackResultsForProvidedReinforcementArea();
            crackResultForProvidedReinfoI.Name = section0.Name;
            crackResultForProvidedReinfoI.Position = section0.Position;
            //positive moment
            crackResultForProvidedReinfoI.ResultForPositiveMoment.BendingMoment =
                section0.Mk1;
            crackResultForProvidedReinfoI.ResultForNegativeMoment.BendingMoment =
                section0.Mk2;

            LoadCase loadCaseResultsSlsLoadCaseA = new LoadCase()
            {
                LoadType = LoadCaseType.SLS,
                Load = new LoadData()
                {
                    Mmax = section0.Mk1,
                    Type = LoadsType.SimpleBending
                }
            };
            LoadCase loadCaseResultsSlsLoadCaseB = new LoadCase()
            {
                LoadType = LoadCaseType.SLS,
                Load = new LoadData()
                {
                    Mmin = section0.Mk2,
                    Type = LoadsType.SimpleBending
                }
            };
            StressAndCrack stressAndCrackSlsLoadCaseA = new StressAndCrack();
            // Depth used for the geometry: the bottom cover is subtracted when
            // applyCoefficientTables is set, otherwise the top cover.
            double h = applyCoefficientTables
                ? H - BottomCover
                : H - TopCover;
            double I = reinforcementSection.Result.MomentOfInertia;
            double MomentCrack, MomentCrack_negative;
            double IiA = 0;
            double IiiA = 0;
            double x0 = 0;
            double p_eff_posLoadA, p_eff_negLoadB;
            // Bar area is count × d² × π/4. For example, 4 bars of 0.016 give 4 × 0.000256 ×
            // 0.7854 ≈ 0.000804.
            double Area_a = section0.Area.Rods.RodsProvided1 *
                            section0.Area.Rods.RodThickness *
                            section0.Area.Rods.RodThickness *
                            System.Math.PI / 4;

            double Area_aForNegativeMoment = section0.Area.Rods.RodsProvided2 *
                                             section0.Area.Rods.RodThickness *
                                             section0.Area.Rods.RodThickness *
                                             System.Math.PI / 4;
            AreaData areaData = new AreaData()
            {
                As1 = Area_a,
                As2 = Area_aForNegativeMoment,
                Acc = section0.Area.Acc,
                As = section0.Area.As
            };

            CalculateGeometryCoeff(projectData, areaData, h, out x0, out p_eff_posLoadA, out IiA, out I, out IiiA, out MomentCrack, ReinforcementSectionHeight);

            stressAndCrackSlsLoadCaseA.coeffs.x0 = x0;
            stressAndCrackSlsLoadCaseA.coeffs.Ii = IiA;
            stressAndCrackSlsLoadCaseA.coeffs.Iii = I;

            // The factor times h gives a depth. IiA is divided by its distance to each face, H -
            // depth and depth, to give the two moduli. For example, IiA 0.001 with H 0.5 and depth
            // 0.2 gives 0.00333 and 0.005.
            p_eff_negLoadB = p_eff_posLoadA * h;
            var σ_s1 = IiA / (H - p_eff_negLoadB);
            var σ_s2 = IiA / p_eff_negLoadB;
            // The cracking moments are Fctm times each modulus, so the two signs get different
            // limits when the depth is off mid-height.
            MomentCrack = Fctm * σ_s1;
            MomentCrack_negative = Fctm * σ_s2;
            // The tension zone height is 2.5 × the same cover chosen for h, and Acr is that height
            // times B. For example, cover 0.03 and B 0.3 give 0.075 and Acr 0.0225.
            double εsm_εcm = 2.5 * (applyCoefficientTables ? BottomCover : TopCover);
            double Acr = B * εsm_εcm;


            // The coefficients are passed explicitly, and the returned StressAndCrack replaces the
            // object they were stored on. ReinforcementSectionHeight is forwarded as α_e.
            stressAndCrackSlsLoadCaseA = GetStresses(projectData.Element, LoadsType.SimpleBending,
                stressAndCrackSlsLoadCaseA.coeffs,
                N_k: 0, M_k: section0.Mk1, A_s_ceff: Area_a,
                at: projectData.Issue.Current.Current.LongTermParticipation,
                α_e: ReinforcementSectionHeight);
            // With the figures above, 0.000804 / 0.0225 ≈ 0.0357.
            stressAndCrackSlsLoadCaseA.ρ_p_eff = Area_a / Acr;
            // A crack width is computed only when Mk1 strictly exceeds the cracking moment;
            // otherwise it is 0.
            crackResultForProvidedReinfoI.ResultForPositiveMoment.CrackWidth =
                section0.Mk1 > MomentCrack
                    ? CalculateCrackWidth(projectData.Element, loadCaseResultsSlsLoadCaseA,
                        stressAndCrackSlsLoadCaseA)
                    : 0;
            // Below the cracking moment, the stresses from GetStresses are replaced by moment /
            // modulus. At exactly MomentCrack, the width is 0 but the GetStresses stresses are
            // kept.
            if (section0.Mk1 < MomentCrack)
            {
                stressAndCrackSlsLoadCaseA.σ_s1 = section0.Mk1 / σ_s1;
                stressAndCrackSlsLoadCaseA.σ_s2 = section0.Mk1 / σ_s2;
            }

            crackResultForProvidedReinfoI.ResultForPositiveMoment.StressInAs1 = stressAndCrackSlsLoadCaseA.σ_s1;
            crackResultForProvidedReinfoI.ResultForPositiveMoment.StressInAs2 = stressAndCrackSlsLoadCaseA.σ_s2;
            crackResultForProvidedReinfoI.ResultForPositiveMoment.CriticalMoment = MomentCrack;
            // The negative case reuses the coefficients carried on the positive result, with the
            // Mk2 bar area.
            StressAndCrack stressAndCrackSlsLoadCaseC = GetStresses(projectData.Element, LoadsType.SimpleBending,
                stressAndCrackSlsLoadCaseA.coeffs, N_k: 0, M_k: section0.Mk2, A_s_ceff: Area_aForNegativeMoment,
                at: projectData.Issue.Current.Current.LongTermParticipation,
                α_e: ReinforcementSectionHeight);
            stressAndCrackSlsLoadCaseC.ρ_p_eff = Area_aForNegativeMoment / Acr;
            // Mk2 is compared by absolute value, so a negative hogging moment is tested by
            // magnitude against its own cracking moment.
            crackResultForProvidedReinfoI.ResultForNegativeMoment.CrackWidth =
                System.Math.Abs(section0.Mk2) > MomentCrack_negative
                    ? CalculateCrackWidth(projectData.Element,
                        loadCaseResultsSlsLoadCaseB, stressAndCrackSlsLoadCaseC)
                    : 0;
            if (System.Math.Abs(section0.Mk2) < MomentCrack_negative)
            {
                // The moduli are swapped relative to the positive case because the tension face is
                // reversed.
                stressAndCrackSlsLoadCaseC.σ_s1 = System.Math.Abs(section0.Mk2) / σ_s2;
                stressAndCrackSlsLoadCaseC.σ_s2 = System.Math.Abs(section0.Mk2) / σ_s1;
            }

            // The stresses are stored crosswise so that StressInAs1 and StressInAs2 refer to the
            // same bar layers as in the positive result.
            crackResultForProvidedReinfoI.ResultForNegativeMoment.StressInAs2 = stressAndCrackSlsLoadCaseC.σ_s1;
            crackResultForProvidedReinfoI.ResultForNegativeMoment.StressInAs1 = stressAndCrackSlsLoadCaseC.σ_s2;
            crackResultForProvidedReinfoI.ResultForNegativeMoment.CriticalMoment = MomentCrack_negative;
            crackResultForProvidedReinfo.Add(crackResultForProvidedReinfoI);
        }

		/// <summary>
		/// Oblicza przedłużenie krzywej: 0.9 (h - a) (ctg θ - ctg α),
		/// gdy wyniki siły poprzecznej są dostępne.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double CalculateCurveExtension(ShapeSettings shapeData, ColumnBundle bundle, bool? isVFReady = null)
		{
			// A missing shape or bundle yields no extension instead of an exception.
			if (shapeData == null || bundle == null)
			{
				return 0;
			}

			// The base length is the effective depth, Height minus the bottom edge distance.
			double extension = shapeData.Height - shapeData.BottomDistanceToEdge;

			// An explicit isVFReady overrides the bundle's own IsVFCalculated flag.
			bool useVerticalForceCalc = isVFReady.HasValue ? isVFReady.Value : bundle.IsVFCalculated;

			// The cotangent of the inclination is taken as 1 / Math.Tan, so Selected must be in
			// radians. For example, depth 0.45, CtgTheta 2 and inclination π/2 give 0.45 × 0.9 × 2
			// ≈ 0.81.
			if (useVerticalForceCalc)
			{
				// To zwiększenie działa wyłącznie w oparciu o Vf
				extension *= 0.9 * (bundle.ColumnVerticalForce.Shear.CtgTheta - (1 / System.Math.Tan(bundle.ColumnVerticalForce.Shear.Inclination.Selected)));
			}

			return extension;
		}

		/// <summary>
		/// Zwraca wynik Min/Max moment zginania
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Interval1d CalculateMinMaxBendingMoment(ColumnBundle bundle, double position, LoadCaseType loadType, double ext = 0)
		{
			// Members shorter than 10 mm, or positions past the length plus zeroAccuracy, return a
			// zero interval.
			if (BraveRex.Converters.Units.ValueToMilli(new Interval1d(0, bundle.GeomLength, true).Length) < 10 || position > bundle.GeomLength + zeroAccuracy)
			{
				return new Interval1d(0.0);
			}

            Interval1d range = new Interval1d(0, bundle.GeomLength, true);
            // This reads the factors as start = A and end = C.
            double startDistance = bundle.ColumnBendingMoment.MomentFactorA;
            double endDistance = bundle.ColumnBendingMoment.MomentFactorC;
			Interval1d result = new Interval1d();
			ColumnCurve curve;
			// Only cases whose LoadType matches contribute. With none, the default Interval1d is
			// returned.
			foreach (var cas in bundle.ColumnCases.Cases.Items)
			{
				if (cas.LoadType != loadType)
				{
					continue;
				}

				curve = new ColumnCurve(cas, startDistance, endDistance);

				Interval1d tempRes = curve.CalculateExtendedMinMax(
					position,
					range,
					ext
				);

				// Each case's extended min/max at the position is accumulated with Interval1d's +
				// operator.
				result += tempRes;
			}

			return result;
		}

		/// <summary>
		/// Wyznacza ekstrema momentu zginającego dla przypadków ULS
		/// (grupy się tu nie liczą)
		/// </summary>

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void CalculateBendingMomentExtremumsForColumn(ColumnBundle bundle, Interval1d range, MinMaxCurve extremums)
		{
            // Only ULS cases are used here. Both curve kinds write into the same extremums object,
            // so it collects results from every case.
            double startDistance = bundle.ColumnBendingMoment.MomentFactorA;
            double endDistance = bundle.ColumnBendingMoment.MomentFactorC;
            foreach (var cas in bundle.ColumnCases.Cases.Items)
			{
				if (cas.LoadType != LoadCaseType.ULS)
				{
					continue;
				}

				var curve = new ColumnCurve(cas, startDistance, endDistance);
				var curveForZInterspection = new ColumnCurve_Z(cas, startDistance, endDistance);
				curve.CalculateAllExtremums(range, extremums);
				curveForZInterspection.CalculateAllExtremums(range, extremums);
			}
		}
		/// <summary>
		/// Calculation of minimum and maximum
		/// moment (M) values in every step. Loads are separated.
		/// </summary>
		/// <param name="step">Single step (m).</param>
		/// <param name="points">Collection of MinMaxBendingMomentPoints</param>
		/// <returns>'true' in case of correctly calculated points,
		///	otherwise 'false'.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool CalculateColumnBendingMoments(ColumnBundle bundle, double step,
			ObservableCollection<MinMaxPoint> points, LoadCaseType loadType, double Qsw, double ext = 0)
		{
			Interval1d range = new Interval1d(0, bundle.GeomLength, true);
			// Rejects members under 10 mm, steps under 1 mm, and steps longer than the member;
			// points is left untouched in those cases.
			if (BraveRex.Converters.Units.ValueToMilli(range.Length) < 10 || BraveRex.Converters.Units.ValueToMilli(step) < 1 || step > range.Length + zeroAccuracy)
			{
				return false;						// za mała długość całkowita lub za czesto liczone krzywe
			}
			ColumnBendingMomentData factorData = bundle.ColumnBendingMoment;					// parametry krzywej
            Collection<ColumnCurve> curves = null;
			Collection<ColumnCurve_Z> curves_Z = null;
			MinMaxCurve curve = null;
			// A null factor defaults to 1.
			double startDistance = (double)(factorData.MomentFactorA ?? 1d);
			double endDistance = (double)(factorData.MomentFactorC ?? 1d);
			curves = new Collection<ColumnCurve>();
			curves_Z = new Collection<ColumnCurve_Z>();
                    // Both curve lists are filled in parallel, one pair per case of the requested
                    // type.
                    foreach (var cas in bundle.ColumnCases.Cases.Items)
					{
						if (cas.LoadType == loadType)
						{
							curves.Add(new ColumnCurve(cas, startDistance, endDistance));
							curves_Z.Add(new ColumnCurve_Z(cas, startDistance, endDistance));
						}
					}

			// The small tolerance lets the last step reach the member end despite floating-point
			// accumulation. The clamp below then pins any overshoot to range.Upper. For example,
			// length 1.0 with step 0.25 visits 0, 0.25, 0.5, 0.75 and 1.0.
			double rightEnd = range.Upper + .00001;
			for (double pos = 0.0; pos < rightEnd; pos += step)
			{
				MinMaxPoint tempPoint = null;
				MinMaxPoint tempPoint2 = null;
				double position = pos <= range.Upper
					? pos : range.Upper;
				if (curves != null && curves_Z != null)
				{
					var intervalGradually = new Interval1d(0.0);
					Interval1d tempRes;
					var intervalGradually2 = new Interval1d(0.0);
					Interval1d tempRes2;
					foreach (var item in curves)
					{
						tempRes = item.CalculateExtendedMinMax(
							position,
							range,
							ext
						);
						intervalGradually += tempRes;
					}
					foreach (var item in curves_Z)
					{
						tempRes2 = item.CalculateExtendedMinMax(
							position,
							range,
							ext
						);
						intervalGradually2 += tempRes2;
					}
					// MinMaxPoint takes the upper value before the lower one. One point comes from
					// the ColumnCurve sum and one from the ColumnCurve_Z sum.
					tempPoint = new MinMaxPoint(
							position,
							intervalGradually.Upper,
							intervalGradually.Lower
					);
					tempPoint2 = new MinMaxPoint(
							position,
							intervalGradually2.Upper,
							intervalGradually2.Lower
					);
				}

				if (curve != null)
				{
					tempPoint = curve.CalculateValue(position, MinMaxCurve.DiscontinuitySide.Both);
					tempPoint2 = curve.CalculateValue(position, MinMaxCurve.DiscontinuitySide.Both);
				}

				// Two points are appended per position to the existing collection, which is not
				// cleared first. Five positions therefore add ten points.
				if (tempPoint != null)
				{
					points.Add(tempPoint);
				}
				if (tempPoint != null)
				{
					points.Add(tempPoint2);
				}
			}
			return true;
		}
	}
}
