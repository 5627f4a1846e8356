/*
 * One row of a coefficients table: the load nature it covers, favourable and unfavourable safety
 * factors, and main and accompanying combination coefficients, all settable.
 */
namespace BraveRex.Kombinator.Interfaces
{
    public interface ICoefficientsRow
    {
        LoadCaseNature RowNature { get; set; }

        double SafetyFactorFavourable { get; set; }
        double SafetyFactorUnfavourable { get; set; }
        double CombinationCoefficientsMain { get; set; }
        double CombinationCoefficientsAccompanying { get; set; }
    }


}
