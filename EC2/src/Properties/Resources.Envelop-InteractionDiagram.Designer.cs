namespace EC2.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {

        public static string Envelop {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(75984), resourceCulture);
            }
        }
        
        public static string EnviromentClass {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76002), resourceCulture);
            }
        }
        
        public static string ErrorMsgMultispanBeamLevitatingBeam {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76036), resourceCulture);
            }
        }
        
        public static string ErrorMsgMultispanBeamNoSpans {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76110), resourceCulture);
            }
        }
        
        public static string ErrorMsgMultispanBeamWrongLoadOffset {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76170), resourceCulture);
            }
        }
        
        public static string Etype {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76246), resourceCulture);
            }
        }
        
        public static string ExceededTheMaximumAllowableStress {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76260), resourceCulture);
            }
        }
        
        public static string Expertise {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76330), resourceCulture);
            }
        }
        
        public static string ExportToADD {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76352), resourceCulture);
            }
        }
        
        public static string ExportToDXF {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76378), resourceCulture);
            }
        }
        
        public static string f {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76404), resourceCulture);
            }
        }
        
        public static string FactorD1DMoreThan2 {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76410), resourceCulture);
            }
        }
        
        public static string FailedToCompute {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76450), resourceCulture);
            }
        }
        
        public static string Favourable {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76484), resourceCulture);
            }
        }
        
        public static string FileAlreadyInUse {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76508), resourceCulture);
            }
        }
        
        public static string FitToView {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76544), resourceCulture);
            }
        }
        
        public static string Fixed {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76566), resourceCulture);
            }
        }
        
        public static string fmax {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76580), resourceCulture);
            }
        }
        
        public static string ForAGivenLoadReinforcementIsNotRequired {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76592), resourceCulture);
            }
        }
        
        public static string ForAxialForceWithBending {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76674), resourceCulture);
            }
        }
        
        public static string ForAxialTension {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76726), resourceCulture);
            }
        }
        
        public static string ForSimpleBending {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76760), resourceCulture);
            }
        }
        
        public static string GeneralSchema {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76796), resourceCulture);
            }
        }
        
        public static string Generate {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76826), resourceCulture);
            }
        }
        
        public static string GeometricalImperfection {
            get {
                return ResourceManager.GetString("GeometricalImperfection", resourceCulture);
            }
        }
        
        public static string Geometry {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76846), resourceCulture);
            }
        }
        
        public static string GeometryAndLoads {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76866), resourceCulture);
            }
        }
        
        public static string GetMaximalAxialForce {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76902), resourceCulture);
            }
        }
        
        public static string GetMaximalBendingMoment {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76946), resourceCulture);
            }
        }
        
        public static string GridlineEvery {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(76996), resourceCulture);
            }
        }
        
        public static string H {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77026), resourceCulture);
            }
        }
        
        public static string HelpOnline {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77032), resourceCulture);
            }
        }
        
        public static string HelpOnlineUrl {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77056), resourceCulture);
            }
        }
        
        public static string Hf {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77086), resourceCulture);
            }
        }
        
        public static string Hf_ {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77094), resourceCulture);
            }
        }
        
        public static string Hf_MustBePositive {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77104), resourceCulture);
            }
        }
        
        public static string HfMustBePositive {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77142), resourceCulture);
            }
        }
        
        public static string HMustBePositive {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77178), resourceCulture);
            }
        }
        
        public static string HowMakeResultWithCrack {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77212), resourceCulture);
            }
        }
        
        public static string HowToUse {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77260), resourceCulture);
            }
        }
        
        public static string HShape {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77280), resourceCulture);
            }
        }
        
        public static string HShape_ {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77296), resourceCulture);
            }
        }
        
        public static string ImportForces {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77314), resourceCulture);
            }
        }
        
        public static string ImportFromARSA {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77342), resourceCulture);
            }
        }
        
        public static string IncludeDiagramToNote {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77374), resourceCulture);
            }
        }
        
        public static string IncludeMinimumReinforcement {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77418), resourceCulture);
            }
        }
        
        public static string IncludeSecondOrderEffect {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77476), resourceCulture);
            }
        }
        
        public static string InConcreteNegative {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77528), resourceCulture);
            }
        }
        
        public static string InConcretePositive {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77568), resourceCulture);
            }
        }
        
        public static string IncreaseCrossSection {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77608), resourceCulture);
            }
        }
        
        public static string InSteel {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77652), resourceCulture);
            }
        }
        
        public static string InSteelAbsolute {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77670), resourceCulture);
            }
        }
        
        public static string InteractionDiagram {
            get {
                return ResourceManager.GetString(global::Protection.StringStore.Get(77704), resourceCulture);
            }
        }
    }
}
