using EC2.Data;
using static System.Math;

namespace EC2.Math
{
	public partial class CircularSectionCalculation
	{

		public Calculator.PhaseIICoeffs GeometryCharacteristicForPhaseII(double x, double α_e, double fi, ShapeSettings shape, bool checkCompressionSLSZone)
		{
			CircularCoefficient circularCoefficient = new CircularCoefficient();
			double num = PI * Power(fi, 2.0) / 4.0;
			double num2 = GetRodCount(shape) * num;
			double num3 = PI * Power(shape.Diameter, 2.0) / 4.0;
			circularCoefficient.Ai = α_e * num2 + num3;
			double[] array = this.TableYCoordinateForBars(shape);
			circularCoefficient.YCoordForBars = array;
			circularCoefficient.gamma = GetAngularRange(x, shape);
			circularCoefficient.Ii = this.MomentOfIntertiaPhaseIForCircular(shape, circularCoefficient.YCoordForBars, num, α_e);
			circularCoefficient.Aii = CompositeAreaPhaseIIForCircular(shape, x, α_e, num2);
			circularCoefficient.em = this.CenterOfGravityForCompressionPartOfConcrete(shape, x);
			circularCoefficient.So = this.StaticaMomentForCompositeCircular(shape, x, num2, circularCoefficient.YCoordForBars, num, α_e);
			// Depth of the cracked-section neutral axis measured from the top fibre.
			circularCoefficient.Y_0 = circularCoefficient.So / circularCoefficient.Aii;
			circularCoefficient.Iii = MomentOfIntertiaPhaseIIForCircular(shape, x, num2, num, α_e);
			// x0 holds the same value as Y_0.
			circularCoefficient.x0 = circularCoefficient.Y_0;
			circularCoefficient.x = x;
			circularCoefficient.A_ceff = GetEffectiveArea(fi, shape, x);
			return circularCoefficient;
		}



		public double MomentOfIntertiaPhaseIIForCircular(ShapeSettings shape, double x, double As, double Afi, double alpha_e)
		{
			double num6 = GetDiameter(shape) / 2.0;
			double num = GetAngularRange(x, shape);
			double num2 = this.CompositeAreaPhaseIIForCircular(shape, x, alpha_e, As);
			double[] p = TableYCoordinateForBars(shape);
			double num3 = StaticaMomentForCompositeCircular(shape, x, As, p, Afi, alpha_e);
			double num4 = num3 / num2;
			double num5 = this.CenterOfGravityForCompressionPartOfConcrete(shape, x);
			// Concrete part only: the transformed steel α_e·As is taken back out of the composite
			// area.
			double num8 = num2 - alpha_e * As;
			// Segment moment of inertia about the chord form R⁴/16·(2γ − sin2γ) minus the R⁴/9
			// term, plus the parallel-axis shift of the concrete area to the centroid num4; γ = 0
			// gives 0/0 and NaN.
			double num7 = Pow(num6, 4.0) / 16.0 * (2.0 * num - Sin(2.0 * num)) - Power(num6, 4.0) / 9.0 * (Power(1.0 - Cosine(num), 3.0) / (num - Sine(num))) + num8 * Pow(num4 - num5, 2.0);
			double num10 = 0.0;
			for (int i = 0; i < p.Length; i++)
			{
				// Bar distance from the top fibre is R − p[i]; each transformed bar α_e·Afi is
				// shifted to the centroid depth num4.
				num10 += alpha_e * Afi * Power(num4 - (num6 - p[i]), 2.0);
			}
			return num7 + num10;
		}



		public double StaticaMomentForCompositeCircular(ShapeSettings shape, double x, double As, double[] p, double Afi, double alpha_e)
		{
			double num2 = GetDiameter(shape) / 2.0;
			double num4 = this.CompositeAreaPhaseIIForCircular(shape, x, alpha_e, As);
			double num5 = num4 - alpha_e * As;
			double num6 = this.CenterOfGravityForCompressionPartOfConcrete(shape, x);
			double num7 = num5 * num6;
			double num8 = 0.0;
			for (int i = 0; i < p.Length; i++)
			{
				// Static moment of each bar about the top fibre uses depth R − p[i], matching the
				// inertia sum.
				num8 += alpha_e * Afi * (num2 - p[i]);
			}
			return num7 + num8;
		}


		public double CenterOfGravityForCompressionPartOfConcrete(ShapeSettings shape, double x)
		{
			double num2 = GetDiameter(shape) / 2.0;
			double num3 = GetAngularRange(x, shape);
			double num5 = num3 - Sine(num3);
			// Segment centroid distance from the chord is 4R·sin³(γ/2)/(3(γ − sinγ)); subtracting
			// from R gives depth from the top fibre. At γ = π this is R − 4R/(3π).
			return num2 - 4.0 * num2 / 3.0 * (Pow(Sine(num3 / 2.0), 3.0) / num5);
		}


		public static double AngularRangeCompressionEdge(double x, ShapeSettings shape)
		{
			double num = GetDiameter(shape);
			if (x >= 0.0 && x < num)
			{
				// Central angle of the compressed circular segment of depth x. Example: x = D/2
				// gives 2·acos(0) = π, a half circle.
				return 2.0 * ArcCosine(1.0 - 2.0 * x / num);
			}
			// With x outside [0, D) the angle is fixed at 2π, a fully compressed section; negative
			// x also lands here, not at zero.
			return 2.0 * ArcCosine(-1.0);
		}

