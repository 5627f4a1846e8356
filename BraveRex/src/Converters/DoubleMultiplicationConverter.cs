using System;

namespace BraveRex.Converters
{
  public class DoubleMultiplicationConverter : System.Windows.Data.IValueConverter
  {
    private double m_dMultiplier;
    public double Multiplier
    {
      get
      {
        return m_dMultiplier;
      }
      set
      {
        m_dMultiplier = value;
      }
    }
    public DoubleMultiplicationConverter()
    {
      m_dMultiplier = 1;
    }
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      double dValue;
      object result;
      bool blnIsNumber;

      result = string.Empty;
      // A null value becomes an empty string; any other value becomes a double whatever the target
      // type, e.g. 0.25 with Multiplier 100 gives 25.
      if (value != null)
      {
        blnIsNumber = value.GetType() == typeof(double);
        if (value.GetType() == typeof(BraveRex.Data.DataCell))
          dValue = ((BraveRex.Data.DataCell)value).Value;
        else if (blnIsNumber)
          dValue = (double)value;
        else
          dValue = System.Convert.ToDouble(value, Culture.CurrentUICulture);

        dValue = (dValue * m_dMultiplier);
        result = dValue;
      }

      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      double dValue;
      object result;
      bool blnIsNumber;

      blnIsNumber = targetType == typeof(double);
      // Targets other than DataCell or double, and null values, give a DataCell made from NaN.
      if (targetType != typeof(BraveRex.Data.DataCell) && !blnIsNumber)
        return (BraveRex.Data.DataCell)double.NaN;
      if (value == null)
        return (BraveRex.Data.DataCell)double.NaN;

      if (value.GetType() == typeof(BraveRex.Data.DataCell))
        dValue = ((BraveRex.Data.DataCell)value).Value;
      else if (value.GetType() == typeof(double))
        dValue = (double)value;
      else
        dValue = System.Convert.ToDouble(value, Culture.CurrentUICulture);

      // Undoes Convert: 25 with Multiplier 100 gives 0.25; with Multiplier 0 the result is
      // infinity, or NaN when the value is also 0.
      dValue = (dValue / m_dMultiplier);
      // A double target gets the plain number; a DataCell target gets it through the explicit
      // DataCell conversion.
      if (blnIsNumber)
        result = dValue;
      else
      {
        BraveRex.Data.DataCell dcValue = (BraveRex.Data.DataCell)dValue;
        result = dcValue;
      }

      return result;
    }
  }
}
