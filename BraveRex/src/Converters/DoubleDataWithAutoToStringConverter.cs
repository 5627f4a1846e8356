/*
 * Converts a DataCell to display text and back for WPF bindings. A cell flagged IsAuto shows as
 * empty text, and any other cell shows its Value as a string. Going back, blank or whitespace-only
 * text builds a new cell holding 0 with IsAuto set, and other text is parsed by the inherited
 * StringToDouble.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

using BraveRex.Data;

#endregion

#region Code
namespace BraveRex.Converters
{
    public class DoubleDataWithAutoToStringConverter : DoubleDataToStringConverter, IValueConverter
    {
        public DoubleDataWithAutoToStringConverter()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double oData = 0.0;
            bool automatic = false;
            string result = String.Empty;

            // A non-string target or a null value gives null, and so does any value that is not a
            // DataCell.
            if (targetType != typeof(String) || null == value)
                return null;

            DataCell dc = value as DataCell;
            if (null == dc)
                return null;

            automatic = dc.IsAuto;

            if (automatic)
            {
                result = "";
                return result;
            }
            else
            {
                oData = dc.Value;
                // ToString here formats with the current thread culture, not the culture argument.
                result = oData.ToString();
                return result;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double ret = 0.0;
            bool isAuto = false;
            string val = String.Empty;
            DataCell dc;

            if (targetType != typeof(DataCell))
                return null;

            if (null == value || value.GetType() != typeof(String))
                return null;

            // Only emptiness is tested after trimming, so text such as "   " also counts as
            // automatic.
            val = (value as string).Trim().ToUpper();
            if ("" == val)
            {
                ret = 0.0;
                isAuto = true;
            }
            else
            {
                ret = this.StringToDouble(value.ToString());
                isAuto = false;
            }

            // Since targetType must be exactly DataCell, this calls DataCell's constructor that
            // takes one double.
            dc = (DataCell)Activator.CreateInstance(targetType, ret);
            dc.IsAuto = isAuto;
            return dc;
        }

        #endregion
    }
}
#endregion
