/*
 * Formats numbers for WPF bindings as rounded strings and parses strings back into doubles or
 * DataCell objects. A forward factor scales values on display and a back factor scales parsed
 * input; both come from unit strings passed through Units.Convert, and DecimalDigits sets the
 * rounding. Convert and ConvertBack hand off to the virtual DirectConvert and InverseConvert,
 * which call the M_FactorChange hook just before applying a factor. Bad input gives an empty
 * string forward and a NaN DataCell backward.
 */
using System;
using System.Windows.Data;
using System.Globalization;

using BraveRex.Data;

namespace BraveRex.Converters
{
    public class DoubleDataToStringConverter : IValueConverter
    {
        /// <summary>
        /// Multiplier applied to values before display; the default of 1.0 means no scaling.
        /// </summary>
        protected double m_Factor;
        /// <summary>
        /// Multiplier applied to parsed strings in ConvertBack, normally the reciprocal of
        /// m_Factor.
        /// </summary>
        protected double m_BackFactor;
        /// <summary>
        /// Rounding precision for display, 3 by default, kept within 0 to 15 by the DecimalDigits
        /// setter.
        /// </summary>
        protected int m_DecimalDigits;

        public DoubleDataToStringConverter()
        {
            m_Factor = 1.0;
            m_BackFactor = 1.0;
            m_DecimalDigits = 3;
            m_DataConverter = string.Empty;
            m_BackConverter = string.Empty;
        }

        public DoubleDataToStringConverter(string dataConverter)
        {
            m_BackFactor = 1.0;
            m_DecimalDigits = 3;
            m_BackConverter = string.Empty;
            m_Factor = 1.0;
            m_DataConverter = string.Empty;
            // Defaults are set first so that a converter string the setter rejects leaves the
            // converter unscaled.
            DataConverter = dataConverter;
        }

        public DoubleDataToStringConverter(string dataConverter, string backConverter)
        {
            m_DecimalDigits = 3;
            m_BackFactor = 1.0;
            m_Factor = 1.0;
            m_DataConverter = string.Empty;
            m_BackConverter = string.Empty;
            DataConverter = dataConverter;
            // Order matters: DataConverter sets the back factor to its reciprocal, and a valid
            // backConverter then overrides it.
            BackConverter = backConverter;
        }

        public DoubleDataToStringConverter(string dataConverter, int digits)
        {
            m_DecimalDigits = 3;
            m_BackFactor = 1.0;
            m_Factor = 1.0;
            m_BackConverter = string.Empty;
            m_DataConverter = string.Empty;
            DataConverter = dataConverter;
            // An out-of-range digits value is ignored, which leaves the default of 3.
            DecimalDigits = digits;
        }

        string m_DataConverter;
        public string DataConverter
        {
            get
            {
                return m_DataConverter;
            }
            set
            {
                // Units.Convert is applied to 1.0 to get a pure factor; a NaN result leaves the
                // factors and the stored string unchanged.
                double factor = Units.Convert(value, 1.0);
                bool isValid = !double.IsNaN(factor);

                if (isValid)
                {
                    m_Factor = factor;
                    // For example, a factor of 1000 gives 0.001, so a converted value converts
                    // back to the original number.
                    m_BackFactor = 1.0 / factor;
                    m_DataConverter = value;
                }
            }
        }

        string m_BackConverter;
        public string BackConverter
        {
            get
            {
                return m_BackConverter;
            }
            set
            {
                double factor = Units.Convert(value, 1.0);
                bool isValid = !double.IsNaN(factor);

                if (isValid)
                {
                    // Only the back factor is replaced; the display factor stays as DataConverter
                    // set it.
                    m_BackFactor = factor;
                    m_BackConverter = value;
                }
            }
        }

        public int DecimalDigits
        {
            get
            {
                return m_DecimalDigits;
            }
            set
            {
                // Math.Round accepts only 0 to 15 digits, so other values are silently ignored.
                if (value > 15 || value < 0) { return; }
                m_DecimalDigits = value;
            }
        }

        public object Convert(object value)
        {
            return Convert(value, typeof(string), null, null);
        }

