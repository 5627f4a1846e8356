namespace EC2.Properties {
    public partial class Resources {
        
        public static string ResultInSeparatedDirection {
            get {
                return ResourceManager.GetString("ResultInSeparatedDirection", resourceCulture);
            }
        }
        
        public static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        public static string ResultsAreInvalid {
            get {
                return ResourceManager.GetString("ResultsAreInvalid", resourceCulture);
            }
        }
        
        public static string ResultsInEccentricityDirection {
            get {
                return ResourceManager.GetString("ResultsInEccentricityDirection", resourceCulture);
            }
        }
        
        public static string RH {
            get {
                return ResourceManager.GetString("RH", resourceCulture);
            }
        }
        
        public static string Ribbed {
            get {
                return ResourceManager.GetString("Ribbed", resourceCulture);
            }
        }
        
        public static string RightSupport {
            get {
                return ResourceManager.GetString("RightSupport", resourceCulture);
            }
        }
        
        public static string RightSupportType {
            get {
                return ResourceManager.GetString("RightSupportType", resourceCulture);
            }
        }
        
        public static string RightSupportWidth {
            get {
                return ResourceManager.GetString("RightSupportWidth", resourceCulture);
            }
        }
        
        public static string RodCountMustBePositive {
            get {
                return ResourceManager.GetString("RodCountMustBePositive", resourceCulture);
            }
        }
        
        public static string RodGeneratorCorner {
            get {
                return ResourceManager.GetString("RodGeneratorCorner", resourceCulture);
            }
        }
        
        public static string RodGeneratorCover {
            get {
                return ResourceManager.GetString("RodGeneratorCover", resourceCulture);
            }
        }
        
        public static string RodGeneratorGrid {
            get {
                return ResourceManager.GetString("RodGeneratorGrid", resourceCulture);
            }
        }
        
        public static string RodGeneratorLineSegment {
            get {
                return ResourceManager.GetString("RodGeneratorLineSegment", resourceCulture);
            }
        }
        
        public static string Rods {
            get {
                return ResourceManager.GetString("Rods", resourceCulture);
            }
        }
        
        public static string RodsAreTooClose {
            get {
                return ResourceManager.GetString("RodsAreTooClose", resourceCulture);
            }
        }
        
        public static string RodsGeneratorDoesNotSupportInconsistentCover {
            get {
                return ResourceManager.GetString("RodsGeneratorDoesNotSupportInconsistentCover", resourceCulture);
            }
        }
        
        public static string RodsGenerators {
            get {
                return ResourceManager.GetString("RodsGenerators", resourceCulture);
            }
        }
        
        public static string RodsOutsideCover {
            get {
                return ResourceManager.GetString("RodsOutsideCover", resourceCulture);
            }
        }
        
        public static string RodsSpacing {
            get {
                return ResourceManager.GetString("RodsSpacing", resourceCulture);
            }
        }
        
        public static string Romanian {
            get {
                return ResourceManager.GetString("Romanian", resourceCulture);
            }
        }
        
        public static string s {
            get {
                return ResourceManager.GetString("s", resourceCulture);
            }
        }
        
        public static string s1 {
            get {
                return ResourceManager.GetString("s1", resourceCulture);
            }
        }
        
        public static string s2 {
            get {
                return ResourceManager.GetString("s2", resourceCulture);
            }
        }
        
        public static string SameLoadCase {
            get {
                return ResourceManager.GetString("SameLoadCase", resourceCulture);
            }
        }
        
        public static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        public static string SaveToUser {
            get {
                return ResourceManager.GetString("SaveToUser", resourceCulture);
            }
        }
        
        public static string SchemaUserDefinedMoments {
            get {
                return ResourceManager.GetString("SchemaUserDefinedMoments", resourceCulture);
            }
        }
        
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        public static string SectionCalculation {
            get {
                return ResourceManager.GetString("SectionCalculation", resourceCulture);
            }
        }
        
        public static string SectionCalculations {
            get {
                return ResourceManager.GetString("SectionCalculations", resourceCulture);
            }
        }
        
        public static string SectionCantBeRemoved {
            get {
                return ResourceManager.GetString("SectionCantBeRemoved", resourceCulture);
            }
        }
        
        public static string SectionCharacteristicsWithoutCracksPhaseI {
            get {
                return ResourceManager.GetString("SectionCharacteristicsWithoutCracksPhaseI", resourceCulture);
            }
        }
        
        public static string SectionCharacteristicsWithoutCracksPhaseII {
            get {
                return ResourceManager.GetString("SectionCharacteristicsWithoutCracksPhaseII", resourceCulture);
            }
        }
        
        public static string SectionCuttingError {
            get {
                return ResourceManager.GetString("SectionCuttingError", resourceCulture);
            }
        }
        
        public static string SectionData {
            get {
                return ResourceManager.GetString("SectionData", resourceCulture);
            }
        }
        
        public static string SectionGenerator3points {
            get {
                return ResourceManager.GetString("SectionGenerator3points", resourceCulture);
            }
        }
        
        public static string SectionGeneratorCircular {
            get {
                return ResourceManager.GetString("SectionGeneratorCircular", resourceCulture);
            }
        }
        
        public static string SectionGeneratorEllipse {
            get {
                return ResourceManager.GetString("SectionGeneratorEllipse", resourceCulture);
            }
        }
        
        public static string SectionGeneratorHShape {
            get {
                return ResourceManager.GetString("SectionGeneratorHShape", resourceCulture);
            }
        }
        
        public static string SectionGeneratorLShape {
            get {
                return ResourceManager.GetString("SectionGeneratorLShape", resourceCulture);
            }
        }
        
        public static string SectionGeneratorRectangular {
            get {
                return ResourceManager.GetString("SectionGeneratorRectangular", resourceCulture);
            }
        }
        
        public static string SectionGeneratorTrapeze {
            get {
                return ResourceManager.GetString("SectionGeneratorTrapeze", resourceCulture);
            }
        }
        
        public static string SectionGeneratorTShape {
            get {
                return ResourceManager.GetString("SectionGeneratorTShape", resourceCulture);
            }
        }
        
        public static string SectionHeightH {
            get {
                return ResourceManager.GetString("SectionHeightH", resourceCulture);
            }
        }
        
        public static string SectionIsCharacteristic {
            get {
                return ResourceManager.GetString("SectionIsCharacteristic", resourceCulture);
            }
        }
        
        public static string SectionIsOverReinforced {
            get {
                return ResourceManager.GetString("SectionIsOverReinforced", resourceCulture);
            }
        }
        
        public static string SectionParameters {
            get {
                return ResourceManager.GetString("SectionParameters", resourceCulture);
            }
        }
        
        public static string SectionRemove {
            get {
                return ResourceManager.GetString("SectionRemove", resourceCulture);
            }
        }
        
        public static string Sections {
            get {
                return ResourceManager.GetString("Sections", resourceCulture);
            }
        }
        
        public static string SectionsAreCharacteristic {
            get {
                return ResourceManager.GetString("SectionsAreCharacteristic", resourceCulture);
            }
        }
        
        public static string SectionShape {
            get {
                return ResourceManager.GetString("SectionShape", resourceCulture);
            }
        }
    }
}
