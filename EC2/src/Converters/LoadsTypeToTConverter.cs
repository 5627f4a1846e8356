namespace EC2.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using EC2.Data;

    /// <summary>
    /// Converter which checks is load type flags includes required type and return specific value.
    /// </summary>
    /// <typeparam name="T">The result type.</typeparam>
    public class LoadsTypeToTConverter<T> : IValueConverter
    {
        /// <summary>
        /// Converted value when logical value axial force is presented in converted value.
        /// </summary>
        protected T axialForcevalue;

        /// <summary>
        /// Converted value when logical value simple bending is presented in converted value.
        /// </summary>
        protected T simpleBendingValue;

        /// <summary>
        /// Converted value when logical value axial force with bending is presented in converted value.
        /// </summary>
        protected T aFwBValue;

        /// <summary>
        /// Converted value when logical value axial force with biaxial bending is presented in converted value.
        /// </summary>
        protected T aFwBBValue;

        /// <summary>
        /// Converted value when logical value shear with torsion is presented in converted value.
        /// </summary>
        protected T shearValue;

        /// <summary>
        /// Gets or sets converted value when logical value axial force is presented in converted value.
        /// </summary>
        public T AxialForcevalue
        {
            // Shares its field with the property of the same meaning in the derived classes, so
            // setting either changes both.
            get { return this.axialForcevalue; }
            set { this.axialForcevalue = value; }
        }

        /// <summary>
        /// Gets or sets converted value when logical value simple bending is presented in converted value.
        /// </summary>
        public T SimpleBendingValue
        {
            get { return this.simpleBendingValue; }
            set { this.simpleBendingValue = value; }
        }

        /// <summary>
        /// Gets or sets converted value when logical value axial force with bending is presented in converted value.
        /// </summary>
        public T AFwBValue
        {
            get { return this.aFwBValue; }
            set { this.aFwBValue = value; }
        }

        /// <summary>
        /// Gets or sets converted value when logical value axial force with biaxial bending is presented in converted value.
        /// </summary>
        public T AFwBBValue
        {
            get { return this.aFwBBValue; }
            set { this.aFwBBValue = value; }
        }

        /// <summary>
        /// Gets or sets converted value when logical value shear with torsion is presented in converted value.
        /// </summary>
        public T ShearValue
        {
            get { return this.shearValue; }
            set { this.shearValue = value; }
        }

        /// <summary>
        /// Converter method. With a parameter, returns Visible (true when T is bool) when the load type flags share a flag with the parameter.
        /// Without a parameter, returns the value related with the load type.
        /// </summary>
        /// <param name="value">Load type value.</param>
        /// <param name="targetType">Target type property.</param>
        /// <param name="parameter">Logicall LoadsType value to check.</param>
        /// <param name="culture">Culture info not use.</param>
        /// <returns>Visibility (bool when T is bool) for the parameter, or the value related with the load type.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed LoadsType (or its underlying type); any other value or
            // null throws an invalid cast or null reference here.
            LoadsType loadsType = (LoadsType)value;
            if (parameter != null)
            {
                // The parameter is parsed by name, ignoring case, so XAML can pass a string such
                // as "axialforce"; an unknown name throws.
                LoadsType paramValue = (LoadsType)Enum.Parse(typeof(LoadsType), parameter.ToString(), true);
                // Any shared flag is enough, so a combined parameter shows the element when the
                // load type has at least one of its flags.
                if ((loadsType & paramValue) > 0)
                {
                    // With a parameter the result is a Visibility, or a bool when T is bool, and
                    // a miss falls through to the unmatched result.
                    return typeof(T) == typeof(bool) ? true : Visibility.Visible;
                }
            }
            else
            {
                // Without a parameter only an exact single value matches; a combination of flags
                // reaches the default and returns the unmatched result.
                switch (loadsType)
                {
                    case LoadsType.AxialForce:
                        return this.axialForcevalue;
                    case LoadsType.AxialForceWithBending:
                        return this.aFwBValue;
                    case LoadsType.AxialForceWithBiaxialBending:
                        return this.aFwBBValue;
                    case LoadsType.SimpleBending:
                        return this.simpleBendingValue;
                    case LoadsType.ShearAndTorsion:
                        return this.shearValue;
                    default:
                        break;
                }
            }

            // This result is returned for every unmatched case: false when T is bool,
            // otherwise Collapsed.
            return typeof(T) == typeof(bool) ? false : Visibility.Collapsed;
        }

        /// <summary>
        /// Convert back converter method not implemented.
        /// </summary>
        /// <param name="value">N/A</param>
        /// <param name="targetType">N/A</param>
        /// <param name="parameter">N/A</param>
        /// <param name="culture">N/A</param>
        /// <returns>N/A</returns>
        /// <exception cref="System.NotImplementedException">Not implemented.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
