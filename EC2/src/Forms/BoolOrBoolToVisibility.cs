/*
 * Combines several bound values into one Visibility for a WPF multi-binding by treating them as a
 * logical OR. Any boolean true yields TrueVisibility; otherwise the result is FalseVisibility.
 * Values that are not bool are ignored, and the conversion works in one direction only.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace EC2.Forms
{
    public class BoolOrBoolToVisibility : IMultiValueConverter
    {
        /// <summary>
        /// Until it is set, this holds the enum default, Visible.
        /// </summary>
        private Visibility _TrueVisibility;
        public Visibility TrueVisibility
        {
            get { return _TrueVisibility; }
            set { _TrueVisibility = value; }
        }

        private Visibility _FalseVisibility;
        public Visibility FalseVisibility
        {
            get { return _FalseVisibility; }
            set { _FalseVisibility = value; }
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any target type other than Visibility yields null rather than a visibility.
            if (targetType != typeof(Visibility))
            {
                return null;
            }
            if (values.Length >= 1)
            {
                bool b = false;
                // Non-bool entries count as false, so {false, "x", true} gives TrueVisibility and
                // {false, null} gives FalseVisibility.
                foreach (object o in values)
                {
                    if (o is bool)
                    {
                        bool bb = (bool)o;
                        if (bb)
                        {
                            b = true;
                        }
                    }
                }
                if (b)
                {
                    return TrueVisibility;
                }
                else
                {
                    return FalseVisibility;
                }
            }
            // An empty array yields Visible regardless of both properties.
            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception(BraveRex.Properties.Resources.NotSupported);
        }

        public BoolOrBoolToVisibility()
            : base()
        {
            // Unless overridden, a false result collapses the element and frees its layout space.
            _FalseVisibility = Visibility.Collapsed;
        }
    }
}
