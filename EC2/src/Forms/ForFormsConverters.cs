/*
 * WPF binding converters for double values in which infinity marks a special result. The text
 * converter prints signed infinity as a symbol. The colour and visibility converters turn an
 * infinite value into a red brush or a visible element, and anything else into black or collapsed.
 * The multi-value converter shows an element only for a flagged summary case.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Controls = System.Windows.Controls;

using BraveRex;
using BraveRex.Data;
using EC2.Data;
using EC2.Forms;

namespace EC2.Forms
{
	public class DoubleDataInfinityToStringConverter : BraveRex.Converters.DoubleDataToStringConverter
	{
		protected override string DoubleToString(double data, CultureInfo culture)
		{
			// Only the two infinities get a symbol; NaN and finite values fall through to the base
			// formatting.
			if (Double.IsPositiveInfinity(data))
				return "+∞";
			else
				if (Double.IsNegativeInfinity(data))
				return "-∞";
			else
				return base.DoubleToString(data, culture);
		}

	}

	public class DoubleDataInfinityToColorConverter : BraveRex.Converters.DoubleDataToStringConverter
	{
		protected override object DirectConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double v;
			if (value == null)
				return Brushes.Black;

			Type valueType = value.GetType();
			// IsSubclassOf lets derived cells through to their Value too; strings use the
			// inherited parser, and other types use the current UI culture rather than the culture
			// argument.
			if ((valueType == typeof(DataCell)) ||
				valueType.IsSubclassOf(typeof(DataCell)))
				v = ((DataCell)value).Value;
			else
				if (valueType == typeof(double))
				v = (double)value;
			else
				if (valueType == typeof(string))
				v = StringToDouble((string)value);
			else
				v = System.Convert.ToDouble(value, Culture.CurrentUICulture);
			// NaN is not infinite, so it stays black.
			if (Double.IsInfinity(v))
				return Brushes.Red;

			return Brushes.Black;
		}

		protected override object InverseConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// These converters work one way only.
			throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
		}
	}


	public class DoubleDataInfinityToVisibilityConverter : BraveRex.Converters.DoubleDataToStringConverter
	{
		protected override object DirectConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double v;

			// A missing value hides the element.
			if (value == null)
				return Visibility.Collapsed;

			Type valueType = value.GetType();
			if ((valueType == typeof(DataCell)) ||
				valueType.IsSubclassOf(typeof(DataCell)))
				v = ((DataCell)value).Value;
			else
				if (valueType == typeof(double))
				v = (double)value;
			else
				if (valueType == typeof(string))
				v = StringToDouble((string)value);
			else
				v = System.Convert.ToDouble(value, Culture.CurrentUICulture);
			// Either sign of infinity shows the element; finite values and NaN hide it.
			if (Double.IsInfinity(v))
				return Visibility.Visible;
			else
				return Visibility.Collapsed;
		}

		protected override object InverseConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
		}

	}


	public class SelectedCaseAndIsSLSToVisibilityMultiCnv : System.Windows.Data.IMultiValueConverter
	{
		public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Until both bindings deliver a value, the element stays visible instead of
			// collapsing.
			if (values[0] == DependencyProperty.UnsetValue)
				return Visibility.Visible;

			if (values[1] == DependencyProperty.UnsetValue)
				return Visibility.Visible;

			// Binding order matters: the first value must be the bool flag and the second a
			// ResultCase.
			bool IsSLS = (bool)values[0];
			ResultCase SelectedCase = (ResultCase)values[1];

			// For example, a true flag with the Summary case is visible, but a true flag with any
			// other case collapses.
			if (IsSLS && (SelectedCase == ResultCase.Summary))
				return Visibility.Visible;
			else
				return Visibility.Collapsed;

		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

}
