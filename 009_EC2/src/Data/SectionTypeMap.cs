
namespace EC2.Data
{
    public class SectionTypeMap : BraveRex.Data.EnumToValueMap<SectionType>
    {
        /// <summary>
        /// Private so no instance exists apart from the one in Names.
        /// </summary>
        private SectionTypeMap()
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
