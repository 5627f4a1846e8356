namespace BraveRex
{
    /// <summary>
    /// The kinds of culture the application keeps (see Culture).
    /// </summary>
    public enum CultureType
    {
        UICulture,
        ReportCulture,
        NationalAnnex,
        /// <summary>
        /// Every kind at once: used to refresh all listeners.
        /// </summary>
        All
    }
}
