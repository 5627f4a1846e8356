namespace CommunicationComponents.Properties {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CommunicationComponents.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ContactFormTitle {
            get {
                return ResourceManager.GetString("ContactFormTitle", resourceCulture);
            }
        }
        
        internal static string ContactFormNavigateErrorMessage {
            get {
                return ResourceManager.GetString("ContactFormNavigateErrorMessage", resourceCulture);
            }
        }
        
        internal static string ContactFormNavigateErrorMessageTitle {
            get {
                return ResourceManager.GetString("ContactFormNavigateErrorMessageTitle", resourceCulture);
            }
        }
        
        internal static string UpdatesFormTitle {
            get {
                return ResourceManager.GetString("UpdatesFormTitle", resourceCulture);
            }
        }
    }
}
