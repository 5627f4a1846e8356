/*
 * Maps MainRodType enum values through EnumToValueMap; a static constructor fills Names.
 */
using BraveRex.Data;

namespace EC2.Data
{
    public class MainRodTypeMap : EnumToValueMap<MainRodType>
    {
        #region Methods

        static MainRodTypeMap()
        {
            Names = new MainRodTypeMap();
        }

        #endregion
    }
}
