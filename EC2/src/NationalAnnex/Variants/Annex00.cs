/*
 * Overrides CtgThetaUpperLimit to return a fixed 2, inheriting everything else from NationalAnnex.
 */
namespace EC2.NationalAnnex.Variants
{
    internal class Annex00 : EC2.NationalAnnex.NationalAnnex
    {
        public override double CtgThetaUpperLimit()
        {
            double ctg_theta_upper_limit = 2;

            return ctg_theta_upper_limit;
        }
    }
}
