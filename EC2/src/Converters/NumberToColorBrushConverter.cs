/*
 * Maps a bound number to a brush through ColorGenerator and returns a new SolidColorBrush on each
 * call; converting back throws.
 */
namespace EC2.Converters
{
    using System.Windows.Data;
    using System.Windows.Media;
    using EC2.Utils;

    public class NumberToColorBrushConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert.ToInt32 also accepts numeric strings or doubles, and it rounds 2.5 to 2.
            int colorNumber = System.Convert.ToInt32(value);
            return new SolidColorBrush(ColorGenerator.GetColor(colorNumber));
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
