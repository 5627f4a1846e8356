using System;
using System.Windows.Forms;
using BraveRex.Common;
using EC2.Data;
using System.Windows;
using EC2.Data.Core;
using EC2.Utils.Extensions;
using BraveRex.Kombinator;

namespace EC2.Math
{
	public static partial class Calculator
	{
		/// <summary>
		/// Bending resistance of a flanged section. When the compression zone stays
		/// within the flange, the rectangular calculation is used instead; otherwise the
		/// depth of the compression zone is found by halving steps until the concrete force
		/// balances the reinforcement force.
		/// </summary>
		/// <param name="flangeWidth">width of the compressed flange</param>
		/// <param name="flangeDepth">depth of the compressed flange</param>
		/// <param name="tensionCover">distance of the tension reinforcement axis from the edge</param>
		/// <param name="compressionCover">distance of the compression reinforcement axis from the edge</param>
		/// <param name="tensionArea">area of the tension reinforcement</param>
		/// <param name="compressionArea">area of the compression reinforcement</param>
		/// <param name="compressionDepth">depth of the compression zone</param>
		/// <param name="state">state returned by the rectangular calculation, otherwise false</param>
		/// <returns>The bending resistance.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double CalcFlangedBendingResistance(double flangeWidth, double flangeDepth, double tensionCover, double compressionCover, double tensionArea, double compressionArea, out double compressionDepth, out bool state)
		{
			state = false;
			double effectiveDepth = H - tensionCover;
			double flangeCapacity = flangeWidth * Fcd;
			double steelForce = (tensionArea - compressionArea) * Fyd;
			compressionDepth = steelForce / flangeCapacity;
			// If the zone computed with the full flange width fits inside the flange depth, the
			// section acts as a rectangle of flange width and the rectangular routine decides both
			// the resistance and the state.
			if (compressionDepth < flangeDepth) {
				return CalcBendingResistance(flangeWidth, tensionCover, compressionCover, tensionArea, compressionArea, out compressionDepth, out state);
			}

			double concreteStrength = BraveRex.Converters.Units.ValueToMega(Fck);
			double ultimateStrain = 0.0035;
			double blockFactor = 0.8;
			// Above 50 MPa the ultimate strain and the stress-block factor both drop. For example,
			// at 70 MPa q = 0.2, so the strain is 0.0026 + 0.035·0.0016 = 0.002656 and the factor
			// is 0.8 − 20/400 = 0.75.
			if (concreteStrength > 50d) {
				double q = 0.01 * (90d - concreteStrength);
				ultimateStrain = 0.0026 + 0.035 * q * q * q * q;
				blockFactor = 0.8 - (concreteStrength - 50d) / 400d;
			}

			double yieldStrain = -Fyd / Es;
			// Relative zone depth at which the steel just reaches yield together with the concrete
			// ultimate strain, scaled by the block factor. Dividing by the block factor turns it
			// back into a neutral-axis ratio.
			double blockDepthLimit = blockFactor * ultimateStrain / (ultimateStrain - yieldStrain);
			double limitRatio = blockDepthLimit / blockFactor;
			double ratio = flangeDepth / effectiveDepth;
			double webFactor = 0d;
			double webStrain = 0d;
			int direction = 0;
			// The first step is half the distance between the flange ratio and the limit ratio.
			// The step is halved each time the search changes direction, so it narrows like a
			// bisection.
			double increment = 0.5 * Abs(limitRatio - ratio);
			double edgeStrain = FromPromilValue(-3.5);

			while (true) {
				double usedRatio = ratio > limitRatio ? limitRatio : ratio;
				double flangeFactor = EC2.Data.TableDataInterpolation.OmegaFromTable62(usedRatio, assignCombinationTypes);
				// This is the strain at the flange-web junction, found by linear interpolation
				// from the compressed edge strain down to the neutral axis. At ratio =
				// flangeDepth/effectiveDepth it is zero.
				webStrain = edgeStrain * (usedRatio - flangeDepth / effectiveDepth) / usedRatio;
				webFactor = EC2.Data.TableDataInterpolation.OmegaXFromTable64(webStrain);
				// When the ratio passes the limit, it is clamped and the search stops without
				// force balance. The factors already computed for the clamped ratio are kept for
				// the moment below.
				if (ratio > limitRatio + zeroAccuracy) {
					ratio = limitRatio;
					break;
				}

				// Concrete force is the full flange-width block minus the part of the web zone
				// that lies outside the web width.
				double concreteForce = flangeFactor * flangeWidth * effectiveDepth * Fcd - webFactor * (flangeWidth - B) * (ratio * effectiveDepth - flangeDepth) * Fcd;
				double imbalance = concreteForce - steelForce;
				// A tolerance of ±0.001 on the force difference ends the loop. There is no
				// iteration cap, so the loop relies on the halving to converge.
				if (imbalance < -0.001) {
					if (direction > 0) {
						increment *= 0.5;
					}
					ratio += increment;
					direction = -1;
				}
				else if (imbalance > 0.001) {
					if (direction < 0) {
						increment *= 0.5;
					}
					ratio -= increment;
					direction = 1;
				}
				else {
					break;
				}
			}

			double webLever = EC2.Data.TableDataInterpolation.KcFromTable64(webStrain);
			double momentFactor = GetCapacityCoeffFromTable62(ratio, assignCombinationTypes);
			// The moment is taken about the tension reinforcement: the flange block, minus the
			// removed web strip at its own lever arm, plus the compression steel at lever d −
			// compressionCover.
			return momentFactor * flangeWidth * effectiveDepth * effectiveDepth * Fcd
				- webFactor * (flangeWidth - B) * (ratio * effectiveDepth - flangeDepth) * Fcd * (effectiveDepth - flangeDepth - webLever * (ratio * effectiveDepth - flangeDepth))
				+ compressionArea * Fyd * (effectiveDepth - compressionCover);
		}

