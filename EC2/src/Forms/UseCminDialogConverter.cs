/*
 * Produces a bool for a WPF multi-binding from a flag and a culture: the result is true only when
 * the flag is true and the culture name does not start with "fr". Any other value shape or target
 * type gives false, and the reverse direction throws.
 */
using System;
using System.Windows.Data;

namespace EC2.Forms
{
    public class UseCminDialogConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(bool))
            {
                return false;
            }
            else if (values == null)
            {
                return false;
            }
            else if (values.Length < 2)
            {
                return false;
            } 
            else if (!(values[0] is bool))
            {
                return false;
            }
            else if (!(values[1] is System.Globalization.CultureInfo))
            {
                return false;
            }

            // "fr-FR" or "fr-CA" sets isFr, so a true flag still returns false; "en-US" leaves it
            // false, so a true flag returns true.
            bool isFr = ((System.Globalization.CultureInfo)values[1]).Name.IndexOf("fr") == 0;
            if ((bool)(values[0]))
            {
                return !isFr;
            }
            else
            {
                return false;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
        }
    }
}
