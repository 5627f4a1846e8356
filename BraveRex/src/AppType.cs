namespace BraveRex
{
    /// <summary>
    /// The applications of the family; the member name is matched against the entry assembly name
    /// (Workspace.GetApplicationType) and written into every project file (VersionInfo).
    /// </summary>
    public enum AppType
    {
        Unknown,
        EC2RC,
        EC3SE,
        EC3SC,
        EC7FD
    }
}
