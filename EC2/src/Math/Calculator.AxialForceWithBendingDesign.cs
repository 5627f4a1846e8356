/*
 * Sizes longitudinal reinforcement for concrete sections under bending and axial force.
 * ULSDesignCalcSimpleBendingForTForPositiveMoment_old finds the compression depth of a flanged
 * section. Shallow depths go to the rectangular routine; deeper ones move a horizontal line
 * through the section polygon until the concrete moment matches M_sd, and As2 is added past the
 * balanced depth. DesignCalcAxialForceWithBending designs every valid ULS load case, picks the
 * critical one, lets each SLS case adjust areas from it, then writes the governing case back. Both
 * read shared calculator state such as H, Fcd, Es and the covers.
 */
#pragma warning disable 1591

using System;
using System.Collections.ObjectModel;
using EC2.Data;
using BraveRex.Common;
using BraveRex.Data;

namespace EC2.Math
{
	public static partial class Calculator
	{
        /// <summary>
        /// A moment within zeroAccuracy of zero returns a default SBData with nothing computed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "V ramci fitovani komplexni logika, zatim netreba")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Calculator.SBData ULSDesignCalcSimpleBendingForTForPositiveMoment_old(double b, double Hf, ShapeSettings sectionData, double d1, double d2, double M_sd)
		{
			SBData resultData = new SBData();
			if (System.Math.Abs(M_sd) < zeroAccuracy) return resultData;

			resultData.ε_c = StrainInConcrete2;
			// Balanced relative depth from strain compatibility; for example, if EpsilonYd equals
			// |ε_c| then alphab_bal = 1/(1+1) = 0.5.
			double alphab_bal = 1.0 / (1.0 + EpsilonYd / System.Math.Abs(StrainInConcrete2));
			double d = H - d1; // efektivni vyska pruřezu
			double bdfcd = b * d * Fcd;
			// Relative moment M/(b·d²·fcd): b = 0.3, d = 0.5 and Fcd = 20e6 give bdfcd = 3e6, so M
			// = 150e3 gives m1 = 150e3/(0.5·3e6) = 0.1.
			double m1 = System.Math.Abs(M_sd) / (d * bdfcd);
			double alpha;

			// At or above the tabulated capacity coefficient for d1/d, alpha is set just above
			// balanced, so later checks treat the section as over-reinforced.
			if (m1 >= EC2.Data.TableDataInterpolation.CapacityCoeffMaxFromTable63(d1 / d))
			{
				alpha = alphab_bal * 1.0001;
			}
			else
			{
				// Smaller root of the quadratic in alpha with these fixed coefficients; a NaN
				// result is rejected below.
				alpha = Equation.QuadraticMinRoot(0.336734693877551, -0.8095238095238095, m1);
			}

			resultData.x = alpha * d;

			if (double.IsNaN(alpha))
			{
				throw new Exception("");
			}

			// A neutral axis within the flange depth Hf leaves a rectangular compressed zone of
			// width b, so the rectangular routine fills resultData.
			if (resultData.x <= Hf)
			{
				CommonCalcSimpleBendingDesignCalcForRect(alpha, alphab_bal, d, bdfcd, m1, d1, d2, resultData);
				return resultData;
			}

			// lambda scales the stress block depth and eta the design strength, both derived from
			// Fck.
			double lambda = GetReductionFactor(Fck);
			double eta = GetUnitReductionFactor(Fck);
			Point2d[] pointList = InputSectionPointsShapes(sectionData);

			// pointsp is the top point at x = FlangeWidth, y = H; the vertical line through it and
			// the horizontal trial neutral axis at depth x below H drive the search.
			Point2d pointsp = new Point2d(FlangeWidth, H);
			Line2d lineVertical = new Line2d(pointsp, new Point2d(pointsp.X, pointsp.Y + 1));
			Line2d line = new Line2d(
				new Point2d(-1, H - resultData.x),
				new Point2d(1, H - resultData.x));
			double s;

			// Repeats until the compressed-zone force times its lever arm about d1 matches M_sd
			// within lowerLimit, relative to the larger of the two moments.
			while (true)
			{
				// The block boundary is the neutral axis scaled toward pointsp by lambda; clipping
				// the section polygon with it gives the compressed area and its centroid.
				Line2d lineCompression = new Line2d(line, PolygonOperations.pointToLine(pointsp, line, lambda));
				Point2d[] x0 = PolygonOperations.intersectPolyPolyLine(pointList, lineCompression, pointsp);
				Point2d centroid = PolygonOperations.centroidPoly(x0);
				double Fc = Fcd * eta * PolygonOperations.areaPoly(x0);
				s = System.Math.Abs(centroid.Y - d1);
				double Muom = M_sd - Fc * s;
				double momentReference = System.Math.Max(System.Math.Abs(M_sd), System.Math.Abs(Fc * s));

				// A block boundary at the bottom means the section depth cannot carry the moment,
				// so alpha is pushed just past balanced and the compression-steel branch follows.
				if (lineCompression.GetY() <= 2 * zeroAccuracy)
				{
					alpha = alphab_bal + 2 * zeroAccuracy;
					break;
				}

				// A block boundary at the top leaves no compressed area, so the search stops with
				// an exception.
				if (lineCompression.GetY() >= H - 2 * zeroAccuracy)
				{
					throw new Exception("");
				}

				if (System.Math.Abs(Muom) / momentReference <= lowerLimit)
				{
					resultData.x = line.DistanceToPoint(pointsp);
					alpha = resultData.x / d;
					break;
				}

				// Moves the line along the segment from its crossing with the vertical to pointsp
				// by parameter ±0.01, with the sign opposite to Muom.
				double step = -0.01 * System.Math.Sign(Muom);
				Point2d prusecnik = PolygonOperations.intersectLineLine(lineVertical, line);
				LineSeg2d segment = new LineSeg2d(prusecnik, pointsp);
				line.MoveTo(segment.PointAtParam(step));
			}

			// Up to balanced depth only tension steel is needed; its strain scales linearly, so x
			// = d/3 gives ε_s1 = -2·ε_c.
			if (alpha <= alphab_bal)
			{
				resultData.ε_s1 = -resultData.ε_c * (d - resultData.x) / resultData.x;
				double sigma_s1 = resultData.ε_s1 * Es;
				resultData.A_s1 = M_sd / s / sigma_s1;
				return resultData;
			}

			// Past balanced, the depth is fixed at alphab_bal·d and the concrete moment there
			// becomes M_Rd_low. The remainder M_sd − M_Rd_low goes to As2 over the lever arm d −
			// d2.
			resultData.x = alphab_bal * d;
			line.MoveTo(new Point2d(0, H - resultData.x));
			Line2d lineLimit = new Line2d(line, PolygonOperations.pointToLine(pointsp, line, lambda));
			Point2d[] pointsCX = PolygonOperations.intersectPolyPolyLine(pointList, lineLimit, pointsp);
			Point2d centroidLimit = PolygonOperations.centroidPoly(pointsCX);
			double FcLimit = Fcd * eta * PolygonOperations.areaPoly(pointsCX);
			s = System.Math.Abs(centroidLimit.Y - d1);
			double M_Rd_low = FcLimit * s;

			resultData.ε_s2 = resultData.ε_c * (resultData.x - d2) / resultData.x;
			double sigma_s2 = resultData.ε_s2 * Es;
			resultData.A_s2 = (M_sd - M_Rd_low) / (d - d2) / sigma_s2;

			resultData.ε_s1 = -resultData.ε_c * (d - resultData.x) / resultData.x;
			double sigmastoST1 = resultData.ε_s1 * Es;
			resultData.A_s1 = M_sd * s / sigmastoST1 + resultData.A_s2 * sigma_s2 / Fyd;

			return resultData;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "V ramci fitovani komplexni logika, zatim netreba")]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void DesignCalcAxialForceWithBending(ProjectData data)
		{
            // Design setup and the min/max area limits run before any load case is processed.
            CalculateDesign(data, null);
            SetMaxAndMinReinforcementArea(data.Issue.Element, (AllCalcTypeBundle)data.Issue.Current);

            bool symetricReinforcement;
            // Columns take the symmetry flag from the column reinforcement bundle; other groups
            // take it from the bending design settings.
            if (data.Issue.CalcGroup == EC2.Data.Core.CalculationGroup.Column)
            {
                symetricReinforcement = GetBundleUseSymmetricalReinforcement(data.Issue.ColumnReinforcement);
            }
            else
            {
                symetricReinforcement = data.Issue.Design.AFWithBending.UseSymmetricalReinforcement;
            }

            ElementData element = data.Element;
            ShapeSettings sectionData = element.ShapeData as ShapeSettings;
            AllCalcTypeData retData = data.Issue.Current.Current;
            bool isTension = retData.IncludeMinimumReinforcement;
            bool checkCracks = retData.UseCrackRestriction;
			uint reinforcementAlpha = retData.Shear.NumberOfArms;

			CalculationData.ReinforcementType rtForEC = element.Calculation.Reinforcement;
            Collection<LoadCase> loadCases = GetValidLoadCases(data, LoadCaseType.ULS);

			// For each ULS case: design the areas, raise them to the minimum area by reinforcement
			// type, then count bars and compute ratios.
			foreach (LoadCase loadCase in loadCases)
			{
                ULSDesignCalcBendingWithAxForce(data, loadCase);

				double symetricReinforcemntValue = MinimumReinforcementArea(data, loadCase);

				SetSymmetricReinforcement(loadCase, rtForEC, symetricReinforcemntValue);
				CalcNumRods(element, loadCase, isTension, reinforcementAlpha);
				CalcRoAndAsMaxMin(data, isTension, loadCase);
            }

			// The critical ULS case depends on the section type and stays the result unless SLS
			// cases exist.
			LoadCase decisiveLoadCaseULS = GetCriticalLoadCase(loadCases, sectionData.SectionType);
			LoadCase resultLoadCase = decisiveLoadCaseULS;

            Collection<LoadCase> slsCases = GetValidLoadCases(data, LoadCaseType.SLS);
			if (slsCases.Count > 0)
			{
                foreach (LoadCase loadcase in slsCases)
				{
                    // applyCoefficientTables is shared state: false while SLS areas are computed
                    // for a negative moment. It is reset to true before UpdateResult and before
                    // later calls.
                    applyCoefficientTables = (double)loadcase.Load.M >= 0d;

                    StressAndCrack stressAndCrack = CalculateReinforcementForSLS(data, decisiveLoadCaseULS, loadcase);
                    stressAndCrack.UpdateArea(loadcase, decisiveLoadCaseULS, symetricReinforcement);

                    applyCoefficientTables = true;

                    stressAndCrack.UpdateResult(loadcase);
				}

				// With SLS cases present, the governing SLS case, chosen with the crack flag,
				// replaces the ULS result.
				resultLoadCase = GetGoverningLoadCase(slsCases, checkCracks);
            }

            // Bar counts and ratios are recomputed for the final case; the null load case makes
            // CalcRoAndAsMaxMin work on the stored result.
            retData.Case.UpdateResults(resultLoadCase);
            CalcNumRods(element, retData.Case, isTension, reinforcementAlpha);
            CalcRoAndAsMaxMin(data, isTension, null);

            if (isTension)
            {
                Set20mmBarDiameterWhenSumOfReinforcementAreIsMoreThanOne(data.Issue.Element, data.Element.MainBarsThickness.SelectedClone.Value);
            }

            // Refreshed last so the area reflects every update above.
            retData.Case.Area.Refresh();
		}

