/*
 * Maps a defined enum value to a bool for WPF bindings by comparing its name with EnabledModeName;
 * back-conversion throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace BraveRex.Converters
{
	public class EnumUserToIsEnabledConverter : IValueConverter
	{
		private static readonly string EnabledModeName = "";

		public bool DefaultValue { get; set; } = true;

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (targetType != typeof(bool))
				return false;

			if (value == null)
				return null;

			bool result;
			Enum modeValue = value as Enum;


			if (modeValue == null)
				return modeValue;

			Type type = modeValue.GetType();
			// Undefined values, such as integers cast to the enum type with no matching name,
			// yield null.
			if (!Enum.IsDefined(type, modeValue))
				return null;

			// XOR flips the match when DefaultValue is false: a matching name then gives true ^
			// true = false.
			result = (modeValue.ToString() == EnabledModeName) ^ (!DefaultValue);

			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException(BraveRex.Properties.Resources.NotSupported);
		}
	}
}
