// Plain stand-in for the maker's localisation library: T gives the text of a key of a module's text
// list. The library's text tables are not part of this program, so a key reads as its own name.
using System;

namespace Localize
{
    public static class Localize
    {
        public static string T(Enum key)
        {
            return key.ToString();
        }
    }
}
