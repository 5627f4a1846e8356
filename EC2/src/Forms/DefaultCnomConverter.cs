/*
 * Builds display text from a WPF multi-binding: one of two doubles is picked by a bool flag, half
 * of a third double is subtracted, and the result goes through BraveRex's ValueToMilli. It is then
 * rounded to DecimalDigits places and turned into a string. DecimalDigits starts at 3, and
 * conversion runs one way only.
 */
using System;
using System.Windows.Data;

namespace EC2.Forms
{
    public class DefaultCnomConverter : IMultiValueConverter
    {
        /// <summary>
        /// Backing field; the property setter only ever stores values from 0 to 15.
        /// </summary>
        private int mDecimalDigits;
        public int DecimalDigits
        {
            get { return this.mDecimalDigits; }

            set
            {
                // System.Math.Round accepts only 0 to 15 digits. Values outside that range are ignored,
                // so the previous setting stays.
                if (value < 0)
                {
                    return;
                }
                else if (value <= 15)
                {
                    this.mDecimalDigits = value;
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Expects a string target and values shaped as [double, double, double, bool], with any
        /// extra trailing values ignored; any other shape yields the double 0.0 instead of text.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(string))
            {
                return 0.0;
            }
            else if (values == null)
            {
                return 0.0;
            }
            else if (values.Length < 4)
            {
                return 0.0;
            } 
            else if (!(values[0] is double))
            {
                return 0.0;
            }
            else if (!(values[1] is double))
            {
                return 0.0;
            }
            else if (!(values[2] is double))
            {
                return 0.0;
            }
            else if (!(values[3] is bool))
            {
                return 0.0;
            }

            double avalue;
            // The flag in values[3] selects values[1] when true and values[0] when false.
            if ((bool)(values[3]))
            {
                avalue = (double)((values[1]));
            } 
            else 
            {
                avalue = (double)((values[0]));
            }
            double avaluePivot = (double)((values[2]));
            // Division binds before subtraction, so only half the pivot is removed: with the
            // selected value 12.0 and pivot 4.0, ValueToMilli receives 10.0.
            double val = BraveRex.Converters.Units.ValueToMilli(avalue - avaluePivot / 2.0);
            // Rounding follows the unit conversion, so DecimalDigits counts places in the
            // converted value.
            val = System.Math.Round(val, this.DecimalDigits);

            // Formats with the current thread culture; the culture argument is not used.
            return val.ToString();
        }

        /// <summary>
        /// Only the forward direction is supported; any write-back from the target throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
        }

        public DefaultCnomConverter()
        {
            this.DecimalDigits = 3;
        }
    }
}
