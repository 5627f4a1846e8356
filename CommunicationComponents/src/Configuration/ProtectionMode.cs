namespace CommunicationComponents.Configuration.CommonLicenseSettings
{
    /// <summary>
    /// How the licence is held: Internal until a mode is chosen in the licence-mode window.
    /// </summary>
    public enum ProtectionMode
    {
        Internal,
        TrialMode,
        NetworkMode,
        StandAloneMode,
        DongleMode
    }
}
