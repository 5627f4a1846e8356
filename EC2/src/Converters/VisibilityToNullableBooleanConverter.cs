/*
 * Maps a Visibility to a bool and back. Visible gives true and any other visibility gives false.
 * Going back, true gives Visible and false gives Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace EC2.Converters
{
    public class VisibilityToNullableBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Visibility)
            {
                return (Visibility)value == Visibility.Visible;
            }
            // Binding.DoNothing keeps the target's current value when the input is not a
            // Visibility, such as null or UnsetValue.
            return Binding.DoNothing;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A boxed plain bool matches this test but null does not, so a null value falls
            // through to DoNothing and the source is left unchanged.
            if (value is bool?)
            {
                var b = (bool?)value;
                return b.HasValue && b.Value ? Visibility.Visible : Visibility.Collapsed;
            }
            if (value is bool)
            {
                return (bool)value ? Visibility.Visible : Visibility.Collapsed;
            }
            return Binding.DoNothing;
        }
    }
}
