/*
 * Empty marker attribute: without AttributeUsage, it can be put once on any kind of code element.
 */
using System;

namespace CommonControls.Configuration
{
    public class DoNotSaveAttribute : Attribute
    {
    }
}