		/// <summary>
		/// Bending resistance of a rectangular section at the limit depth of the compression zone.
		/// </summary>
		/// <param name="effectiveDepth">effective depth of the section</param>
		/// <param name="tensionArea">area of the tension reinforcement</param>
		/// <param name="compressionArea">area of the compression reinforcement</param>
		/// <param name="width">width of the section</param>
		/// <param name="compressionCover">distance from the compressed face to the compression reinforcement</param>
		/// <param name="compressionDepth">depth of the compression zone</param>
		/// <returns>The bending resistance, or NaN when the tension reinforcement is insufficient.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double CalcBalancedBendingResistance(double effectiveDepth, double tensionArea, double compressionArea, double width, double compressionCover, out double compressionDepth)
		{
			double yieldStrain = EpsilonYd;
			// Neutral-axis depth when the concrete reaches 0.0035 while the steel reaches
			// yieldStrain. The part of the zone strained beyond 0.0015 is the constant-stress
			// part; the rest is parabolic with mean factor 2/3.
			compressionDepth = 0.0035 * effectiveDepth / (0.0035 + yieldStrain);
			double constantPart = effectiveDepth * 0.0015 / (0.0035 + yieldStrain);
			double parabolicPart = compressionDepth - constantPart;
			double concreteForce = width * Fcd * (constantPart + 0.6666666666666666 * parabolicPart);
			double moment = width * Fcd * (constantPart * (effectiveDepth - constantPart / 2d) + 0.6666666666666666 * parabolicPart * (0.625 * parabolicPart + effectiveDepth - constantPart - parabolicPart)) + compressionArea * (effectiveDepth - compressionCover) * Fyd;
			double requiredArea = concreteForce / Fyd;
			// The resistance is returned only when the net tension steel can balance the concrete
			// force at this limit depth. Otherwise the result is NaN, and callers must test for
			// it.
			if (tensionArea - compressionArea >= requiredArea) {
				return moment;
			}
			return double.NaN;
		}

