#pragma warning disable 1591

namespace EC2.Properties {
    public partial class Resources {
        
        public static string OpitimizeReinforcement {
            get {
                return ResourceManager.GetString("OpitimizeReinforcement", resourceCulture);
            }
        }
        
        public static string OutOfRange {
            get {
                return ResourceManager.GetString("OutOfRange", resourceCulture);
            }
        }
        
        public static string OverrideMinimumTensionReinforcement {
            get {
                return ResourceManager.GetString("OverrideMinimumTensionReinforcement", resourceCulture);
            }
        }
        
        public static string P {
            get {
                return ResourceManager.GetString("P", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string PartialSafetyFactors {
            get {
                return ResourceManager.GetString("PartialSafetyFactors", resourceCulture);
            }
        }
        
        public static string PasteFromClipboard {
            get {
                return ResourceManager.GetString("PasteFromClipboard", resourceCulture);
            }
        }
        
        public static string PasteFromTableInfo {
            get {
                return ResourceManager.GetString("PasteFromTableInfo", resourceCulture);
            }
        }
        
        public static string PasteLoadFromExcell {
            get {
                return ResourceManager.GetString("PasteLoadFromExcell", resourceCulture);
            }
        }
        
        public static string Percent {
            get {
                return ResourceManager.GetString("Percent", resourceCulture);
            }
        }
        
        public static string Perimeterlength {
            get {
                return ResourceManager.GetString("Perimeterlength", resourceCulture);
            }
        }
        
        public static string Personalization {
            get {
                return ResourceManager.GetString("Personalization", resourceCulture);
            }
        }
        
        public static string PhaseI {
            get {
                return ResourceManager.GetString("PhaseI", resourceCulture);
            }
        }
        
        public static string PhaseII {
            get {
                return ResourceManager.GetString("PhaseII", resourceCulture);
            }
        }
        
        public static string Pinned {
            get {
                return ResourceManager.GetString("Pinned", resourceCulture);
            }
        }
        
        public static string Polygonal {
            get {
                return ResourceManager.GetString("Polygonal", resourceCulture);
            }
        }
        
        public static string Polygonal_ {
            get {
                return ResourceManager.GetString("Polygonal_", resourceCulture);
            }
        }
        
        public static string Portuguese {
            get {
                return ResourceManager.GetString("Portuguese", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PositionOfExtremeStirrups {
            get {
                return ResourceManager.GetString("PositionOfExtremeStirrups", resourceCulture);
            }
        }
        
        public static string Prestress {
            get {
                return ResourceManager.GetString("Prestress", resourceCulture);
            }
        }
        
        public static string ProjectTemplateName {
            get {
                return ResourceManager.GetString("ProjectTemplateName", resourceCulture);
            }
        }
        
        public static string Promile {
            get {
                return ResourceManager.GetString("Promile", resourceCulture);
            }
        }
        
        public static string q {
            get {
                return ResourceManager.GetString("q", resourceCulture);
            }
        }
        
        public static string rdc {
            get {
                return ResourceManager.GetString("rdc", resourceCulture);
            }
        }
        
        public static string rdc_ {
            get {
                return ResourceManager.GetString("rdc_", resourceCulture);
            }
        }
        
        public static string Rectangular {
            get {
                return ResourceManager.GetString("Rectangular", resourceCulture);
            }
        }
        
        public static string Rectangular_ {
            get {
                return ResourceManager.GetString("Rectangular_", resourceCulture);
            }
        }
        
        public static string RedistributionFactorForSupport {
            get {
                return ResourceManager.GetString("RedistributionFactorForSupport", resourceCulture);
            }
        }
        
        public static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }
        
        public static string Reinforcement {
            get {
                return ResourceManager.GetString("Reinforcement", resourceCulture);
            }
        }
        
        public static string ReinforcementParameters {
            get {
                return ResourceManager.GetString("ReinforcementParameters", resourceCulture);
            }
        }
        
        public static string ReinforcementRatio {
            get {
                return ResourceManager.GetString("ReinforcementRatio", resourceCulture);
            }
        }
        
        public static string ReinforcementRatioExceedsAllowable {
            get {
                return ResourceManager.GetString("ReinforcementRatioExceedsAllowable", resourceCulture);
            }
        }
        
        public static string ReinforcementRatioMax {
            get {
                return ResourceManager.GetString("ReinforcementRatioMax", resourceCulture);
            }
        }
        
        public static string ReinforcementRatioMin {
            get {
                return ResourceManager.GetString("ReinforcementRatioMin", resourceCulture);
            }
        }
        
        public static string ReinforcementRatioOutOfAllowedRange {
            get {
                return ResourceManager.GetString("ReinforcementRatioOutOfAllowedRange", resourceCulture);
            }
        }
        
        public static string ReinforcementRatios {
            get {
                return ResourceManager.GetString("ReinforcementRatios", resourceCulture);
            }
        }
        
        public static string ReinforcementSteelMaterials {
            get {
                return ResourceManager.GetString("ReinforcementSteelMaterials", resourceCulture);
            }
        }
        
        public static string ReinforsementCalculationsAreImpossible {
            get {
                return ResourceManager.GetString("ReinforsementCalculationsAreImpossible", resourceCulture);
            }
        }
        
        public static string RelativeHumidity {
            get {
                return ResourceManager.GetString("RelativeHumidity", resourceCulture);
            }
        }
        
        public static string RelativePosition {
            get {
                return ResourceManager.GetString("RelativePosition", resourceCulture);
            }
        }
        
        public static string Remark734 {
            get {
                return ResourceManager.GetString("Remark734", resourceCulture);
            }
        }
        
        public static string Remark842 {
            get {
                return ResourceManager.GetString("Remark842", resourceCulture);
            }
        }
        
        public static string RemoveLoadCase {
            get {
                return ResourceManager.GetString("RemoveLoadCase", resourceCulture);
            }
        }
        
        public static string RemoveSection {
            get {
                return ResourceManager.GetString("RemoveSection", resourceCulture);
            }
        }
        
        public static string RequiredReinforcementRatioTooBig {
            get {
                return ResourceManager.GetString("RequiredReinforcementRatioTooBig", resourceCulture);
            }
        }
        
        public static string ResetSimultaneityTable {
            get {
                return ResourceManager.GetString("ResetSimultaneityTable", resourceCulture);
            }
        }
        
        public static string ResetView {
            get {
                return ResourceManager.GetString("ResetView", resourceCulture);
            }
        }
        
        public static string ResultForCrackedSection {
            get {
                return ResourceManager.GetString("ResultForCrackedSection", resourceCulture);
            }
        }
        
        public static string ResultForUncrackedSection {
            get {
                return ResourceManager.GetString("ResultForUncrackedSection", resourceCulture);
            }
        }
        
        public static string ResultInPhaseI {
            get {
                return ResourceManager.GetString("ResultInPhaseI", resourceCulture);
            }
        }
        
        public static string ResultInPhaseII {
            get {
                return ResourceManager.GetString("ResultInPhaseII", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
