/*
 * Converts a bool or null binding value into either a Visibility or a
 * DataGridRowDetailsVisibilityMode, chosen by the binding's target type, using six settable
 * results whose defaults the constructor sets; conversion is one-way.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
namespace BraveRex.Converters {
    public class BoolToVisibilityConverter : IValueConverter {
        public Visibility TrueVisibility { get; set; }
        public Visibility FalseVisibility { get; set; }
        public Visibility NullVisibility { get; set; }
        public DataGridRowDetailsVisibilityMode TrueRowVisibility { get; set; }
        public DataGridRowDetailsVisibilityMode FalseRowVisibility { get; set; }
        public DataGridRowDetailsVisibilityMode NullRowVisibility { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Target types are matched exactly, so a binding whose target type is object gets the
            // boxed bool false back.
            bool isRowMode = targetType == typeof(DataGridRowDetailsVisibilityMode);
            bool isVisibility = targetType == typeof(Visibility);

            //process only Visibility and row details targets
            if (!(isRowMode || isVisibility))
                return false;

            // A null value gives the configured null visibility for the target mode.
            if (value == null)
                return isRowMode ? (object)NullRowVisibility : NullVisibility;

            // A boxed bool unboxes into bool?, while any other non-null type, such as the string
            // "true", throws InvalidCastException.
            bool? v = (bool?)value;
            if (!v.HasValue)
                return isRowMode ? (object)NullRowVisibility : NullVisibility;
            if (isRowMode)
                return v.Value ? TrueRowVisibility : FalseRowVisibility;
            return v.Value ? TrueVisibility : FalseVisibility;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Throws on every call, so bindings using this converter must be one-way.
            throw new NotSupportedException(Properties.Resources.NotSupported);
        }

        /// <summary>
        /// By default true shows, false collapses, and null maps to Hidden or VisibleWhenSelected;
        /// property values set after construction override these.
        /// </summary>
        public BoolToVisibilityConverter() {
            TrueVisibility = Visibility.Visible;
            FalseVisibility = Visibility.Collapsed;
            NullVisibility = Visibility.Hidden;
            TrueRowVisibility = DataGridRowDetailsVisibilityMode.Visible;
            FalseRowVisibility = DataGridRowDetailsVisibilityMode.Collapsed;
            NullRowVisibility = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;

        }
    }
}
