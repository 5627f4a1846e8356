/*
 * A WPF value converter that binds an enum value to a bool. Convert yields true when the enum
 * value's name appears in a ';'-separated string parameter, and false otherwise, with InvertBool
 * swapping both results. ConvertBack turns the "selected" bool back into the enum member named by
 * the first parameter entry, and returns null for the unselected state. Unsupported target types,
 * parameters or values yield DependencyProperty.UnsetValue.
 */
namespace BraveRex.Converters
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Windows.Data;

    #endregion Using Directives

    public class EnumToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Backing field for InvertBool, which flips what counts as selected in both Convert and
        /// ConvertBack.
        /// </summary>
        bool m_bInvertBool = false;

        protected static readonly char[] enumSplitter = new char[] { ';' };

        public bool InvertBool
        {
            set
            {
                m_bInvertBool = value;
            }
            get
            {
                return m_bInvertBool;
            }
        }

        #region IValueConverter Members

        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Enum enumVal;
            Type enumType;
            string[] parameters;
            int i;

            // Only bool, nullable bool or object targets are accepted; any other target gets
            // UnsetValue.
            if (targetType != typeof(bool) && targetType != typeof(bool?) && targetType != typeof(object))
            {
                return DependencyProperty.UnsetValue;
            }
            if (parameter is string == false)
            {
                return DependencyProperty.UnsetValue;
            }
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            /// value is an enum and parameter is a string or a list of names separated by ';'
            if ((enumVal = value as Enum) == null)
            {
                return DependencyProperty.UnsetValue;
            }
            enumType = enumVal.GetType();
            // Rejects values with no single named member, such as a cast of an undefined number,
            // so ToString gives a name that could match a parameter entry.
            if (Enum.IsDefined(enumType, enumVal) == false)
            {
                return DependencyProperty.UnsetValue;
            }

            // Example: "Red;;Blue" splits to {"Red","Blue"} because empty entries are dropped; a
            // value of Blue then returns true, or false when InvertBool is set. The match is
            // case-sensitive.
            parameters = ((string)parameter).Split(enumSplitter, StringSplitOptions.RemoveEmptyEntries);
            for (i = parameters.Length - 1; i >= 0; i--)
            {
                if (parameters[i] == enumVal.ToString())
                {
                    return !m_bInvertBool;
                }
            }
            return m_bInvertBool;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? boolVal;
            Array enumVals;
            int i;
            string[] parameters;

            if (value is bool)
            {
                // A bool equal to m_bInvertBool marks the unselected state, so no enum value is
                // produced.
                if ((bool)value == m_bInvertBool)
                {
                    return null;
                }
            }
            else
            {
                if (value is bool? == false)
                {
                    return DependencyProperty.UnsetValue;
                }
                boolVal = (bool?)value;
                if (boolVal.HasValue == false || boolVal.Value == m_bInvertBool)
                {
                    return null;
                }
            }

            /// the control was selected: return the enum value named by the first parameter
            if (targetType.IsSubclassOf(typeof(Enum)) == false)
            {
                return DependencyProperty.UnsetValue;
            }
            if (parameter is string == false)
            {
                return DependencyProperty.UnsetValue;
            }

            parameters = ((string)parameter).Split(enumSplitter, StringSplitOptions.RemoveEmptyEntries);
            if (parameters.Length == 0)
            {
                return DependencyProperty.UnsetValue;
            }
            enumVals = Enum.GetValues(targetType);
            if (enumVals.Length == 0)
            {
                return DependencyProperty.UnsetValue;
            }
            // Scans the members from the last back to the first and returns the one whose name
            // equals the first parameter entry.
            for (i = enumVals.Length - 1; i >= 0; i--)
            {
                if (enumVals.GetValue(i).ToString() == parameters[0])
                {
                    return enumVals.GetValue(i);
                }
            }
            // If no member name matches, the first member from GetValues is returned instead of
            // UnsetValue.
            return enumVals.GetValue(0);
        }
        #endregion
    }
}
