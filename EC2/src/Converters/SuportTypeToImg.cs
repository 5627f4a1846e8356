/*
 * Maps a multispan-beam support type to the relative path of its diagram image, for use as a
 * binding value. Pinned, Fixed and Cantilever each have their own image. Any other value gives an
 * empty string.
 */
using System;
using System.Windows.Data;

namespace EC2.Converters
{
    public class SuportTypeToImg
        : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a SupportType, or this cast throws.
            Data.MultispanBeam.Database.Rows.SupportType type = (Data.MultispanBeam.Database.Rows.SupportType)value;
            switch (type)
            {
                case Data.MultispanBeam.Database.Rows.SupportType.Pinned:
                    return "Images\\support_ShemaEmpotr.png";
                case Data.MultispanBeam.Database.Rows.SupportType.Fixed:
                    return "Images\\support_ShemaIncast.png";
                case Data.MultispanBeam.Database.Rows.SupportType.Cantilever:
                    return "Images\\support_ShemaConsol.png";

                default:
                    // Values without an image get an empty path.
                    return String.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
