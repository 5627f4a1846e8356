using System;
using System.Globalization;
using System.Windows;

namespace BraveRex.Converters
{
    /// <summary>   Converter to translate an enum value to item visibility. </summary>
    public class EnumToVisibilityConverter : EnumToBoolConverter
    {
        #region Properties 
        /// <summary>   Gets or sets the default visibility. </summary>
        /// <value> The default visibility. </value>
        public Visibility DefaultVisibility { get; set; }

        /// <summary>   Gets or sets the select visibility. </summary>
        /// <value> The select visibility. </value>
        public Visibility SelectVisibility { get; set; }
        #endregion

        #region Methods
        /// <summary>   Converts a value. </summary>
        /// <param name="value">        The value produced by the binding source. </param>
        /// <param name="targetType">   The type of the binding target property. </param>
        /// <param name="parameter">    The converter parameter to use. </param>
        /// <param name="culture">      The culture to use in the converter. </param>
        /// <returns>   A converted value. If the method returns null, the valid null value is used. </returns>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // DefaultVisibility and SelectVisibility are both Visible unless set, since Visible is
            // the zero value of Visibility.
            object ret = DefaultVisibility;
            // Only a Visibility target is served; any other target gets
            // DependencyProperty.UnsetValue so the binding falls back to its default.
            if (targetType == typeof(Visibility))
            {
                // The base class decides whether the value matches the parameter; any result other
                // than a bool is treated as no match.
                object matched = base.Convert(value,typeof(bool),parameter,culture);
                bool isVisible = matched is bool && (bool)matched;
                // A matching value yields SelectVisibility, any other value yields
                // DefaultVisibility.
                ret = isVisible ? SelectVisibility : DefaultVisibility;
            }
            else
                ret = DependencyProperty.UnsetValue;
            return ret;
        }

        /// <summary>   Converts a value. </summary>
        /// <param name="value">        The value produced by the binding source. </param>
        /// <param name="targetType">   The type of the binding target property. </param>
        /// <param name="parameter">    The converter parameter to use. </param>
        /// <param name="culture">      The culture to use in the converter. </param>
        /// <returns>   A converted value. If the method returns null, the valid null value is used. </returns>
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(Properties.Resources.NotSupported); }
        #endregion
    }
}
