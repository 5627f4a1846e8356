/*
 * Maps ReinforcementType values to display names and to images from the project's resources.
 */
using System;

namespace EC2.Data
{
    public class ReinforcementTypeMap : BraveRex.Data.EnumToValueMap<CalculationData.ReinforcementType>
    {
        static ReinforcementTypeMap()
        {
            Names = new ReinforcementTypeMap();
        }

        public override string ToString(CalculationData.ReinforcementType value)
        {
            return GetName(value);
        }

        public System.Windows.Media.ImageSource GetImage(CalculationData.ReinforcementType value)
        {
            // The resource key is "Reinforcement_" plus the enum member's name, so a member Foo
            // looks up "Reinforcement_Foo"; the object found is cast to ImageSource.
            return (System.Windows.Media.ImageSource)Properties.Resources.ResourceManager.GetObject("Reinforcement_" + Enum.GetName(typeof(CalculationData.ReinforcementType), value));
        }
    }
}
