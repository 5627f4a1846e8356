/*
 * Maps a section-type enum value to one of seven per-type values of type T for one-way WPF
 * bindings. Subclasses or XAML set the per-type values through the public properties, and Convert
 * reads the backing fields. With a converter parameter, the value is instead tested against the
 * parsed parameter and the result is a Visibility. Without a parameter, an exact switch picks the
 * stored value. Anything unmatched yields Visibility.Collapsed.
 */
using System;
using System.Windows.Data;

namespace EC2.Converters
{
    public class SectionTypeToTConverter<T>
        : IValueConverter
    {
        /// <summary>
        /// The fields are protected so subclasses can expose the same storage under their own
        /// property names.
        /// </summary>
        protected T rectangularValue;
        public T RectangularValue { get { return rectangularValue; } set { rectangularValue = value; } }
        protected T lShapeValue;
        public T LShapeValue { get { return lShapeValue; } set { lShapeValue = value; } }
        protected T tShapeValue;
        public T TShapeValuey { get { return tShapeValue; } set { tShapeValue = value; } }
        protected T hShapeValue;
        public T HShapeValue { get { return hShapeValue; } set { hShapeValue = value; } }
        protected T circularValue;
        public T CircularValue { get { return circularValue; } set { circularValue = value; } }
        protected T polygonalValue;
        public T PolygonalValue { get { return polygonalValue; } set { polygonalValue = value; } }
        protected T userDefinedValue;
        public T UserDefinedValue { get { return userDefinedValue; } set { userDefinedValue = value; } }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding source must already be a SectionType; any other type makes this cast
            // throw.
            Data.SectionType sectionType = (Data.SectionType)value;

            if (parameter != null)
            {
                // Parsing ignores case, and a comma-separated list of names such as "Rectangular,
                // Circular" parses into one combined value.
                Data.SectionType pateValue = (Data.SectionType)Enum.Parse(typeof(Data.SectionType), parameter.ToString(), true);

                // Any shared bit counts as a match, so a value that is one of the listed types
                // gives Visible.
                if ((sectionType & pateValue) > 0)
                    return System.Windows.Visibility.Visible;
            }
            else
            {
                // Only exact matches are handled here, so a combined value falls to default and
                // ends as Collapsed.
                switch(sectionType)
                {
                    case Data.SectionType.HShape:
                        return hShapeValue;                    
                    case Data.SectionType.Rectangular:
                        return rectangularValue;
                    case Data.SectionType.LShape:
                        return lShapeValue;
                    case Data.SectionType.TShape:
                        return tShapeValue;
                    case Data.SectionType.Circular:
                        return circularValue;
                    case Data.SectionType.Polygonal:
                            return polygonalValue;
                    case Data.SectionType.UserDefined:
                        return userDefinedValue;
                    default:
                        break;
                }
            }
            // Reached on a parameter mismatch or on an unhandled section type.
            return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target conversion is supported.
            throw new NotImplementedException();
        }
    }
}
