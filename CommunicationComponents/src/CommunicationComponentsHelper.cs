using System;
using System.Globalization;
using System.Threading;

namespace CommunicationComponents
{
    /// <summary>
    /// Values that the contact and update addresses are built from.
    /// </summary>
    public static class CommunicationComponentsHelper
    {
        /// <summary>
        /// The culture of the texts: the one set on the resources, else the UI culture of the
        /// calling thread.
        /// </summary>
        public static CultureInfo GetCurrentCultureUI()
        {
            return Properties.Resources.Culture ?? Thread.CurrentThread.CurrentUICulture;
        }

        public static string GetCultureInfoQueryString()
        {
            return Uri.EscapeDataString(GetCurrentCultureUI().Name);
        }

        /// <summary>
        /// A value that differs on every call, so a query that carries it is never served from a
        /// cache.
        /// </summary>
        public static string QueryStringRandomizer()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
