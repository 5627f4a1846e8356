/*
 * Computes the cracked (phase II) properties of a circular reinforced-concrete section whose bars
 * sit on a ring, and the steel stress at which cracks reach a width limit. The compression depth x
 * is turned into a central angle γ by AngularRangeCompressionEdge. The segment area, its centroid,
 * the static moment, the composite centroid and the inertia are all built from γ. The methods call
 * one another to recompute γ and what they need, rather than sharing state.
 * GeometryCharacteristicForPhaseII gathers the results into one coefficient object, and the
 * Helpers region casts untyped objects to the data model and wraps Math functions.
 */
using EC2.Data;
using static System.Math;

namespace EC2.Math
{
	public partial class CircularSectionCalculation
	{

		/// <summary>
		/// Ai and Ii describe the uncracked transformed section about the disc centre. Aii, So and
		/// Iii keep only the compressed concrete segment plus the bars, and Y_0 = So/Aii is its
		/// centroid depth from the top fibre, stored again as x0. The bar table is built once here
		/// for Ii and So; the inertia call builds its own.
		/// </summary>
		public Calculator.PhaseIICoeffs GeometryCharacteristicForPhaseII(double x, double α_e, double fi, ShapeSettings shape, bool checkCompressionSLSZone)
		{
			CircularCoefficient circularCoefficient = new CircularCoefficient();
			// One bar of diameter fi; for example fi = 20 gives about 314.16, and 8 bars give
			// about 2513.3 as steelArea.
			double barArea = PI * Power(fi, 2.0) / 4.0;
			double steelArea = GetRodCount(shape) * barArea;
			double concreteArea = PI * Power(shape.Diameter, 2.0) / 4.0;
			circularCoefficient.Ai = α_e * steelArea + concreteArea;
			double[] barYCoordinates = this.TableYCoordinateForBars(shape);
			circularCoefficient.YCoordForBars = barYCoordinates;
			circularCoefficient.gamma = GetAngularRange(x, shape);
			circularCoefficient.Ii = this.MomentOfIntertiaPhaseIForCircular(shape, circularCoefficient.YCoordForBars, barArea, α_e);
			circularCoefficient.Aii = CompositeAreaPhaseIIForCircular(shape, x, α_e, steelArea);
			circularCoefficient.em = this.CenterOfGravityForCompressionPartOfConcrete(shape, x);
			circularCoefficient.So = this.StaticaMomentForCompositeCircular(shape, x, steelArea, circularCoefficient.YCoordForBars, barArea, α_e);
			circularCoefficient.Y_0 = circularCoefficient.So / circularCoefficient.Aii;
			circularCoefficient.Iii = MomentOfIntertiaPhaseIIForCircular(shape, x, steelArea, barArea, α_e);
			circularCoefficient.x0 = circularCoefficient.Y_0;
			circularCoefficient.x = x;
			circularCoefficient.A_ceff = GetEffectiveArea(fi, shape, x);
			return circularCoefficient;
		}



		/// <summary>
		/// Inertia of the cracked section about its own centroid: the compressed segment plus every
		/// transformed bar, tensile ones included, each moved to the centroid depth by a
		/// parallel-axis term.
		/// </summary>
		public double MomentOfIntertiaPhaseIIForCircular(ShapeSettings shape, double x, double As, double Afi, double alpha_e)
		{
			double radius = GetDiameter(shape) / 2.0;
			double gamma = GetAngularRange(x, shape);
			double compositeArea = this.CompositeAreaPhaseIIForCircular(shape, x, alpha_e, As);
			double[] p = TableYCoordinateForBars(shape);
			double staticMoment = StaticaMomentForCompositeCircular(shape, x, As, p, Afi, alpha_e);
			// Depth of the composite centroid below the top fibre, the same value
			// GeometryCharacteristicForPhaseII stores as Y_0.
			double centroidDepth = staticMoment / compositeArea;
			double segmentCentroid = this.CenterOfGravityForCompressionPartOfConcrete(shape, x);
			// Subtracts the transformed steel again so that only the segment area gets the
			// concrete parallel-axis term.
			double concreteArea = compositeArea - alpha_e * As;
			// Segment moment of inertia about the chord form R⁴/16·(2γ − sin2γ) minus the R⁴/9
			// term, plus the parallel-axis shift of the concrete area to the centroid depth; γ = 0
			// gives 0/0 and NaN.
			double concreteInertia = Pow(radius, 4.0) / 16.0 * (2.0 * gamma - Sin(2.0 * gamma)) - Power(radius, 4.0) / 9.0 * (Power(1.0 - Cosine(gamma), 3.0) / (gamma - Sine(gamma))) + concreteArea * Pow(centroidDepth - segmentCentroid, 2.0);
			double barsInertia = 0.0;
			for (int i = 0; i < p.Length; i++)
			{
				// Bar distance from the top fibre is R − p[i]; each transformed bar α_e·Afi is
				// shifted to the centroid depth.
				barsInertia += alpha_e * Afi * Power(centroidDepth - (radius - p[i]), 2.0);
			}
			return concreteInertia + barsInertia;
		}



