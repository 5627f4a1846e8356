/*
 * Renders a visual to bitmap bytes at 96 DPI, puts them in the image store, and registers the
 * stored image under a replacement name.
 */
using System.Windows.Media;
using BraveRex.Reporting;

namespace EC2.Utils.Extensions
    {
    public static class StringReplacerExtensions
        {
        /// <summary>
        /// Without explicit sizes the capture is 600 by 400.
        /// </summary>
        public static void AddScreenshot(this StringReplacer replacer, string name, Visual target, double width = 600.0, double height = 400.0, bool fitViewportTo = false)
            {
            var ee = new EC2RC.Helper.BitmapGenerator(App.mainWindow);
            byte[] data = ee.GenerateBitmap(target, width, height, 96, 96);
            // The store's return value, not the raw bytes, is what gets tied to the name.
            replacer.AddReplacementImage(name, ImageStore.PutImage(data));
            }
        }
    }
