/*
 * Maps each reinforcement scheme to a WPF style kept in the application's resources. The table is
 * built once and shared through a static property with no setter. The static constructor fills it
 * on the first use of the class, so the application and its resources must already be loaded by
 * then. Callers then look up a scheme's style through Styles.
 */
using System.Collections.Generic;
using System.Windows;
using BraveRex.Controls;
using BraveRex.Data;

namespace EC2.Data
{
    internal static class ReinforcementSections
    {
        /// <summary>
        /// Holds fifteen entries, one per listed scheme; an indexed lookup of any other scheme
        /// raises KeyNotFoundException.
        /// </summary>
        readonly static Dictionary<ReinforcementScheme, Style> styles;

        public static Dictionary<ReinforcementScheme, Style> Styles
        {
            get { return styles; }
        }

        /// <summary>
        /// Runs once, before the first access; if Application.Current is null here, initialization
        /// fails and every later use of the class throws TypeInitializationException.
        /// </summary>
        static ReinforcementSections()
        {
            // Each resource key equals the scheme's name; a missing key, or a resource that is not
            // a Style, leaves null as that scheme's value.
            styles = new Dictionary<ReinforcementScheme, Style>()
            {
                { ReinforcementScheme.UniformUserDefined, Application.Current.Resources["UniformUserDefined"] as Style },
                { ReinforcementScheme.PointUserDefined, Application.Current.Resources["PointUserDefined"] as Style },
                { ReinforcementScheme.CombinedUserDefined, Application.Current.Resources["CombinedUserDefined"] as Style },
                { ReinforcementScheme.UniformSupportedSupported, Application.Current.Resources["UniformSupportedSupported"] as Style },
                { ReinforcementScheme.PointSupportedSupported, Application.Current.Resources["PointSupportedSupported"] as Style },
                { ReinforcementScheme.CombinedSupportedSupported, Application.Current.Resources["CombinedSupportedSupported"] as Style },
                { ReinforcementScheme.UniformFixedFixed, Application.Current.Resources["UniformFixedFixed"] as Style },
                { ReinforcementScheme.PointFixedFixed, Application.Current.Resources["PointFixedFixed"] as Style },
                { ReinforcementScheme.CombinedFixedFixed, Application.Current.Resources["CombinedFixedFixed"] as Style },
                { ReinforcementScheme.UniformSupportedPinned, Application.Current.Resources["UniformSupportedPinned"] as Style },
                { ReinforcementScheme.PointSupportedPinned, Application.Current.Resources["PointSupportedPinned"] as Style },
                { ReinforcementScheme.CombinedSupportedPinned, Application.Current.Resources["CombinedSupportedPinned"] as Style },
                { ReinforcementScheme.UniformPinnedPinned, Application.Current.Resources["UniformPinnedPinned"] as Style },
                { ReinforcementScheme.PointPinnedPinned, Application.Current.Resources["PointPinnedPinned"] as Style },
                { ReinforcementScheme.CombinedPinnedPinned, Application.Current.Resources["CombinedPinnedPinned"] as Style },
            };
        }
    }
}
