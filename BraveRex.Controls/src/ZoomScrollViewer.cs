using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace BraveRex.Controls {
	/// <summary>
	/// An extended ScrollViewer that can manage zoom state.
	/// </summary>
	/// <remarks>
	/// Due to the design of WPF, there is no way to modify just the scaling
	/// of a single visual's transform - WPF transforms combine upward - and
	/// this makes it difficult to implement a "zoomable" control. The approach
	/// taken here is to have an internal ContentPresenter that can then be
	/// zoomed.
	/// </remarks>
	[DefaultEvent("ZoomChanged"), DefaultProperty("Zoom")]
	public class ZoomScrollViewer : CustomKeyScrollViewer {
		#region Private Constants

		private const string ScrollContentPresenterTemplateName = "PART_ScrollContentPresenter";
		private const string ZoomInCommandName = "ZoomInCommand";
		private const string ZoomOutCommandName = "ZoomOutCommand";
		private const string ZoomToActualCommandName = "ZoomToActualCommand";
		private const string ZoomToFillCommandName = "ZoomToFillCommand";
		private const string MouseWheelUpCommandName = "MouseWheelUpCommand";
		private const string MouseWheelDownCommandName = "MouseWheelDownCommand";

		private const double DefaultMinimum = 0.001;
		private const double DefaultZoom = 1.0;
		private const double DefaultMaximum = 1000.0;
		private const double DefaultSmallChange = 0.01;
		private const double DefaultLargeChange = 0.1;

		#endregion

		#region Private Fields

		private ContentPresenter pnlElement;
		private bool zooming = false;

		// backing store for the ZoomChanged event.
		private System.Windows.DependencyPropertyChangedEventHandler _zoomChangedHandler;

		private static RoutedCommand _zoomInCommand;
		private static RoutedCommand _zoomOutCommand;
		private static RoutedCommand _zoomToFillCommand;
		private static RoutedCommand _zoomToActualCommand;

		// for custom panning behavior
		private bool captured = false;
		private Point startPoint;
		private Point currentPoint;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the Zoom value has changed.
		/// </summary>
		public event System.Windows.DependencyPropertyChangedEventHandler ZoomChanged {
			add { _zoomChangedHandler += value; }
			remove { _zoomChangedHandler -= value; }
		}

		#endregion

		#region Dependency Properties

		/// <summary>
		/// Zoom Dependency Property.
		/// </summary>
		public static readonly DependencyProperty ZoomProperty =
			DependencyProperty.Register("Zoom", typeof(double), typeof(ZoomScrollViewer),
				new FrameworkPropertyMetadata(DefaultZoom, new PropertyChangedCallback(OnZoomPropertyChanged), new CoerceValueCallback(OnCoerceZoomPropertyCallback)));

		/// <summary>
		/// Gets or sets the zoom factor, limited by <see cref="ZoomScrollViewer.Minimum"/> and <see cref="ZoomScrollViewer.Maximum"/>.
		/// </summary>
		public double Zoom {
			get { return (double)GetValue(ZoomProperty); }
			set { SetValue(ZoomProperty, value); }
		}

		/// <summary>
		/// ZoomMode Dependency Property.
		/// </summary>
		public static readonly DependencyProperty ZoomModeProperty =
			DependencyProperty.Register("ZoomMode", typeof(ZoomMode), typeof(ZoomScrollViewer),
				new FrameworkPropertyMetadata(ZoomMode.ActualSize, new PropertyChangedCallback(OnZoomModePropertyChanged)));

		#region Minimum Dependency Property

		/// <summary>
		/// MinimumProperty Dependency Property.
		/// </summary>
		public static readonly DependencyProperty MinimumProperty =
			DependencyProperty.Register("Minimum", typeof(double), typeof(ZoomScrollViewer),
				new FrameworkPropertyMetadata(DefaultMinimum, new PropertyChangedCallback(OnMinimumPropertyChanged), new CoerceValueCallback(OnCoerceMinimumPropertyChanged)));

		/// <summary>
		/// Gets or sets the lower limit of <see cref="ZoomScrollViewer.Zoom"/>
		/// </summary>
		public double Minimum {
			get { return (double)GetValue(MinimumProperty); }
			set { SetValue(MinimumProperty, value); }
		}
		#endregion

		#region Maximum Dependency Property

		/// <summary>
		/// MaximumProperty Dependency Property.
		/// </summary>
		public static readonly DependencyProperty MaximumProperty =
			DependencyProperty.Register("Maximum", typeof(double), typeof(ZoomScrollViewer),
				new FrameworkPropertyMetadata(DefaultMaximum, new PropertyChangedCallback(OnMaximumPropertyChanged), new CoerceValueCallback(OnCoerceMaximumPropertyChanged)));

		/// <summary>
		/// Gets or sets the upper limit of <see cref="ZoomScrollViewer.Zoom"/>
		/// </summary>
		public double Maximum {
			get { return (double)GetValue(MaximumProperty); }
			set { SetValue(MaximumProperty, value); }
		}
		#endregion

		#region SmallChange Dependency Property

		/// <summary>
		/// SmallChangeProperty Dependency Property.
		/// </summary>
		public static readonly DependencyProperty SmallChangeProperty =
			DependencyProperty.Register("SmallChange", typeof(double), typeof(ZoomScrollViewer),
				new FrameworkPropertyMetadata(DefaultSmallChange, new PropertyChangedCallback(OnSmallChangePropertyChanged), new CoerceValueCallback(OnCoerceSmallChangeCallback)));

		/// <summary>
		/// SmallChange is not used by the ZoomScrollViewer.
		/// </summary>
		public double SmallChange {
			get { return (double)GetValue(SmallChangeProperty); }
			set { SetValue(SmallChangeProperty, value); }
		}
		#endregion

		#region LargeChange Dependency Property

		/// <summary>
		/// LargeChangeProperty Dependency Property.
		/// </summary>
		public static readonly DependencyProperty LargeChangeProperty =
			DependencyProperty.Register("LargeChange", typeof(double), typeof(ZoomScrollViewer),
				new FrameworkPropertyMetadata(DefaultLargeChange, new PropertyChangedCallback(OnLargeChangePropertyChanged), new CoerceValueCallback(OnCoerceLargeChangeCallback)));

		/// <summary>
		/// LargeChange is somewhat the counterpart of the ScrollViewer.ScrollPageUp and .ScrollPageDown,
		/// but is used for the Zoom property. LargeChange is specified as percentage of the Zoom.
		/// </summary>
		public double LargeChange {
			get { return (double)GetValue(LargeChangeProperty); }
			set { SetValue(LargeChangeProperty, value); }
		}
		#endregion

		#region WheelZoomModifier Dependency Property

		/// <summary>
		/// WheelZoomModifierProperty Dependency Property.
		/// </summary>
		public static readonly DependencyProperty WheelZoomModifierProperty =
			DependencyProperty.Register("WheelZoomModifier", typeof(ModifierKeys), typeof(ZoomScrollViewer),
				new FrameworkPropertyMetadata(ModifierKeys.Control, new PropertyChangedCallback(OnWheelZoomModifierChanged)));
		#endregion

		#endregion

		#region DependencyProperty Callbacks

		/// <summary>
		/// Resolve the minimum and maximum zoom scale
		/// </summary>
		protected virtual double OnCoerceZoom(double value) {
			// Maximum is applied before Minimum, so if both limits ever clash the Minimum wins.
			return (double)value.AtMost(Maximum).AtLeast(Minimum);
		}

		/// <summary>
		/// Forward a Zoom change to the instance.
		/// </summary>
		private static void OnZoomPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			ZoomScrollViewer scroller = sender as ZoomScrollViewer;
			if (scroller != null) scroller.OnZoomChanged((double)e.OldValue, (double)e.NewValue);
		}

		private static object OnCoerceZoomPropertyCallback(DependencyObject e, object value) {
			ZoomScrollViewer scroller = e as ZoomScrollViewer;
			if (scroller != null) return scroller.OnCoerceZoom((double)value);
			else return value;
		}

		protected virtual void OnZoomChanged(double oldValue, double newValue) {
			// The flag set by wheel zooming is only cleared here; nothing else reads it.
			if (zooming) {
				zooming = false;
			}
			ZoomInternal(oldValue, newValue);
			// Raised after coercion, so handlers see the clamped value, not the requested one.
			if (_zoomChangedHandler != null) {
				// The event reuses DependencyPropertyChangedEventArgs so subscribers get
				// ZoomProperty along with the old and new values.
				var arg = new DependencyPropertyChangedEventArgs(ZoomProperty, oldValue, newValue);
				_zoomChangedHandler(this, arg);
			}
		}

		#region ZoomMode

		/// <summary>
		/// Get or set a dependency property for setting automatic zooming behaviour.
		/// </summary>
		[Category("Behavior"), Bindable(true)]
		public ZoomMode ZoomMode {
			get { return (ZoomMode)GetValue(ZoomModeProperty); }
			set { SetValue(ZoomModeProperty, value); }
		}
		private static void OnZoomModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			ZoomScrollViewer scroller = sender as ZoomScrollViewer;
			if (scroller != null) scroller.OnZoomModeChanged((ZoomMode)e.OldValue, (ZoomMode)e.NewValue);
		}
		protected virtual void OnZoomModeChanged(ZoomMode oldValue, ZoomMode newValue) {
			UpdateZoomByMode(newValue);
		}
		#endregion

		#region Minimum Dependency Property Callbacks

		/// <summary>
		/// Keep the minimum between double.Epsilon and Maximum
		/// </summary>
		protected virtual double OnCoerceMinimum(double value) {
			// Epsilon keeps the minimum above zero, so a zoom out can never reach zero or a
			// negative scale.
			return (double)value
				.AtLeast(double.Epsilon)
				.AtMost(this.Maximum);
		}

		/// <summary>
		/// Forward a Minimum change to the instance.
		/// </summary>
		private static void OnMinimumPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			ZoomScrollViewer scroller = sender as ZoomScrollViewer;
			if (scroller != null) scroller.OnMinimumChanged((double)e.OldValue, (double)e.NewValue);
		}

		private static object OnCoerceMinimumPropertyChanged(DependencyObject e, object value) {
			ZoomScrollViewer scroller = e as ZoomScrollViewer;
			if (scroller != null) return scroller.OnCoerceMinimum((double)value);
			else return value;
		}

		/// <summary>
		/// Update the Zoom value; make sure it is between Minimum and Maximum
		/// </summary>
		protected virtual void OnMinimumChanged(double oldValue, double newValue) {
			// Zoom is coerced again so it stays inside the new limits without being set by the
			// caller.
			this.CoerceValue(ZoomProperty);
		}

		#endregion

		#region Maximum Dependency Property Callbacks

		/// <summary>
		/// Keep the maximum between Minimum and double.MaxValue
		/// </summary>
		protected virtual double OnCoerceMaximum(double value) {
			// Limited from below by Minimum so the range never inverts.
			return (double)value
				.AtMost(double.MaxValue)
				.AtLeast(Minimum);
		}

		/// <summary>
		/// Forward a Maximum change to the instance.
		/// </summary>
		private static void OnMaximumPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			ZoomScrollViewer scroller = sender as ZoomScrollViewer;
			if (scroller != null) scroller.OnMaximumChanged((double)e.OldValue, (double)e.NewValue);
		}

		private static object OnCoerceMaximumPropertyChanged(DependencyObject e, object value) {
			ZoomScrollViewer scroller = e as ZoomScrollViewer;
			if (scroller != null) return scroller.OnCoerceMaximum((double)value);
			else return value;
		}

		/// <summary>
		/// Update the Zoom value; make sure it is between Minimum and Maximum
		/// </summary>
		protected virtual void OnMaximumChanged(double oldValue, double newValue) {
			// Same as for Minimum: re-clamp Zoom to the new limits.
			this.CoerceValue(ZoomProperty);
		}

		#endregion

		#region SmallChange Dependency Property Callbacks

		/// <summary>
		/// Resolve the small-change value
		/// </summary>
		protected virtual double OnCoerceSmallChange(double value) {
			return value;
		}

		/// <summary>
		/// Forward a SmallChange change to the instance.
		/// </summary>
		private static void OnSmallChangePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			ZoomScrollViewer scroller = sender as ZoomScrollViewer;
			if (scroller != null) scroller.OnSmallChangeChanged((double)e.OldValue, (double)e.NewValue);
		}

		private static object OnCoerceSmallChangeCallback(DependencyObject e, object value) {
			ZoomScrollViewer scroller = e as ZoomScrollViewer;
			if (scroller != null) return scroller.OnCoerceSmallChange((double)value);
			else return value;
		}

		protected virtual void OnSmallChangeChanged(double oldValue, double newValue) {
		}

		#endregion

		#region LargeChange Dependency Property Callbacks

		/// <summary>
		/// Resolve the large-change value
		/// </summary>
		protected virtual double OnCoerceLargeChange(double value) {
			return value;
		}

		/// <summary>
		/// Forward a LargeChange change to the instance.
		/// </summary>
		private static void OnLargeChangePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			ZoomScrollViewer scroller = sender as ZoomScrollViewer;
			if (scroller != null) scroller.OnLargeChangeChanged((double)e.OldValue, (double)e.NewValue);
		}

		private static object OnCoerceLargeChangeCallback(DependencyObject e, object value) {
			ZoomScrollViewer scroller = e as ZoomScrollViewer;
			if (scroller != null) return scroller.OnCoerceLargeChange((double)value);
			else return value;
		}

		protected virtual void OnLargeChangeChanged(double oldValue, double newValue) {
		}

		#endregion

		#region WheelZoomModifier Dependency Property Callbacks
		protected virtual void OnWheelZoomModifierChanged(ModifierKeys oldValue, ModifierKeys newValue) {
		}
		private static void OnWheelZoomModifierChanged(DependencyObject e, DependencyPropertyChangedEventArgs args) {
			var source = e as ZoomScrollViewer;
			if (source != null) source.OnWheelZoomModifierChanged((ModifierKeys)args.OldValue, (ModifierKeys)args.NewValue);
		}

		/// <summary>
		/// Gets or sets the modifier keys that make the mouse wheel zoom.
		/// </summary>
		[Bindable(true), Category("Behavior")]
		public ModifierKeys WheelZoomModifier {
			get { return (ModifierKeys)GetValue(WheelZoomModifierProperty); }
			set { SetValue(WheelZoomModifierProperty, value); }
		}
		#endregion

		#endregion

		#region Commands

		/// <summary>Gets the command to increase the Zoom value.</summary>
		/// <value>A <see cref="RoutedCommand"/> instance initialized for increasing the Zoom value.</value>
		public static RoutedCommand ZoomInCommand { get { return _zoomInCommand; } }

		/// <summary>Gets the command to decrease the Zoom value.</summary>
		/// <value>A <see cref="RoutedCommand"/> instance initialized for decreasing the Zoom value.</value>
		public static RoutedCommand ZoomOutCommand { get { return _zoomOutCommand; } }

		/// <summary>Gets the command to zoom to fill.</summary>
		/// <value>A <see cref="RoutedCommand"/> instance initialized for zooming to fill.</value>
		public static RoutedCommand ZoomToFillCommand { get { return _zoomToFillCommand; } }

		/// <summary>Gets the command to zoom to the actual size.</summary>
		/// <value>A <see cref="RoutedCommand"/> instance initialized for zooming to the actual size.</value>
		public static RoutedCommand ZoomToActualCommand { get { return _zoomToActualCommand; } }

		/// <summary>
		/// Zoom in
		/// </summary>
		protected virtual void OnZoomIn() {
			// LargeChange is a fraction of the current zoom: with 0.1, zoom 2.0 becomes 2.2. The
			// result is still coerced into Minimum..Maximum.
			Zoom *= 1 + LargeChange;
		}

		/// <summary>
		/// Zoom out
		/// </summary>
		protected virtual void OnZoomOut() {
			// Division by the same factor undoes a zoom in exactly: 2.2 / 1.1 = 2.0. A LargeChange
			// of -1 would divide by zero; coercion then clamps the infinite result to Maximum.
			Zoom /= 1 + LargeChange;
		}

		/// <summary>
		/// (zoom = 1)
		/// </summary>
		protected virtual void OnZoomToActual() {
			Zoom = 1.0;
		}

		/// <summary>
		/// fill the screen
		/// </summary>
		protected virtual void OnZoomToFill() {
			// The zoom at which the whole content fits the viewport; the content's actual size is
			// its size before the zoom's transform. Nothing changes before the first layout.
			var content = Content as FrameworkElement;
			if (content == null || content.ActualWidth <= 0 || content.ActualHeight <= 0 || ViewportWidth <= 0 || ViewportHeight <= 0) return;
			Zoom = Math.Min(ViewportWidth / content.ActualWidth, ViewportHeight / content.ActualHeight);
		}

		/// <summary>
		/// Zoom in
		/// </summary>
		public void ZoomIn() {
			OnZoomIn();
		}

		/// <summary>
		/// Zoom out
		/// </summary>
		public void ZoomOut() {
			OnZoomOut();
		}

		/// <summary>
		/// Zoom to the actual size
		/// </summary>
		public void ZoomToActual() {
			OnZoomToActual();
		}

		/// <summary>
		/// Zoom to fill
		/// </summary>
		public void ZoomToFill() {
			OnZoomToFill();
		}

		/// <summary>
		/// Reset the zoom according to the zoom mode
		/// </summary>
		public void ResetZoom() {
			OnResetZoom();
		}

		private static void RegisterCommands() {

			_zoomInCommand = new RoutedCommand(ZoomInCommandName, typeof(ZoomScrollViewer));
			CommandManager.RegisterClassCommandBinding(typeof(ZoomScrollViewer),
				new CommandBinding(_zoomInCommand, (sender, e) => ((ZoomScrollViewer)sender).OnZoomIn()));
			// Key.Add and Key.Subtract are the numeric-keypad plus and minus keys.
			CommandManager.RegisterClassInputBinding(typeof(ZoomScrollViewer), new InputBinding(_zoomInCommand, new KeyGesture(Key.Add)));

			_zoomOutCommand = new RoutedCommand(ZoomOutCommandName, typeof(ZoomScrollViewer));
			CommandManager.RegisterClassCommandBinding(typeof(ZoomScrollViewer),
				new CommandBinding(_zoomOutCommand, (sender, e) => ((ZoomScrollViewer)sender).OnZoomOut()));
			CommandManager.RegisterClassInputBinding(typeof(ZoomScrollViewer), new InputBinding(_zoomOutCommand, new KeyGesture(Key.Subtract)));

			_zoomToActualCommand = new RoutedCommand(ZoomToActualCommandName, typeof(ZoomScrollViewer));
			CommandManager.RegisterClassCommandBinding(typeof(ZoomScrollViewer),
				new CommandBinding(_zoomToActualCommand, (sender, e) => ((ZoomScrollViewer)sender).OnZoomToActual()));
			// Ctrl with the Zoom key or Ctrl+middle-click gives actual size; the same gestures
			// without Ctrl give fill below.
			CommandManager.RegisterClassInputBinding(typeof(ZoomScrollViewer), new InputBinding(_zoomToActualCommand, new KeyGesture(Key.Zoom, ModifierKeys.Control)));
			CommandManager.RegisterClassInputBinding(typeof(ZoomScrollViewer), new InputBinding(_zoomToActualCommand, new MouseGesture(MouseAction.MiddleClick, ModifierKeys.Control)));

			_zoomToFillCommand = new RoutedCommand(ZoomToFillCommandName, typeof(ZoomScrollViewer));
			CommandManager.RegisterClassCommandBinding(typeof(ZoomScrollViewer),
				new CommandBinding(_zoomToFillCommand, (sender, e) => ((ZoomScrollViewer)sender).OnZoomToFill()));
			CommandManager.RegisterClassInputBinding(typeof(ZoomScrollViewer), new InputBinding(_zoomToFillCommand, new KeyGesture(Key.Zoom)));
			CommandManager.RegisterClassInputBinding(typeof(ZoomScrollViewer), new InputBinding(_zoomToFillCommand, new MouseGesture(MouseAction.MiddleClick)));
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Commands and class bindings are registered once per type in the static constructor, not
		/// per instance.
		/// </summary>
		static ZoomScrollViewer() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof (ZoomScrollViewer),
				new FrameworkPropertyMetadata(typeof (ZoomScrollViewer)));


			RegisterCommands();
		}

		public ZoomScrollViewer() {
			// Panning: a left press on the viewer's own area starts it, moves drag the content and
			// the release ends it, also when the content has handled the mouse event.
			AddHandler(MouseDownEvent, new MouseButtonEventHandler(OnMouseDown), true);
			AddHandler(MouseUpEvent, new MouseButtonEventHandler(OnMouseUp), true);
			AddHandler(MouseMoveEvent, new MouseEventHandler(OnMouseMove), true);
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();

			// grab the internally created content host so we can scale it using zoom
			pnlElement = GetTemplateChild(ScrollContentPresenterTemplateName) as ContentPresenter;
			// The template presenter is used directly only if it already implements IScrollInfo;
			// otherwise it is replaced below.
			ScrollInfo = pnlElement as IScrollInfo;

			// Fallback: a ZoomContentPresenter is put in the visual tree in place of the
			// template's presenter, so ScrollInfo is set after this block.
			if (ScrollInfo == null) {

				if (pnlElement != null) {
					// remove the panel template that was created
					RemoveVisualChild(pnlElement);
				}

				// replace it with one that we can control the scaling for
				pnlElement = new ZoomContentPresenter();

				AddVisualChild(pnlElement);
				ScrollInfo = pnlElement as IScrollInfo;

			}

			// The scroll host must know its owner so offset and extent changes reach this viewer's
			// scroll bars.
			ScrollInfo.ScrollOwner = this;
		}

		#endregion

		#region Mouse and Selection

		/// <summary>
		/// Left-double-click resets the zoom, right-double-click zooms to the actual size.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
			// don't handle double-clicks on our own template parts
			var element = e.OriginalSource as FrameworkElement;
			// Walks up templated parents that share this viewer's DataContext; reaching this
			// viewer means the click came from its own template parts (scroll bars and the like),
			// which are left alone.
			while (element != null && element.DataContext == this.DataContext) {
				element = element.TemplatedParent as FrameworkElement;
				if (element == this) {
					return;
				}
			}

			// The left button resets zoom by mode and the right button goes to actual size; both
			// return to the top-left corner.
			if (Mouse.LeftButton == MouseButtonState.Pressed) {
				OnResetZoom();
				ScrollToVerticalOffset(0);
				ScrollToHorizontalOffset(0);
				e.Handled = true;
				return;
			}

			if (Mouse.RightButton == MouseButtonState.Pressed) {
				ZoomToActual();
				ScrollToVerticalOffset(0);
				ScrollToHorizontalOffset(0);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Start of a left-mouse button pan.
		/// </summary>
		protected void OnMouseDown(object sender, RoutedEventArgs e) {
			if (Mouse.LeftButton != MouseButtonState.Pressed) return;

			// don't handle internal element
			var element = e.OriginalSource as FrameworkElement;
			// Same template-part test as the double-click handler, so a press on a scroll bar does
			// not start a pan.
			while (element != null && element.DataContext == this.DataContext) {
				element = element.TemplatedParent as FrameworkElement;
				if (element == this) {
					return;
				}
			}

			captured = true;
			// Position is taken relative to the content presenter, the same element later
			// captured, so start and current points share one coordinate space.
			startPoint = Mouse.GetPosition(this.pnlElement);
		}

		/// <summary>
		/// After left-mouse button pan.
		/// </summary>
		protected void OnMouseUp(object sender, RoutedEventArgs e) {
			// Cleanup runs only once the left button is really up, and only when a pan was
			// started, so the cursor set while panning is cleared exactly once.
			if (Mouse.LeftButton == MouseButtonState.Released) {
				if (captured) {
					captured = false;
					Mouse.Capture(null);
					// ClearValue rather than assigning a cursor, so any cursor set by a style or
					// the user takes effect again.
					ClearValue(Control.CursorProperty);
				}
			}
		}

		/// <summary>
		/// For mouse panning behaviour with left-button pan.
		/// </summary>
		protected void OnMouseMove(object sender, RoutedEventArgs e) {
			if (captured) {
				// Only events whose Source is this viewer pan; moves routed from child elements
				// are ignored while captured.
				if (e.Source != this) return;

				currentPoint = Mouse.GetPosition(this.pnlElement);

				// start dragging the content around
				if (!startPoint.Equals(currentPoint) && Mouse.Captured == null) {
					this.Cursor = Cursors.ScrollAll;
					Mouse.Capture(pnlElement);
				}

				// Drag delta is start minus current, so moving the mouse right scrolls content
				// left; e.g. start (100,50), current (110,45) gives (-10,5) added to the current
				// offsets. startPoint is then reset so each move applies only the step since the
				// last move.
				var v = startPoint - currentPoint;
				v.X += ScrollInfo.HorizontalOffset;
				v.Y += ScrollInfo.VerticalOffset;
				ScrollInfo.SetHorizontalOffset(v.X);
				ScrollInfo.SetVerticalOffset(v.Y);
				startPoint = currentPoint;
			}
		}
		#endregion

		#region Keyboard Navigation
		
		/// <summary>
		/// Handle some custom behaviour key-down for scrolling.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			if (e.Handled) {
				return;
			}

			// leave the keys to a templated parent control
			var parent = TemplatedParent as Control;
			if (parent != null) {
				return;
			}

			HandleScrollKey(e);
		}

		internal void HandleScrollKey(KeyEventArgs e) {
			// Any Alt combination is left alone so menu access keys keep working.
			if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) != 0) {
				return;
			}

			// In right-to-left layout the horizontal arrows are swapped, so Left still moves
			// toward the visual left.
			bool isRightToLeft = (FlowDirection == FlowDirection.RightToLeft);
			switch (e.Key) {
					//taken from System.Windows.Controls.ScrollViewer 
				case Key.PageUp:
					PageUp();
					e.Handled = true;
					break;
				case Key.PageDown:
					PageDown();
					e.Handled = true;
					break;
				case Key.Left:
					if (isRightToLeft) {
						LineRight();
					}
					else {
						LineLeft();
					}
					e.Handled = true;
					break;
				case Key.Right:
					if (isRightToLeft) {
						LineLeft();
					}
					else {
						LineRight();
					}
					e.Handled = true;
					break;
				case Key.Up:
					LineUp();
					e.Handled = true;
					break;
				case Key.Down:
					LineDown();
					e.Handled = true;
					break;
				// Home resets zoom by the current ZoomMode and scrolls back to the top-left
				// corner.
				case Key.Home:
					OnResetZoom();
					ScrollToVerticalOffset(0);
					ScrollToHorizontalOffset(0);
					e.Handled = true;
					break;

				// Unhandled keys return without setting Handled, so they keep routing.
				default:
					return;
			}
		}
				
		#endregion

		#region Mouse Wheel Event Handling

		protected override void OnMouseWheel(MouseWheelEventArgs e) {
			if (e.Handled) return;
			if (e.Source != this) return;
			if (ScrollInfo == null) return;

			var modifiers = Keyboard.Modifiers;

			// A delta of zero counts as upward movement.
			if (e.Delta >= 0) {
				// Modifiers must match exactly: Ctrl+Shift does not match a modifier of Ctrl
				// alone.
				if (modifiers == WheelZoomModifier) {
					// Zoom by mouse wheel.
					zooming = true;
					OnZoomIn();
				}
				else if (modifiers == VerticalScrollModifier) {
					ScrollInfo.MouseWheelUp();
				}
				else if (modifiers == HorisontalScrollModifier) {
					ScrollInfo.MouseWheelRight();
				}
				else {
					// Returning leaves the event unhandled, so with no match the wheel does
					// nothing here.
					return;
				}
			}
			else {
				if (modifiers == WheelZoomModifier) {
					// Zoom by mouse wheel.
					zooming = true;
					OnZoomOut();
				}
				else if (modifiers == VerticalScrollModifier) {
					ScrollInfo.MouseWheelDown();
				}
				else if (modifiers == HorisontalScrollModifier) {
					ScrollInfo.MouseWheelLeft();
				}
				else {
					return;
				}
			}

			// prevent scroll from happening
			e.Handled = true;
		}

		#endregion

		#region Private Methods

		private void ZoomInternal(double oldZoom, double newZoom) {
			// The content is scaled through its layout, so the extent and the scroll bars follow;
			// the point at the centre of the view stays there.
			var content = Content as FrameworkElement;
			if (content == null) return;
			content.LayoutTransform = new ScaleTransform(newZoom, newZoom);
			if (ScrollInfo == null || oldZoom <= 0) return;
			double factor = newZoom / oldZoom;
			double centerX = (ScrollInfo.HorizontalOffset + ScrollInfo.ViewportWidth / 2) * factor;
			double centerY = (ScrollInfo.VerticalOffset + ScrollInfo.ViewportHeight / 2) * factor;
			UpdateLayout();
			ScrollInfo.SetHorizontalOffset(centerX - ScrollInfo.ViewportWidth / 2);
			ScrollInfo.SetVerticalOffset(centerY - ScrollInfo.ViewportHeight / 2);
		}

		/// <summary>
		/// ZoomMode values other than ActualSize and FillSize leave the zoom unchanged.
		/// </summary>
		protected void UpdateZoomByMode(ZoomMode newValue) {
			// zoom in or out automatically based on zoom mode.
			switch (newValue) {
				case ZoomMode.ActualSize:
					OnZoomToActual();
					break;
				case ZoomMode.FillSize:
					OnZoomToFill();
					break;
			}
		}

		/// <summary>
		/// Reset the zoom according to the current zoom mode.
		/// </summary>
		protected virtual void OnResetZoom() {
			UpdateZoomByMode(this.ZoomMode);
         }

		#endregion
	}
}
