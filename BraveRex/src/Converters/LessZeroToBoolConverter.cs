/*
 * Turns a double into true when negative and false otherwise, for WPF bindings; non-double input
 * gives null and back-conversion throws.
 */
using System;
using System.Windows.Data;

namespace BraveRex.Converters
{
	public class LessZeroToBoolConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			object result = true;

			if (!(value is double))
				result = null;
			else if (!((double)value < 0))
				result = false;

			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
		}

	}
}
