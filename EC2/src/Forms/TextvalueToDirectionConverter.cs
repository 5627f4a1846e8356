/*
 * Turns a numeric string into a resource text naming a force direction: positive values give
 * tension, negative values give compression, and everything else gives neutral. The conversion
 * works in one direction only.
 */
using System;
using System.Windows.Data;

namespace EC2.Forms
{
    public class TextvalueToDirectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            double v = 0;
            if (value is string)
            {
                // Parsing uses the current culture, not the culture argument. Unparsable text and
                // non-string values end up neutral.
                if (double.TryParse((string)value, out v))
                {
                    if (v > 0)
                    {
                        return Properties.Resources.tension;
                    }
                    if (v < 0)
                    {
                        return Properties.Resources.compression;
                    }
                    if (v == 0)
                    {
                        return Properties.Resources.neutral;
                    }
                }
                // A parsed "NaN" fails all three comparisons and reaches this line, so it also
                // gives neutral.
                return Properties.Resources.neutral;
            }
            return Properties.Resources.neutral;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
        }
    }
}
