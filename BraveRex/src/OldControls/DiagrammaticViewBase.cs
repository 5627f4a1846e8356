/*
 * Base control for views that show layered vector graphics inside a zoomable viewer. When the
 * template is applied it looks up the PART_ZoomViewer and PART_Panel elements. If the viewer is
 * absent it creates a ZoomViewer and adds it as an extra visual child; if the panel is absent it
 * creates a Grid as that viewer's content. The _ownsZoomViewer flag then makes the visual-child,
 * measure and arrange overrides count, size and place a self-created viewer. Concrete views supply
 * their rendered output through ToImage.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.Controls;
using BraveRex.OldControls.Primitives;
using BraveRex.Common;

namespace BraveRex.OldControls
{
	/// <summary>
	/// Represents a visual object that combines several layers into a vector graphic, such as for diagrammatic I/O.
	/// </summary>
	[TemplatePart(Name = ElementZoomViewer, Type = typeof(ZoomViewer))]
	[TemplatePart(Name = ElementPanel, Type = typeof(Panel))]
	public abstract class DiagrammaticViewBase : Control, IVisualisable
	{
		protected const string ElementZoomViewer = "PART_ZoomViewer";
		protected const string ElementPanel = "PART_Panel";

		#region Design Members

		protected Drawer _currentDrawer;
		protected ZoomViewer _zoomViewer;
		protected Panel _panel;
		private bool _ownsZoomViewer;

		#endregion

		#region Public Dependency Properties

		public static readonly DependencyProperty AnimationDurationProperty =
			DependencyProperty.Register("AnimationDuration", typeof(Duration), typeof(DiagrammaticViewBase),
				new UIPropertyMetadata(new Duration(TimeSpan.FromSeconds(0.5))));

		/// <summary>
		/// Assigned in the static constructor by adding this class as an owner of the ZoomViewer
		/// property, so both types share one property identifier.
		/// </summary>
		public static readonly DependencyProperty WheelZoomKeyProperty;

		#endregion

		#region Methods

		/// <summary>
		/// Each concrete view returns its own rendered picture as an ImageSource.
		/// </summary>
		public abstract ImageSource ToImage();

		#endregion

		#region Public Properties (Dependency)

		[Category("Appearance")]
		public Duration AnimationDuration
		{
			get { return (Duration)GetValue(AnimationDurationProperty); }
			set { SetValue(AnimationDurationProperty, value); }
		}

		public WheelZoomModifierKeys WheelZoomKey
		{
			get { return (WheelZoomModifierKeys)GetValue(WheelZoomKeyProperty); }
			set { SetValue(WheelZoomKeyProperty, value); }
		}

		#endregion

		static DiagrammaticViewBase()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DiagrammaticViewBase),
				new FrameworkPropertyMetadata(typeof(DiagrammaticViewBase)));

			WheelZoomKeyProperty = ZoomViewer.WheelZoomKeyProperty.AddOwner(typeof(DiagrammaticViewBase), new FrameworkPropertyMetadata(WheelZoomModifierKeys.None));
		}

		#region OnXXXXX and Methods

		/// <summary>
		/// Builds the visual tree of this control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// get the element by its name.
			_zoomViewer = GetTemplateChild(ElementZoomViewer) as ZoomViewer;

			if (_zoomViewer == null)
			{
				_zoomViewer = new ZoomViewer();
				_zoomViewer.SetBinding(ZoomViewer.WheelZoomKeyProperty, new Binding("WheelZoomKey"));
				this.AddVisualChild(_zoomViewer);
				_ownsZoomViewer = true;
			}

			_panel = GetTemplateChild(ElementPanel) as Panel;

			// A template panel is kept as is. Only when it is missing is a Grid created and set as
			// content of _zoomViewer, which may be the template's viewer or the self-created one.
			if (_panel != null)
				return;

			_panel = new Grid();
			_zoomViewer.Content = _panel;
		}

		protected override int VisualChildrenCount
		{
			get { return base.VisualChildrenCount + (_ownsZoomViewer ? 1 : 0); }
		}

		protected override Visual GetVisualChild(int index)
		{
			// The owned viewer sits after all template children: with one template child the count
			// is 2, and index 1 returns the viewer.
			if (_ownsZoomViewer && index == base.VisualChildrenCount)
				return _zoomViewer;
			return base.GetVisualChild(index);
		}

		protected override Size MeasureOverride(Size constraint)
		{
			Size size = base.MeasureOverride(constraint);
			if (!_ownsZoomViewer)
				return size;
			_zoomViewer.Measure(constraint);
			// Takes the larger extent on each axis; for example, a base of 100x40 and a viewer of
			// 80x60 give 100x60.
			return new Size(Math.Max(size.Width, _zoomViewer.DesiredSize.Width), Math.Max(size.Height, _zoomViewer.DesiredSize.Height));
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			Size size = base.ArrangeOverride(arrangeBounds);
			if (_ownsZoomViewer)
				_zoomViewer.Arrange(new Rect(arrangeBounds));
			return size;
		}

		#endregion
	}
}
