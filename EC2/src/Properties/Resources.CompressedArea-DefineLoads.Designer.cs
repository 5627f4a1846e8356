using StringEncryption;
namespace EC2.Properties {
    public partial class Resources {
        
        public static string CompressedArea {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72406), resourceCulture);
            }
        }
        
        public static string CompressedAreaInPhaseII {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72438), resourceCulture);
            }
        }
        
        public static string compression {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72488), resourceCulture);
            }
        }
        
        public static string CompressionZoneHeight {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72514), resourceCulture);
            }
        }
        
        public static string CompressionZoneHeightForPhaseTwo {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72560), resourceCulture);
            }
        }
        
        public static string CompressionZoneHeightMax {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72628), resourceCulture);
            }
        }
        
        public static string CompressionZoneHeightMin {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72680), resourceCulture);
            }
        }
        
        public static string ConcentratedBendingMoment {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72732), resourceCulture);
            }
        }
        
        public static string ConcentratedForce {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72786), resourceCulture);
            }
        }
        
        public static string Concrete {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72824), resourceCulture);
            }
        }
        
        public static string ConcreteBarAngularTheta {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72844), resourceCulture);
            }
        }
        
        public static string ConcreteClass {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72894), resourceCulture);
            }
        }
        
        public static string ConcreteEquivalent {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72924), resourceCulture);
            }
        }
        
        public static string ConcreteMaterials {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(72964), resourceCulture);
            }
        }
        
        public static string ConditionForCoverFailed {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73002), resourceCulture);
            }
        }
        
        public static string ConsiderConditionMinCompressionZoneHeight {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73052), resourceCulture);
            }
        }
        
        public static string ConsiderReinforcementToResistTheEnvelope {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73138), resourceCulture);
            }
        }
        
        public static string ConsiderSelfWeight {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73222), resourceCulture);
            }
        }
        
        public static string ConsiderSelfWeightOfColumn {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73262), resourceCulture);
            }
        }
        
        public static string ConstantSpacing {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73318), resourceCulture);
            }
        }
        
        public static string ContinuesLoad {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73352), resourceCulture);
            }
        }
        
        public static string CopyDataTo {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73382), resourceCulture);
            }
        }
        
        public static string Copyright {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73406), resourceCulture);
            }
        }
        
        public static string Cover {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73428), resourceCulture);
            }
        }
        
        public static string cr {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73442), resourceCulture);
            }
        }
        
        public static string CrackCalculationSLS {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73450), resourceCulture);
            }
        }
        
        public static string CrackControlForDefiniedBarDiameter {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73492), resourceCulture);
            }
        }
        
        public static string CrackControlForDefiniedBarSpacing {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73564), resourceCulture);
            }
        }
        
        public static string Cracked {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73634), resourceCulture);
            }
        }
        
        public static string CracksCalculations {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73652), resourceCulture);
            }
        }
        
        public static string CracksRestriction {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73692), resourceCulture);
            }
        }
        
        public static string CracksRestrictionAndStressLimitation {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73730), resourceCulture);
            }
        }
        
        public static string creep {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73806), resourceCulture);
            }
        }
        
        public static string CreepCoefficientParameters {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73820), resourceCulture);
            }
        }
        
        public static string CrossSection {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73876), resourceCulture);
            }
        }
        
        public static string CrossSectionDoesNotSatisfyULS {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73904), resourceCulture);
            }
        }
        
        public static string ctg {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73966), resourceCulture);
            }
        }
        
        public static string ctgTheta {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73976), resourceCulture);
            }
        }
        
        public static string Ctype {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(73996), resourceCulture);
            }
        }
        
        public static string cu {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74010), resourceCulture);
            }
        }
        
        public static string d {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74018), resourceCulture);
            }
        }
        
        public static string D_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74024), resourceCulture);
            }
        }
        
        public static string d_i {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74032), resourceCulture);
            }
        }
        
        public static string d_ULS {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74042), resourceCulture);
            }
        }
        
        public static string d1 {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74056), resourceCulture);
            }
        }
        
        public static string D1MustBePositive {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74064), resourceCulture);
            }
        }
        
        public static string d2 {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74100), resourceCulture);
            }
        }
        
        public static string D2MustBePositive {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74108), resourceCulture);
            }
        }
        
        public static string DataExchange {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74144), resourceCulture);
            }
        }
        
        public static string days {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74172), resourceCulture);
            }
        }
        
        public static string DeadLoad {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74184), resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74204), resourceCulture);
            }
        }
        
        public static string DefineLoads {
            get {
                return ResourceManager.GetString(StringDecoder.Decode(74222), resourceCulture);
            }
        }
    }
}
