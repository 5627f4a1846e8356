using CommonControls.Configuration;

namespace CommunicationComponents.Configuration.CommonCommunicationSettings
{
    /// <summary>
    /// Settings of the contact and update pages: their addresses are format strings that receive
    /// the version ({0}) and the UI culture ({1}).
    /// </summary>
    public interface ICommonCommunicationSettings : ICommonAppSettings
    {
        string ContactAddress { get; set; }

        string OfflineContactFile { get; set; }

        string UpdatesAddress { get; set; }
    }
}
