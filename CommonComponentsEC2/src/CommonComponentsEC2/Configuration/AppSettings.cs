using System.Windows.Forms;
using log4net;
using CommonControls.Configuration;
using CommonComponentsEC2.Data;

namespace CommonComponentsEC2.Configuration
{
    /// <summary>
    /// Třída udržující a zpracovávající vlastnosti aplikace dané instance
    /// </summary>
    public abstract class AppSettings : CommonAppSettings
    {
        #region Metody

        /// <summary>
        /// Vrací cestu (text) ke konfigurační cestě umístěné ve složce, kde je aplikace nainstalována
        /// </summary>
        /// <returns>Cesta (text) ke konfigurační cestě umístěné ve složce, kde je aplikace nainstalována</returns>
        public static string GetDefaultConfPath()
        {
            // Static so the configuration path is available before the Settings singleton exists;
            // it resolves the working folder path relative to the working folder named by
            // DataHelper.
            return DataHelper.GetPathInRelationToWorkingFolder(DataHelper.WorkingFolderPath);
        }

        /// <summary>
        /// Vrací cestu (text) ke konfigurační cestě umístěné ve složce, kde je aplikace nainstalována
        /// </summary>
        /// <returns>Cesta (text) ke konfigurační cestě umístěné ve složce, kde je aplikace nainstalována</returns>
        public override string GetConfPath()
        {
            // Delegates to the static method so instance callers and static callers always get the
            // same configuration path.
            return GetDefaultConfPath();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        protected AppSettings()
            : base()
        {
        }
        #endregion // Metody
    }
}
