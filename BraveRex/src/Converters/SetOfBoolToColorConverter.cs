/*
 * Picks a red brush for a multi-binding. Values 0 to 4 are flags, value 5 is a measurement, value
 * 6 is a lower limit and an optional value 7 is an upper limit. Any set flag, or a measurement
 * outside these limits, gives the half-transparent brush. Otherwise the result is the fully
 * transparent one. Malformed input falls back to the transparent brush, and a target other than
 * Brush gives null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace BraveRex.Converters
{
    public class SetOfBoolToColorConverter : IMultiValueConverter
    {
        private static Color _mainColor;
        private static Color _subMainColor;

        static SetOfBoolToColorConverter()
        {
            //
            // Hardcoded!!
            //
            _mainColor = new Color();
            // With alpha 0 this red is fully transparent, so the normal state draws nothing
            // visible.
            _mainColor.A = 0;
            _mainColor.R = 255;

            _subMainColor = new Color();
            // Alpha 127 makes the highlight a roughly half-opaque red.
            _subMainColor.A = 127;
            _subMainColor.R = 255;
        }

        public SetOfBoolToColorConverter()
        {
        }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int counter = 0;
            // This stays infinite when no eighth value is bound, so the measurement then has no
            // upper limit.
            double hundred = Double.PositiveInfinity;
            object result = null;
            bool check = false;

            if (targetType == typeof(System.Windows.Media.Brush))
            {
                check = values != null && values.Length >= 7;
                if (check)
                {
                    // The type tests need boxed bool and double exactly, so an int in slot 5 fails
                    // the check. Values beyond index 7 are ignored.
                    check =
                        values[0] is bool
                        && values[1] is bool
                        && values[2] is bool
                        && values[3] is bool
                        && values[4] is bool
                        && values[5] is double
                        && values[6] is double
                        && (values.Length <= 7 || values[7] is double);
                }

                if (!check)
                {
                    result = new System.Windows.Media.SolidColorBrush(_mainColor);
                }
                else
                {
                    // Indicating any of the set flags.
                    for (counter = 0; counter <= 4; counter++)
                    {
                        // The first true flag decides the result and stops the loop.
                        if ((bool)values[counter])
                        {
                            result = new System.Windows.Media.SolidColorBrush(_subMainColor);
                            break;
                        }
                    }

                    if (null == result)
                    {
                        // Indicating out of offset and range
                        if (values.Length > 7)
                        {
                            hundred = (double)values[7];
                        }

                        // For example, with lower 0 and upper 10, a value of 5 gives the
                        // transparent brush, while 12 or -1 gives the highlight. Both limits are
                        // inclusive, and NaN fails both comparisons, so it stays transparent.
                        if ((double)(values[5]) < (double)(values[6])
                            || (double)(values[5]) > hundred)
                        {
                            result = new System.Windows.Media.SolidColorBrush(_subMainColor);
                        }
                        else
                        {
                            result = new System.Windows.Media.SolidColorBrush(_mainColor);
                        }
                    }
                }
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Brushes cannot be mapped back to the flags and values, so this always throws.
            throw new NotSupportedException(Properties.Resources.NotSupported);
        }

        #endregion
    }
}
