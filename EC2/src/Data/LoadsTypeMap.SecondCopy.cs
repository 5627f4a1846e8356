/*
 * Maps LoadsType enum values through EnumToValueMap, sharing one instance via Names.
 */
using BraveRex.Data;

namespace EC2.Data
{
    public class LoadsTypeMap : EnumToValueMap<LoadsType>
    {
        #region Methods

        static LoadsTypeMap()
        {
            Names = new LoadsTypeMap();
        }

        #endregion
    }
}
