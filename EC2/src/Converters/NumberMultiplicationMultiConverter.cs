namespace EC2.Converters
{
    using System;
    using System.Windows.Data;
    using BraveRex.Converters;

    /// <summary>
    /// Converter class for number multiplication.
    /// </summary>
    public class NumberMultiplicationMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Gets or sets a converter to convert the calculated value to a string.
        /// </summary>
        public string DataConverter { get; set; }

        /// <summary>
        /// Multiply all values in converter.
        /// </summary>
        /// <param name="values">Values to multiplicate.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Multiplication result.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts at 1 so an empty array gives 1 rather than 0.
            double result = 1;
            foreach (var item in values)
            {
                // An item that does not parse leaves temp at 0, so one empty or non-numeric item
                // makes the product 0; a null item throws on ToString.
                double temp = 0;
                // Parsing uses the current thread culture, not the binding culture, so "2.5" may
                // fail under a comma-decimal culture and give 0.
                double.TryParse(item.ToString(), out temp);
                // Example: items 2, "3.5" and 4 give 1 × 2 × 3.5 × 4 = 28.
                result *= temp;
            }

            // A new formatter is built on each call from the DataConverter string.
            DoubleDataToStringConverter converter = new DoubleDataToStringConverter(this.DataConverter);

            return converter.Convert(result);
        }

        /// <summary>
        /// Convert back method.
        /// </summary>
        /// <param name="value">Value to convert back.</param>
        /// <param name="targetTypes">Target types.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Converted back value.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
