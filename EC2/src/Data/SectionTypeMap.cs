
namespace EC2.Data
{
    public class SectionTypeMap : BraveRex.Data.EnumToValueMap<SectionType>
    {
        /// <summary>
        /// Names holds the map in use; the program makes a new one when the language changes.
        /// </summary>
        internal SectionTypeMap()
        {

        }

        static SectionTypeMap()
        {
            // Created once, before first use, and kept in Names.
            Names = new SectionTypeMap();
        }

        public override string ToString(SectionType value)
        {
            return GetName(value);
        }
    }
}
