using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace BraveRex.Converters
{
    /// <summary>
    /// Reads PropertyName from the first non-null item of a bound group, for example a group's
    /// items collection in a grouped list.
    /// </summary>
    public class GroupItemsToItemPropertyConverter : IValueConverter
    {
        #region Properties
        /// <summary>   Gets or sets the name of the property to read. </summary>
        /// <value> The name of the property. </value>
        public string PropertyName { get; set; } = null;
        #endregion Properties

        /// <summary>   Gets the property value of the first non-null item. </summary>
        /// <param name="value">        The items produced by the binding source. </param>
        /// <param name="targetType">   The type of the binding target property. </param>
        /// <param name="parameter">    The converter parameter to use. </param>
        /// <param name="culture">      The culture to use in the converter. </param>
        /// <returns>   A converted value. If the method returns null, the valid null value is used. </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object ret = null;
            // Only sequences of reference-type items qualify, since IEnumerable<object> does not
            // match value-type sequences; anything else yields an empty string.
            IEnumerable<object> sources = value as IEnumerable<object>;
            if (sources != null)
            {
                foreach (object source in sources)
                    if (source != null)
                    {
                        ret = source;
                        break;
                    }
                // Runs even when every item was null or the sequence was empty, so in that case
                // ret is still null when passed in.
                ret = Reflections.GetPropertyData(ret, PropertyName);
            }
            // A null result becomes an empty string so text targets show nothing instead of the
            // fallback value.
            return ret == null ? string.Empty : ret;
        }

        /// <summary>   Converts a value. </summary>
        /// <param name="value">        The value produced by the binding source. </param>
        /// <param name="targetType">   The type of the binding target property. </param>
        /// <param name="parameter">    The converter parameter to use. </param>
        /// <param name="culture">      The culture to use in the converter. </param>
        /// <returns>   A converted value. If the method returns null, the valid null value is used. </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(Properties.Resources.NotSupported);
        }
    }
}