		public double CompositeAreaPhaseIIForCircular(ShapeSettings shape, double x, double alpha_e, double As)
		{
			double num3 = GetDiameter(shape) / 2.0;
			double num = GetAngularRange(x, shape);
			// Circular segment area R²(γ − sinγ)/2; at γ = 2π it equals πR², the full circle.
			double num4 = 0.5 * Power(num3, 2.0) * (num - Sine(num));
			return num4 + alpha_e * As;
		}


		public double MomentOfIntertiaPhaseIForCircular(ShapeSettings shape, double[] p, double Afi, double alpha_e)
		{
			double diameter = shape.Diameter;
			double num = PI * Power(diameter, 4.0) / 64.0;
			double num2 = 0.0;
			for (int i = 0; i < p.Length; i++)
			{
				// Bars are summed about the section centre, since p is measured from the centre,
				// not the top fibre.
				num2 += Pow(p[i], 2.0) * Afi * alpha_e;
			}
			return num2 + num;
		}


		public double[] TableYCoordinateForBars(ShapeSettings shape)
		{
			int num = GetRodCount(shape);
			// Bars are spaced evenly at 2π/n starting at angle 0; RodCount of 0 gives a division
			// by zero and NaN/infinite spacing.
			double num2 = 6.283185307179586 / (double)num;
			// Radius of the bar circle is (D − 2·DistanceToEdge)/2.
			double num3 = (GetDiameter(shape) - 2.0 * GetDistanceToEdge(shape)) / 2.0;
			double[] array = new double[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = (double)i * num2;
			}
			double[] array2 = new double[num];
			for (int i = 0; i < num; i++)
			{
				// Stores only the vertical offset from the centre, so bars at mirrored angles
				// share a coordinate.
				array2[i] = num3 * Sine(array[i]);
			}
			return array2;
		}


		public static double CalculationMaximalStressForCrackWidthForCircular(ProjectData data, ShapeSettings shape, double x, double alpha_e, double fi, double As, double α_e, bool checkCompressionSLSZone, double wkmax)
		{
			double num = GetTopDistanceToEdge(shape);
			double num6 = num - fi / 2.0;
			double num10 = AngularRangeCompressionEdge(x, shape);
			double num12 = GetEffectiveArea(fi, shape, x);
			// Scales As by 2π/γ; when γ = 2π the factor is 1, and at x = 0 γ is 0 and the factor
			// is infinite.
			double num11 = 6.283185307179586 / num10 * As;
			// Effective reinforcement ratio ρ_p,eff = scaled steel area over effective concrete
			// area.
			double num14 = num11 / num12;
			object calculation = GetCalculation(data.Element);
			bool useCnom = GetUseCnom(calculation);
			double cnom = ToDouble(GetCnom(calculation));
			if (useCnom)
			{
				// A user-given nominal cover replaces the default cover TopDistanceToEdge − fi/2.
				num6 = cnom;
			}
			double num17 = ((EC2.NationalAnnex.NationalAnnex)GetAnnex()).Get_k3_ForCrackCalculation(cnom, num6);
			double num13 = GetCellValue(GetK1(GetCrackCoefficients(GetCurrentCoefficients(data.General))));
			object concrete = ((BraveRex.Data.Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone;
			double num15 = Calculator.Get_k2(GetLoadType(GetCurrentIssue(data.Issue)), ToDouble(GetMaxAllowableStrain1(concrete)), ToDouble(GetMaxAllowableStrain2(concrete)));
			double num4 = GetCellValue(GetK4(data.General.CurrentCoefficients.CrackCoefficients));
			double num16 = ToDouble(GetYoung(((BraveRex.Data.Selector<BraveRex.Data.Material>)GetMainBarsMaterial(data.Element)).Selected));
			// Maximum crack spacing k3·c + k1·k2·k4·φ/ρ_p,eff.
			double num7 = num17 * num6 + num13 * num15 * num4 * fi / num14;
			// Factor kt for long-term loading.
			double num8 = 0.4;
			double num9 = ToDouble(GetFctm(((BraveRex.Data.Selector<BraveRex.Data.Material>)data.Element.ConcreteMaterial).SelectedClone));
			// Solves the crack width relation for steel stress: σs = wk·Es/sr,max + kt·fctm/ρ·(1 +
			// α_e·ρ).
			double num20 = wkmax * num16 / num7 + num8 * num9 / num14 * (1.0 + num14 * alpha_e);
			return num20;
		}



		public static double EfectiveAreaOfConcreteCoverage(double fi, ShapeSettings shape, double x)
		{
			double num = shape.TopDistanceToEdge;
			double num2 = GetDiameter(shape) - num;
			double num3 = PI * Pow(num2, 2.0) / 4.0;
			// Effective area grows linearly with x/D; x = 0 gives zero area and an infinite ratio
			// above.
			double num4 = x / GetDiameter(shape) * num3 * 1.5 * num;
			return num4;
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

		internal static double ToDouble(object a)
		{
			return (double)(BraveRex.Data.DataCell)a;
		}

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
