using System;

namespace BraveRex.Data.Personalization
{
    /// <summary>
    /// Names of the personalization items: the kind of value an item holds follows from its name,
    /// and its shown name is the resource text under that name.
    /// </summary>
    public static class TypeNames
    {
        private const string DateSuffix = "Date";
        private const string LogoSuffix = "Logo";

        public class Resolver
        {
            /// <summary>
            /// A name ending in "Date" holds a date, one ending in "Logo" an image; any other a text.
            /// </summary>
            public Type ResolveType(string name)
            {
                if (name != null && name.EndsWith(DateSuffix, StringComparison.Ordinal))
                    return typeof(DateTime);
                if (name != null && name.EndsWith(LogoSuffix, StringComparison.Ordinal))
                    return typeof(byte[]);
                return typeof(string);
            }

            public static string GetShortName(string name)
            {
                return Properties.Resources.ResourceManager.GetString(name, Properties.Resources.Culture) ?? name;
            }
        }
    }
}
