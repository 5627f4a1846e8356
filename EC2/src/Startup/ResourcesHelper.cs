/*
 * Builds, once per application, a lookup from each calculation type to a WPF style taken from the
 * current application's resources.
 */
using System.Collections.Generic;
using System.Windows;
using EC2.Data.Core;

namespace EC2.Startup
{
    static class ResourcesHelper
    {
        private static Dictionary<CalculationType, Style> calculationTypeStyles;
        /// <summary>
        /// Runs on first access, so Application.Current and its resources must exist by then. A
        /// missing key or a non-Style value is stored as null because of the as cast.
        /// </summary>
        static ResourcesHelper()
        {
            Dictionary<CalculationType, Style> styles;
            styles = new Dictionary<CalculationType, Style>();
            styles.Add(CalculationType.Design, Application.Current.Resources["ﾮ-971431379"] as Style);
            styles.Add(CalculationType.Analysis, Application.Current.Resources["ﾮ1088967126"] as Style);
            styles.Add(CalculationType.Deflection, Application.Current.Resources["ﾮ157527565"] as Style);
            calculationTypeStyles = styles;
        }

        public static Dictionary<CalculationType, Style> CalculationTypeStyles
        {
            get { return calculationTypeStyles; }
        }
    }
}
