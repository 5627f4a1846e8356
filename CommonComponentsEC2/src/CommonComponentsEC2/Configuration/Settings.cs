using System;
using System.ComponentModel;
using System.Windows.Forms;
using CommonControls.Configuration;
using CommunicationComponents.Configuration.CommonCommunicationSettings;
using CommunicationComponents.Configuration.CommonLicenseSettings;
using CommonComponentsEC2.Data;

namespace CommonComponentsEC2.Configuration
{
    /// <summary>
    /// Třída udržující a zpracovávající nastavení aplikace (externě editovatelné)
    /// </summary>  
    public class Settings : AppSettings, ICommonLicenseSettings, ICommonCommunicationSettings
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        Settings()
            : base()
        {
            // Runs only once, because the constructor is reached only through the LazyInstance
            // singleton, so each report type is added a single time.
            UnhandledExceptionForm.Instance().GroupReportType.Add("ec2-report");
            UnhandledExceptionForm.Instance().GroupReportType.Add("ec2-public-report");
            UnhandledExceptionForm.Instance().GroupReportType.Add("ec2-allmt-report");
            UnhandledExceptionForm.Instance().GroupReportType.Add("ec2-investigation-report");
            UnhandledExceptionForm.Instance().GroupReportType.Add("ec2-allmt-print-report");
            UnhandledExceptionForm.Instance().GroupReportType.Add("ec2-business-cards-report");
            UnhandledExceptionForm.Instance().GroupReportType.Add("ec2-cost-allocation-report");
        }

        /// <summary>
        /// Vrací instanci (singletonu) aplikačních vlastností
        /// </summary>
        public static new Settings Instance()
        {
            // Every caller shares the one instance created by LazyInstance; the constructor is
            // private, so this is the only way to obtain Settings.
            return Configuration.Settings.LazyInstance.ThisReference;
        }

        /// <summary>
        /// Vrací cestu (text) ke konfigurační složce
        /// </summary>
        /// <returns>Cesta (text) ke konfigurační složce</returns>
        public override string GetConfPath()
        {
            return base.GetConfPath();
        }

        #region Vlastnosti - vnitřní

        /// <summary>
        /// Podmínka zobrazení TipWindow při startu
        /// </summary>
        [DefaultValue(true)]
        public bool ShowTipWindow
        {
            get { return _showTipWindow; }
            set { _showTipWindow = value; }
        }

        /// <summary>
        /// DefaultValueAttribute does not set a value by itself, so the field is initialised to
        /// true to match it.
        /// </summary>
        bool _showTipWindow=true;

        /// <summary>
        /// Název souboru s nápovědou v .chm ve více souborech dané lokalizace;
        /// do souboru.xml; plná cesta
        /// </summary>
        [DefaultValue("EC2.chm")]
        [DoNotSave]
        public string ChmFilenameFullPL
        {
            get { return chmFilenameFullPL; }
            set { chmFilenameFullPL = value; }
        }

        string chmFilenameFullPL;

        [DoNotSave]
        [DefaultValue("EC2.chm")]
        public string ChmFilenameFullEN
        {
            get { return chmFilenameFullEN; }
            set { chmFilenameFullEN = value; }
        }

        string chmFilenameFullEN;

        [DoNotSave]
        [DefaultValue("EC2.chm")]
        public string ChmFilenameFullFR
        {
            get { return chmFilenameFullFR; }
            set { chmFilenameFullFR = value; }
        }

        string chmFilenameFullFR;

        [DefaultValue("EC2.chm")]
        [DoNotSave]
        /// <summary>
        /// Název souboru s nápovědou v .chm ve více souborech dané lokalizace;
        /// do souboru.xml; relativní cesta k aplikaci - virtualPath
        /// </summary>
        public string ChmFilenameDefaultPL
        {
            get { return chmFilenameDefaultPL; }
            set { chmFilenameDefaultPL = value; }
        }

        string chmFilenameDefaultPL;

        [DefaultValue("EC2.chm")]
        [DoNotSave]
        public string ChmFilenameDefaultEN
        {
            get { return chmFilenameDefaultEN; }
            set { chmFilenameDefaultEN = value; }
        }

        string chmFilenameDefaultEN;

        [DefaultValue("EC2.chm")]
        [DoNotSave]
        public string ChmFilenameDefaultFR
        {
            get { return chmFilenameDefaultFR; }
            set { chmFilenameDefaultFR = value; }
        }

        string chmFilenameDefaultFR;

        /// <summary>
        /// Adresa internetové stránky s formulářem pro registraci uživatele (trial)
        /// (online; vnější) pro rozeslání registračního formuláře
        /// </summary>
        [DefaultValue("http://www.vendor.example/communication/master_ec2_2012/contact/")]
        [DoNotSave]
        public string ContactAddress
        {
            get { return contactAddress; }
            set { contactAddress = value; }
        }

        string contactAddress;

        /// <summary>
        /// Adresa souboru s formulářem pro registraci uživatele
        /// (offline; vnitřní); relative address
        /// </summary>
        /// <remarks>Nonlocalizable.</remarks>
        [DefaultValue("contact.mht")]
        [DoNotSave]
        public string OfflineContactFile
        {
            get { return contactFile; }
            set { contactFile = value; }
        }

        string contactFile;

        /// <summary>
        /// Stav posledního zaslání registračního formuláře
        /// </summary>
        [DefaultValue(typeof(DateTime), "0001-01-01")]
        public DateTime ContactLastTimeValue
        {
            get { return contactLastTimeValue; }
            set { contactLastTimeValue = value; }
        }

