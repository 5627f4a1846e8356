/*
 * Converts a DateTime to text for display and parses text back into a DateTime. Convert uses
 * FormatString if it is set, then FormatType, then the binding culture, and returns an error
 * message as text instead of throwing. ConvertBack falls back to fixed dates on input it can't
 * use.
 */
using System;

namespace BraveRex.Converters
{
  public class DateTimeToStringConverter : System.Windows.Data.IValueConverter
  {
    public string FormatString { get; set; }
    public string FormatType { get; set; }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Any target other than string, and any value other than a DateTime, gives an empty string.
      if (targetType != typeof(string))
        return string.Empty;
      if (value == null || value.GetType() != typeof(DateTime))
        return string.Empty;
      DateTime dt = (DateTime)value;
      string str = string.Empty;

      try
      {
        // FormatString takes priority over FormatType when both are set.
        if (FormatString != null && FormatString.Length > 0)
          str = dt.ToString(FormatString);
        else if (FormatType != null && FormatType.Length > 0)
        {
          // Only the first character counts, so "Long" and "L" both mean the long date format "D",
          // and "Short" and "S" both mean the short date format "d".
          string formatType = FormatType.Substring(0, 1);
          if (formatType == "L") formatType = "D"; else if (formatType == "S") formatType = "d";
          str = dt.ToString(formatType, Culture.CurrentUICulture);
        }
        else
          str = dt.ToString(culture);
      }
      catch (Exception exc)
      {
        // A bad format string shows its error message in place of the date.
        str = exc.Message;
      }

      return str;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      object result;

      // A target other than DateTime, or a value other than a string, gives the current time.
      if (targetType != typeof(DateTime))
        return DateTime.Now;
      if (value == null || value.GetType() != typeof(string))
        return DateTime.Now;

      try
      {
        result = DateTime.Parse((string)value, Culture.CurrentUICulture);
      }
      catch (Exception exc)
      {
        exc = exc.GetBaseException();
        // Text that fails to parse gives today's date at midnight.
        result = DateTime.Today;
      }

      return result;
    }
  }
}
