/*
 * Specializes the generic section-type converter so each section type maps to a bool.
 */
using System.Windows;
using EC2.Data;

namespace EC2.Converters
{
    public class SectionTypeToBoolConverter 
        : SectionTypeToTConverter<bool>
    {
        public SectionTypeToBoolConverter()
        {
        }
    }
}
