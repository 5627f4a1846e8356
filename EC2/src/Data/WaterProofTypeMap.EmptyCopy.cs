using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Načítá konstanty pro převod mezi enum a jejich jmény ve formulářích.
    /// </summary>
    /// <remarks >Načítá se z jazykových souborů resource do proměnné Strings třídy.</remarks>
    public class WaterProofTypeMap : EnumToValueMap<CalculationData.WaterProofType>
    {
    }
}
