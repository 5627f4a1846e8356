using System;
using System.Windows;
using System.Windows.Data;

namespace EC2.Windows
{
    /// <summary>
    /// Converts a culture name to visibility
    /// </summary>
    public class CultureNameToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Culture name
        /// </summary>
        public string CultureName { get; set; }
        /// <summary>
        /// Visibility when CultureName is equal to value
        /// </summary>
        public Visibility TrueVisibility { get; set; }
        /// <summary>
        /// Visibility when CultureName is not equal to value
        /// </summary>
        public Visibility FalseVisibility { get; set; }

        /// <inheritdoc/>
        public object Convert(object value, Type targetType,
                                object parameter, System.Globalization.CultureInfo culture)
        {
            // Any target other than Visibility yields null, so the converter only takes effect on
            // Visibility properties.
            if (targetType != typeof(Visibility))
                return null;
            // A null value, an empty CultureName or a non-string value leaves the element visible
            // rather than applying FalseVisibility.
            if (value == null)
                return Visibility.Visible;
            if (CultureName == string.Empty)
                return Visibility.Visible;
            string text = value as string;
            if (text == null)
                return Visibility.Visible;
            // The match is an exact, case-sensitive string comparison, so "en-US" and "en-us" are
            // treated as different.
            if (text == CultureName)
                return TrueVisibility;
            return FalseVisibility;
        }
        /// <inheritdoc/>
        public object ConvertBack(object value, Type targetType,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion runs one way only; a two-way binding through this converter throws.
            throw new NotSupportedException();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public CultureNameToVisibilityConverter()
        {
            // Empty by default, so until CultureName is set every element stays visible.
            CultureName = string.Empty;
            // TrueVisibility is left at its default, Visible; a non-matching culture collapses the
            // element and frees its layout space.
            FalseVisibility = Visibility.Collapsed;
        }
    }
}
