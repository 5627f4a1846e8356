
/*
 * Maps DeflectionType values to display names through the base map's GetName.
 */
namespace EC2.Data
{
    public class DeflectionTypeMap : BraveRex.Data.EnumToValueMap<DeflectionType>
    {
        /// <summary>
        /// Private, so only this class's static constructor can create an instance.
        /// </summary>
        private DeflectionTypeMap()
        {

        }

        static DeflectionTypeMap()
        {
            Names = new DeflectionTypeMap();
        }

        public override string ToString(DeflectionType value)
        {
            return GetName(value);
        }
    }
}
