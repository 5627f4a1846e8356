using System;
using BraveRex.Data;
using BraveRex.Kombinator.Interfaces;
using EC2.Properties;

namespace EC2.Data
{
    /// <summary>
    /// The member order follows the property table above. Keep each line's coefficient next to its
    /// member when reordering.
    /// </summary>
    public enum DeflectionType
    {
        //св-ки параметров в Enums для деформативности: тип нагрузки, коэф в формуле, нужность H
        SsbUni, //равномерно распр.  0.104 false для Ssb
        Ssb2M, //парные сосредоточ. M  1/8 false для Ssb
        SsbFdist, //полуравномерно распред.  0.202 false для Ssb
        Ssb2Fdist, //парные полуравномерно распр. 0.25 false для Ssb
        SsbUni2M, //равномерно распр.+моменты 0.147 false для Ssb
        CanUnidist, //Кан., равномерно распределенные задействуют  1/16 true для Canb
        CanFdist, //Кан., сосредоточенные В третьей чверти l 1/6 true для Canb
    }

    public enum ResultCase
    {
        /// <summary>
        /// As is pinned to 0, so As1 to As4 are 1 to 4 and Summary is 5.
        /// </summary>
        As=0, As1, As2, As3, As4, Summary
    }

    public enum CurrentCoefficientsEnum
    {
        /// <summary>
        /// Коэффициенты не заданы
        /// </summary>
        None,
        CEN, French, Polish, Belgium,
        Bulgarian, Danish, Finish, Spanish, German,
        Portugal, Romania, GreatBritain, Italy, Swedish,
        User,
    }

    public enum SelectedOptionEnum
    { 
        /// <summary>
        /// None is -1, so Default keeps the value 0 and User the value 1.
        /// </summary>
        None=-1,
        Default,
        User
    }

    public enum LoadsType
    {
        AxialForce, SimpleBending, AxialForceWithBending, AxialForceWithBiaxialBending, ShearAndTorsion,
    }

    public enum WaysOfDefinedConcreteEquivalent
    {
        CalculationFromEnviromentCharacteristic, DefinedByUser
    }

    public enum LoadCaseType
    {
        ULS, SLS
    }

    public enum BucklingType
    {
        Atype, Btype, Ctype, Dtype, Etype, User
    }

    /// <summary>
    /// After the three user-defined layouts, members come in groups of three (Uniform, Point,
    /// Combined) per support layout, in the same order as SupportScheme.
    /// </summary>
    public enum ReinforcementScheme
    {
        UniformUserDefined,
        PointUserDefined,
        CombinedUserDefined,
        UniformSupportedSupported,
        PointSupportedSupported,
        CombinedSupportedSupported,
        UniformFixedFixed,
        PointFixedFixed,
        CombinedFixedFixed,
        UniformSupportedPinned,
        PointSupportedPinned,
        CombinedSupportedPinned,
        UniformPinnedPinned,
        PointPinnedPinned,
        CombinedPinnedPinned

    };

    public enum SupportScheme
    {
        SupportedSupported,
        FixedFixed,
        SupportedPinned,
        PinnedPinned,
    }

    public enum ArrangementType
    {
        VrdcMethod,
        ConstantSpacing,
    };

    public enum BeamEnvelopeType 
    {
        LoadCases, 
        Manual
    }

    public enum MainRodType 
    { 
        MainTop, 
        AssemblyTop, 
        MainBottom, 
        AssemblyBottom, 
        Stirrups 
    
    }

    /// <summary>
    /// The values are single bits, so combinations can be tested bit by bit. For example,
    /// Rectangular | Circular is 17.
    /// </summary>
    [Flags]
    public enum SectionType { 
        Rectangular=1, 
        LShape=2, 
        TShape=4, 
        HShape=8, 
        Circular=16, 
        Polygonal=32, 
        UserDefined=64 
    }

    public interface IUnitUpDate
    {
        void UnitUpDate();
    }
}

namespace EC2.Data.Core
{
    /// <summary>
    /// Типы расчетов для модуля АРМ балки многопролетной
    /// </summary>
    [Serializable()]
    public enum MultispanBeamDesignType
    {
        /// <summary>
        /// The values are explicit. Give a new member its own unused number rather than relying on
        /// position.
        /// </summary>
        Geometry = 0,
        LoadsCases = 1,
        Loads = 2,
        Parameters = 3,
        Combinations = 4,
        BendingMoment = 5,
        ShearForce = 6,
        Deflection = 7,
        Draw = 8,
    }

    /// <summary>
    /// Типы расчетов для модуля АРМ колонны
    /// </summary>
    /// 
    [Serializable()]
    public enum ColumnDesignType
    {
        LoadsForColumn = 0,
        Parameters = 1,
        InternalForces = 2,        
        InteractionDiagram = 3,
    }

    /// <summary>
    /// Типы расчетов для модуля АРМ
    /// </summary>
    public enum CalculationType
    {
        /// <summary>
        /// Расчет по несующей способности
        /// </summary>
        Design,
        /// <summary>
        /// Расчет напряжений в элементе
        /// </summary>
        Analysis,
        /// <summary>
        /// Расчет прогибов/трещин
        /// </summary>
        Deflection,
    }

    /// <summary>
    /// The values are single bits. For example, Column | MultispanBeam is 10.
    /// </summary>
    [Flags]
    /// <summary>
    /// Группы расчетов для одного из указанных карточек в модуле АРМ.
    /// </summary>
    public enum CalculationGroup
    {
        /// <summary>
        /// Карточки АРМ
        /// </summary>
        Reinforcement = 1,
        /// <summary>
        /// Карточки АРМ колонны
        /// </summary>
        Column = 2,
        /// <summary>
        /// Карточки АРМ усилений элементов
        /// </summary>
        Section = 4,
        /// <summary>
        /// Карточки АРМ балки многопролетной
        /// </summary>
        MultispanBeam = 8,
        /// <summary>
        /// Карточки АРМ экспертизы
        /// </summary>
        Expertise = 16,
    }

    /// <summary>
    /// Типы расчетов для модуля АРМ плиты
    /// </summary>
    /// 
    [Serializable()]
    public enum ReinforcementDesignType
    {
        Loads = 0,
        BendingMoment = 1,
        VerticalForce = 2,
        Draw = 3,
    }

    /// <summary>
    /// Типы расчетов для модуля АРМ усилений элементов конструкции
    /// </summary>
    /// 
    [Serializable()]
    public enum ExpertiseDesignType
    {
        /// <summary>
        /// The values are powers of two, as in a bit set, but the type has no Flags attribute, so a
        /// combined value has no member name when printed.
        /// </summary>
        Geometry = 1,
        Rods=2,
        Loads = 4,
        Parameters = 8,        
        Results = 16,
    }
}
