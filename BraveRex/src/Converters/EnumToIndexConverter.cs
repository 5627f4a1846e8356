using System;
using System.Globalization;
using System.Windows.Data;

namespace BraveRex.Converters
{
    /// <summary>   Converter for enum to index. </summary>
    public class EnumToIndexConverter : IValueConverter
    {
        /// <summary>   Converts a value. </summary>
        /// <param name="value">        The value produced by the binding source. </param>
        /// <param name="targetType">   The type of the binding target property. </param>
        /// <param name="parameter">    The converter parameter to use. </param>
        /// <param name="culture">      The culture to use in the converter. </param>
        /// <returns>   A converted value. If the method returns null, the valid null value is used. </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any input that is not a defined enum value, or a target other than int, yields
            // position 0, so the first list entry is selected.
            object ret = 0; // Default first values
            if (targetType == typeof(int) && value != null)
            {
                Enum item = value as Enum;
                if (item != null)
                {
                    var enumType = item.GetType();
                    // Undefined values are rejected here so Array.IndexOf is never asked for a
                    // value that is not in the list; combined flag values also fall back to 0.
                    if (Enum.IsDefined(enumType, item))
                    {
                        Array items = Enum.GetValues(enumType);
                        // Position follows the order of Enum.GetValues, which is sorted by
                        // underlying value rather than declaration order.
                        ret = Array.IndexOf(items, item);
                    }
                }
            }
            return ret;
        }


        /// <summary>   Converts a value. </summary>
        /// <param name="value">        The value produced by the binding source. </param>
        /// <param name="targetType">   The type of the binding target property. </param>
        /// <param name="parameter">    The converter parameter to use. </param>
        /// <param name="culture">      The culture to use in the converter. </param>
        /// <returns>   A converted value. If the method returns null, the valid null value is used. </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object ret = null;
            // Only an int index bound to a concrete enum type is converted back; anything else
            // returns null.
            if (targetType.IsSubclassOf(typeof(Enum)) && value != null && value.GetType() == typeof(int))
            {
                int index = (int)value;
                Array items = Enum.GetValues(targetType);
                // An enum with no members yields null instead of failing on GetValue.
                if (items.Length != 0)
                {
                    // Out-of-range positions are clamped to the nearest end: with 3 members, -1
                    // gives the first and 5 gives the third.
                    if (index < 0)
                        index = 0;
                    else if (index >= items.Length)
                        index = items.Length - 1;
                    ret = items.GetValue(index) as Enum;
                }
            }
            return ret;
        }
    }
}
