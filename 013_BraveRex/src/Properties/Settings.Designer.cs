namespace BraveRex.Properties
{
    /// <summary>
    /// Таблица свойств
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance;

        /// <summary>
        /// Экземпляр настроек по умолчанию
        /// </summary>
        public static Settings Default
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => defaultInstance;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Settings() : base()
        {
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Settings()
        {
            defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        }
    }
}
