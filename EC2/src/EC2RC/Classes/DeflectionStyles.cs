/*
 * Maps each deflection type to a WPF Style found in the current application's resources. The
 * static constructor builds the table once, on first use of the class, and the Styles property
 * hands it out. Lookups go through small helpers that cast the application object and its resource
 * dictionary. Application.Current must exist, with its resources loaded, before the class is first
 * touched.
 */
namespace EC2RC.Classes
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    internal static class DeflectionStyles
    {
        /// <summary>
        /// Set only at the end of the static constructor, so it stays null when the early return is
        /// taken and Styles then returns null.
        /// </summary>
        private static Dictionary<EC2.Data.DeflectionType, Style> styles;
        static DeflectionStyles()
        {
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(1928))
            {
                return;
            }
            InitializeRuntime();
            Dictionary<EC2.Data.DeflectionType, Style> dictionary;
            dictionary = new Dictionary<EC2.Data.DeflectionType, Style>();
            // A missing key gives null from the ResourceDictionary indexer, and a resource that is
            // not a Style becomes null through the as cast, so an entry can hold a null value
            // without failing.
            dictionary.Add(EC2.Data.DeflectionType.SsbUni, GetResource(GetResources(GetCurrentApplication()), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(42538)) as Style);
            dictionary.Add(EC2.Data.DeflectionType.Ssb2M, GetResource(((System.Windows.Application)GetCurrentApplication()).Resources, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(42562)) as Style);
            dictionary.Add(EC2.Data.DeflectionType.SsbFdist, GetResource(((System.Windows.Application)GetCurrentApplication()).Resources, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(42584)) as Style);
            // Indexes the dictionary directly, with the same result as calling GetResource.
            dictionary.Add(EC2.Data.DeflectionType.Ssb2Fdist, ((System.Windows.ResourceDictionary)GetResources(GetCurrentApplication()))[OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(42612)] as Style);
            dictionary.Add(EC2.Data.DeflectionType.SsbUni2M, GetResource(GetResources(GetCurrentApplication()), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(42642)) as Style);
            dictionary.Add(EC2.Data.DeflectionType.CanUnidist, GetResource(GetResources(System.Windows.Application.Current), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(42670)) as Style);
            dictionary.Add(EC2.Data.DeflectionType.CanFdist, GetResource(((System.Windows.Application)GetCurrentApplication()).Resources, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(42702)) as Style);
            // Published only after all seven Add calls succeed, so a failed lookup leaves no
            // partly built table.
            styles = dictionary;
        }

        internal static void InitializeRuntime()
        {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
        }
        /// <summary>
        /// Returns null when no WPF Application is running, and GetResources then throws a
        /// NullReferenceException.
        /// </summary>
        internal static object GetCurrentApplication()
        {
            return System.Windows.Application.Current;
        }
        internal static object GetResources(object application)
        {
            return ((System.Windows.Application)application).Resources;
        }
        internal static object GetResource(object resources, object key)
        {
            return ((System.Windows.ResourceDictionary)resources)[key];
        }
        /// <summary>
        /// Returns the shared instance itself, so every caller sees the same dictionary.
        /// </summary>
        public static Dictionary<EC2.Data.DeflectionType, Style> Styles
        {
            get
            {
                return styles;
            }
        }
    }
}
