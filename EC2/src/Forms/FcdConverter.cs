using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using BraveRex.Converters;

namespace EC2.Forms
{
	/// <summary>Convert numerical values with validation of input.</summary>
	public class FcdConverter : IMultiValueConverter
	{
		#region Поля

		/// <summary>
		/// Точность округления результатов преобразования значений результатов.
		/// </summary>
		public int DecimalDigits
		{
			get { return decimalDigits; }
			set
			{
				// Math.Round accepts only 0 to 15 digits, so values outside that range are ignored
				// and the previous precision is kept.
				if (value < 0)
					return;
				else if (value <= 15)
					decimalDigits = value;
			}
		}
		private int decimalDigits = 3;
		#endregion

		#region IMultiValueConverter Members
		/// <summary>
		/// Преобразует входной массив в одну строку.
		/// На 1-ом месте должно находиться исходное значение.
		/// На 2-ом месте - делитель.
		/// На 3-ем месте - необязательный множитель.
		/// Итоговое значение: resultValue = firstValue * thirdValue / secondValue.
		/// </summary>
		public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
		{
			Object firstValue;
			Double resultValue;

			if (targetType != typeof(String))
				return 0.0d;

			if (values == null || values.Length < 2)
				return 0.0;

			var valuesArr = values;

			// Every element, including any beyond the third, must be a boxed Double, because the
			// casts below would throw on a boxed Int32 or any other type.
			for (int i = 0; i < valuesArr.Length; ++i)
			{
				firstValue = valuesArr[i];

				if (!(firstValue is Double))
					return 0.0d;
			}

			resultValue = Units.ValueToMega((Double)values[0]);

			if (values.Length > 2)
				resultValue *= (Double)values[2];

			resultValue /= (Double)values[1];

			// With the default of 3 digits, 2.34567 becomes 2.346.
			resultValue = System.Math.Round(resultValue, decimalDigits);
			// ToString formats with the current thread culture, not the culture argument.
			return resultValue.ToString();
		}
		/// <summary>
		/// Не поддерживается.
		/// </summary>
		public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
		{
			throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
		}
		#endregion
	}
}