        DateTime contactLastTimeValue;

        /// <summary>
        /// Adresa internetové stránky pro automatizovanou aktualizaci (online; vnější) 
        /// </summary>
        [DefaultValue("http://www.vendor.example/updates/index.php?ver={0}&app=MasterEC2Reinforcement&lang={1}")]
        [DoNotSave]
        public string UpdatesAddress
        {
            get { return updatesAddress; }
            set { updatesAddress = value; }
        }

        string updatesAddress;

        /// <summary>
        /// Adresa serveru pro zamykání licence
        /// </summary>
        [DefaultValue("")]
        public string ServerAddress
        {
            get { return serverAddress; }
            set { serverAddress = value; }
        }

        string serverAddress;

        /// <summary>
        /// Stav poslední aktualizace
        /// </summary>
        [DefaultValue(typeof(DateTime), "0001-01-01")]
        public DateTime UpdateLastTimeValue
        {
            get { return updateLastTimeValue; }
            set { updateLastTimeValue = value; }
        }

        DateTime updateLastTimeValue;

        /// <summary>
        /// Type of protection
        /// </summary>
        [DefaultValue(ProtectionMode.Internal)]
        public ProtectionMode ProtMode
        {
            get { return protMode; }
            set { protMode = value; }
        }

        ProtectionMode protMode;

        /// <summary>
        /// Adresa internetové stranky pro registraci trial licence
        /// </summary>
        [DefaultValue("http://www.vendor.example/communication/master_ec2_2012/registertrial/")]
        [DoNotSaveAttribute]
        public string RegisterTrialAddress
        {
            get { return registerTrialAddress; }
            set { registerTrialAddress = value; }
        }

        string registerTrialAddress;

        /// <summary>
        /// Adresa internetové stranky pro aktivaci trial licence a update progress bar
        /// </summary>
        [DefaultValue("http://www.vendor.example/communication/master_ec2_2012/activatetrial/")]
        [DoNotSave]
        public string ActivateTrialAddress
        {
            get { return activateTrialAddress; }
            set { activateTrialAddress = value; }
        }

        string activateTrialAddress;

        /// <summary>
        /// Adresa internetové stranky pro aktivaci nodelocked licence a update progress bar
        /// </summary>
        [DefaultValue("http://www.vendor.example/communication/master_ec2_2012/activatenodelocked/")]
        [DoNotSave]
        public string ActivateNodelockedAddress
        {
            get { return activateNodelockedAddress; }
            set { activateNodelockedAddress = value; }
        }

        string activateNodelockedAddress;

        /// <summary>
        /// Adresa internetové stranky pro aktivaci floating licence a update progress bar
        /// </summary>
        [DefaultValue("http://www.vendor.example/communication/master_ec2_2012/updatelicense/")]
        [DoNotSave]
        public string UpdateLicenseAddress
        {
            get { return updateLicenseAddress; }
            set { updateLicenseAddress = value; }
        }

        string updateLicenseAddress;

        /// <summary>
        /// Trial license order number
        /// </summary>
        [DefaultValue("XXXXX-XXXXX-XXXXX-XXXXX")]
        [DoNotSave]
        public string TrialLicenseOrderNumber
        {
            get { return trialLicenseOrderNumber; }
            set { trialLicenseOrderNumber = value; }
        }

        string trialLicenseOrderNumber;

        /// <summary>
        /// Vrací složku TrialLicenses.
        /// </summary>
        [DefaultValue("TrialLicenses")]
        [DoNotSave]
        public string TrialLicenseFolder
        {
            get { return trialLicenseFolder; }
            set { trialLicenseFolder = value; }
        }

        string trialLicenseFolder;

        /// <summary>
        /// Vrací složku Licenses.
        /// </summary>
        [DefaultValue("Licenses")]
        [DoNotSave]
        public string LicenseFolder
        {
            get { return licenseFolder; }
            set { licenseFolder = value; }
        }

        string licenseFolder;

        /// <summary>
        /// Vrací název souboru s trial license
        /// </summary>
        [DefaultValue("TrialLicense.lic")]
        [DoNotSave]
        public string TrialLicenseFilename
        {
            get { return trialLicenseFilename; }
            set { trialLicenseFilename = value; }
        }

        string trialLicenseFilename;

        /// <summary>
        /// Vrací název souboru s licencí
        /// </summary>
        [DefaultValue("StandaloneLicense.lic")]
        [DoNotSave]
        public string LicenseFilename
        {
            get { return licenseFilename; }
            set { licenseFilename = value; }
        }

        string licenseFilename;

        /// <summary>
        /// Text licence
        /// </summary>
        [DoNotSave]
        public string VersionInfo
        {
            get
            {
                string[] EC2_version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.
                    ToString().Split('.');
                // Requires EC2AppSettings_Version to hold placeholders {0} to {3} in the order
                // major, minor, build, revision.
                return String.Format(Data.Resources.EC2AppSettings.EC2AppSettings_Version,
                    EC2_version[0], EC2_version[1],
                    EC2_version[2], EC2_version[3]);
            }
            set
            {
            }
        }

        #endregion // Vlastnosti - vnitřní

        class LazyInstance
        {
            /// <summary>
            /// An explicit static constructor stops the type being marked beforefieldinit, so the
            /// instance is created only on first access to ThisReference.
            /// </summary>
            static LazyInstance()
            {
            }

            /// <summary>
            /// The CLR runs type initialisation once and thread-safely, which makes this a lazy,
            /// thread-safe singleton without locks.
            /// </summary>
            internal static readonly Settings ThisReference = new Settings();
        }
    }
}