		/// <summary>
		/// Static moment about the top fibre: segment area times its centroid depth, plus α_e·Afi
		/// times each bar depth R − p[i]. The concrete part only comes out right when As equals
		/// p.Length·Afi.
		/// </summary>
		public double StaticaMomentForCompositeCircular(ShapeSettings shape, double x, double As, double[] p, double Afi, double alpha_e)
		{
			double radius = GetDiameter(shape) / 2.0;
			double compositeArea = this.CompositeAreaPhaseIIForCircular(shape, x, alpha_e, As);
			double concreteArea = compositeArea - alpha_e * As;
			double segmentCentroid = this.CenterOfGravityForCompressionPartOfConcrete(shape, x);
			double concreteMoment = concreteArea * segmentCentroid;
			double barsMoment = 0.0;
			for (int i = 0; i < p.Length; i++)
			{
				barsMoment += alpha_e * Afi * (radius - p[i]);
			}
			return concreteMoment + barsMoment;
		}


		/// <summary>
		/// Depth of the segment centroid below the top fibre. For γ = π this is R − 4R/(3π) ≈
		/// 0.576R, and for γ = 2π it is R, the centre; γ = 0 divides 0 by 0.
		/// </summary>
		public double CenterOfGravityForCompressionPartOfConcrete(ShapeSettings shape, double x)
		{
			double radius = GetDiameter(shape) / 2.0;
			double gamma = GetAngularRange(x, shape);
			double gammaMinusSine = gamma - Sine(gamma);
			return radius - 4.0 * radius / 3.0 * (Pow(Sine(gamma / 2.0), 3.0) / gammaMinusSine);
		}


		/// <summary>
		/// γ = 2·acos(1 − 2x/D). For example, x = D/2 gives acos(0) = π/2, so γ = π; x = 0 gives γ
		/// = 0.
		/// </summary>
		public static double AngularRangeCompressionEdge(double x, ShapeSettings shape)
		{
			double diameter = GetDiameter(shape);
			if (x >= 0.0 && x < diameter)
			{
				return 2.0 * ArcCosine(1.0 - 2.0 * x / diameter);
			}
			// Any x outside [0, D), negative x included, treats the whole circle as compressed: γ
			// = 2·acos(−1) = 2π.
			return 2.0 * ArcCosine(-1.0);
		}

		/// <summary>
		/// Segment area ½R²(γ − sin γ): γ = π gives πR²/2, and γ = 2π gives the full disc πR². The
		/// transformed steel α_e·As is added in full, whatever the depth of each bar.
		/// </summary>
		public double CompositeAreaPhaseIIForCircular(ShapeSettings shape, double x, double alpha_e, double As)
		{
			double radius = GetDiameter(shape) / 2.0;
			double gamma = GetAngularRange(x, shape);
			double segmentArea = 0.5 * Power(radius, 2.0) * (gamma - Sine(gamma));
			return segmentArea + alpha_e * As;
		}


		/// <summary>
		/// Uncracked inertia about the disc centre. p[i] are signed distances from the centre, so
		/// squaring makes the side of the bar irrelevant.
		/// </summary>
		public double MomentOfIntertiaPhaseIForCircular(ShapeSettings shape, double[] p, double Afi, double alpha_e)
		{
			double diameter = shape.Diameter;
			double concreteInertia = PI * Power(diameter, 4.0) / 64.0;
			double barsInertia = 0.0;
			for (int i = 0; i < p.Length; i++)
			{
				barsInertia += Pow(p[i], 2.0) * Afi * alpha_e;
			}
			return barsInertia + concreteInertia;
		}


