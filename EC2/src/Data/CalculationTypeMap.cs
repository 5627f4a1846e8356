
namespace EC2.Data
{
    public class CalculationTypeMap : BraveRex.Data.EnumToValueMap<EC2.Data.Core.CalculationType>
    {
        /// <summary>
        /// Names holds the map in use; the program makes a new one when the language changes.
        /// </summary>
        internal CalculationTypeMap()
        {

        }

        static CalculationTypeMap()
        {
            // Runs once, before first use, setting the shared Names instance.
            Names = new CalculationTypeMap();
        }

        public override string ToString(EC2.Data.Core.CalculationType value)
        {
            return GetName(value);
        }
    }
}