		/// <summary>
		/// Only raises areas to at least the minimum value. Types other than Column, Beam and User
		/// leave them unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SetSymmetricReinforcement(LoadCase loadCase, CalculationData.ReinforcementType rt, double symetricReinforcemntValue)
        {
            switch (rt)
            {
                case CalculationData.ReinforcementType.Column:
                    // Both faces are raised; only As2 is rounded.
                    loadCase.Area.As1 = (DataCell)System.Math.Max((double)loadCase.Area.As1, symetricReinforcemntValue);
                    loadCase.Area.As2 = (DataCell)Rounded(System.Math.Max((double)loadCase.Area.As2, symetricReinforcemntValue));
                    return;

                case CalculationData.ReinforcementType.Beam:
                case CalculationData.ReinforcementType.User:
					// The total area As is compared with cover depths. A positive moment checks
					// TopCover for As2 and H − BottomCover for As1; a negative moment swaps the
					// covers.
					double ast = (double)loadCase.Area.As;

					if ((double)loadCase.Load.M > 0d)
					{
						if (ast < TopCover)
						{
							loadCase.Area.As2 = (DataCell)Rounded(System.Math.Max((double)loadCase.Area.As2, symetricReinforcemntValue));
						}

						if (ast < H - BottomCover)
						{
							loadCase.Area.As1 = (DataCell)Rounded(System.Math.Max((double)loadCase.Area.As1, symetricReinforcemntValue));
						}
                    }
					else
					{
						if (ast < BottomCover)
						{
							loadCase.Area.As1 = (DataCell)Rounded(System.Math.Max((double)loadCase.Area.As1, symetricReinforcemntValue));
						}

						if (ast < H - TopCover)
						{
							loadCase.Area.As2 = (DataCell)Rounded(System.Math.Max((double)loadCase.Area.As2, symetricReinforcemntValue));
						}
                    }
					break;
            }
        }
    }
}
