using System;
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
{
	public static partial class Calculator
	{
		/// <summary>
		/// Computes uncracked (phase I) and cracked (phase II) section properties for the
		/// serviceability check, and reports through N_k and M_k the axial force and moment finally
		/// used. Rectangular and flanged sections use closed forms, plus an iterative solve when
		/// axial force acts with bending. Circular and polygonal sections are handed to
		/// CircularSectionStressCheck. Both out values are set on every return path.
		/// </summary>
		public static PhaseIICoeffs CalculateSLSPhaseIICoefficients(ProjectData data, SectionType sectionType,
			CalculationType calcType, LoadsType loadType, LoadCase ULSCase,
			LoadCase SLSCase, double A_s_ceff, double at, bool checkCompressionSLSZone, double fi,
			double A_s_ceff2, out double N_k, out double M_k)
		{
			var phaseIICoeffs = new PhaseIICoeffs();

			double N_Ed = 0;
			double M_Ed = 0;

			// Only round and polygonal sections start from the current case's maximum load; for
			// other shapes, N_Ed and M_Ed stay 0 until the switches below.
			if (sectionType == SectionType.Circular || sectionType == SectionType.Polygonal)
			{
				N_Ed = (double)data.Issue.Current.Current.Case.Load.Nmax;
				M_Ed = (double)data.Issue.Current.Current.Case.Load.Mmax;
			}

			double alpha_e;

			// The modular ratio is either the user's value or the one stored on the current issue.
			// Every area and stiffness below scales reinforcement by it.
			if (data.Element.SelectedWayOfDefinedConcretEq == WaysOfDefinedConcreteEquivalent.DefinedByUser)
				alpha_e = data.Element.DefinedByUserConcreteEquivalent;
			else
				alpha_e = data.Issue.Current.Current.ConcreteEquivalent;

			// With no flange, the flange term of Ai becomes 0 and the web term becomes B * H, so
			// Ai = B * H + alpha_e * A_s_ceff.
			if (sectionType == SectionType.Rectangular)
				FlangeThickness = 0;

			phaseIICoeffs.Ai = FlangeWidth * FlangeThickness
				+ B * (H - FlangeThickness)
				+ alpha_e * A_s_ceff;

			// Pure axial force returns here with only Ai and the effective tension area set. Load
			// types not listed also return early, without A_ceff.
			switch (loadType)
			{
				case LoadsType.AxialForce:
					SetEffectiveTensionArea(sectionType, phaseIICoeffs);
					N_k = N_Ed;
					M_k = M_Ed;
					return phaseIICoeffs;
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
				case LoadsType.AxialForceWithBiaxialBending:
					break;
				default:
					N_k = N_Ed;
					M_k = M_Ed;
					return phaseIICoeffs;
			}

			// Non-round sections start from M_Ed = 1 and N_Ed = -1. These values remain when
			// SLSCase is null or the calculation is an Analysis.
			if (sectionType != SectionType.Circular && sectionType != SectionType.Polygonal)
			{
				M_Ed = 1;
				N_Ed = -1;
			}

			double e = 1;

			// Design takes the SLS loads scaled by at. Analysis keeps the unit loads and reads
			// only the eccentricity, which is 1 when there is no SLS case. Any other calculation
			// type throws.
			switch (calcType)
			{
				case CalculationType.Design:
					{
						if (SLSCase != null)
						{
							M_Ed = SLSCase.Load.M * at;
							N_Ed = (double)SLSCase.Load.N * at;
						}

						break;
					}
				case CalculationType.Analysis:
					{
						if (SLSCase != null)
							e = (double)SLSCase.Area.Eccentricity;

						break;
					}
				default:
					throw new Exception("Недефиниран тип на пресметка!");
			}

			double A_s1 = A_s_ceff;
			// applyCoefficientTables swaps the tension and compression faces, so it also picks
			// which ULS area and which cover are used. For example, H = 0.5 and cover 0.05 give d
			// = 0.45, and a 0.05 opposite cover gives k ≈ 0.111.
			double A_s2 = applyCoefficientTables
				? (double)ULSCase.Area.As2
				: (double)ULSCase.Area.As1;

			double d = H
				- (applyCoefficientTables ? BottomCover : TopCover);
			double k = (applyCoefficientTables ? TopCover : BottomCover) / d;
			double rho1 = alpha_e * A_s1 / (B * d);
			double rho2 = alpha_e * A_s2 / (B * d);
			double n = H / d;

			switch (sectionType)
			{
				case SectionType.Rectangular:
					{
						double o = rho1 + rho2;
						double p = rho1 + k * rho2;
						double xi1 = (0.5 * n * n + rho1 + k * rho2) / (n + rho1 + rho2);

						phaseIICoeffs.x0i_phaseOne = xi1 * d;
						phaseIICoeffs.Ii = B * d * d * d
							* (n * n * n / 12.0 + n * Sqr(0.5 * n - xi1) + rho1 * Sqr(1.0 - xi1) + rho2 * Sqr(xi1 - k));

						// This is the positive root of xi² + 2·o·xi − 2·p = 0. For example, rho1 =
						// 0.05 and rho2 = 0 give sqrt(0.0025 + 0.1) − 0.05 ≈ 0.27, so x ≈ 0.27d.
						double xi2 = System.Math.Sqrt(Sqr(o) + 2.0 * p) - o;

						phaseIICoeffs.x = xi2 * d;
						phaseIICoeffs.x0 = xi2 * d;
						phaseIICoeffs.Iii = B * d * d * d
							* (xi2 * xi2 * xi2 / 3.0 + rho1 * Sqr(1.0 - xi2) + rho2 * Sqr(xi2 - k));

						if (loadType == LoadsType.AxialForceWithBending)
						{
							bool converged;
							double x = 0;

							// The loop is skipped only for the Reinforcement group with zero
							// moment, which leaves x at 0. Without checkCompressionSLSZone it runs
							// once. Otherwise A_s1 grows by 0.0001 per pass, including the
							// converging pass, until the solver converges.
							while (data.Issue.CalcGroup != CalculationGroup.Reinforcement || M_Ed != 0)
							{
								converged = IterativeCalculationRangeCompresionZone_x(H, d, 0,
									B, 0, alpha_e, A_s1, A_s2, N_Ed, System.Math.Abs(M_Ed), e, out x, phaseIICoeffs);

								if (!checkCompressionSLSZone)
									break;

								A_s1 += 0.0001;

								if (converged)
									break;
							}

							phaseIICoeffs.x = x;
						}

						// Ai is recomputed with both layers and any A_s1 added by the loop,
						// replacing the value set before the switch.
						phaseIICoeffs.Ai = B * H + alpha_e * (A_s1 + A_s2);

						// The effective tension height is 2.5 times the cover of the tension face.
						// For example, a cover of 0.04 gives 0.1 and A_ceff = B * 0.1.
						double h_ceff = 2.5 * (applyCoefficientTables ? BottomCover : TopCover);
						phaseIICoeffs.A_ceff = B * h_ceff;
						break;
					}
				case SectionType.LShape:
				case SectionType.TShape:
				case SectionType.HShape:
					{
						// The bottom flange is used only for H shapes when the faces are not
						// swapped.
						bool bottomFlange = !applyCoefficientTables && sectionType == SectionType.HShape;

						double h_f = bottomFlange ? BottomFlangeThickness : FlangeThickness;
						double b_f = bottomFlange ? BottomFlangeWidth : FlangeWidth;

						double y = h_f / d;
						double z = (b_f - B) / B;

						double s = rho1 + rho2 + z * y;
						double t = rho1 + k * rho2 + 0.5 * z * y * y;

						phaseIICoeffs.Ai = b_f * h_f + B * (H - h_f) + alpha_e * (A_s1 + A_s2);

						double flangeMoment = 0.5 * z * y * y;
						double flangeArea = z * y;
						double xi1 = (0.5 * n * n + rho1 + k * rho2 + flangeMoment) / (n + rho1 + rho2 + flangeArea);

						phaseIICoeffs.x0i_phaseOne = xi1 * d;

						double flangeInertiaI = z * y * y * y / 12.0 + z * y * Sqr(xi1 - 0.5 * y);
						phaseIICoeffs.Ii = B * d * d * d
							* (n * n * n / 12.0 + n * Sqr(0.5 * n - xi1) + rho1 * Sqr(1.0 - xi1) + rho2 * Sqr(xi1 - k) + flangeInertiaI);

						double xi2 = System.Math.Sqrt(Sqr(s) + 2.0 * t) - s;
						double flangeInertiaII = 0;
						double width = B;

						// If the cracked neutral axis lies below the flange, the flange's own
						// inertia is added. Otherwise the compression zone sits within the flange,
						// and the section is solved as a rectangle of width b_f.
						if (xi2 > y)
						{
							flangeInertiaII = z * y * y * y / 12.0 + z * y * Sqr(xi2 - 0.5 * y);
						}
						else
						{
							width = b_f;
							rho1 = alpha_e * A_s1 / (width * d);
							rho2 = alpha_e * A_s2 / (width * d);
							s = rho1 + rho2;
							t = rho1 + k * rho2;
							xi2 = System.Math.Sqrt(Sqr(s) + 2.0 * t) - s;
						}

						phaseIICoeffs.x = xi2 * d;
						phaseIICoeffs.x0 = xi2 * d;
						phaseIICoeffs.Iii = width * d * d * d
							* (xi2 * xi2 * xi2 / 3.0 + rho1 * Sqr(1.0 - xi2) + rho2 * Sqr(xi2 - k) + flangeInertiaII);

						if (loadType == LoadsType.AxialForceWithBending)
						{
							bool converged;
							double x;

							// The x from this flanged call is overwritten by the loop below, which
							// solves the same flanged section again and keeps its result.
							IterativeCalculationRangeCompresionZone_x(H, d, h_f,
								B, b_f, alpha_e, A_s1, A_s2, N_Ed, System.Math.Abs(M_Ed), e, out x, phaseIICoeffs);

							// The do-while makes at least one pass, and A_s1 grows by 0.0001 on
							// each pass while checkCompressionSLSZone holds.
							do
							{
								converged = IterativeCalculationRangeCompresionZone_x(H, d, h_f,
									B, b_f, alpha_e, A_s1, A_s2, N_Ed, System.Math.Abs(M_Ed), e, out x, phaseIICoeffs);

								if (!checkCompressionSLSZone)
									break;

								A_s1 += 0.0001;
							}
							while (!converged);

							phaseIICoeffs.x = x;
						}

						if (sectionType == SectionType.HShape)
						{
							double h_ceff = 2.5 * (applyCoefficientTables ? BottomCover : TopCover);
							// For H sections, the effective tension height is capped by the depth
							// of the flange on that side, and the width is that flange's width.
							h_ceff = System.Math.Min(h_ceff, applyCoefficientTables ? BottomFlangeThickness : FlangeThickness);
							phaseIICoeffs.A_ceff = (applyCoefficientTables ? BottomFlangeWidth : FlangeWidth) * h_ceff;
						}
						else
						{
							double h_ceff = 2.5 * (applyCoefficientTables ? BottomCover : TopCover);
							phaseIICoeffs.A_ceff = B * h_ceff;
						}

						break;
					}
				case SectionType.Circular:
				case SectionType.Polygonal:
					{
						// Here d is measured from the top of the diameter to the bottom cover. For
						// polygonal sections, NumBars is passed as the side count.
						d = 2.0 * Radius - BottomCover;

						var shape = new ShapeSettings();
						shape.SectionType = sectionType;
						shape.Diameter = 2.0 * Radius;

						if (sectionType == SectionType.Polygonal)
						{
							int numberOfSides = NumBars;
							ApplyPolygonSides(numberOfSides, shape);
						}

						double A_s = A_s_ceff;
						PhaseIICoeffs circularCoeffs;
						var solver = new CircularSectionStressCheck();

						// One pass is made unless checkCompressionSLSZone is set in an Analysis.
						// In that case each pass lowers M_Ed by 50, or raises N_Ed by 500 and
						// keeps M_Ed = N_Ed * e, before testing for a residual of 0.001 or less.
						// The returned loads therefore include that last step.
						while (true)
						{
							double residual;
							bool converged = solver.FindCompressionZoneHeight(data, shape, fi, out residual, 2.0 * Radius,
								d, alpha_e, A_s, M_Ed, N_Ed, e, out circularCoeffs, checkCompressionSLSZone);

							if (!checkCompressionSLSZone || calcType != CalculationType.Analysis)
								break;

							if (!data.Issue.Current.Current.CheckForSpecificEccentricity)
							{
								M_Ed -= 50;
							}
							else
							{
								N_Ed += 500;
								M_Ed = N_Ed * e;
							}

							if (converged && residual <= 0.001)
								break;
						}

						// The solver's object replaces the whole result, including the Ai set
						// before the switch.
						phaseIICoeffs = circularCoeffs;
						break;
					}
			}

			N_k = N_Ed;
			M_k = M_Ed;

			return phaseIICoeffs;
		}

		/// <summary>
		/// Returns Es / E_cm. When UseCreepCoefficientForSLS is set, it returns the user's ratio or
		/// Es over the creep-reduced modulus instead. For example, Es = 200000 and E_cm = 33000
		/// give about 6.06. The data is refreshed first so the shape area and material are current.
		/// </summary>
		public static double ComputeConcreteEquivalent(ProjectData data)
		{
			data.Element.ShapeData.Refresh();
			data.Refresh();

			double E_ceff = ComputeEffectiveModulusWithCreep(data);
			bool eurocode = data.Element.UseCreepCoefficientForSLS;

			double ratioWithCreep = Es / E_ceff;
			double ratio = Es / (double)data.Element.ConcreteMaterial.SelectedClone.E_cm;

			if (eurocode)
			{
				if (data.Element.SelectedWayOfDefinedConcretEq == WaysOfDefinedConcreteEquivalent.DefinedByUser)
					ratio = data.Element.DefinedByUserConcreteEquivalent;
				else
					ratio = ratioWithCreep;
			}

			return ratio;
		}

		/// <summary>
		/// Passes the shape area and E_cm to EffectiveYoung to get the creep-reduced modulus.
		/// </summary>
		private static double ComputeEffectiveModulusWithCreep(ProjectData data)
		{
			// EffectiveYoung takes the concrete area (it reads its own for predefined sections).
			double area = data.Element.ShapeData.Area;

			var creep = new EffectiveYoungIncludedCreep();

			return creep.EffectiveYoung(data, area, (double)data.Element.ConcreteMaterial.SelectedClone.E_cm);
		}
	}
}
