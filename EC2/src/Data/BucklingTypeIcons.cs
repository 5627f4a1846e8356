/*
 * Builds, once, two lookup tables from buckling type to a WPF Style taken from the running
 * application's resources: one for normal icons and one for small icons. The static constructor
 * runs on first use of the class, so Application.Current and its resources must already exist at
 * that point. BucklingData reads both tables in its Icon and IconSmall getters, and falls back to
 * null if a lookup throws.
 */
using BraveRex.Data;
using EC2.Properties;
using System.Collections.Generic;
using System.Windows;
using BraveRex.Controls;

namespace EC2.Data
{
    internal static class BucklingTypeIcons
    {
        /// <summary>
        /// Keyed by BucklingType, with one entry for every type including User, and filled only in
        /// the static constructor.
        /// </summary>
        static readonly Dictionary<BucklingType, Style> icons;
        static readonly Dictionary<BucklingType, Style> smallIcons;

        static BucklingTypeIcons()
        {
            var icon_buckling = new Dictionary<BucklingType, Style>();
            // The as-cast stores null for a key that is missing or is not a Style, so a missing
            // resource gives a null icon instead of an error. Add throws on a repeated key, so
            // each type is listed once.
            icon_buckling.Add(BucklingType.Atype, Application.Current.Resources["ent_buckling_type_Atype"] as Style);
            icon_buckling.Add(BucklingType.Btype, Application.Current.Resources["ent_buckling_type_Btype"] as Style);
            icon_buckling.Add(BucklingType.Ctype, Application.Current.Resources["ent_buckling_type_Ctype"] as Style);
            icon_buckling.Add(BucklingType.Dtype, Application.Current.Resources["ent_buckling_type_Dtype"] as Style);
            icon_buckling.Add(BucklingType.Etype, Application.Current.Resources["ent_buckling_type_Etype"] as Style);
            icon_buckling.Add(BucklingType.User, Application.Current.Resources["ent_buckling_type_User"] as Style);
            icons = icon_buckling;

            var icon_buckling_small = new Dictionary<BucklingType, Style>();
            icon_buckling_small.Add(BucklingType.Atype, Application.Current.Resources["ent_buckling_type_Atype_small"] as Style);
            icon_buckling_small.Add(BucklingType.Btype, Application.Current.Resources["ent_buckling_type_Btype_small"] as Style);
            icon_buckling_small.Add(BucklingType.Ctype, Application.Current.Resources["ent_buckling_type_Ctype_small"] as Style);
            icon_buckling_small.Add(BucklingType.Dtype, Application.Current.Resources["ent_buckling_type_Dtype_small"] as Style);
            icon_buckling_small.Add(BucklingType.Etype, Application.Current.Resources["ent_buckling_type_Etype_small"] as Style);
            icon_buckling_small.Add(BucklingType.User, Application.Current.Resources["ent_buckling_type_User_small"] as Style);
            smallIcons = icon_buckling_small;
        }

        public static Dictionary<BucklingType, Style> Icons
        {
            get { return icons; }
        }

        public static Dictionary<BucklingType, Style> SmallIcons
        {
            get { return smallIcons; }
        }
    }
}
