namespace EC2.Properties {
    public partial class Resources {
        
        public static string DefineMomentsInPoint {
            get {
                return ResourceManager.GetString("DefineMomentsInPoint", resourceCulture);
            }
        }
        
        public static string DefineShearForcesInPoint {
            get {
                return ResourceManager.GetString("DefineShearForcesInPoint", resourceCulture);
            }
        }
        
        public static string DefineStrenghtIssue {
            get {
                return ResourceManager.GetString("DefineStrenghtIssue", resourceCulture);
            }
        }
        
        public static string Deflection {
            get {
                return ResourceManager.GetString("Deflection", resourceCulture);
            }
        }
        
        public static string DeflectionDiagramforUncrackedSection {
            get {
                return ResourceManager.GetString("DeflectionDiagramforUncrackedSection", resourceCulture);
            }
        }
        
        public static string DeflectionExceedsAllowable {
            get {
                return ResourceManager.GetString("DeflectionExceedsAllowable", resourceCulture);
            }
        }
        
        public static string DeflectionNotExceedAllowable {
            get {
                return ResourceManager.GetString("DeflectionNotExceedAllowable", resourceCulture);
            }
        }
        
        public static string deg {
            get {
                return ResourceManager.GetString("deg", resourceCulture);
            }
        }
        
        public static string DeleteAll {
            get {
                return ResourceManager.GetString("DeleteAll", resourceCulture);
            }
        }
        
        public static string DeleteAllLoads {
            get {
                return ResourceManager.GetString("DeleteAllLoads", resourceCulture);
            }
        }
        
        public static string DeleteAllRods {
            get {
                return ResourceManager.GetString("DeleteAllRods", resourceCulture);
            }
        }
        
        public static string DeleteAllVertices {
            get {
                return ResourceManager.GetString("DeleteAllVertices", resourceCulture);
            }
        }
        
        public static string Demo {
            get {
                return ResourceManager.GetString("Demo", resourceCulture);
            }
        }
        
        public static string DemoExpertiseMessage {
            get {
                return ResourceManager.GetString("DemoExpertiseMessage", resourceCulture);
            }
        }
        
        public static string DemoVersion {
            get {
                return ResourceManager.GetString("DemoVersion", resourceCulture);
            }
        }
        
        public static string DepthOfLiquid {
            get {
                return ResourceManager.GetString("DepthOfLiquid", resourceCulture);
            }
        }
        
        public static string Design {
            get {
                return ResourceManager.GetString("Design", resourceCulture);
            }
        }
        
        public static string DesignAnchorageLength {
            get {
                return ResourceManager.GetString("DesignAnchorageLength", resourceCulture);
            }
        }
        
        public static string DesignApproach {
            get {
                return ResourceManager.GetString("DesignApproach", resourceCulture);
            }
        }
        
        public static string DesignCase {
            get {
                return ResourceManager.GetString("DesignCase", resourceCulture);
            }
        }
        
        public static string DesignHighOfColumn {
            get {
                return ResourceManager.GetString("DesignHighOfColumn", resourceCulture);
            }
        }
        
        public static string DesignOnEdgeMoments {
            get {
                return ResourceManager.GetString("DesignOnEdgeMoments", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string DetermineMaximumBarDiameter {
            get {
                return ResourceManager.GetString("DetermineMaximumBarDiameter", resourceCulture);
            }
        }
        
        public static string DetermineMaximumBarSpacing {
            get {
                return ResourceManager.GetString("DetermineMaximumBarSpacing", resourceCulture);
            }
        }
        
        public static string Diagram {
            get {
                return ResourceManager.GetString("Diagram", resourceCulture);
            }
        }
        
        public static string diam {
            get {
                return ResourceManager.GetString("diam", resourceCulture);
            }
        }
        
        public static string DiameterD {
            get {
                return ResourceManager.GetString("DiameterD", resourceCulture);
            }
        }
        
        public static string DiameterD1 {
            get {
                return ResourceManager.GetString("DiameterD1", resourceCulture);
            }
        }
        
        public static string DiameterD2 {
            get {
                return ResourceManager.GetString("DiameterD2", resourceCulture);
            }
        }
        
        public static string DiameterMustBePositive {
            get {
                return ResourceManager.GetString("DiameterMustBePositive", resourceCulture);
            }
        }
        
        public static string DiameterOutOfTable72N {
            get {
                return ResourceManager.GetString("DiameterOutOfTable72N", resourceCulture);
            }
        }
        
        public static string Displacement {
            get {
                return ResourceManager.GetString("Displacement", resourceCulture);
            }
        }
        
        public static string DoNotCheckCondition742 {
            get {
                return ResourceManager.GetString("DoNotCheckCondition742", resourceCulture);
            }
        }
        
        public static string Draw {
            get {
                return ResourceManager.GetString("Draw", resourceCulture);
            }
        }
        
        public static string DrawInteractionDiagram {
            get {
                return ResourceManager.GetString("DrawInteractionDiagram", resourceCulture);
            }
        }
        
        public static string DrawInteractionDiagramIsImpossible {
            get {
                return ResourceManager.GetString("DrawInteractionDiagramIsImpossible", resourceCulture);
            }
        }
        
        public static string DrawIssue {
            get {
                return ResourceManager.GetString("DrawIssue", resourceCulture);
            }
        }
        
        public static string Dtype {
            get {
                return ResourceManager.GetString("Dtype", resourceCulture);
            }
        }
        
        public static string e {
            get {
                return ResourceManager.GetString("e", resourceCulture);
            }
        }
        
        public static string Earthquake {
            get {
                return ResourceManager.GetString("Earthquake", resourceCulture);
            }
        }
        
        public static string Eccentricity {
            get {
                return ResourceManager.GetString("Eccentricity", resourceCulture);
            }
        }
        
        public static string Eccentricity_ {
            get {
                return ResourceManager.GetString("Eccentricity_", resourceCulture);
            }
        }
        
        public static string EccentricityShouldBeNonZero {
            get {
                return ResourceManager.GetString("EccentricityShouldBeNonZero", resourceCulture);
            }
        }
        
        public static string Edges {
            get {
                return ResourceManager.GetString("Edges", resourceCulture);
            }
        }
        
        public static string ElementData {
            get {
                return ResourceManager.GetString("ElementData", resourceCulture);
            }
        }
        
        public static string ElementName {
            get {
                return ResourceManager.GetString("ElementName", resourceCulture);
            }
        }
        
        public static string ElementPlateGeometry {
            get {
                return ResourceManager.GetString("ElementPlateGeometry", resourceCulture);
            }
        }
        
        public static string ELessOrEqual {
            get {
                return ResourceManager.GetString("ELessOrEqual", resourceCulture);
            }
        }
        
        public static string EmptyLoadCase {
            get {
                return ResourceManager.GetString("EmptyLoadCase", resourceCulture);
            }
        }
        
        public static string EN1992_1_1 {
            get {
                return ResourceManager.GetString("EN1992_1_1", resourceCulture);
            }
        }
        
        public static string EN1992_3 {
            get {
                return ResourceManager.GetString("EN1992_3", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
    }
}
