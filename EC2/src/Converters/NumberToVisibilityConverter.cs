/*
 * Shows an element only when the bound int equals the binding parameter, and collapses it
 * otherwise.
 */
namespace EC2.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    public class NumberToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility outp = Visibility.Visible;

            // The value must be a boxed int or the cast throws; Convert.ToInt64 lets a XAML string
            // parameter such as "2" match, and a null parameter compares as 0.
            if ((int)value == System.Convert.ToInt64(parameter))
            {
                outp = Visibility.Visible;
            }
            else
            {
                outp = Visibility.Collapsed;
            }

            return outp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
