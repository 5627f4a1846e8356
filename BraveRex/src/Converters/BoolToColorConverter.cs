using System;
using System.Windows.Data;
using System.Windows.Media;
using BraveRex.Properties;

namespace BraveRex.Converters
{
    /// <summary>
    /// Maps a yes/no value to one of three brushes for display. It is one-way only, because a brush
    /// cannot be mapped back to a single yes/no value.
    /// </summary>
    public class BoolToColorConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the color that's returned when the value is true.
        /// </summary>
        public SolidColorBrush TrueColor { get; set; }

        /// <summary>
        /// Gets or sets the color that's returned when the value is false.
        /// </summary>
        public SolidColorBrush FalseColor { get; set; }

        /// <summary>
        /// Gets or sets the color that's returned when the value is not a boolean or the value is null.
        /// </summary>
        public SolidColorBrush DefaultColor { get; set; }

        /// <summary>
        /// Initializes a new instance of the BoolToColorConverter class with a black color for a true value, a red color for a false value and a black default color.
        /// </summary>
        public BoolToColorConverter()
        {
            // The Brushes members are SolidColorBrush instances, so these casts hold. They are
            // frozen, so one instance can be shared by every converter and screen.
            this.TrueColor = Brushes.Black;
            this.FalseColor = Brushes.Red;
            this.DefaultColor = Brushes.Black;
        }

        /// <summary>
        /// Converts a boolean value to a SolidColorBrush.
        /// </summary>
        /// <param name="value">The boolean value to convert.</param>
        /// <param name="targetType">The type of target object binding is using. This type has to be Brush.</param>
        /// <param name="parameter">A converter parameter. Unused.</param>
        /// <param name="culture">A converter culture. Unused.</param>
        /// <returns>A SolidColorBrush that corresponds to the input value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object returnValue;

            // The target type must be exactly Brush. A binding whose target property is declared
            // as a subtype, such as SolidColorBrush, gets DefaultColor here whatever the value is.
            if (targetType != typeof(Brush)) return this.DefaultColor;

            // Null, or a boxed value of any other type (a string "True", for example), falls back
            // to DefaultColor instead of throwing.
            if (value == null || !(value is bool))
            {
                returnValue = this.DefaultColor;
            }
            else if ((bool)value == true)
            {
                returnValue = this.TrueColor;
            }
            else
            {
                returnValue = this.FalseColor;
            }

            return returnValue;
        }

        /// <summary>
        /// ConvertBack is not supported.
        /// </summary>
        /// <param name="value">This parameter is not used.</param>
        /// <param name="targetType">This parameter is not used.</param>
        /// <param name="parameter">This parameter is not used.</param>
        /// <param name="culture">This parameter is not used.</param>
        /// <exception cref="System.NotSupportedException"></exception>
        /// <returns>Never returns since an exception is always thrown.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException(Resources.NotSupported);
        }
    }
}
