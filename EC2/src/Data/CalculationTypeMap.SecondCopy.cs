/*
 * Maps CalculationType enum values through EnumToValueMap; the static constructor stores a shared
 * instance in Names.
 */
using BraveRex.Data;
using EC2.Data.Core;

namespace EC2.Data
{
    /// <summary>
    /// Druh výpočtu
    /// </summary>
    public class CalculationTypeMap: EnumToValueMap<CalculationType>
    {
        #region Methods

        static CalculationTypeMap()
        {
            Names = new CalculationTypeMap();
        }

        #endregion
    }
}
