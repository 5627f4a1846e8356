using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BraveRex.Controls.Input
{
	/// <summary>
	/// Type converter for ModifierKeys text such as "Ctrl+Alt". Reading accepts only Ctrl, Control
	/// and Alt, in any letter case, and rejects other names.
	/// </summary>
	public class WheelZoomModifierKeysConverter : TypeConverter
	{
		private const char Delimiter = '+';

		/// <summary>
		/// Alt=1, Control=2, Shift=4 and Windows=8, so the mask is 15. A value with any bit outside
		/// it, such as 16, is not a defined combination.
		/// </summary>
		private static readonly ModifierKeys DefinedModifierKeys =
			ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift | ModifierKeys.Windows;

		/// <summary>
		/// Returns whether this object supports a conversion from the
		/// specified type.
		/// </summary>
		/// <param name="context">
		/// A formatter context. This object can be used to get additional
		/// information about the environment this converter is being called
		/// from. This may be null, so you should always check. Also,
		/// properties on the context object may also return null.
		/// </param>
		/// <param name="sourceType">The type being queried.</param>
		/// <returns>
		/// <see langword="true" /> if this object can perform the conversion.
		/// </returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string);
		}

		/// <summary>
		/// Returns whether this object supports a conversion to the specified
		/// type.
		/// </summary>
		/// <param name="context">
		/// A formatter context. This object can be used to get additional
		/// information about the environment this converter is being called
		/// from. This may be null, so you should always check. Also, properties
		/// on the context object may also return null.
		/// </param>
		/// <param name="destinationType">The type being queried.</param>
		/// <returns>
		/// <see langword="true" /> if this object can perform the conversion.
		/// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// The answer depends on context.Instance rather than on the type alone, so a null
			// context, a null instance or a non-ModifierKeys instance reports false.
			if (destinationType == typeof(string))
				if (context != null && context.Instance != null)
					if (context.Instance is ModifierKeys)
						return IsDefinedModifierKeys((ModifierKeys)context.Instance);

			return false;
		}

		/// <summary>
		/// Attempts to convert the specified object to the type of this converter.
		/// </summary>
		/// <param name="context">
		/// A formatter context. This object can be used to get additional
		/// information about the environment this converter is being called
		/// from. This may be null, so you should always check. Also, properties
		/// on the context object may also return null.
		/// </param>
		/// <param name="culture">The current culture as applicable.</param>
		/// <param name="source">The object to convert to the type of this converter.</param>
		/// <returns>The converted object.</returns>
		/// <exception cref="NotSupportedException">Unable to convert.</exception>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object source)
		{
			var s = source as String;
			if (s == null)
				throw GetConvertFromException(source);

			// The caller's culture is ignored, and parsing always upper-cases with the invariant
			// culture.
			var converted = ConvertFromString(s.Trim(), CultureInfo.InvariantCulture);
			return converted;
		}

		/// <summary>
		/// Converts the given string to the type of this converter, using the
		/// default syntax for the type. See <see cref="ModifierKeysConverter"/>.
		/// </summary>
		/// <param name="s">The string to convert.</param>
		/// <param name="culture">The culture of the input string.</param>
		/// <returns>The converted value.</returns>
		/// <exception cref="System.NotSupportedException">Unable to convert.</exception>
		private ModifierKeys ConvertFromString(string s, CultureInfo culture)
		{
			ModifierKeys keys = ModifierKeys.None;

			// ConvertFrom trims first, so empty or whitespace-only text gives None.
			if (s.Length == 0)
				return keys;

			int pos;
			do
			{
				// "Ctrl+Alt" reads "Ctrl" at pos 4 and leaves "Alt". It then reads "Alt" with pos
				// -1 and stops, giving Control|Alt.
				pos = s.IndexOf(Delimiter);
				string item = pos >= 0 ? s.Substring(0, pos) : s;
				// Trimming each item lets "Ctrl + Alt" parse the same as "Ctrl+Alt".
				item = item.Trim().ToUpper(culture);

				// An empty item ends parsing and returns what was read so far, so "Ctrl+" and
				// "Ctrl++Alt" both give Control alone.
				if (item == "CTRL" || item == "CONTROL")
					keys |= ModifierKeys.Control;
				else if (item == "ALT")
					keys |= ModifierKeys.Alt;
				else if (item == "")
					return keys;
				else
					throw new NotSupportedException(string.Format("Unsupported ModifierKeys value {0}.", item));

				// After the last item pos is -1, so this substring is the whole string again, and
				// the loop condition then ends the loop.
				s = s.Substring(pos + 1);
			}
			while (pos != -1);

			return keys;
		}

		/// <summary>
		/// Returns whether the specified value is a valid
		/// <see cref="ModifierKeys"/> value.
		/// </summary>
		/// <param name="modifierKeys">
		/// The <see cref="ModifierKeys"/> value to check.
		/// </param>
		/// <returns>
		/// <see langword="true "/> if <paramref name="modifierKeys"/> is a valid
		/// <see cref="ModifierKeys"/> value.
		/// </returns>
		public static bool IsDefinedModifierKeys(ModifierKeys modifierKeys)
		{
			// The None test adds nothing to the mask test, since 0 has no bits outside the mask.
			// Control|Alt (3) passes and 16 fails.
			return modifierKeys == ModifierKeys.None || (modifierKeys & ~DefinedModifierKeys) == 0;
		}

		internal static string GetModifierName(ModifierKeys modifierKeys)
		{
			switch (modifierKeys)
			{
				case ModifierKeys.Alt:
					return "ALT";
				case ModifierKeys.Control:
					return "CTRL";
				default:
					// Only Alt and Control have names. Any other value, including a combination,
					// gives an empty string.
					return string.Empty;
			}
		}

		/// <summary>
		/// Attempts to convert a <see cref="ModifierKeys"/> object to the
		/// specified type.
		/// </summary>
		/// <param name="context">
		/// A formatter context. This object can be used to get additional
		/// information about the environment this converter is being called
		/// from. This may be null, so you should always check. Also, properties
		/// on the context object may also return null.
		/// </param>
		/// <param name="culture">The current culture as applicable.</param>
		/// <param name="value">The object to convert.</param>
		/// <param name="destinationType">The type to convert the value
		/// parameter to.</param>
		/// <returns>The converted object.</returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="destinationType"/> is null.
		/// </exception>
		/// <exception cref="NotSupportedException">Conversion failed.</exception>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
				throw new ArgumentNullException("destinationType");

			if (destinationType == typeof(string))
			{
				// A value that is not a boxed ModifierKeys fails at this cast, before any range
				// check.
				var keys = (ModifierKeys)value;
				if (!IsDefinedModifierKeys(keys))
					throw new InvalidEnumArgumentException("value", (int)keys, typeof(ModifierKeys));

				string s = "";

				// Names are appended in the fixed order Control, Alt, Windows, Shift with '+'
				// between them, so Alt|Control gives "CTRL+ALT".
				if ((keys & ModifierKeys.Control) == ModifierKeys.Control)
					s += GetModifierName(ModifierKeys.Control);

				if ((keys & ModifierKeys.Alt) == ModifierKeys.Alt)
				{
					if (s.Length > 0)
						s += Delimiter;
					s += GetModifierName(ModifierKeys.Alt);
				}

				if ((keys & ModifierKeys.Windows) == ModifierKeys.Windows)
				{
					if (s.Length > 0)
						s += Delimiter;
					s += GetModifierName(ModifierKeys.Windows);
				}

				if ((keys & ModifierKeys.Shift) == ModifierKeys.Shift)
				{
					if (s.Length > 0)
						s += Delimiter;
					s += GetModifierName(ModifierKeys.Shift);
				}

				return s;
			}

			throw GetConvertToException(value, destinationType);
		}
	}
}