		/// <summary>
		/// Vertical offsets of the bars from the centre, positive towards the top fibre. For 4 bars
		/// on ring radius r the result is 0, r, about 0 and −r.
		/// </summary>
		public double[] TableYCoordinateForBars(ShapeSettings shape)
		{
			int rodCount = GetRodCount(shape);
			// A full turn in radians split evenly, so the first bar lies at angle 0 on the
			// horizontal axis. A rod count of 0 gives an infinite step but empty arrays.
			double angleStep = 6.283185307179586 / (double)rodCount;
			// The bar ring radius is the disc radius minus DistanceToEdge.
			double barCircleRadius = (GetDiameter(shape) - 2.0 * GetDistanceToEdge(shape)) / 2.0;
			double[] angles = new double[rodCount];
			for (int i = 0; i < rodCount; i++)
			{
				angles[i] = (double)i * angleStep;
			}
			double[] yCoordinates = new double[rodCount];
			for (int i = 0; i < rodCount; i++)
			{
				yCoordinates[i] = barCircleRadius * Sine(angles[i]);
			}
			return yCoordinates;
		}


		/// <summary>
		/// Gives the steel stress at which the crack width reaches wkmax, using crack spacing srMax
		/// and effective reinforcement ratio rhoEff. The alpha_e argument is the one used in the
		/// stress term.
		/// </summary>
		public static double CalculationMaximalStressForCrackWidthForCircular(ProjectData data, ShapeSettings shape, double x, double alpha_e, double fi, double As, double α_e, bool checkCompressionSLSZone, double wkmax)
		{
			double topCover = GetTopDistanceToEdge(shape);
			// TopDistanceToEdge is taken to the bar centre, so half a bar diameter is removed to
			// get the cover to the bar face.
			double cover = topCover - fi / 2.0;
			double gamma = AngularRangeCompressionEdge(x, shape);
			double effectiveArea = GetEffectiveArea(fi, shape, x);
			// Scales As by 2π/γ; for γ = π (x = D/2) the steel area counted is doubled.
			double scaledSteelArea = 6.283185307179586 / gamma * As;
			double rhoEff = scaledSteelArea / effectiveArea;
			object calculation = GetCalculation(data.Element);
			bool useCnom = GetUseCnom(calculation);
			double cnom = ToDouble(GetCnom(calculation));
			// With UseCnom set, the nominal cover replaces the derived one; k3 still receives both
			// values.
			if (useCnom)
			{
				cover = cnom;
			}
			double k3 = ((EC2.NationalAnnex.NationalAnnex)GetAnnex()).Get_k3_ForCrackCalculation(cnom, cover);
			double k1 = GetCellValue(GetK1(GetCrackCoefficients(GetCurrentCoefficients(data.General))));
			object concrete = ((BraveRex.Data.Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone;
			double k2 = Calculator.Get_k2(GetLoadType(GetCurrentIssue(data.Issue)), ToDouble(GetMaxAllowableStrain1(concrete)), ToDouble(GetMaxAllowableStrain2(concrete)));
			double k4 = GetCellValue(GetK4(data.General.CurrentCoefficients.CrackCoefficients));
			double steelModulus = ToDouble(GetYoung(((BraveRex.Data.Selector<BraveRex.Data.Material>)GetMainBarsMaterial(data.Element)).Selected));
			// srMax = k3·c + k1·k2·k4·fi/ρeff, where c is the cover chosen above.
			double srMax = k3 * cover + k1 * k2 * k4 * fi / rhoEff;
			double kt = 0.4;
			double fctm = ToDouble(GetFctm(data.Element.ConcreteMaterial.SelectedClone));
			// The first term turns the width limit into stress over srMax. The second adds
			// kt·fctm/ρeff·(1 + α_e·ρeff), with kt fixed at 0.4.
			double steelStress = wkmax * steelModulus / srMax + kt * fctm / rhoEff * (1.0 + rhoEff * alpha_e);
			return steelStress;
		}



		/// <summary>
		/// Multiplies the area of a disc of diameter D − topCover by the ratio x/D and by
		/// 1.5·topCover.
		/// </summary>
		public static double EfectiveAreaOfConcreteCoverage(double fi, ShapeSettings shape, double x)
		{
			double topCover = shape.TopDistanceToEdge;
			double innerDiameter = GetDiameter(shape) - topCover;
			double innerArea = PI * Pow(innerDiameter, 2.0) / 4.0;
			double effectiveArea = x / GetDiameter(shape) * innerArea * 1.5 * topCover;
			return effectiveArea;
		}

		// Constructor hook left by the obfuscator; it does nothing.
		static void Initialize(object instance) { }

		public CircularSectionCalculation()
		{
			Initialize(this);
		}

		#region Helpers

		internal static double Power(double a, double b)
		{
			return Pow(a, b);
		}

		/// <summary>
		/// These accessors cast their object argument to the expected model type, so another type
		/// throws InvalidCastException.
		/// </summary>
		internal static int GetRodCount(object a)
		{
			return ((ShapeSettings)a).RodCount;
		}

		internal static double GetAngularRange(double x, object a)
		{
			return CircularSectionCalculation.AngularRangeCompressionEdge(x, (ShapeSettings)a);
		}

		internal static double GetEffectiveArea(double fi, object a, double x)
		{
			return CircularSectionCalculation.EfectiveAreaOfConcreteCoverage(fi, (ShapeSettings)a, x);
		}

		internal static double GetDiameter(object a)
		{
			return ((ShapeSettings)a).Diameter;
		}

		internal static double Cosine(double a)
		{
			return Cos(a);
		}

		internal static double Sine(double a)
		{
			return Sin(a);
		}

		internal static double ArcCosine(double a)
		{
			return Acos(a);
		}

		internal static double GetDistanceToEdge(object a)
		{
			return ((ShapeSettings)a).DistanceToEdge;
		}

		internal static double GetTopDistanceToEdge(object a)
		{
			return ((ShapeSettings)a).TopDistanceToEdge;
		}

		internal static object GetCalculation(object a)
		{
			return ((ElementData)a).Calculation;
		}

		internal static bool GetUseCnom(object a)
		{
			return ((CalculationData)a).UseCnom;
		}

		internal static object GetCnom(object a)
		{
			return ((CalculationData)a).Cnom;
		}

		/// <summary>
		/// Uses the data cell's explicit conversion to double, whereas GetCellValue reads its Value
		/// property.
		/// </summary>
		internal static double ToDouble(object a)
		{
			return (double)(BraveRex.Data.DataCell)a;
		}

		/// <summary>
		/// Returns the current annex typed as object; callers cast it back to NationalAnnex.
		/// </summary>
		internal static object GetAnnex()
		{
			return EC2.NationalAnnex.NationalAnnexContext.GetAnnex();
		}

		internal static object GetCurrentCoefficients(object a)
		{
			return ((GeneralData)a).CurrentCoefficients;
		}

		internal static object GetCrackCoefficients(object a)
		{
			return ((Coefficients)a).CrackCoefficients;
		}

		internal static object GetK1(object a)
		{
			return ((CrackCoefficients)a).K1;
		}

		internal static double GetCellValue(object a)
		{
			return ((BraveRex.Data.DataCell)a).Value;
		}

		internal static object GetCurrentIssue(object a)
		{
			return ((IssueData)a).Current;
		}

		internal static LoadsType GetLoadType(object a)
		{
			return ((AllCalcTypeBase)a).LoadType;
		}

		internal static object GetConcreteMaterial(object a)
		{
			return ((ElementData)a).ConcreteMaterial;
		}

		internal static object GetMaxAllowableStrain1(object a)
		{
			return ((BraveRex.Data.Material)a).MaxAllowableStrain1;
		}

		internal static object GetMaxAllowableStrain2(object a)
		{
			return ((BraveRex.Data.Material)a).MaxAllowableStrain2;
		}

		internal static object GetK4(object a)
		{
			return ((CrackCoefficients)a).K4;
		}

		internal static object GetMainBarsMaterial(object a)
		{
			return ((ElementData)a).MainBarsMaterial;
		}

		internal static object GetYoung(object a)
		{
			return ((BraveRex.Data.Material)a).Young;
		}

		internal static object GetFctm(object a)
		{
			return ((BraveRex.Data.Material)a).f_ctm;
		}

		#endregion
	}
}
