/*
 * Turns the base converter's correctness check into one of two settable Visibility values, showing
 * or hiding a bound element by the result.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace EC2.Converters {
  public class CnomToD12VisibilityConverter : CnomToD12CorrectnessConverter {
    public Visibility TrueVisibility { get; set; }

    public Visibility FalseVisibility { get; set; }

    public override object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      if (targetType != typeof(Visibility))
        return Brushes.White;

      // The base is asked for a bool and its result is cast directly.
      var correct = (bool)base.Convert(values, typeof(bool), parameter, culture);

      return correct ? TrueVisibility : FalseVisibility;
    } 
  }
}
