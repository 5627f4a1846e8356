/*
 * Converts ModifierKeys values to and from markup strings by delegating to the TypeConverter that
 * TypeDescriptor reports for ModifierKeys. The ValueSerializer base versions run only when no
 * converter is found.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace BraveRex.Controls.Input
{
	public class WheelZoomModifierKeysValueSerializer : ValueSerializer
	{
		public override bool CanConvertFromString(string value, IValueSerializerContext context)
		{
			// Every string is accepted here, so bad text is only rejected when the converter
			// throws during ConvertFromString.
			return true;
		}

		public override bool CanConvertToString(object value, IValueSerializerContext context)
		{
			// Only ModifierKeys values whose bits are all defined flags can be written.
			return value is ModifierKeys
				&& ModifierKeysConverter.IsDefinedModifierKeys((ModifierKeys)value);
		}

		public override object ConvertFromString(string value, IValueSerializerContext context)
		{
			var converter = TypeDescriptor.GetConverter(typeof(ModifierKeys));
			if (converter != null)
				return converter.ConvertFromString(value);

			return base.ConvertFromString(value, context);
		}

		public override string ConvertToString(object value, IValueSerializerContext context)
		{
			var converter = TypeDescriptor.GetConverter(typeof(ModifierKeys));
			if (converter != null)
				return converter.ConvertToInvariantString(value);

			return base.ConvertToString(value, context);
		}
	}
}