        /// <summary>
        /// Both comma and dot are replaced with the current UI culture's decimal separator, so
        /// "1,5" and "1.5" both parse as 1.5. Parse failures and overflow return NaN instead of
        /// throwing.
        /// </summary>
        protected double StringToDouble(string value)
        {
            string culValue = value;
            CultureInfo culture = Culture.CurrentUICulture;
            bool isCompatible = (culture.NumberFormat.NumberDecimalSeparator != Workspace.Comma);

            if (isCompatible)
            {
                culValue = culValue.Replace(Workspace.Comma, culture.NumberFormat.NumberDecimalSeparator);
            }

            isCompatible = (culture.NumberFormat.NumberDecimalSeparator != Workspace.Dot);

            if (isCompatible)
            {
                culValue = culValue.Replace(Workspace.Dot, culture.NumberFormat.NumberDecimalSeparator);
            }

            try
            {
                return System.Convert.ToDouble(culValue, culture);
            }
            catch (FormatException)
            {
                return double.NaN;
            }
            catch (OverflowException)
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Overridable so that subclasses can change the display format; the value arrives already
        /// scaled and rounded.
        /// </summary>
        protected virtual string DoubleToString(double data, CultureInfo culture)
        {
            return data.ToString(culture);
        }

        /// <summary>
        /// Empty by default; subclasses can use it to refresh the factors before each conversion in
        /// either direction.
        /// </summary>
        protected virtual void M_FactorChange()
        {   
        }

        protected virtual object DirectConvert
        (object value, Type targetType, object parameter, CultureInfo culture)
        {
            double data = double.NaN;
            bool isValid = (true);
            Type dataType = null;
            object result = string.Empty;

            if (value == null)
            {
                return result;
            }

            dataType = value.GetType();

            // DataCell and its subclasses supply their Value.
            isValid = (typeof(DataCell) == dataType || dataType.IsSubclassOf(typeof(DataCell)));
            if (isValid)
            {
                data = ((DataCell)value).Value;
            }
            else if (typeof(double) == dataType)
            {
                data = (double)value;
            }
            else if (typeof(string) == dataType)
            {
                data = StringToDouble((string)value);
            }
            else
            {
                // Any other type goes through System.Convert, which throws for values that are not
                // convertible.
                data = System.Convert.ToDouble(value, Culture.CurrentUICulture);
            }

            isValid = (!double.IsNaN(data));
            if (!isValid) return result;

            M_FactorChange();

            // Rounding happens after scaling, so the digits apply to the displayed unit: 1.2345678
            // with factor 1000 becomes 1234.568.
            data *= m_Factor;
            data = Math.Round(data, m_DecimalDigits);

            result = DoubleToString(data, Culture.CurrentUICulture);
            return result;
        }

        protected virtual object InverseConvert
        (object value, Type targetType, object parameter, CultureInfo culture)
        {
            double data = double.NaN;
            bool isValid = (true);
            Type dataType = null;
            object result = string.Empty;

            // Only DataCell, its subclasses and double are supported as targets.
            isValid = (typeof(DataCell) == targetType || typeof(double) == targetType || targetType.IsSubclassOf(typeof(DataCell)));
            if (!isValid)
            {
                return (DataCell)double.NaN;
            }

            if (value == null)
            {
                isValid = false;
            }
            else
            {
                dataType = value.GetType();
                isValid = (typeof(string) == dataType);
            }

            if (!isValid)
            {
                return (DataCell)double.NaN;
            }

            // An unparseable string gives NaN, which passes through the scaling and is returned as
            // the target type.
            data = StringToDouble((string)value);

            M_FactorChange();

            data *= m_BackFactor;

            isValid = (typeof(DataCell) == targetType || targetType.IsSubclassOf(typeof(DataCell)));
            if (isValid)
            {
                // The target type needs a constructor that takes one double; for example, "2" with
                // a back factor of 0.001 gives a cell holding 0.002.
                DataCell cell = (DataCell)Activator.CreateInstance(targetType, new object[] { data });
                result = cell;
                return result;
            }

            result = data;
            return result;
        }

        #region IValueConverter Members

        /// <summary>
        /// The binding's culture argument is passed on, but parsing and formatting use
        /// Culture.CurrentUICulture.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DirectConvert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return InverseConvert(value, targetType, parameter, culture);
        }
        #endregion
    }
}
