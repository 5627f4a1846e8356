/*
 * Turns one or two bound numbers into a Visibility by comparing them under the mode named in
 * Comparison. Each value may be a DataCell, whose Value is read, or a plain double. The second
 * value stays 0 when absent or of another type, so the "Zero" modes compare against zero unless a
 * second binding supplies a number.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using BraveRex.Data;
using BraveRex.Properties;

namespace BraveRex.Converters {
	public class ComparisonToVisibilityConverter : IMultiValueConverter {
		public string Comparison { get; set; }

		public Visibility TrueVisibility { get; set; }
		public Visibility FalseVisibility { get; set; }
		public Visibility NullVisibility { get; set; }

		public bool FirstAsAbs { get; set; }
		public bool SecondAsAbs { get; set; }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// Any target type other than Visibility gets NullVisibility.
			if(targetType != typeof(Visibility)) return NullVisibility;

			double a;
			double b = 0;
			object result;
			if(values == null || values.Length == 0) result = NullVisibility;
			else {
				// A first value of any other type, including null, returns NullVisibility before
				// any comparison.
				if(values[0] is DataCell) a = ((DataCell) values[0]).Value;
				else if(values[0] is double) a = (double) values[0];
				else return NullVisibility;

				if(values.Length > 1) {
					if(values[1] is DataCell) b = ((DataCell) values[1]).Value;
					else if(values[1] is double) b = (double) values[1];
				}

				// Absolute values apply after the default, e.g. a first value of -3 with no second
				// value and FirstAsAbs set gives 3 > 0, so "GreaterThanZero" returns
				// TrueVisibility.
				if(FirstAsAbs) a = Math.Abs(a);
				if(SecondAsAbs) b = Math.Abs(b);

				switch(Comparison) {
					case "GreaterThanZero":
						result = (a > b ? TrueVisibility : FalseVisibility);
						break;
					case "LessThanZero":
						result = (a < b ? TrueVisibility : FalseVisibility);
						break;
					case "NotEquals":
						result = (a != b ? TrueVisibility : FalseVisibility);
						break;
					case "Equals":
						result = (a == b ? TrueVisibility : FalseVisibility);
						break;
					case "GreaterThanOrEquals":
						result = (a >= b ? TrueVisibility : FalseVisibility);
						break;
					case "LessThanOrEquals":
						result = (a <= b ? TrueVisibility : FalseVisibility);
						break;
					// An unrecognised or null Comparison name yields NullVisibility.
					default:
						result = NullVisibility;
						break;
				}
			}
			return result;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException(Resources.NotSupported);
		}

		/// <summary>
		/// By default the converter shows when the first value is at least the second, collapses
		/// otherwise, and hides on unusable input.
		/// </summary>
		public ComparisonToVisibilityConverter() {
			Comparison = "GreaterThanOrEquals";
			TrueVisibility = Visibility.Visible;
			FalseVisibility = Visibility.Collapsed;
			NullVisibility = Visibility.Hidden;
			FirstAsAbs = false;
			SecondAsAbs = false;
		}
	}
}
