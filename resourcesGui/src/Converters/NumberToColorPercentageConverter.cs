using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace resourcesGui.Converters
{
    /// <summary>
    /// Converts an integer (0-30) to a uniform margin where 30 gives no margin and 0 gives the largest one.
    /// </summary>
    public class NumberToColorPercentageConverter : IValueConverter
    {
                /// <summary>
                /// Shared instance of the converter.
                /// </summary>
            public static readonly NumberToColorPercentageConverter Instance = new NumberToColorPercentageConverter();
            /// <summary>
            /// Converts an integer value to a margin.
            /// value: 30 -> 0
            /// value: 15 -> 25
            /// value: 0  -> 50
            /// </summary>
            public  object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                   
                    // A null or non-int value throws here, so the binding source must supply an
                    // int.
                    int val = (int)value;
                    // Values outside 0-30 are clamped, so 45 gives no margin and -5 gives the
                    // largest one.
                    double clampedPercentage = Math.Max(0.0, Math.Min(val / 30.0, 1.0));

                    double maxMargin = 50.0;
                    double rightMargin = maxMargin * clampedPercentage;
                    // Only this value is returned, so the margin shrinks as the number grows: 15
                    // gives 0.5, so 25 on each side.
                    double leftMargin = maxMargin - rightMargin;

                    // Return a uniform Thickness object
                    return new Thickness(leftMargin);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
    }
}
