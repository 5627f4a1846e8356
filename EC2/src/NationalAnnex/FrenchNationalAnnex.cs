/*
 * Overrides two hooks of the base annex: the minimum shear coefficient, which scales with k^1.5
 * and the square root of the scaled fck, and a crack factor k3 that falls once c passes 0.025.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EC2.NationalAnnex
{
	public class FrenchNationalAnnex : NationalAnnex
	{
		public override double ShearCoefficientNiMin(double k, double fck, double gammaC, double d_eff)
		{
			double num = global::System.Math.Pow(k, 1.5);
			return 0.053 / gammaC * num * global::System.Math.Pow(fck * 1E-06, 0.5) * 1E+06;
		}

		public override double Get_k3_ForCrackCalculation(double cnom, double c)
		{
			if (c < 0.025)
			{
				return 3.4;
			}
			// For example, c = 0.05 gives 3.4 × 0.5^(2/3) ≈ 2.14.
			return 3.4 * global::System.Math.Pow(0.025 / c, 2.0 / 3.0);
		}
	}
}
