namespace BraveRex.Common
{
    /// <summary>
    /// Names shared by the SQLite data files (materials and profiles).
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The table of a data file that holds its title in every language, by LCID.
        /// </summary>
        public static readonly string DatabaseLocaleTable = "Locales";
    }
}
