/*
 * Chooses a brush for a multi-binding: black when the first double lies between the second and an
 * optional third double (inclusive), red when it lies outside. Null, short or non-double input, or
 * a non-Brush target, also gives black.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace BraveRex.Converters
{
	public class InRangeToColorConverter : IMultiValueConverter
	{
		public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A missing third value leaves the range unbounded above.
			double conditionalValue = double.PositiveInfinity;

			Brush result = Brushes.Black;

			bool toCheck = true;

			if (values == null)
				toCheck = false;
			else if (values.Length < 2)
				toCheck = false;
			else if (targetType != typeof(Brush))
				toCheck = false;
			else if (values[0] is double && values[1] is double)
			{
				if (values.Length > 2)
				{
					if (values[2] is double)
						conditionalValue = (double)values[2];
					else
						toCheck = false;
				}

				// Example: 5 with bounds 1 and 3 is above 3, so red.
				if (toCheck)
					toCheck = !((double)values[0] >= (double)values[1] && (double)values[0] <= conditionalValue);
			}
			else
			{
				toCheck = false;
			}

			if (toCheck)
			{
				result = Brushes.Red;
			}

			return result;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
		}
	}
}
