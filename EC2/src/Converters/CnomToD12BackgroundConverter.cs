/*
 * Maps the inherited cover check to a brush for display, returning white whenever the requested
 * target type is not exactly Brush.
 */
using System;
using System.Globalization;
using System.Windows.Media;

namespace EC2.Converters
{
    public class CnomToD12BackgroundConverter : CnomToD12CorrectnessConverter
    {
        public SolidColorBrush TrueColor { get; set; }
        public SolidColorBrush FalseColor { get; set; }

        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
          if (targetType != typeof(Brush))
          {
            return Brushes.White;
          }

          // Asks the base for a bool; any input the base skips yields true, and so TrueColor.
          var check = (bool) base.Convert(values, typeof(bool), parameter, culture);
                if (check)
                    return TrueColor;
            
                return FalseColor;
        }
    }
}
