/*
 * Another empty marker attribute with no data, also allowed once on any kind of code element.
 */
using System;

namespace CommonControls.Configuration
{
    public class SkipThisAttribute : Attribute
    {
    }
}
