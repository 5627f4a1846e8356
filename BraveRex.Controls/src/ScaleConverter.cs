using System;
using System.Globalization;
using System.Windows.Data;

namespace BraveRex.Controls
{
  /// <summary>
  /// Provides scale conversion between 2 double values.
  /// </summary>
  public class ScaleConverter : IMultiValueConverter
  {
    #region IMultiValueConverter Members

    /// <summary>
    /// Converts source values to a value for the binding target.
    /// </summary>
    /// <param name="values">The array of values that the source bindings in the MultiBinding produces.</param><param name="targetType">The type of the binding target property.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value.If the method returns null, the valid null value is used.
    /// </returns>
    /// <exception cref="System.ArgumentException">If the values is invalid count</exception>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      double initialValue;
      double scale;
      // Both values must already be boxed doubles, so a boxed int or a string throws here instead
      // of being converted. Extra values beyond the first two are ignored.
      if (values.Length < 2 || !(values[0] is double) || !(values[1] is double))
        throw new ArgumentException();

      // The type check above guarantees these calls only unbox, so culture has no effect on the
      // result.
      initialValue = System.Convert.ToDouble(values[0]);
      scale = System.Convert.ToDouble(values[1]);

      // Plain product, for example a width of 200.0 bound with a scale of 1.5 gives 300.0.
      return initialValue * scale;
    }

    /// <summary>
    /// Converts a binding target value to the source binding values.
    /// </summary>
    /// <param name="value">The value that the binding target produces.</param><param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// An array of values that have been converted from the target value back to the source values.
    /// </returns>
    /// <exception cref="System.NotSupportedException"></exception>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      // The product cannot be split back into its two factors, so only one-way bindings are
      // supported.
      throw new NotSupportedException();
    }

    #endregion
  }
}
