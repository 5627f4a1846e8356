namespace NorvaRo.Licensing.Interface {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Reflection;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    [DebuggerNonUserCodeAttribute()]
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class ProtMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ProtMessages() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorvaRo.Licensing.Interface.ProtMessages", typeof(ProtMessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return resourceCulture;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                resourceCulture = value;
            }
        }

        internal static string TXT_DLG_DATE {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_DATE", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_MODULES {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_MODULES", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_PROTTYP_1 {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TXT_DLG_PROTTYP_1", resourceCulture);
            }
        }
        
        internal static string TXT_DLG_PROTTYP_D {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_PROTTYP_D", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_PROTTYP_ERR {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_PROTTYP_ERR", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_PROTTYP_FA {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_PROTTYP_FA", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_PROTTYP_FN {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_PROTTYP_FN", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_PROTTYP_NET {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_PROTTYP_NET", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_PROTTYP_NETN {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_PROTTYP_NETN", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_PROTTYP_T {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_PROTTYP_T", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_USER {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_USER", resourceCulture)));
            }
        }
        
        internal static string TXT_DLG_VERSION {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_DLG_VERSION", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_ActivationCodeNoEmpty {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_ActivationCodeNoEmpty", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_BadMail {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_BadMail", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_Header {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_Header", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_MultipleUserCodeFind {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_MultipleUserCodeFind", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_NoActiVationCodeFind {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_NoActiVationCodeFind", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_NoDongle {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_NoDongle", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_NoInternet {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_NoInternet", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_NoNetworkLic {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_NoNetworkLic", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_NoProductCodeFind {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TXT_ERR_NoProductCodeFind", resourceCulture);
            }
        }
        
        internal static string TXT_ERR_NotAutorized {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_NotAutorized", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_NoUserCodeFind {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_NoUserCodeFind", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_ProtNot {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_ProtNot", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_ProtOK {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TXT_ERR_ProtOK", resourceCulture);
            }
        }
        
        internal static string TXT_ERR_RESET_Hdr {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_RESET_Hdr", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_RESET_Msg {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_RESET_Msg", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_STOP_Hdr {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TXT_ERR_STOP_Hdr", resourceCulture);
            }
        }
        
        internal static string TXT_ERR_STOP_Msg {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_STOP_Msg", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_TrialAlreadyExist {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_TrialAlreadyExist", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_UndefinedError {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_UndefinedError", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_UnknownError {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_UnknownError", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_WrongActivationCode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_WrongActivationCode", resourceCulture)));
            }
        }
        
        internal static string TXT_ERR_WrongLicenseType {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_ERR_WrongLicenseType", resourceCulture)));
            }
        }
        
        internal static string TXT_Title {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return ((string)(ResourceManager.GetString("TXT_Title", resourceCulture)));
            }
        }
    }
}
