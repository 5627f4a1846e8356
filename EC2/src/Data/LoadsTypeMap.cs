
/*
 * Maps LoadsType values to display names; the static constructor puts one instance in the
 * inherited Names.
 */
namespace EC2.Data
{
    public class LoadsTypeMap : BraveRex.Data.EnumToValueMap<LoadsType>
    {
        internal LoadsTypeMap()
        {

        }

        static LoadsTypeMap()
        {
            Names = new LoadsTypeMap();
        }

        public override string ToString(LoadsType value)
        {
            return GetName(value);
        }
    }
}
