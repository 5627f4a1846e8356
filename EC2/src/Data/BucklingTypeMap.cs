/*
 * Maps BucklingType enum values through EnumToValueMap, keeping one shared instance in Names.
 */
using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Druh vzpěru (uložení pruhu)
    /// </summary>
    public class BucklingTypeMap : EnumToValueMap<BucklingType>
    {
        #region Methods

        static BucklingTypeMap()
        {
            Names = new BucklingTypeMap();
        }

        #endregion
    }
}
