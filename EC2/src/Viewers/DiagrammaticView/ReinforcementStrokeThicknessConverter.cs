/*
 * Chooses a stroke thickness for reinforcement drawings from bound values: the first value picks
 * the second or third by load type, and the fourth is the fallback. Only one-way conversion is
 * supported.
 */
namespace EC2.Viewers.DiagrammaticView
{
    using BraveRex.Properties;
    using EC2.Data;
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converts multiple values to a thickness by using predefined conversion rule.
    /// </summary>
    public class ReinforcementStrokeThicknessConverter : IMultiValueConverter
    {
        #region Convert

        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            double d = 0;
            // Any target type other than double yields null.
            if (targetType != typeof(double))
            {
                return null;
            }
            if (values.Length > 0)
            {
                if (values[0] is LoadsType && values.Length > 2)
                {
                    // ShearAndTorsion takes values[2] and any other LoadsType takes values[1];
                    // these must be boxed doubles or the cast throws.
                    d = (LoadsType)values[0] == LoadsType.ShearAndTorsion
                        ? (double)values[2]
                        : (double)values[1];
                }
                // A zero result, including when values[0] is not a LoadsType, falls back to
                // values[3].
                if (d == 0 && values.Length > 3)
                {
                    d = (double)values[3];
                }
            }
            return d;
        }

        #endregion

        #region ConvertBack

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException(Resources.NotSupported);
        }

        #endregion
    }
}
