/*
 * Builds a lookup from each SectionType to a WPF Style from the application's resources, once, on
 * first use of the class, and exposes it through the get-only Styles property.
 */
#region Using Directives

using System.Collections.Generic;
using System.Windows;

using EC2.Data;

#endregion //Using Directives

namespace EC2.Helpers
{
    internal static class SectionStyles
    {
        private static Dictionary<SectionType, Style> styles;

        public static Dictionary<SectionType, Style> Styles
        {
            get
            {
                return styles;
            }
        }

        /// <summary>
        /// Needs Application.Current with its resources loaded; a missing key or non-Style resource
        /// yields a null entry, not an error.
        /// </summary>
        static SectionStyles()
        {
            Dictionary<SectionType, Style> map = new Dictionary<SectionType, Style>();
            map.Add(SectionType.Rectangular, Application.Current.Resources["Section.Rectangular"] as Style);
            map.Add(SectionType.LShape, Application.Current.Resources["Section.LShape"] as Style);
            map.Add(SectionType.TShape, Application.Current.Resources["Section.TShape"] as Style);
            map.Add(SectionType.HShape, Application.Current.Resources["Section.HShape"] as Style);
            map.Add(SectionType.Circular, Application.Current.Resources["Section.Circular"] as Style);
            map.Add(SectionType.Polygonal, Application.Current.Resources["Section.Polygonal"] as Style);
            // UserDefined uses the general Section style.
            map.Add(SectionType.UserDefined, Application.Current.Resources["Section"] as Style);
            styles = map;
        }
    }
}
