// Plain stand-in for the maker's cloud platform client (BraveRex.Platform). The platform service is
// not rebuilt: nothing is ever stored on or loaded from it, so Save reports failure and Load and
// Browse find nothing. Only the members that the project file (ProjectSerializer) and EC2's menu call.
using System.IO;

namespace BraveRex.Platform
{
    /// <summary>
    /// Descriptive data of a stored calculation.
    /// </summary>
    public class Metadata
    {
    }

    /// <summary>
    /// A calculation as the platform holds it: its name, unit and content.
    /// </summary>
    public class PlatformElement
    {
        private readonly MemoryStream contentStream = new MemoryStream();

        public string Name { get; set; }

        public string CalculationUnitId { get; set; }

        public Metadata Metadata { get; private set; }

        public Stream ContentStream
        {
            get { return contentStream; }
        }

        public void InitMetadata(Metadata metadata)
        {
            Metadata = metadata;
        }
    }

    /// <summary>
    /// The calls to the platform service.
    /// </summary>
    public static class PlatformEntry
    {
        /// <summary>
        /// Null: there is no platform to load from.
        /// </summary>
        public static PlatformElement LoadFromPlatform(string platformName)
        {
            return null;
        }

        /// <summary>
        /// Null: there is no platform to browse.
        /// </summary>
        public static PlatformElement BrowsePlatform()
        {
            return null;
        }

        /// <summary>
        /// False: nothing is stored.
        /// </summary>
        public static bool? SaveToPlatform(PlatformElement element)
        {
            return false;
        }
    }
}