		/// <summary>
		/// Designs a member under bending with axial force, refreshes the interaction diagram
		/// of its section and the limits of the reinforcement ratio.
		/// </summary>
		/// <param name="data"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void AnalysisCalcBendingWithAxForce(ProjectData data)
		{
			double reinforcementArea1 = 0d;
			double reinforcementArea2 = 0d;

			InitAnalysisAxial(data, null);
			SetMaxAndMinReinforcementArea(data.Issue.Element, data.Issue.Analysis);
			SetConcreteEquivalent(GetBundleCurrent(GetAnalysis(data.Issue)), ComputeConcreteEquivalent(data));
			ClearList(((EC2.Data.AllCalcTypeData)GetAFWithBending(GetAnalysis(data.Issue))).InteractionDiagramForSection.Collection);
			((EC2.Data.AllCalcTypeData)GetAFWithBending(GetAnalysis(data.Issue))).InteractionDiagramPoints.Collection.Clear();

			EC2.Data.SectionType sectionType = GetSectionType(GetShapeData(data.Element));
			switch (sectionType) {
				// This combined flag value is matched explicitly so that it skips both the
				// rectangular and the flanged routines.
				case EC2.Data.SectionType.Rectangular | EC2.Data.SectionType.LShape:
					break;
				case EC2.Data.SectionType.Rectangular:
					AnalysisCalcRectangleBendingWithAxForce(data);
					break;
				case EC2.Data.SectionType.LShape:
				case EC2.Data.SectionType.TShape:
					CalculateSectionResults(data);
					break;
				default:
					if (sectionType == EC2.Data.SectionType.HShape) {
						CalculateSectionResults(data);
					}
					break;
			}

			EC2.Data.SectionType currentType = GetSectionType(GetShapeData(data.Element));
			if (currentType == EC2.Data.SectionType.Rectangular || currentType == EC2.Data.SectionType.Circular || currentType == EC2.Data.SectionType.Polygonal) {
				reinforcementArea1 = (double)CellToBoxedDouble(GetAs1(GetCaseArea(GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue))))));
				reinforcementArea2 = (double)CellToBoxedDouble(GetAs2(GetCaseArea(GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue))))));
				CellToBoxedDouble(GetAs(GetCaseArea(GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue))))));

				// The column interaction diagram is rebuilt only for non-rectangular sections, for
				// symmetric reinforcement, or when either area is zero.
				if (GetSectionType(GetShapeData(data.Issue.Element)) != EC2.Data.SectionType.Rectangular
					|| reinforcementArea1 == reinforcementArea2
					|| reinforcementArea1 == 0d
					|| reinforcementArea2 == 0d) {
					// Existing diagram points are replaced as a whole rather than appended to.
					EC2.Utils.Extensions.ObservableDataSourceExtensions.ReplaceAllPointsBy<System.Windows.Point>(((EC2.Data.AllCalcTypeBundle)GetAnalysis(data.Issue)).AFWithBending.InteractionDiagramForSection, InteractionMethods.GetInteractionDiagramForColumn(data, reinforcementArea1, reinforcementArea2, false, 100));
				}
			}

			// The crack check runs before the ratio limits, and only when crack restriction is
			// enabled.
			if (((EC2.Data.AllCalcTypeData)GetBundleCurrent(GetIssueCurrent(data.Issue))).UseCrackRestriction) {
				AnalysisCalcStressAndCrack(data);
			}
			CalcRoAndAsMaxMin(data, false, null);
		}

		/// <summary>
		/// Evaluates the polynomial approximation of the coefficient ζ
		/// for a relative depth ξ of the neutral axis.
		/// </summary>
		/// <param name="ξ"> normalized depth of neutral axis</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double ζInterpolation(double ξ)
		{
			double[] A = { 0.000177399615741972, -0.00485229613907149, 0.0568037413159799, -0.370558916375614, 1.4673597977299, -3.59257653098108, 5.27907542108566, -4.27463117408315,
					1.71534797493331, -0.707250328522961, 1.01680895396744 };

			double b = 0d;
			// The coefficients run from the 10th power down to the constant term, so A[0]
			// multiplies ξ^10 and A[10] is the constant.
			for (int i = 0; i <= 10; i++) {
				b = A[i] * PowOperator(ξ, (double)(10 - i)) + b;
			}
			return b;
		}

		/// <summary>
		/// control points Mc, Nc of the interaction diagram for compression
		/// </summary>
		/// <param name="data"></param>
		/// <param name="A_s1"></param>
		/// <param name="A_s2"></param>
		/// <param name="DrawInZDirection"></param>
		/// <param name="Mc"></param>
		/// <param name="Nc"></param>
		/// <param name="nmax"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void Interaction_2_compression(ProjectData data, double A_s1, double A_s2, bool DrawInZDirection, out double[] Mc, out double[] Nc, int nmax = 100)
		{
			// After the swap, A_s1 always holds the larger area, so the result does not depend on
			// argument order.
			if (A_s2 > A_s1) {
				double swap = A_s2;
				A_s2 = A_s1;
				A_s1 = swap;
			}

			bool keepCovers = GetUseD1D2(GetShapeData(data.Element));
			// When the covers are not kept, both covers are overwritten with one shared value
			// before any depth is derived.
			if (!keepCovers) {
				BottomCover = Cover;
				TopCover = Cover;
			}

			double effectiveDepth = (DrawInZDirection ? B : H) - BottomCover;
			Point2d referencePoint = (Point2d)InvokeGetCentroidOfContour(InputSectionPointsShapes((EC2.Data.ShapeSettings)GetShapeData(data.Element)));
			double relativeCover1 = BottomCover / (DrawInZDirection ? B : H);
			double relativeCover2 = TopCover / (DrawInZDirection ? B : H);
			GetPoint2dY(referencePoint);

			double maxRatio = 0.9;
			// Neutral-axis ratios step from 0.9/nmax up to 0.9 inclusive and never start at zero.
			// With nmax = 100 the step is 0.009. Each output array holds exactly nmax points.
			double step = maxRatio / nmax;
			double ratio = 0d;
			double[] normalForces = new double[nmax];
			double[] moments = new double[nmax];

			for (int index = 0; index < nmax; index++) {
				ratio += step;
				double leverFactor = ζInterpolation(ratio);
				double forceFactor = Rectangle_μsFromXUlt(ratio, assignCombinationTypes);
				double strain1 = GetEs1FromTable6(ratio, relativeCover1, true);
				double strain2 = GetEs2FromTable6(ratio, relativeCover1, relativeCover2, true);
				double stress1 = strain1 * Es;
				double stress2 = strain2 * Es;
				// Stress is elastic until its magnitude reaches the design yield stress, then it
				// is capped at ±yield with the sign of the strain.
				if (Abs(strain1) * Es >= Fyd) {
					stress1 = Sign(strain1) * Fyd;
				}
				if (Abs(strain2) * Es >= Fyd) {
					stress2 = Sign(strain2) * Fyd;
				}

				double concreteForce = !DrawInZDirection
					? forceFactor * B * effectiveDepth * Fcd
					: forceFactor * H * effectiveDepth * Fcd;
				double force1 = A_s1 * stress1;
				double force2 = A_s2 * stress2;
				double concreteLever = leverFactor * effectiveDepth;
				// Compression is negative: the concrete force is subtracted and steel forces keep
				// the sign of their strain.
				double normalForce = force1 - concreteForce + force2;

				// Steel lever arms are measured from the section mid-depth.
				double lever1 = (DrawInZDirection ? B : H) / 2d - BottomCover;
				double lever2 = (DrawInZDirection ? B : H) / 2d - TopCover;
				double concreteArm = concreteLever - lever1;
				double moment = force1 * lever1 - force2 * lever2 + concreteForce * concreteArm;

				// Results are divided by 1000 for the output units.
				moments[index] = moment / 1000d;
				normalForces[index] = normalForce / 1000d;
			}

			Nc = normalForces;
			Mc = moments;
		}
	}
}
