using CommonControls.Configuration;

namespace CommunicationComponents.Configuration.CommonLicenseSettings
{
    /// <summary>
    /// Settings of the licence-mode window and of the licence files it delivers.
    /// </summary>
    public interface ICommonLicenseSettings : ICommonAppSettings
    {
        ProtectionMode ProtMode { get; set; }

        string ServerAddress { get; set; }

        string RegisterTrialAddress { get; set; }

        string ActivateTrialAddress { get; set; }

        string ActivateNodelockedAddress { get; set; }

        string TrialLicenseOrderNumber { get; set; }

        /// <summary>
        /// Trial and full licences each have their own folder and file name, so both kinds are kept
        /// apart.
        /// </summary>
        string TrialLicenseFolder { get; set; }

        string LicenseFolder { get; set; }

        string TrialLicenseFilename { get; set; }

        string LicenseFilename { get; set; }
    }
}
