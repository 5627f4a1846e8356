using System;
using System.Windows;

namespace BraveRex.Controls.DrawingExtensions
{
    /// <summary>
    /// The value checks that the drawing layers (013 VisualLayer) give their font properties.
    /// </summary>
    public static class Types
    {
        /// <summary>
        /// A font stretch from UltraCondensed (1) to UltraExpanded (9).
        /// </summary>
        public static bool IsValueValidFontStretch(object value)
        {
            if (!(value is FontStretch))
                return false;
            int stretch = ((FontStretch)value).ToOpenTypeStretch();
            return stretch >= 1 && stretch <= 9;
        }

        /// <summary>
        /// One of the three font styles: normal, oblique or italic.
        /// </summary>
        public static bool IsValueValidFontStyle(object value)
        {
            if (!(value is FontStyle))
                return false;
            var style = (FontStyle)value;
            return style == FontStyles.Normal || style == FontStyles.Oblique || style == FontStyles.Italic;
        }

        /// <summary>
        /// A font weight from 1 to 999.
        /// </summary>
        public static bool IsValueValidFontWeight(object value)
        {
            if (!(value is FontWeight))
                return false;
            int weight = ((FontWeight)value).ToOpenTypeWeight();
            return weight >= 1 && weight <= 999;
        }
    }

    public static class DependencyPropertyExtensions
    {
        /// <summary>
        /// Adds an owner to a property, with a check of the values set on the new owner. A property
        /// keeps the validation it was registered with, so the check runs in the owner's coerce
        /// step: a value it refuses throws ArgumentException, as SetValue does for a registered
        /// validation.
        /// </summary>
        public static DependencyProperty AddOwner(this DependencyProperty property, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback)
        {
            CoerceValueCallback coerce = typeMetadata.CoerceValueCallback;
            typeMetadata.CoerceValueCallback = (d, value) =>
            {
                if (!validateValueCallback(value))
                    throw new ArgumentException(string.Format("'{0}' is not a valid value for property '{1}'.", value, property.Name));
                return coerce == null ? value : coerce(d, value);
            };
            return property.AddOwner(ownerType, typeMetadata);
        }
    }
}
