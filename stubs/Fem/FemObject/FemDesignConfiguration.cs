// Stand-in for the FEM library's design configuration: the resource keys of the menu-item styles of
// the multispan-beam steps.
namespace FemObject
{
    public static class FemDesignConfiguration
    {
        public const string Ec2MenuItemGeometryKey = "Ec2MenuItemGeometry";
        public const string Ec2MenuItemLoadsCasesKey = "Ec2MenuItemLoadsCases";
        public const string Ec2MenuItemCombinationsKey = "Ec2MenuItemCombinations";
        public const string Ec2MenuItemLoadsKey = "Ec2MenuItemLoads";
        public const string Ec2MenuItemParametersKey = "Ec2MenuItemParameters";
        public const string Ec2MenuItemBendingMomentKey = "Ec2MenuItemBendingMoment";
        public const string Ec2MenuItemShearForceKey = "Ec2MenuItemShearForce";
        public const string Ec2MenuItemDeflectionKey = "Ec2MenuItemDeflection";
        public const string Ec2MenuItemMultispanBeamDrawKey = "Ec2MenuItemMultispanBeamDraw";
    }
}
