/*
 * Turns a WPF visual, or a chart plotter, into image bytes. For a plain visual, the visual becomes
 * the content of a borderless, invisible window sized to the request. Showing and closing that
 * window lays the visual out before it is drawn into a RenderTargetBitmap and converted by the
 * shared converter. Every failure returns null instead of throwing.
 */
using BraveRex.Converters;
using BraveRex.ViewerDV2;
using System;

using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;

using EC2.Chart.Base;

namespace EC2RC.Helper
{
	class BitmapGenerator
	{
		Window mainWin;

		/// <summary>
		/// Static, so every instance shares one converter.
		/// </summary>
		internal static BitmapImageToByteArrayConverter ImageConverter = new BitmapImageToByteArrayConverter();

		public BitmapGenerator(Window a_mainWin = null)
		{
			mainWin = a_mainWin;
		}

		public byte[] GenerateBitmap(Visual a_visual, double width = 600.0, double height = 400.0, double dpiX = 96.0, double dpiY = 96.0, bool show = false)
		{
			if (a_visual == null)
				return null;

			try
			{
				var win = new Window();
				win.Owner = this.mainWin;

				win.WindowStyle = WindowStyle.None;
				win.AllowsTransparency = true;

				win.Background = null;

				//HIDE
				win.ShowInTaskbar = false;

				win.ResizeMode = ResizeMode.NoResize;

				win.ShowActivated = false;

				// Hidden visibility and zero opacity keep the window off screen even though Show
				// is called.
				win.Visibility = System.Windows.Visibility.Hidden;
				win.Opacity = 0.0;

				win.Width = width;
				win.Height = height;
				win.Content = a_visual;

				win.Focusable = false;

				// Shown, not as a dialog: nothing closes this hidden window, so ShowDialog would never return.
				win.Show();

				if ((a_visual as ViewerDV2) != null)
				{
					(a_visual as ViewerDV2).Render();
				}

				win.Close();

				// Pixel size truncates, e.g. width 600.7 and height 400.2 give a 600 by 400
				// bitmap.
				RenderTargetBitmap renderTarget = new RenderTargetBitmap((int)width, (int)height, dpiX, dpiY, PixelFormats.Default);

				renderTarget.Render(a_visual);

				byte[] result = ImageConverter.ConvertBack(renderTarget, typeof(byte[]), null, null) as byte[];

				return result;
			}
			catch (Exception ex)
			{
				ex = ex.GetBaseException();
				return null;
			}

		}

		public byte[] GenerateBitmap(ChartPlotterBase chatPlotter, double width = 600.0, double height = 400.0, double dpiX = 96.0, double dpiY = 96.0)
		{
			try
			{
				return chatPlotter.CreateScreenshotPNG(width, height);
			}
			catch (Exception ex)
			{
				ex = ex.GetBaseException();
				return null;
			}

		}
	}
}
