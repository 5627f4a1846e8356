namespace BraveRex.Serialize
{
    /// <summary>
    /// Fixed parts of the names in a project package.
    /// </summary>
    public static class MandatoryConstants
    {
        /// <summary>
        /// Leads every part name: parts lie at the package root.
        /// </summary>
        public static readonly string SlashSymbolString = "/";
    }

    /// <summary>
    /// The content types of the parts of a project package.
    /// </summary>
    public static class TextualResources
    {
        public static readonly string XMLTypeString = "text/xml";

        public static readonly string RTFTypeString = "application/rtf";
    }
}
