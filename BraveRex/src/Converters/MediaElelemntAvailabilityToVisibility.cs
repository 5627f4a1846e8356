/*
 * Shows an element only when the installed Windows Media Player is at least a required major
 * version. The bound value's text gives that version, and 10 is used when it is not an integer.
 * The converter works one way only.
 */
using System;
using System.Windows.Data;
using System.Diagnostics;
using System.IO;

namespace BraveRex.Converters
{
    public class MediaElelemntAvailabilityToVisibility : IValueConverter
    {
        public MediaElelemntAvailabilityToVisibility()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int mmVersion = 0;
            object retValue = null;
            bool parsed = Int32.TryParse(value.ToString(), out mmVersion);

            if (!parsed)
                mmVersion = 10;

            try
            {
                FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(
                    Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                        "Windows Media Player",
                        "wmplayer.exe"));

                // For example, if wmplayer.exe has major version 12 and 10 is required, 12 < 10 is
                // false, so the element is Visible.
                parsed = fileInfo.FileMajorPart < mmVersion;
                if (!parsed)
                {
                    retValue = System.Windows.Visibility.Visible;
                    return retValue;
                }
            }
            catch
            { }

            // This is reached when the player is too old or when reading its version info throws,
            // for instance because the file is absent.
            retValue = System.Windows.Visibility.Collapsed;
            return retValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
