namespace EC2.Properties {
    /// <summary>
    ///   Bir yerelleştirilmiş dizelerini aramak, vb. için güçlü türde kaynak sınıfı.
    /// </summary>
    // Bu sınıf, ResGen veya Tümleşik Geliştirme Ortamı gibi bir araç ile otomatik olarak oluşturuldu.
    // Bir üye eklemek veya silmek istiyorsanız, .ResX dosyanızı düzenleyin ve sonra da /str seçeneğiyle ResGen
    // komutunu yeniden çalıştırın veya VS projenizi yeniden oluşturun.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Bu sınıfta kullanılır önbelleğe alınmış ResourceManager örneğini döndürür.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EC2.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Bu geçerli iş parçacığı için CurrentUICulture özelliğini, kaynak araması araçlarıyla bile geçersiz kılar.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string _l {
            get {
                return ResourceManager.GetString("_l", resourceCulture);
            }
        }
        
        public static string a {
            get {
                return ResourceManager.GetString("a", resourceCulture);
            }
        }
        
        public static string A_i {
            get {
                return ResourceManager.GetString("A_i", resourceCulture);
            }
        }
        
        public static string DeflectionLimitCantilever {
            get {
                return ResourceManager.GetString("DeflectionLimitCantilever", resourceCulture);
            }
        }
        
        public static string DeflectionLimitSpan {
            get {
                return ResourceManager.GetString("DeflectionLimitSpan", resourceCulture);
            }
        }
        
        public static string LoadCombinations {
            get {
                return ResourceManager.GetString("LoadCombinations", resourceCulture);
            }
        }
        
        public static string watertightness {
            get {
                return ResourceManager.GetString("watertightness", resourceCulture);
            }
        }
        
        public static string AboutProductFormat {
            get {
                return ResourceManager.GetString("AboutProductFormat", resourceCulture);
            }
        }
        
        public static string Documents {
            get {
                return ResourceManager.GetString("Documents", resourceCulture);
            }
        }
        
        public static string MultispanBeam {
            get {
                return ResourceManager.GetString("MultispanBeam", resourceCulture);
            }
        }
        
        public static string ProjectFileDescription {
            get {
                return ResourceManager.GetString("ProjectFileDescription", resourceCulture);
            }
        }
        
        public static string SectionCheck {
            get {
                return ResourceManager.GetString("SectionCheck", resourceCulture);
            }
        }
        
        public static string AboutTitle {
            get {
                return ResourceManager.GetString("AboutTitle", resourceCulture);
            }
        }
        
        public static string AbsolutPosition {
            get {
                return ResourceManager.GetString("AbsolutPosition", resourceCulture);
            }
        }
        
        public static string Acc {
            get {
                return ResourceManager.GetString("Acc", resourceCulture);
            }
        }
        
        public static string Accidental {
            get {
                return ResourceManager.GetString("Accidental", resourceCulture);
            }
        }
        
        public static string Accompanying {
            get {
                return ResourceManager.GetString("Accompanying", resourceCulture);
            }
        }
        
        public static string AccordingTo {
            get {
                return ResourceManager.GetString("AccordingTo", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddAfter {
            get {
                return ResourceManager.GetString("AddAfter", resourceCulture);
            }
        }
        
        public static string AdditionalSectionNumber {
            get {
                return ResourceManager.GetString("AdditionalSectionNumber", resourceCulture);
            }
        }
        
        public static string AddLoad {
            get {
                return ResourceManager.GetString("AddLoad", resourceCulture);
            }
        }
        
        public static string AddLoadCase {
            get {
                return ResourceManager.GetString("AddLoadCase", resourceCulture);
            }
        }
        
        public static string AddLoadToAllSpans {
            get {
                return ResourceManager.GetString("AddLoadToAllSpans", resourceCulture);
            }
        }
        
        public static string AddLoadToSelectedSpans {
            get {
                return ResourceManager.GetString("AddLoadToSelectedSpans", resourceCulture);
            }
        }
        
        public static string AddOn {
            get {
                return ResourceManager.GetString("AddOn", resourceCulture);
            }
        }
        
        public static string AddPoint {
            get {
                return ResourceManager.GetString("AddPoint", resourceCulture);
            }
        }
        
        public static string AddRod {
            get {
                return ResourceManager.GetString("AddRod", resourceCulture);
            }
        }
        
        public static string AddSpans {
            get {
                return ResourceManager.GetString("AddSpans", resourceCulture);
            }
        }
        
        public static string AddToNote {
            get {
                return ResourceManager.GetString("AddToNote", resourceCulture);
            }
        }
        
        public static string AddVertex {
            get {
                return ResourceManager.GetString("AddVertex", resourceCulture);
            }
        }
        
        public static string Adjusted {
            get {
                return ResourceManager.GetString("Adjusted", resourceCulture);
            }
        }
        
        public static string AgeAtFirstLoading {
            get {
                return ResourceManager.GetString("AgeAtFirstLoading", resourceCulture);
            }
        }
        
        public static string AgeConcrete {
            get {
                return ResourceManager.GetString("AgeConcrete", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AllCases {
            get {
                return ResourceManager.GetString("AllCases", resourceCulture);
            }
        }
        
        public static string AllowableCompressionStressesInConcreteOverLimit {
            get {
                return ResourceManager.GetString("AllowableCompressionStressesInConcreteOverLimit", resourceCulture);
            }
        }
        
        public static string AlphaMustBe45_90 {
            get {
                return ResourceManager.GetString("AlphaMustBe45_90", resourceCulture);
            }
        }
        
        public static string Analysis {
            get {
                return ResourceManager.GetString("Analysis", resourceCulture);
            }
        }
        
        public static string ApplicationExtension {
            get {
                return ResourceManager.GetString("ApplicationExtension", resourceCulture);
            }
        }
        
        public static string ApplicationTitle {
            get {
                return ResourceManager.GetString("ApplicationTitle", resourceCulture);
            }
        }
        
        public static string AreaInCompressionZoneIsZero {
            get {
                return ResourceManager.GetString("AreaInCompressionZoneIsZero", resourceCulture);
            }
        }
        
        public static string AreaIncreasedDueToSLS {
            get {
                return ResourceManager.GetString("AreaIncreasedDueToSLS", resourceCulture);
            }
        }
        
        public static string AreaInTensionZoneIsZero {
            get {
                return ResourceManager.GetString("AreaInTensionZoneIsZero", resourceCulture);
            }
        }
        
        public static string ArithmeticOverflow {
            get {
                return ResourceManager.GetString("ArithmeticOverflow", resourceCulture);
            }
        }
        
        public static string ArmsX {
            get {
                return ResourceManager.GetString("ArmsX", resourceCulture);
            }
        }
        
        public static string ArrangementType {
            get {
                return ResourceManager.GetString("ArrangementType", resourceCulture);
            }
        }
        
        public static string As {
            get {
                return ResourceManager.GetString("As", resourceCulture);
            }
        }
        
        public static string As1 {
            get {
                return ResourceManager.GetString("As1", resourceCulture);
            }
        }
        
        public static string As1Prov {
            get {
                return ResourceManager.GetString("As1Prov", resourceCulture);
            }
        }
        
        public static string As1Req {
            get {
                return ResourceManager.GetString("As1Req", resourceCulture);
            }
        }
        
        public static string As1Result {
            get {
                return ResourceManager.GetString("As1Result", resourceCulture);
            }
        }
        
        public static string As2 {
            get {
                return ResourceManager.GetString("As2", resourceCulture);
            }
        }
        
        public static string As2Prov {
            get {
                return ResourceManager.GetString("As2Prov", resourceCulture);
            }
        }
        
        public static string As2Req {
            get {
                return ResourceManager.GetString("As2Req", resourceCulture);
            }
        }
        
        public static string As2Result {
            get {
                return ResourceManager.GetString("As2Result", resourceCulture);
            }
        }
        
        public static string As3 {
            get {
                return ResourceManager.GetString("As3", resourceCulture);
            }
        }
        
        public static string As3Prov {
            get {
                return ResourceManager.GetString("As3Prov", resourceCulture);
            }
        }
        
        public static string DesignCaseName {
            get {
                return ResourceManager.GetString("DesignCaseName", resourceCulture);
            }
        }
        
        public static string AnalysisCaseName {
            get {
                return ResourceManager.GetString("AnalysisCaseName", resourceCulture);
            }
        }
        
        public static string DeflectionCase {
            get {
                return ResourceManager.GetString("DeflectionCase", resourceCulture);
            }
        }
        
        public static string CalcSelectedTab_BeamReinforcement {
            get {
                return ResourceManager.GetString("CalcSelectedTab_BeamReinforcement", resourceCulture);
            }
        }
        
        public static string CalcSelectedTab_ColumnReinforcement {
            get {
                return ResourceManager.GetString("CalcSelectedTab_ColumnReinforcement", resourceCulture);
            }
        }
        
        public static string CantRemoveLoadCase {
            get {
                return ResourceManager.GetString("CantRemoveLoadCase", resourceCulture);
            }
        }
        
        public static string CantPerformAction {
            get {
                return ResourceManager.GetString("CantPerformAction", resourceCulture);
            }
        }
        
        public static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
    }
}
