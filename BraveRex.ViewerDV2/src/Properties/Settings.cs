/*
 * Exposes one shared settings object, built once in the static constructor and returned by
 * Default; the class declares no settings of its own.
 */
namespace BraveRex.ViewerDV2.Properties {
    using System.Runtime.CompilerServices;
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance;
        public static Settings Default {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return defaultInstance;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Settings() {
            // Synchronized wraps the new instance so that reads and writes of its setting values
            // are synchronized across threads.
            defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        }
    }
}
