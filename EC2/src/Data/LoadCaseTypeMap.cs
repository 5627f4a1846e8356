using BraveRex.Data;

namespace EC2.Data
{
    public class LoadCaseTypeMap : EnumToValueMap<LoadCaseType>
    {
        static LoadCaseTypeMap()
        {
            // Fills the static Names for LoadCaseType once, when this class is first used.
            Names = new LoadCaseTypeMap();
        }
    }
}
