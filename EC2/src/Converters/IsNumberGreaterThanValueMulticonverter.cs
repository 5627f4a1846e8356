namespace EC2.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converter which check is number is greater than required value. True if every input double or int is greater than <see cref="Value"/> property.
    /// </summary>
    public class IsNumberGreaterThanValueMulticonverter : IMultiValueConverter
    {
        /// <summary>
        /// Gets or sets <see cref="double"/> or <see cref="Int"/> value.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Converter indicating if input numbers are greater than value.
        /// </summary>
        /// <param name="values">Input numeric values; other items are skipped.</param>
        /// <param name="targetType">Not implemented.</param>
        /// <param name="parameter">Not impplemented.</param>
        /// <param name="culture">Not implemented.</param>
        /// <returns>True if all input numbers are greater than value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An empty array returns true, since no item is at or below the limit.
            foreach (var item in values)
            {
                // Only boxed double and int are checked; strings, floats, decimals, null and
                // DependencyProperty.UnsetValue are skipped and so never make the result false.
                if (item is double)
                {
                    // The comparison is strict: a value equal to Value, for example 0 with Value
                    // 0, gives false.
                    if ((double)item <= this.Value)
                    {
                        return false;
                    }
                }
                else if (item is int)
                {
                    // The int is widened to double before comparing, so 3 with Value 2.5 gives
                    // true.
                    if ((int)item <= this.Value)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Convert back converter method not implemented.
        /// </summary>
        /// <param name="value">N/A</param>
        /// <param name="targetTypes">N/A</param>
        /// <param name="parameter">N/A</param>
        /// <param name="culture">N/A</param>
        /// <returns>N/A</returns>
        /// <exception cref="System.NotImplementedException">Not implemented.</exception>
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
