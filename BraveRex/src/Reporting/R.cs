namespace BraveRex.R
{
    /// <summary>
    /// Fixed names the report templates use.
    /// </summary>
    public static class Strings
    {
        /// <summary>Extension of the settings file that sits beside a template of the simple report.</summary>
        public const string SimpleReportIni = ".ini";
    }
}
