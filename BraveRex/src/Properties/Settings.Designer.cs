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

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MaterialDescriptionPrefix
        {
            get => (string)this["MaterialDescriptionPrefix"];
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" EN")]
        public string MaterialEurocodePrefix
        {
            get => (string)this["MaterialEurocodePrefix"];
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" BS")]
        public string MaterialEnglishPrefix
        {
            get => (string)this["MaterialEnglishPrefix"];
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" PN")]
        public string MaterialPolishPrefix
        {
            get => (string)this["MaterialPolishPrefix"];
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" NF")]
        public string MaterialFrenchPrefix
        {
            get => (string)this["MaterialFrenchPrefix"];
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("  {0}")]
        public string MaterialRemoveEnumerationFormat
        {
            get => (string)this["MaterialRemoveEnumerationFormat"];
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
