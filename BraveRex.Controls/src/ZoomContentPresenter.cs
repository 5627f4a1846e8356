using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace BraveRex.Controls
{
	/// <summary>
	/// The scrolling host that <see cref="ZoomScrollViewer"/> puts in its template when the
	/// template's presenter cannot scroll: it measures the content at its full (zoomed) size and
	/// shows the part under the current offsets.
	/// </summary>
	public class ZoomContentPresenter : ContentPresenter, IScrollInfo
	{
		/// <summary>
		/// Each line step moves the offset by 16 units and each wheel step by 48, in the same units
		/// as the extent.
		/// </summary>
		private const double LineSize = 16;
		private const double WheelSize = 48;

		private Size extent;
		private Size viewport;
		private Point offset;

		public ZoomContentPresenter() {
			// The child is arranged at negative offsets and may be larger than this presenter, so
			// without clipping it would draw outside the view.
			ClipToBounds = true;
		}

		public bool CanVerticallyScroll { get; set; }
		public bool CanHorizontallyScroll { get; set; }
		public double ExtentWidth { get { return extent.Width; } }
		public double ExtentHeight { get { return extent.Height; } }
		public double ViewportWidth { get { return viewport.Width; } }
		public double ViewportHeight { get { return viewport.Height; } }
		public double HorizontalOffset { get { return offset.X; } }
		public double VerticalOffset { get { return offset.Y; } }
		public ScrollViewer ScrollOwner { get; set; }

		protected override Size MeasureOverride(Size constraint) {
			// An infinite constraint makes the child report its full size, including any
			// LayoutTransform, and that size becomes the extent.
			base.MeasureOverride(new Size(double.PositiveInfinity, double.PositiveInfinity));
			var child = VisualTreeHelper.GetChildrenCount(this) > 0 ? VisualTreeHelper.GetChild(this, 0) as UIElement : null;
			var desired = child != null ? child.DesiredSize : new Size();
			Update(desired, constraint);
			// The presenter asks for no more than the constraint; the rest of the content is
			// reached by scrolling.
			return new Size(Math.Min(desired.Width, constraint.Width), Math.Min(desired.Height, constraint.Height));
		}

		protected override Size ArrangeOverride(Size arrangeSize) {
			// The final size becomes the viewport, and the offsets are clamped again to it.
			Update(extent, arrangeSize);
			var child = VisualTreeHelper.GetChildrenCount(this) > 0 ? VisualTreeHelper.GetChild(this, 0) as UIElement : null;
			if (child != null)
				child.Arrange(new Rect(new Point(-offset.X, -offset.Y), child.DesiredSize));
			return arrangeSize;
		}

		/// <summary>
		/// Stores the new extent and viewport, keeps the offsets inside them and tells the owner.
		/// </summary>
		private void Update(Size newExtent, Size newViewport) {
			// With an unbounded size the viewport is taken to equal the extent, so the offset
			// range is zero and nothing scrolls.
			if (double.IsInfinity(newViewport.Width) || double.IsInfinity(newViewport.Height))
				newViewport = newExtent;
			extent = newExtent;
			viewport = newViewport;
			SetOffset(offset.X, offset.Y);
		}

		private void SetOffset(double x, double y) {
			// Max is applied after Min, so content smaller than the view pins the offset at 0:
			// extent 500 and viewport 200 allow 0..300, while extent 100 gives -100, which becomes
			// 0.
			var clamped = new Point(
				Math.Max(0, Math.Min(x, extent.Width - viewport.Width)),
				Math.Max(0, Math.Min(y, extent.Height - viewport.Height)));
			if (clamped != offset) {
				offset = clamped;
				InvalidateArrange();
			}
			// The owner is told even when the offsets stay the same, because Update may have
			// changed the extent or the viewport.
			if (ScrollOwner != null)
				ScrollOwner.InvalidateScrollInfo();
		}

		public void SetHorizontalOffset(double value) { SetOffset(value, offset.Y); }
		public void SetVerticalOffset(double value) { SetOffset(offset.X, value); }
		public void LineUp() { SetVerticalOffset(offset.Y - LineSize); }
		public void LineDown() { SetVerticalOffset(offset.Y + LineSize); }
		public void LineLeft() { SetHorizontalOffset(offset.X - LineSize); }
		public void LineRight() { SetHorizontalOffset(offset.X + LineSize); }
		public void PageUp() { SetVerticalOffset(offset.Y - viewport.Height); }
		public void PageDown() { SetVerticalOffset(offset.Y + viewport.Height); }
		public void PageLeft() { SetHorizontalOffset(offset.X - viewport.Width); }
		public void PageRight() { SetHorizontalOffset(offset.X + viewport.Width); }
		public void MouseWheelUp() { SetVerticalOffset(offset.Y - WheelSize); }
		public void MouseWheelDown() { SetVerticalOffset(offset.Y + WheelSize); }
		public void MouseWheelLeft() { SetHorizontalOffset(offset.X - WheelSize); }
		public void MouseWheelRight() { SetHorizontalOffset(offset.X + WheelSize); }

		public Rect MakeVisible(Visual visual, Rect rectangle) {
			// The rectangle's top-left corner becomes the new offset, clamped to the range, and
			// the rectangle is returned unchanged.
			SetOffset(rectangle.X, rectangle.Y);
			return rectangle;
		}
	}
}
