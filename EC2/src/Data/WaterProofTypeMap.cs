/*
 * Maps WaterProofType values to display names and, for some values, to an image.
 */
namespace EC2.Data
{
    public class WaterProofTypeMap : BraveRex.Data.EnumToValueMap<CalculationData.WaterProofType>
    {
        static WaterProofTypeMap()
        {
            Names = new WaterProofTypeMap();
        }

        public override string ToString(CalculationData.WaterProofType value)
        {
            return GetName(value);
        }

        public System.Windows.Media.ImageSource GetImage(CalculationData.WaterProofType value)
        {
            // Only Waterstop has an image, the watertightness resource; GlobalWaterproofPlan and
            // any other value return null, so callers must handle a missing image.
            switch (value)
            {
                case CalculationData.WaterProofType.Waterstop: return Properties.Resources.watertightness;
                case CalculationData.WaterProofType.GlobalWaterproofPlan: return null;
                default: return null;
            }
        }
    }
}
