/*
 * Maps a key to the type a result should have, and reads text from the project resources. The
 * static constructor fetches three strings once, then registers two of them as keys for
 * PdfDocument and byte arrays. The indexer returns DataSet for any other key. GetText never
 * throws: it falls back to an empty string, a fixed missing-text string or the exception message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using PdfSharpCore.Pdf;
using BraveRex.Properties;

namespace BraveRex.Reporting
{
    internal class ContentTypeMap
    {
        private static readonly string PdfKey;
        private static readonly string BinaryKey;
        private static Dictionary<string, Type> types;
        private static readonly string MissingText;

        static ContentTypeMap()
        {
            PdfKey = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7468);
            BinaryKey = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7480);
            MissingText = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(7492);

            Dictionary<string, Type> map = new Dictionary<string, Type>();
            map.Add(PdfKey, typeof(PdfDocument));
            map.Add(BinaryKey, typeof(byte[]));
            types = map;
        }

        public Type this[string key]
        {
            get
            {
                try
                {
                    // An unregistered key raises KeyNotFoundException, which is caught below,
                    // while a null key raises ArgumentNullException, which is not caught here.
                    return types[key];
                }
                catch (KeyNotFoundException)
                {
                    return typeof(DataSet);
                }
            }
        }

        public static string GetText(string name)
        {
            ResourceManager manager = Resources.ResourceManager;
            if (manager == null)
            {
                return string.Empty;
            }

            try
            {
                string text = manager.GetString(name, Resources.Culture);
                if (text != null)
                {
                    return text;
                }
                // GetString yields null when the name has no resource in this culture or its
                // fallbacks, so the fixed text is returned instead.
                return MissingText;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
