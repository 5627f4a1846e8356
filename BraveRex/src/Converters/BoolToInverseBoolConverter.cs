using System;
using System.Windows.Data;

namespace BraveRex.Converters
{
    /// <summary>
    /// Flips a yes/no value. Negation is its own inverse, so both directions share one path.
    /// </summary>
    public class BoolToInverseBoolConverter : IValueConverter
    {

        /// <summary>
        /// Converts a boolean value to its inverse.
        /// </summary>
        /// <param name="value">The boolean value to convert.</param>
        /// <param name="targetType">The type of target object binding is using. This type has to be bool.</param>
        /// <param name="parameter">A converter parameter. Unused.</param>
        /// <param name="culture">A converter culture. Unused.</param>
        /// <returns>A boolean value that is opposite the input value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object returnValue;

            // A target type other than bool gives false whatever the value is, and so does a
            // non-bool source value at 108. An inverted binding therefore shows false, never true,
            // for input it does not understand.
            if (targetType != typeof(bool)) return false;

            if (value == null || value.GetType() != typeof(bool))
            {
                returnValue = false;
            }
            else
            {
                returnValue = !(bool)value;
            }

            return returnValue;
        }

        /// <summary>
        /// Converts a boolean value back to its inverse.
        /// </summary>
        /// <param name="value">The boolean value to convert.</param>
        /// <param name="targetType">The type of target object binding is using. This type has to be bool.</param>
        /// <param name="parameter">A converter parameter. Unused.</param>
        /// <param name="culture">A converter culture. Unused.</param>
        /// <returns>A boolean value that is opposite the input value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back through the same negation restores the original value, for example true
            // → false → true.
            return Convert(value, targetType, parameter, culture);
        }
    }
}
