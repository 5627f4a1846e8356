/*
 * Declares one subclass of EnumToValueMap per enum type used in calculation data. Most of them
 * have a static constructor that stores a new instance of the subclass in the inherited static
 * Names member. A static constructor runs only when its class is first instantiated or one of its
 * own static members is used.
 */
using BraveRex.Data;
using EC2.Data;
using BraveRex.Kombinator.Model;
using BraveRex.Kombinator.Interfaces;
using EC2.Data.Core;

namespace EC2.Data
{
    public class ReinforcementTypeMap : EnumToValueMap<CalculationData.ReinforcementType>
    {
        static ReinforcementTypeMap()
        {
            Names = new ReinforcementTypeMap(); 
        }
    }

    public class LoadCaseNatureMap : EnumToValueMap<LoadCaseNature>
    {
        static LoadCaseNatureMap()
        {
            Names = new LoadCaseNatureMap();
        }
    }

    public class MainRodTypeMap : EnumToValueMap<MainRodType>
    {
        static MainRodTypeMap()
        {
            Names = new MainRodTypeMap();
        }
    }

    public class BucklingTypeMap : EnumToValueMap<BucklingType>
    {
        static BucklingTypeMap()
        {
            Names = new BucklingTypeMap();
        }
    }

    /// <summary>
    /// Has no static constructor, so nothing here assigns Names for this enum.
    /// </summary>
    public class WaterProofTypeMap : EnumToValueMap<CalculationData.WaterProofType>
    {
    }
     
    public class DeflectionTypeMap : EnumToValueMap<DeflectionType>
    {
        static DeflectionTypeMap()
        {
            Names = new DeflectionTypeMap();
        }
    }

    public class CalculationTypeMap : EnumToValueMap<Core.CalculationType>
    {
        static CalculationTypeMap()
        {
            Names = new CalculationTypeMap();
        }
    }

    public class ResultCaseMap : EnumToValueMap<ResultCase>
    {
        static ResultCaseMap()
        {
            Names = new ResultCaseMap();
        }
    }

    public class SectionTypeMap : EnumToValueMap<SectionType>
    {
        static SectionTypeMap()
        {
            Names = new SectionTypeMap();
        }
    }

    /// <summary>
    /// Closes over the same SectionType as SectionTypeMap, so both write the same inherited Names
    /// member, and whichever static constructor runs last decides its value.
    /// </summary>
    public class SectionDescriptionMap : EnumToValueMap<SectionType>
    {
        static SectionDescriptionMap()
        {
            Names = new SectionDescriptionMap();
        }
    }
}
