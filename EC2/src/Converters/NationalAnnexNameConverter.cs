namespace EC2.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converter class for returning name of normative document.
    /// </summary>
    public class NationalAnnexNameConverter : IValueConverter
    {
        /// <summary>
        /// Returns normative document name.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type of conversion.</param>
        /// <param name="parameter">Parameter for converter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Normative document name.</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only string targets get a name; any other target type gets null so no non-string
            // value is pushed into the property.
            if (targetType != typeof(string))
            {
                return null;
            }

            // A null value throws here; the comparison uses the enum or value name text, so a
            // renamed member stops matching.
            var val = value.ToString();

            if (val == "NormEN1992_1_1")
            {
                return EC2.Properties.Resources.NormEN1992_1_1;
            }
            else if (val == "NormEN1992_3")
            {
                return EC2.Properties.Resources.NormEN1992_3;
            }

            // Unknown standards give null, which leaves the bound text empty.
            return null;
        }

        /// <summary>
        /// Convert back is not supported.
        /// </summary>
        /// <param name="value">not implemented.</param>
        /// <param name="targetType">not implemented.</param>
        /// <param name="parameter">not implemented.</param>
        /// <param name="culture">not implemented.</param>
        /// <returns>not implemented.</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null rather than throwing, so a two-way binding writes null back instead of
            // failing.
            return null;
        }
    }
}
