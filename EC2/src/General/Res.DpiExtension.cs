/*
 * Returns the reciprocal of the main window's horizontal device scale.
 */
using System.Windows;
using EC2;

namespace EC2.General
    {
    internal static class DpiExtension
        {
        public static double GetDpiFactor(this System.Windows.Media.Visual visual)
            {
            var matrix = PresentationSource.FromVisual(App.mainWindow).CompositionTarget.TransformToDevice;

            var scale = matrix.M11;

            // At 150% scaling M11 is 1.5, so the factor is about 0.667.
            var factor = 1.0 / scale;
            return factor;
            }
        }
    }
