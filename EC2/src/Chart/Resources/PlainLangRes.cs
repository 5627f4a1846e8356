using System.Globalization;
using System.Resources;

namespace Resource1.PlainLang
{
    /// <summary>
    /// The symbols the load charts write beside supports and forces, read from the program's
    /// resources for the interface culture.
    /// </summary>
    public static class Res
    {
        private static ResourceManager ResourceManager => EC2.Properties.Resources.ResourceManager;

        /// <summary>
        /// The current UI culture is read on every access, so a culture switch changes the next
        /// value. A missing key gives null.
        /// </summary>
        private static string Get(string key) => ResourceManager.GetString(key, CultureInfo.CurrentUICulture);

        public static string supportLeft => Get("supportLeft");
        public static string supportRigh => Get("supportRigh");
        public static string force_N => Get("force_N");
        public static string force_Q => Get("force_Q");
        public static string force_Qy => Get("force_Qy");
        public static string force_Qz => Get("force_Qz");
        public static string force_P => Get("force_P");
        public static string force_P2y => Get("force_P2y");
        public static string force_P2z => Get("force_P2z");
        public static string force_Mx => Get("force_Mx");
        public static string force_Mz => Get("force_Mz");
        public static string force_McIndex => Get("force_McIndex");
        public static string force_MaIndex => Get("force_MaIndex");
    }
}
