/*
 * Converts ModifierKeys values to and from text for XAML by using the type converter registered
 * for ModifierKeys, falling back to the base serializer if none is found.
 */
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Markup;

namespace BraveRex.OldControls.Input
{
    public class WheelZoomModifierKeysValueSerializer : ValueSerializer
    {
        public override bool CanConvertFromString(string value, IValueSerializerContext context)
        {
            // Every string is accepted here, so bad text is only rejected when ConvertFromString
            // runs the converter.
            return true;
        }

        public override bool CanConvertToString(object value, IValueSerializerContext context)
        {
            // Only ModifierKeys values made of defined flags can be written out; anything else is
            // reported as not convertible.
            return value is ModifierKeys && ModifierKeysConverter.IsDefinedModifierKeys((ModifierKeys)value);
        }

        public override object ConvertFromString(string value, IValueSerializerContext context)
        {
            TypeConverter typeConverter = default(TypeConverter);

            typeConverter = TypeDescriptor.GetConverter(typeof(ModifierKeys));

            return typeConverter != null ? typeConverter.ConvertFromString(value) : base.ConvertFromString(value, context);
        }

        public override string ConvertToString(object value, IValueSerializerContext context)
        {
            TypeConverter typeConverter = default(TypeConverter);

            typeConverter = TypeDescriptor.GetConverter(typeof(ModifierKeys));

            // The invariant form keeps the written text the same regardless of the current
            // culture.
            return typeConverter != null ? typeConverter.ConvertToInvariantString(value) : base.ConvertToString(value, context);
        }
    }
}
