/*
 * Overrides only k3 for crack calculation, returning 7 × fi / cnom.
 */
using NationalAnnexVariants;
using System.Windows;
using System.Windows.Forms;

namespace EC2.NationalAnnex
{
	public class SwedishNationalAnnex : NationalAnnex
	{
		public override double Get_k3_ForCrackCalculation(double cnom, double fi)
		{
			return 7.0 * fi / cnom;
		}
	}
}
