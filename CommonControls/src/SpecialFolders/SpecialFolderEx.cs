/*
 * Names folder identifiers with explicit, non-sequential integer values, listed out of numeric
 * order.
 */
namespace CommonControls.SpecialFolders
{
    public enum SpecialFolderEx
    {
        Desktop = 0,
        Programs = 2,
        MyDocuments = 5,
        /// <summary>
        /// Shares value 5 with MyDocuments, so the two compare equal and ToString may return either
        /// name.
        /// </summary>
        Personal = 5,
        Favorites = 6,
        Startup = 7,
        Recent = 8,
        SendTo = 9,
        StartMenu = 11,
        DesktopDirectory = 16,
        MyComputer = 17,
        MyMusic = 13,
        MyPictures = 39,
        Templates = 21,
        ApplicationData = 26,
        LocalApplicationData = 28,
        InternetCache = 32,
        Cookies = 33,
        History = 34,
        CommonApplicationData = 35,
        Windows = 36,
        System = 37,
        ProgramFiles = 38,
        CommonProgramFiles = 43,
        CommonDocuments = 46,
    }
}
