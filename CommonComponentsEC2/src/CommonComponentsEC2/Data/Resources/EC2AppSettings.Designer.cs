namespace CommonComponentsEC2.Data.Resources {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class EC2AppSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CommonComponentsEC2.Data.Resources.EC2AppSettings", typeof(EC2AppSettings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        ///   Looks up a localized string similar to Version {0}.{1}.{2}.{3}.
        /// </summary>
        internal static string EC2AppSettings_Version {
            get {
                return ResourceManager.GetString("EC2AppSettings_Version", Culture);
            }
        }
    }
}
