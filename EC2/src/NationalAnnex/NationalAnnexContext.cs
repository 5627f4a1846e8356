/*
 * Resolves which national annex object the rest of the code should use, from the culture's current
 * annex name. GetAnnex reads that name and looks it up in a name-to-index table built on first
 * use. A switch then maps the index to one of the annex instances held in static fields. Those
 * instances are created once with the class, so each call for the same name returns the same
 * object. A null or unlisted name yields a plain NationalAnnex.
 */
using System;
using System.Collections.Generic;
using EC2.NationalAnnex.Variants;

namespace EC2.NationalAnnex
{
    public static class NationalAnnexContext
    {
        public static NationalAnnex GetAnnex()
        {
            string annexName = CurrentAnnex();
            // A null name returns here, before the table is built, so the lookup never receives a
            // null key.
            if (annexName == null)
            {
                return defaultNationalAnnex;
            }

            // The table is filled on the first call that has a name and is kept in the static
            // field for all later calls.
            if (Dictionary == null)
            {
                var dict = new Dictionary<string, int>(13);
                // Each Strings constant must differ from the others, because Dictionary.Add throws
                // on a duplicate key.
                dict.Add(EC2.NationalAnnex.Strings.None, 0);
                dict.Add(EC2.NationalAnnex.Strings.French, 1);
                dict.Add(EC2.NationalAnnex.Strings.Swedish, 2);
                dict.Add(EC2.NationalAnnex.Strings.Standard, 3);
                dict.Add(EC2.NationalAnnex.Strings.Dutch, 4);
                dict.Add(EC2.NationalAnnex.Strings.Belgium, 5);
                dict.Add(EC2.NationalAnnex.Strings.English, 6);
                dict.Add(EC2.NationalAnnex.Strings.Italian, 7);
                dict.Add(EC2.NationalAnnex.Strings.Spanish, 8);
                dict.Add(EC2.NationalAnnex.Strings.Portuguese, 9);
                dict.Add(EC2.NationalAnnex.Strings.Chinese, 10);
                dict.Add(EC2.NationalAnnex.Strings.Danish, 11);
                dict.Add(EC2.NationalAnnex.Strings.Norwegian, 12);

                Dictionary = dict;
            }

            if (!Dictionary.TryGetValue(annexName, out int result))
            {
                return defaultNationalAnnex;
            }

            // The index picks the instance: French at 1 yields annex01, while Swedish at 2 yields
            // swedishNationalAnnex rather than a numbered variant.
            switch (result)
            {
                case 0:
                    return nationalAnnex;
                case 1:
                    return annex01;
                case 2:
                    return swedishNationalAnnex;
                case 3:
                    return annex03;
                case 4:
                    return annex04;
                case 5:
                    return annex05;
                case 6:
                    return annex06;
                case 7:
                    return annex07;
                case 8:
                    return annex08;
                case 9:
                    return annex09;
                case 10:
                    return annex10;
                case 11:
                    return annex11;
                case 12:
                    return annex12;
            }

            // Reached only if an index in the table has no case in the switch.
            return defaultNationalAnnex;

        }

        private static String CurrentAnnex()
        {
            return BraveRex.Culture.CurrentNationalAnnexName;
        }

        private static Annex00 nationalAnnex = new Annex00();

        private static Annex01 annex01 = new Annex01();

        private static FrenchNationalAnnex frenchNew2019NationalAnnex = new FrenchNationalAnnex();

        private static Annex03 annex03 = new Annex03();

        private static Annex04 annex04 = new Annex04();

        private static Annex05 annex05 = new Annex05();

        private static Annex06 annex06 = new Annex06();

        private static Annex07 annex07 = new Annex07();

        private static Annex08 annex08 = new Annex08();

        private static Annex09 annex09 = new Annex09();

        private static Annex10 annex10 = new Annex10();

        private static Annex11 annex11 = new Annex11();

        private static Annex12 annex12 = new Annex12();

        private static SwedishNationalAnnex swedishNationalAnnex = new SwedishNationalAnnex();

        private static NationalAnnex defaultNationalAnnex = new NationalAnnex();

        /// <summary>
        /// Stays null until GetAnnex is first called with a non-null annex name.
        /// </summary>
        private static Dictionary<String, int> Dictionary;

    }
}
