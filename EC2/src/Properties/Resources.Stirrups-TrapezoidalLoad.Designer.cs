namespace EC2.Properties {
    public partial class Resources {
        
        public static string Stirrups {
            get {
                return ResourceManager.GetString("Stirrups", resourceCulture);
            }
        }
        
        public static string StirrupsDiameter {
            get {
                return ResourceManager.GetString("StirrupsDiameter", resourceCulture);
            }
        }
        
        public static string StirrupsInclination {
            get {
                return ResourceManager.GetString("StirrupsInclination", resourceCulture);
            }
        }
        
        public static string StirrupsSpacing {
            get {
                return ResourceManager.GetString("StirrupsSpacing", resourceCulture);
            }
        }
        
        public static string StirrupsSpacingExceedsMaximum {
            get {
                return ResourceManager.GetString("StirrupsSpacingExceedsMaximum", resourceCulture);
            }
        }
        
        public static string StirrupsSpacingS {
            get {
                return ResourceManager.GetString("StirrupsSpacingS", resourceCulture);
            }
        }
        
        public static string StirrupsType {
            get {
                return ResourceManager.GetString("StirrupsType", resourceCulture);
            }
        }
        
        public static string Strains {
            get {
                return ResourceManager.GetString("Strains", resourceCulture);
            }
        }
        
        public static string StrainsInConcrete {
            get {
                return ResourceManager.GetString("StrainsInConcrete", resourceCulture);
            }
        }
        
        public static string StrainsInSteel {
            get {
                return ResourceManager.GetString("StrainsInSteel", resourceCulture);
            }
        }
        
        public static string strComboItemHint {
            get {
                return ResourceManager.GetString("strComboItemHint", resourceCulture);
            }
        }
        
        public static string strDelItemButtonHint {
            get {
                return ResourceManager.GetString("strDelItemButtonHint", resourceCulture);
            }
        }
        
        public static string StrengthClass {
            get {
                return ResourceManager.GetString("StrengthClass", resourceCulture);
            }
        }
        
        public static string Stress {
            get {
                return ResourceManager.GetString("Stress", resourceCulture);
            }
        }
        
        public static string StressAndStrainInSteel {
            get {
                return ResourceManager.GetString("StressAndStrainInSteel", resourceCulture);
            }
        }
        
        public static string StressAndStrainInSteelPhaseI {
            get {
                return ResourceManager.GetString("StressAndStrainInSteelPhaseI", resourceCulture);
            }
        }
        
        public static string StressAndStrainInSteelPhaseII {
            get {
                return ResourceManager.GetString("StressAndStrainInSteelPhaseII", resourceCulture);
            }
        }
        
        public static string StressForNegativeMoments {
            get {
                return ResourceManager.GetString("StressForNegativeMoments", resourceCulture);
            }
        }
        
        public static string StressForPositiveMoments {
            get {
                return ResourceManager.GetString("StressForPositiveMoments", resourceCulture);
            }
        }
        
        public static string StressInConcrete {
            get {
                return ResourceManager.GetString("StressInConcrete", resourceCulture);
            }
        }
        
        public static string StressInConcretePhase2 {
            get {
                return ResourceManager.GetString("StressInConcretePhase2", resourceCulture);
            }
        }
        
        public static string StressInConcreteTooBig {
            get {
                return ResourceManager.GetString("StressInConcreteTooBig", resourceCulture);
            }
        }
        
        public static string StressInSteel1Phase2 {
            get {
                return ResourceManager.GetString("StressInSteel1Phase2", resourceCulture);
            }
        }
        
        public static string StressInSteel2Phase2 {
            get {
                return ResourceManager.GetString("StressInSteel2Phase2", resourceCulture);
            }
        }
        
        public static string StressInSteelPhase2 {
            get {
                return ResourceManager.GetString("StressInSteelPhase2", resourceCulture);
            }
        }
        
        public static string StressInVerticesOfTheSection {
            get {
                return ResourceManager.GetString("StressInVerticesOfTheSection", resourceCulture);
            }
        }
        
        public static string StresslimitationSLS {
            get {
                return ResourceManager.GetString("StresslimitationSLS", resourceCulture);
            }
        }
        
        public static string strItemsComboHint {
            get {
                return ResourceManager.GetString("strItemsComboHint", resourceCulture);
            }
        }
        
        public static string strMoveDownButtonHint {
            get {
                return ResourceManager.GetString("strMoveDownButtonHint", resourceCulture);
            }
        }
        
        public static string strMoveUpButtonHint {
            get {
                return ResourceManager.GetString("strMoveUpButtonHint", resourceCulture);
            }
        }
        
        public static string StructureClass {
            get {
                return ResourceManager.GetString("StructureClass", resourceCulture);
            }
        }
        
        public static string SummaryResult {
            get {
                return ResourceManager.GetString("SummaryResult", resourceCulture);
            }
        }
        
        public static string SupportConditionsChanged {
            get {
                return ResourceManager.GetString("SupportConditionsChanged", resourceCulture);
            }
        }
        
        public static string SupportWidth {
            get {
                return ResourceManager.GetString("SupportWidth", resourceCulture);
            }
        }
        
        public static string Swedish {
            get {
                return ResourceManager.GetString("Swedish", resourceCulture);
            }
        }
        
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        public static string SymmetricalReinforcement {
            get {
                return ResourceManager.GetString("SymmetricalReinforcement", resourceCulture);
            }
        }
        
        public static string t {
            get {
                return ResourceManager.GetString("t", resourceCulture);
            }
        }
        
        public static string Tab74 {
            get {
                return ResourceManager.GetString("Tab74", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string tension {
            get {
                return ResourceManager.GetString("tension", resourceCulture);
            }
        }
        
        public static string TensionForceInSection {
            get {
                return ResourceManager.GetString("TensionForceInSection", resourceCulture);
            }
        }
        
        public static string TensionReinforcement {
            get {
                return ResourceManager.GetString("TensionReinforcement", resourceCulture);
            }
        }
        
        public static string TensionStressInConcretePhase1 {
            get {
                return ResourceManager.GetString("TensionStressInConcretePhase1", resourceCulture);
            }
        }
        
        public static string TheProjectedLifeOf100Years {
            get {
                return ResourceManager.GetString("TheProjectedLifeOf100Years", resourceCulture);
            }
        }
        
        public static string TheProjectedLifeOf25Years {
            get {
                return ResourceManager.GetString("TheProjectedLifeOf25Years", resourceCulture);
            }
        }
        
        public static string three {
            get {
                return ResourceManager.GetString("three", resourceCulture);
            }
        }
        
        public static string to {
            get {
                return ResourceManager.GetString("to", resourceCulture);
            }
        }
        
        public static string TooManySeparators {
            get {
                return ResourceManager.GetString("TooManySeparators", resourceCulture);
            }
        }
        
        public static string TooSmallReinfArea {
            get {
                return ResourceManager.GetString("TooSmallReinfArea", resourceCulture);
            }
        }
        
        public static string TorsionForceInSection {
            get {
                return ResourceManager.GetString("TorsionForceInSection", resourceCulture);
            }
        }
        
        public static string TorsionForcekNm {
            get {
                return ResourceManager.GetString("TorsionForcekNm", resourceCulture);
            }
        }
        
        public static string TrapezoidalLoad {
            get {
                return ResourceManager.GetString("TrapezoidalLoad", resourceCulture);
            }
        }
    }
}
