
namespace EC2.Data
{
    public class CalculationTypeMap : BraveRex.Data.EnumToValueMap<EC2.Data.Core.CalculationType>
    {
        /// <summary>
        /// Private so that the instance in Names stays the only one.
        /// </summary>
        private CalculationTypeMap()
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
