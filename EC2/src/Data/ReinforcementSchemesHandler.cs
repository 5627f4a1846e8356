using System;
using System.Collections.Generic;
using System.Windows;

namespace EC2.Data
{
    /// <summary>
    /// The icon styles of the reinforcement schemes, read from the application resources under the
    /// scheme's name; a missing key gives a null icon.
    /// </summary>
    internal static class ReinforcementSchemesHandler
    {
        static readonly Dictionary<ReinforcementScheme, Style> schemeIcons;

        static ReinforcementSchemesHandler()
        {
            schemeIcons = new Dictionary<ReinforcementScheme, Style>();
            foreach (ReinforcementScheme scheme in Enum.GetValues(typeof(ReinforcementScheme)))
                schemeIcons.Add(scheme, Application.Current.Resources[scheme.ToString()] as Style);
        }

        public static Dictionary<ReinforcementScheme, Style> SchemeIcons
        {
            get { return schemeIcons; }
        }
    }
}
