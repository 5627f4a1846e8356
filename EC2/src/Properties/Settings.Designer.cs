namespace EC2.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
    
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::BraveRex.Data.Personalization.PersonalizationData Personalization {
            get {
                return ((global::BraveRex.Data.Personalization.PersonalizationData)(this["Personalization"]));
            }
            set {
                this["Personalization"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PlatformName {
            get {
                return ((string)(this["PlatformName"]));
            }
            set {
                this["PlatformName"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EC2Reinforcement")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CalculationUnitId {
            get {
                return ((string)(this["CalculationUnitId"]));
            }
        }
    }
}
