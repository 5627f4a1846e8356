/*
 * Maps ReinforcementType values through EnumToValueMap, adding nothing of its own.
 */
using BraveRex.Data;

namespace EC2.Data
{
    public class ReinforcementTypeMap : EnumToValueMap<CalculationData.ReinforcementType>
    {
    }
}
