using System;
using System.Windows.Data;

namespace BraveRex.Converters
{
    /// <summary>
    /// Maps between bool and bool? targets. Reverse is applied in both directions, so a two-way
    /// binding returns the value it received.
    /// </summary>
    public class BoolToNullableBoolConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets a boolean value that is returned when a nullable value without a value is converted to bool.
        /// </summary>
        public bool NullValue { get; set; }

        /// <summary>
        /// Gets or sets a boolean value that determines whether the value is flipped or not.
        /// </summary>
        public bool Reverse { get; set; }

        /// <summary>
        /// Converts between boolean and nullable boolean values.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type of target object binding is using. This type has to be bool or bool?.</param>
        /// <param name="parameter">A converter parameter. Unused.</param>
        /// <param name="culture">A converter culture. Unused.</param>
        /// <returns>A boolean value that corresponds to the input value, or null.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object data;
            bool? newValue;

            // Any other target type yields null, not an exception.
            if (targetType != typeof(bool) && targetType != typeof(bool?)) return null;

            // A null source passes through as null for a bool? target; a bool target receives
            // NullValue.
            if (value == null) return targetType == typeof(bool) ? (object)NullValue : null;

            if (value.GetType() == typeof(bool?))
            {
                newValue = (bool?)value;
                if (targetType != typeof(bool))
                {
                    if (Reverse && newValue.HasValue)
                    {
                        newValue = !newValue.Value;
                    }
                    data = newValue;
                }
                else
                {
                    // Only a bool target needs a concrete value, so an unset input becomes
                    // NullValue. NullValue is returned as it stands; Reverse does not apply to it.
                    data = newValue.HasValue ? (Reverse ? !newValue.Value : newValue.Value) : NullValue;
                }
            }
            else if (value.GetType() != typeof(bool))
            {
                // A source that is neither bool nor bool? is treated as unset.
                data = null;
            }
            else if (targetType != typeof(bool))
            {
                // Boxing this bool? produces the same boxed bool as line 196. The bool? and bool
                // targets therefore receive identical objects.
                data = new bool?(Reverse ? !(bool)value : (bool)value);
            }
            else
            {
                data = Reverse ? !(bool)value : (bool)value;
            }

            return data;
        }

        /// <summary>
        /// Converts a boolean value back to a nullable boolean value.
        /// </summary>
        /// <param name="value">The boolean value to convert.</param>
        /// <param name="targetType">The type of target object binding is using. This type has to be bool or bool?.</param>
        /// <param name="parameter">A converter parameter. Unused.</param>
        /// <param name="culture">A converter culture. Unused.</param>
        /// <returns>A nullable boolean value that corresponds to the input value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reuses Convert, because the mapping treats bool and bool? targets symmetrically and
            // applies Reverse the same way going back.
            return Convert(value, targetType, parameter, culture);
        }
    }
}
