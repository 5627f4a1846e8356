/*
 * Hosts a pannable, zoomable 2D model view in which one model unit spans viewportUnit times Zoom
 * pixels, with the Y axis pointing up from the presenter's bottom edge. Mouse, wheel and keyboard
 * input change TranslateX, TranslateY and Zoom, then call Render. Render works out the visible
 * model rectangle, draws the rulers and axis grid from shared tick lists, and re-renders every
 * layer. Pointer positions are turned into raw and grid-snapped model coordinates and passed to
 * every LayerInteractive layer together with the active tool. A per-frame handler measures FPS and
 * drives IRefreshable layers roughly every 100 ms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Host;


namespace BraveRex.ViewerDV2 {
	[ContentProperty("Layers")]
	public partial class ViewerDV2 : UserControl, INotifyPropertyChanged {
		public const string Version = "v0.95 Emily";

		/// <summary>
		/// Zoom multiplies this value, so at the default zoom of 2 one model unit covers 200
		/// pixels; every model-to-pixel conversion below uses the product viewportUnit * Zoom.
		/// </summary>
		protected double viewportUnit = 100d;  // Size of model viewport (100% zoom)

		protected double minZoom = .1d;       // 10%
		protected double maxZoom = 27d;       // 2700%
		protected double defaultZoom = 2;     // 200%
		protected double defaultMargin = 35d; // outer margin in pixels

		protected double mouseWheelSpeed = .0025d;

		protected double keyboardArrowsSpeed = 7d;

		#region Viewer Parameters

		/// <summary>
		/// NaN means Zoom has never been set, so the Zoom getter falls back to DefaultZoom until
		/// the first assignment.
		/// </summary>
		protected double zoom = double.NaN;
		public double MinZoom {
			get { return minZoom; }
			// A value above MaxZoom is ignored, yet the change notification is still raised, so
			// bound editors read back the unchanged value.
			set {
				if (value <= MaxZoom)
					minZoom = value;
				OnPropertyChanged("MinZoom");
			}
		}

		public double MaxZoom {
			get { return maxZoom; }
			set {
				if (value >= MinZoom)
					maxZoom = value;
				OnPropertyChanged("MaxZoom");
			}
		}

		public double DefaultZoom {
			get { return defaultZoom; }
			set {
				if (value >= MinZoom && value <= MaxZoom)
					defaultZoom = value;
				OnPropertyChanged("DefaultZoom");
			}
		}

		public double DefaultMargin {
			get { return defaultMargin; }
			set {
				if (value > 0d)
					defaultMargin = value;
				OnPropertyChanged("DefaultMargin");
			}
		}

		public double MouseWheelSpeed {
			get { return mouseWheelSpeed; }
			set {
				if (value > 0d)
					mouseWheelSpeed = value;
				OnPropertyChanged("MouseWheelSpeed");
			}
		}

		public double Zoom {
			get { return double.IsNaN(zoom) ? DefaultZoom : zoom; }
			// Clamps into [MinZoom, MaxZoom], e.g. 30 becomes 27. A NaN input stays NaN through
			// Math.Max and Math.Min, so the getter then returns DefaultZoom again.
			protected set { zoom = Math.Min(Math.Max(value, MinZoom), MaxZoom); OnPropertyChanged("Zoom"); }
		}

		protected double translateX = 0;
		public double TranslateX {
			get { return translateX; }
			// TranslateX is the pixel position of the model origin measured from the presenter's
			// left edge. NaN is ignored so a bad calculation cannot wipe out the pan state.
			protected set {
				if (!double.IsNaN(value))
					translateX = value;
				OnPropertyChanged("TranslateX");
			}
		}

		protected double translateY = 0;
		public double TranslateY {
			get { return translateY; }
			// TranslateY is the pixel shift of the model origin relative to the presenter's bottom
			// edge; a negative value lifts the origin upward.
			protected set {
				if (!double.IsNaN(value))
					translateY = value;
				OnPropertyChanged("TranslateY");
			}
		}

		public double PresenterHeight {
			get { return Presenter.ActualHeight; }
		}

		public double PresenterWidth {
			get { return Presenter.ActualWidth; }
		}

		protected double viewportX = double.NaN;
		public double ViewportX {
			get { return viewportX; }
			protected set { viewportX = value; OnPropertyChanged("ViewportX"); }
		}

		protected double viewportY = double.NaN;
		public double ViewportY {
			get { return viewportY; }
			protected set { viewportY = value; OnPropertyChanged("ViewportY"); }
		}

		protected double viewportWidth = double.NaN;
		public double ViewportWidth {
			get { return viewportWidth; }
			protected set { viewportWidth = value; OnPropertyChanged("ViewportWidth"); }
		}

		protected double viewportHeight = double.NaN;
		public double ViewportHeight {
			get { return viewportHeight; }
			protected set { viewportHeight = value; OnPropertyChanged("ViewportHeight"); }
		}

		/// <summary>
		/// Mouse coordinates are in model units and stay NaN while the pointer is outside the
		/// presenter, which blanks any bound readouts.
		/// </summary>
		protected double mouseX = double.NaN;
		public double MouseX {
			get { return mouseX; }
			protected set { mouseX = value; OnPropertyChanged("MouseX"); }
		}

		protected double mouseY = double.NaN;
		public double MouseY {
			get { return mouseY; }
			protected set { mouseY = value; OnPropertyChanged("MouseY"); }
		}

		protected double snapedMouseX = double.NaN;
		public double SnapedMouseX {
			get { return snapedMouseX; }
			protected set { snapedMouseX = value; OnPropertyChanged("SnapedMouseX"); }
		}

		protected double snapedMouseY = double.NaN;
		public double SnapedMouseY {
			get { return snapedMouseY; }
			protected set { snapedMouseY = value; OnPropertyChanged("SnapedMouseY"); }
		}

		protected int fps = 0;
		public int FPS {
			get { return fps; }
			protected set { fps = value; OnPropertyChanged("FPS"); }
		}

		protected IValueConverter valueConverter = new Converters.DoubleToStringConverter();

		/// <summary>
		/// Filled from XAML children through the ContentProperty attribute. It is rendered in list
		/// order after the axis grid, so later layers draw on top.
		/// </summary>
		protected List<Base.Host.Layer> layers = new List<Base.Host.Layer>();
		public List<Base.Host.Layer> Layers {
			get { return layers; }
			set { layers = value; }
		}

		protected AxisGrid axisGrid = new AxisGrid();
		protected global::BraveRex.ViewerDV2.Layers.TetrisLayer tetris = new global::BraveRex.ViewerDV2.Layers.TetrisLayer();
		#endregion

		/// <summary>
		/// The named elements only exist after InitializeComponent, so the event wiring and the
		/// ValueConverter assignment must come after it.
		/// </summary>
		public ViewerDV2() {
			InitializeComponent();

			PresenterBorder.PreviewMouseDown += PresenterBorder_PreviewMouseDown;
			PresenterBorder.PreviewMouseMove += PresenterBorder_PreviewMouseMove;
			PresenterBorder.PreviewMouseUp += PresenterBorder_PreviewMouseUp;
			PresenterBorder.MouseLeave += Presenter_MouseLeave;
			PresenterBorder.PreviewMouseWheel += PresenterBorder_PreviewMouseWheel;
			PresenterBorder.SizeChanged += PresenterBorder_SizeChanged;

			Loaded += ViewerDV2_Loaded;
			Unloaded += ViewerDV2_Unloaded;
			KeyDown += ViewerDV2_KeyDown;

			// The rulers, debug panel and settings panel bind straight to this control's notifying
			// properties.
			DebugInfo.DataContext = this;
			RulerBottom.DataContext = this;
			RulerLeft.DataContext = this;
			RulerRight.DataContext = this;
			RulerTop.DataContext = this;
			SettingsPanel.DataContext = this;
			// Goes through the property setter rather than the field so the rulers and the grid
			// spacing text box pick up the converter.
			ValueConverter = valueConverter;
		}

		/// <summary>
		/// While easterEggMode is set, every key goes only to the layers and is marked handled,
		/// which bypasses accept, cancel, delete and arrow panning.
		/// </summary>
		private void ViewerDV2_KeyDown(object sender, KeyEventArgs e) {
			if (easterEggMode != 0) {
				foreach (var layer_ in Layers)
					if (layer_ is LayerInteractive)
						(layer_ as LayerInteractive).InvokeKeyDownEvent(sender, e);

				e.Handled = true;
				return;
			}

			// Return, Escape and Delete are turned into accept, cancel and remove calls on each
			// interactive layer. They are left unhandled and are not recorded in the key history.
			if (e.Key == Key.Return) {
				foreach (var layer_ in Layers)
					if (layer_ is LayerInteractive)
						(layer_ as LayerInteractive).InvokeAcceptEvent();
				return;
			}

			if (e.Key == Key.Escape) {
				foreach (var layer_ in Layers)
					if (layer_ is LayerInteractive)
						(layer_ as LayerInteractive).InvokeCancelEvent();
				return;
			}

			if (e.Key == Key.Delete) {
				foreach (var layer_ in Layers)
					if (layer_ is LayerInteractive)
						(layer_ as LayerInteractive).InvokeRemoveEvent();
				return;
			}

			switch (e.Key) {
				// Arrow keys pan the view by a fixed 7 pixels per press, whatever the zoom.
				case Key.Right:
					TranslateX += keyboardArrowsSpeed;
					Render();
					e.Handled = true;
					return;
				case Key.Left:
					TranslateX -= keyboardArrowsSpeed;
					Render();
					e.Handled = true;
					return;
				case Key.Down:
					TranslateY += keyboardArrowsSpeed;
					Render();
					e.Handled = true;
					return;
				case Key.Up:
					TranslateY -= keyboardArrowsSpeed;
					Render();
					e.Handled = true;
					return;
			}

			// Keeps only the last six characters of the concatenated key names, so the match below
			// holds once the latest keys spell the target string.
			_keyboardString = _keyboardString + e.Key;
			var surplus = _keyboardString.Length - 6;
			if (surplus > 0)
				_keyboardString = _keyboardString.Remove(0, surplus);

			if (_keyboardString == "ABCDEF") {
				easterEggMode = 1;
				// Reloading here lets ReloadLayers replace the layer list now that easterEggMode
				// is 1.
				ReloadLayers();
			}

			// Any other key, including the one that switched the mode, is still forwarded to the
			// layers.
			foreach (var layer_ in Layers)
				if (layer_ is LayerInteractive)
					(layer_ as LayerInteractive).InvokeKeyDownEvent(sender, e);
		}

		protected void SetDefaultCursor() {
			switch (Tool) {
				case ViewerTool.Selection:
					Cursor = System.Windows.Input.Cursors.Arrow;
					break;
				case ViewerTool.ViewportMove:
					Cursor = System.Windows.Input.Cursors.ScrollAll;
					break;
				case ViewerTool.PointAdd:
					Cursor = System.Windows.Input.Cursors.Cross;
					break;
			}
		}

		#region Event Handlers
		/// <summary>
		/// A resize reapplies the view mode, so the view resets or refits to the new presenter
		/// size.
		/// </summary>
		void PresenterBorder_SizeChanged(object sender, SizeChangedEventArgs e) {
			ApplyViewerMode();
		}

		private void PresenterBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			// Takes keyboard focus so the KeyDown handler receives keys after a click on the
			// presenter.
			Keyboard.Focus(this);
			CalculateMousePosition(e);

			// Panning starts with the middle button, or with any button while the ViewportMove
			// tool is active. Without those, a right click only resets the view through
			// ApplyViewerMode and is not forwarded to the layers.
			if (e.MiddleButton != MouseButtonState.Pressed && Tool != ViewerTool.ViewportMove) {
				if (e.RightButton == MouseButtonState.Pressed) {
					ApplyViewerMode();
					return;
				}

				foreach (var layer in Layers)
					if (layer is LayerInteractive)
						(layer as LayerInteractive).InvokeMouseDownEvent(sender, e,
																		 new Point(MouseX, MouseY),
																		 new Point(SnapedMouseX, SnapedMouseY), Tool);
				return;
			}

			// Saves the press position and the translation at that moment; mouse move then sets an
			// absolute translation from these, so small errors do not build up while dragging.
			isViewportMoving = true;
			mousePositionAtPresenter = e.GetPosition(Presenter);
			trasnaltionAtPosition = new Vector(TranslateX, TranslateY);
			Cursor = System.Windows.Input.Cursors.ScrollAll;
		}

		void Presenter_MouseLeave(object sender, MouseEventArgs e) {
			MouseX = double.NaN;
			MouseY = double.NaN;
			SnapedMouseX = double.NaN;
			SnapedMouseY = double.NaN;

			SetDefaultCursor();

			// Leaving the presenter ends a pan in progress. Layers are not told about the leave
			// while panning or while the ViewportMove tool is active.
			if (isViewportMoving || Tool == ViewerTool.ViewportMove) {
				isViewportMoving = false;
				return;
			}

			foreach (var layer in Layers)
				if (layer is LayerInteractive)
					(layer as LayerInteractive).InvokeMouseLeaveEvent(sender, e,
																	  new Point(double.NaN, double.NaN),
																	  new Point(double.NaN, double.NaN), Tool);
		}

		private void PresenterBorder_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
			e.Handled = true;

			var spot = e.GetPosition(Presenter);
			// Zoom changes linearly with the wheel delta: one standard 120-step notch at speed
			// 0.0025 adds 0.3, e.g. 2.0 to 2.3, and the model point under the cursor stays fixed.
			ZoomToPresenterPoint(Zoom + e.Delta * mouseWheelSpeed, spot);
		}

		private void PresenterBorder_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
			CalculateMousePosition(e);

			// Releasing a button after a pan only ends the pan, so layers never see that mouse up.
			if (isViewportMoving) {
				isViewportMoving = false;
				SetDefaultCursor();
				return;
			}

			if (Tool == ViewerTool.ViewportMove)
				return;

			foreach (var layer in Layers)
				if (layer is LayerInteractive)
					(layer as LayerInteractive).InvokeMouseUpEvent(sender, e,
																   new Point(MouseX, MouseY),
																   new Point(SnapedMouseX, SnapedMouseY), Tool);
		}

		private void PresenterBorder_PreviewMouseMove(object sender, MouseEventArgs e) {
			CalculateMousePosition(e);

			if (isViewportMoving) {
				// Translation = translation at press + (current position − press position).
				// Dragging 40 px right from TranslateX 10 gives 50.
				Vector d = trasnaltionAtPosition + (e.GetPosition(Presenter) - mousePositionAtPresenter);
				TranslateX = d.X;
				TranslateY = d.Y;
				Render();
				return;
			}

			if (Tool == ViewerTool.ViewportMove) {
				InfoText = Properties.Resources.ViewportMoveToolTip;
				return;
			}

			foreach (var layer in Layers)
				if (layer is LayerInteractive)
					(layer as LayerInteractive).InvokeMouseMoveEvent(sender, e,
																	 new Point(MouseX, MouseY),
																	 new Point(SnapedMouseX, SnapedMouseY), Tool);
		}

		public void ZoomToCenter(double newZoom) {
			ZoomToPresenterPoint(newZoom, new Point(PresenterWidth / 2d,
													PresenterHeight / 2d));
		}

		/// <summary>
		/// Keeps the model point under spot fixed. Horizontally, the new TranslateX = spot.X +
		/// (TranslateX − spot.X) × newZoom / oldZoom; e.g. TranslateX 50, spot.X 100, zoom 2→4
		/// gives 0, and model x 0.25 stays under the spot. Vertically the same scaling is applied
		/// to the distance measured from the bottom edge. The clamped Zoom is used, so at a limit
		/// the ratio is 1 and the view does not move.
		/// </summary>
		public void ZoomToPresenterPoint(double newZoom, Point spot) {
			var a = Zoom;
			Zoom = newZoom;

			var Dy = PresenterHeight - spot.Y;
			var Dx = TranslateX - spot.X;
			var y = TranslateY + Dy;

			TranslateX = Dx / a * Zoom + spot.X;
			TranslateY = y / a * Zoom - Dy;

			Render();
		}

		public void ZoomToRectangle(Point LeftBottom, Point RightTop, double marginLeft = double.NaN, double marginBottom = double.NaN) {
			// Math.Max yields NaN if either margin is NaN, so both margins must be given or
			// DefaultMargin is used for the fit.
			var margin = Math.Max(marginLeft, marginBottom);
			if (double.IsNaN(margin))
				margin = DefaultMargin;

			var left = LeftBottom.X;
			var bottom = LeftBottom.Y;
			var width = RightTop.X - left;
			var height = RightTop.Y - bottom;

			// Chooses the zoom that fits the tighter axis, then subtracts a margin term. E.g. an
			// 800×600 presenter and a 2×1 rectangle give zoomX 4 and zoomY 6, so the zoom is 4. A
			// 35 px margin subtracts max(0.35, 0.467), which gives about 3.53.
			var zoomX = PresenterWidth / (width * viewportUnit);
			var zoomY = PresenterHeight / (height * viewportUnit);
			var newZoom = Math.Min(zoomX, zoomY);

			var marginZoomX = 2d * margin / PresenterWidth * newZoom;
			var marginZoomY = 2d * margin / PresenterHeight * newZoom;
			newZoom -= Math.Max(marginZoomX, marginZoomY);

			Zoom = newZoom;

			// A missing margin centres the rectangle on that axis. In the example above,
			// marginLeft = (800 − 706.7)/2 ≈ 46.7 and marginBottom = (600 − 353.3)/2 ≈ 123.3.
			if (double.IsNaN(marginLeft))
				marginLeft = (PresenterWidth - width * viewportUnit * Zoom) / 2d;
			if (double.IsNaN(marginBottom))
				marginBottom = (PresenterHeight - height * viewportUnit * Zoom) / 2d;

			// Puts the rectangle's left edge marginLeft pixels from the left and its bottom edge
			// marginBottom pixels above the presenter's bottom.
			TranslateX = -left * Zoom * viewportUnit + marginLeft;
			TranslateY = bottom * Zoom * viewportUnit - marginBottom;

			Render();
		}

		/// <summary>
		/// Fits the content rectangle given by ContentX, ContentY, ContentWidth and ContentHeight;
		/// while the width or height is still NaN, the fit math yields NaN values.
		/// </summary>
		public void ZoomToFill(double marginLeft = double.NaN, double marginBottom = double.NaN) {
			ZoomToRectangle(new Point(ContentX, ContentY),
							new Point(ContentX + ContentWidth, ContentY + ContentHeight),
							marginLeft, marginBottom);
		}

		/// <summary>
		/// Leaves Zoom unchanged and puts the model origin defaultMargin pixels in from the left
		/// edge and up from the bottom edge.
		/// </summary>
		public void TranslateToOrginal() {
			TranslateX = defaultMargin;
			TranslateY = -defaultMargin;
			Render();
		}
		#endregion Event Handlers

		/// <summary>
		/// CompositionTarget.Rendering is a static per-frame event; unsubscribing on Unloaded stops
		/// the frame handler from running, and holding the control, once it leaves the tree.
		/// </summary>
		private void ViewerDV2_Loaded(object sender, RoutedEventArgs e) {
			_stopwatch.Start();
			CompositionTarget.Rendering += frameRendering;
		}

		private void ViewerDV2_Unloaded(object sender, RoutedEventArgs e) {
			CompositionTarget.Rendering -= frameRendering;
			_stopwatch.Stop();
		}

		private void CloseSettingsButton_Click(object sender, RoutedEventArgs e) {
			ShowSettings = false;
		}

		#region Calculations

		/// <summary>
		/// Turns the pointer position into model coordinates and grid-snapped model coordinates,
		/// which the layers receive as two points.
		/// </summary>
		protected void CalculateMousePosition(MouseEventArgs e) {
			var pos = e.GetPosition(Presenter);
			MouseX = PresenterToViewportWidthCalculation(pos.X);
			MouseY = PresenterToViewportHeighCalculationIncludingXAxis(pos.Y);

			Point mouseInViewport = SnapPointToGrid(MouseX, MouseY);
			SnapedMouseX = mouseInViewport.X;
			SnapedMouseY = mouseInViewport.Y;
		}

		/// <summary>
		/// Rounds each coordinate to the nearest multiple of GridSpacing, away from zero. With
		/// spacing 0.1, x 0.37 leaves a remainder of 0.07, which exceeds 0.05, so it snaps to 0.4;
		/// −0.37 snaps to −0.4 because % keeps the sign of the dividend.
		/// </summary>
		internal Point SnapPointToGrid(double mouseX, double mouseY) {
			if (!SnapToGrid)
				return new Point(mouseX, mouseY);

			var halfGridSpacing = GridSpacing / 2d;
			var _x = mouseX % GridSpacing;
			var _y = mouseY % GridSpacing;

			var x = mouseX - _x + Math.Sign(_x) * (Math.Abs(_x) > halfGridSpacing ? GridSpacing : 0d);
			var y = mouseY - _y + Math.Sign(_y) * (Math.Abs(_y) > halfGridSpacing ? GridSpacing : 0d);
			return new Point(x, y);
		}
		#endregion Calculations

		#region Mode
		/// <summary>
		/// Infinite and SnapToView both only reset the translation; FitToView refits the zoom and
		/// position to the content rectangle.
		/// </summary>
		protected void ApplyViewerMode() {
			switch (Mode) {
				case ViewerMode.Infinite:
					TranslateToOrginal();
					break;
				case ViewerMode.FitToView:
					ZoomToFill(double.NaN, double.NaN);
					break;
				case ViewerMode.SnapToView:
					TranslateToOrginal();
					break;
			}
		}
		#endregion Mode

		#region FPS Mesurements

		Stopwatch _stopwatch = new Stopwatch();

		int _frameRendered = 0;
		int _elapsedMilliseconds = 0;
		int _totalFrameRenderTime = 0;
		/// <summary>
		/// The stopwatch restarts at the end of each call, so time is the whole number of
		/// milliseconds since the previous frame.
		/// </summary>
		private void frameRendering(object sender, EventArgs e) {
			var time = (int)_stopwatch.ElapsedMilliseconds;
			_elapsedMilliseconds += time;
			_totalFrameRenderTime += time;
			_frameRendered++;

			// After more than a second has built up, FPS is frames × 1000 / elapsed ms. E.g. 61
			// frames in 1012 ms gives 60, with integer division.
			if (_totalFrameRenderTime > 1000) {
				FPS = _frameRendered * 1000 / _totalFrameRenderTime;
				_frameRendered = 0;
				_totalFrameRenderTime = 0;
			}

			// Refreshable layers get the elapsed time about every 100 ms instead of every frame,
			// and the counter resets only after they are called.
			if (_elapsedMilliseconds > 100) {
				foreach (var layer in Layers) {
					var animatedLayer = layer as Interfaces.IRefreshable;
					if (animatedLayer != null)
						animatedLayer.Render(_elapsedMilliseconds);
				}

				_elapsedMilliseconds = 0;
			}

			_stopwatch.Restart();
		}
		#endregion FPS

		#region Viewer Properties
		public static readonly DependencyProperty ShowSettingsProperty = DependencyProperty.Register("ShowSettings", typeof(bool), typeof(ViewerDV2), new UIPropertyMetadata(false));
		public bool ShowSettings {
			get {
				return (bool)GetValue(ShowSettingsProperty);
			}
			set {
				SetValue(ShowSettingsProperty, value);
			}
		}

		public static readonly DependencyProperty DebugInfoVisibilityProperty = DependencyProperty.Register("DebugInfoVisibility", typeof(Visibility), typeof(ViewerDV2), new UIPropertyMetadata(Visibility.Collapsed));
		public Visibility DebugInfoVisibility {
			get {
				return (Visibility)GetValue(DebugInfoVisibilityProperty);
			}
			set {
				SetValue(DebugInfoVisibilityProperty, value);
			}
		}

		public static readonly DependencyProperty ScaleVisibilityProperty = DependencyProperty.Register("ScaleVisibility", typeof(Visibility), typeof(ViewerDV2), new UIPropertyMetadata(Visibility.Collapsed));
		public Visibility ScaleVisibility {
			get {
				return (Visibility)GetValue(ScaleVisibilityProperty);
			}
			set {
				SetValue(ScaleVisibilityProperty, value);
			}
		}

		/// <summary>
		/// GridSpacing defaults to 0.1 model units and binds two-way; it sets the ruler tick step
		/// as well as the snap step.
		/// </summary>
		public static readonly DependencyProperty GridSpacingProperty = DependencyProperty.Register("GridSpacing", typeof(double), typeof(ViewerDV2), new FrameworkPropertyMetadata(.1d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnGridSpacingChanged));
		public double GridSpacing {
			get {
				return (double)GetValue(GridSpacingProperty);
			}
			set {
				SetValue(GridSpacingProperty, value);
			}
		}

		public static readonly DependencyProperty SnapToGridProperty = DependencyProperty.Register("SnapToGrid", typeof(bool), typeof(ViewerDV2), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public bool SnapToGrid {
			get {
				return (bool)GetValue(SnapToGridProperty);
			}
			set {
				SetValue(SnapToGridProperty, value);
			}
		}

		public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode", typeof(ViewerMode), typeof(ViewerDV2), new UIPropertyMetadata(ViewerMode.Infinite, OnModeChanged));
		public ViewerMode Mode {
			get {
				return (ViewerMode)GetValue(ModeProperty);
			}
			set {
				SetValue(ModeProperty, value);
			}
		}

		/// <summary>
		/// FitToView has the value 0, which is the enum's default value, but the property itself
		/// starts as Infinite.
		/// </summary>
		public enum ViewerMode : int {
			Infinite = 1,
			FitToView = 0,
			SnapToView = 2,
		}

		public static readonly DependencyProperty ToolProperty = DependencyProperty.Register("Tool", typeof(ViewerTool), typeof(ViewerDV2), new UIPropertyMetadata(ViewerTool.Selection, OnToolChanged));
		public ViewerTool Tool {
			get {
				return (ViewerTool)GetValue(ToolProperty);
			}
			set {
				SetValue(ToolProperty, value);
			}
		}

		public enum ViewerTool : int {
			Selection = 0,
			ViewportMove = 1,
			PointAdd = 2
		}

		/// <summary>
		/// The content size starts as NaN and the position as 0; any change re-applies the view
		/// mode.
		/// </summary>
		public static readonly DependencyProperty ContentWidthProperty = DependencyProperty.Register("ContentWidth", typeof(double), typeof(ViewerDV2), new UIPropertyMetadata(double.NaN, OnContentChanged));
		public double ContentWidth {
			get {
				return (double)GetValue(ContentWidthProperty);
			}
			set {
				SetValue(ContentWidthProperty, value);
			}
		}

		public static readonly DependencyProperty ContentHeightProperty = DependencyProperty.Register("ContentHeight", typeof(double), typeof(ViewerDV2), new UIPropertyMetadata(double.NaN, OnContentChanged));
		public double ContentHeight {
			get {
				return (double)GetValue(ContentHeightProperty);
			}
			set {
				SetValue(ContentHeightProperty, value);
			}
		}

		public static readonly DependencyProperty ContentXProperty = DependencyProperty.Register("ContentX", typeof(double), typeof(ViewerDV2), new UIPropertyMetadata(0d, OnContentChanged));
		public double ContentX {
			get {
				return (double)GetValue(ContentXProperty);
			}
			set {
				SetValue(ContentXProperty, value);
			}
		}

		public static readonly DependencyProperty ContentYProperty = DependencyProperty.Register("ContentY", typeof(double), typeof(ViewerDV2), new UIPropertyMetadata(0d, OnContentChanged));
		public double ContentY {
			get {
				return (double)GetValue(ContentYProperty);
			}
			set {
				SetValue(ContentYProperty, value);
			}
		}

		public static readonly DependencyProperty InfoTextProperty = DependencyProperty.Register("InfoText", typeof(string), typeof(ViewerDV2), new UIPropertyMetadata(""));
		public string InfoText {
			get {
				return (string)GetValue(InfoTextProperty);
			}
			set {
				SetValue(InfoTextProperty, value);
			}
		}

		/// <summary>
		/// Pushes the converter to all four rulers and rebuilds the grid spacing text box binding,
		/// so that box shows and parses values with the same converter.
		/// </summary>
		public IValueConverter ValueConverter {
			get { return valueConverter; }
			set {
				valueConverter = value;
				RulerLeft.ValueConverter = valueConverter;
				RulerRight.ValueConverter = valueConverter;
				RulerTop.ValueConverter = valueConverter;
				RulerBottom.ValueConverter = valueConverter;

				BindingOperations.ClearBinding(tbGridSpacing, TextBox.TextProperty);
				Binding b = new Binding("GridSpacing");
				b.Converter = valueConverter;
				tbGridSpacing.SetBinding(TextBox.TextProperty, b);
			}
		}

		private static void OnGridSpacingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var viewer = d as ViewerDV2;

			if (viewer == null)
				return;

			// Skipped until layout gives the presenter a size, because the ruler math divides by
			// the presenter dimensions.
			if (viewer.PresenterWidth == 0.0)
				return;

			if (viewer.PresenterHeight == 0.0)
				return;

			viewer.Render();
		}

		private static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var viewer = d as ViewerDV2;

			if (viewer == null)
				return;

			if (viewer.PresenterWidth == 0.0)
				return;

			if (viewer.PresenterHeight == 0.0)
				return;

			viewer.ApplyViewerMode();
		}

		private static void OnToolChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var viewer = d as ViewerDV2;

			if (viewer == null)
				return;

			viewer.SetDefaultCursor();
		}

		private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var viewer = d as ViewerDV2;

			if (viewer == null)
				return;

			if (viewer.PresenterWidth == 0.0)
				return;

			if (viewer.PresenterHeight == 0.0)
				return;

			viewer.ApplyViewerMode();
		}
		#endregion Viewer Properties

		/// <summary>
		/// The axis grid is always added first so it sits beneath every layer. Each layer gets a
		/// Viewer back-reference, which it can use for the transforms below.
		/// </summary>
		public void ReloadLayers() {
			Presenter.Children.Clear();
			Presenter.Children.Add(axisGrid);

			// In easterEggMode 1 the caller's layers are discarded and replaced by the single
			// tetris layer.
			if (easterEggMode == 1) {
				Layers.Clear();
				Layers.Add(tetris);
			}

			foreach (Layer layer_ in Layers) {
				layer_.Viewer = this;
				Presenter.Children.Add(layer_);
			}

			areLayersLoaded = true;
		}

		/// <summary>
		/// The first Render builds the presenter's children, so layers added to Layers later appear
		/// only after an explicit ReloadLayers.
		/// </summary>
		public void Render() {
			if (!areLayersLoaded)
				ReloadLayers();

			CalculateVieportPosition();
			RenderRulersAndAxisGrid();
			foreach (var layer_ in Layers) {
				layer_.Render();
			}
		}

		/// <summary>
		/// Gives the visible model rectangle: x at the left edge, y at the bottom edge, and the
		/// size in model units. E.g. TranslateX −200 at zoom 2 gives ViewportX 1.
		/// </summary>
		protected void CalculateVieportPosition() {
			var z = viewportUnit * Zoom;
			ViewportX = -TranslateX / z;
			ViewportY = TranslateY / z;
			ViewportWidth = PresenterWidth / z;
			ViewportHeight = PresenterHeight / z;
		}

		protected void RenderRulersAndAxisGrid() {
			// A spacing of zero gives no ticks to draw.
			if (GridSpacing == 0d)
				return;

			List<RulerTick> x_rulerTicks = GetRulerTicks(ViewportX, ViewportWidth, GridSpacing, PresenterWidth, false);
			// Both axes then share the larger division count, so tick labelling is thinned by the
			// same factor on both axes.
			var x_divisions = DivisionFittingBetweenPixels(x_rulerTicks.Count, PresenterWidth, 26d);

			List<RulerTick> y_rulerTicks = GetRulerTicks(ViewportY, ViewportHeight, GridSpacing, PresenterHeight, true);
			var y_divisions = DivisionFittingBetweenPixels(y_rulerTicks.Count, PresenterHeight, 20d);

			var divisions = Math.Max(y_divisions, x_divisions);

			var x_firstDivision = GetFirstDivison(x_rulerTicks, divisions);
			var y_firstDivision = GetFirstDivison(y_rulerTicks, divisions);

			RulerTop.RenderTop(x_rulerTicks, divisions, x_firstDivision);
			RulerBottom.RenderBottom(x_rulerTicks, divisions, x_firstDivision);
			RulerLeft.RenderLeft(y_rulerTicks, divisions, y_firstDivision);
			RulerRight.RenderRight(y_rulerTicks, divisions, y_firstDivision);

			axisGrid.Render(x_rulerTicks, y_rulerTicks, PresenterWidth, PresenterHeight, divisions, x_firstDivision, divisions, y_firstDivision);
		}

		#region Viewport Caltulations
		/// <summary>
		/// Starts from the first multiple of step that is at or above offset. E.g. offset 0.23,
		/// step 0.1 and size 1 start at 0.3 and make floor(10)+1 = 11 ticks. For offset −0.23 the
		/// remainder is −0.03, so the start −0.2 is already above the offset and is kept.
		/// </summary>
		private List<RulerTick> GetRulerTicks(double offset,
											  double viewportSize,
											  double step,
											  double pixels,
											  bool isAxisY = false) {
			var rulerTicks = new List<RulerTick>();
			var r = (offset % step);
			var listElementsCount = Convert.ToInt32(Math.Floor(viewportSize / step)) + 1;
			var startedValue = offset - r;
			if (startedValue < offset) {
				startedValue += step;
			}
			for (int i = 0; i < listElementsCount; i++) {
					var value = startedValue + i * step;
					// Maps each value linearly onto pixels; Y positions are flipped because the
					// model Y axis grows upward while screen Y grows downward.
					var valueTransformedToViewportSize = (value - offset) / viewportSize * pixels;
					if (isAxisY) {
						rulerTicks.Add(new RulerTick(pixels - valueTransformedToViewportSize, value));
					} else {
						rulerTicks.Add(new RulerTick(valueTransformedToViewportSize, value));
					}
				}
			return rulerTicks;
		}

		/// <summary>
		/// Gives how many ticks must share one division so that the shown ticks are at least
		/// pixelsMaxDensity pixels apart. E.g. 11 ticks over 800 px at 26 px gives ceil(0.357) = 1,
		/// and 100 ticks gives ceil(3.25) = 4.
		/// </summary>
		private int DivisionFittingBetweenPixels(int myModelWordSubdivisionListCount, double pixels, double pixelsMaxDensity) {
			var pixelsPerUnit = pixels / pixelsMaxDensity;
			var visibleDivisions = myModelWordSubdivisionListCount / pixelsPerUnit;
			var v = Math.Ceiling(visibleDivisions);
			return Convert.ToInt32(v);
		}

		private int GetFirstDivison(List<RulerTick> rulerTicks, int divisions) {
			if (rulerTicks.Count > 1) {
				var firstItem = rulerTicks[0].Value;
				var secondItem = rulerTicks[1].Value;
				// Finds where the first tick sits in the division cycle: value / spacing, modulo
				// divisions. E.g. 0.3 / 0.1 = 3, and 3 % 4 = 3. Convert.ToInt32 rounds, which
				// absorbs floating error such as 2.9999.
				var x = ((firstItem / Math.Abs(firstItem - secondItem)) % divisions);
				return Convert.ToInt32(x);
			}
			return 0;
		}
		#endregion Viewport Caltulations

		#region Transformations
		/// <summary>
		/// Model x to presenter pixel x; PresenterToViewportWidthCalculation below is its inverse.
		/// </summary>
		internal double ModelToPresenterLeft_Transform(double x) {
			return TranslateX + x * viewportUnit * Zoom;
		}

		internal double PresenterToViewportWidthCalculation(double x) {
			return (x - TranslateX) / (viewportUnit * Zoom);
		}

		/// <summary>
		/// Model y to presenter pixel y, measured down from the top. Model y 0 sits TranslateY
		/// pixels below the bottom edge, so a negative TranslateY raises it.
		/// </summary>
		internal double ModelToPresenterTop_Transform(double y) {
			return TranslateY + (PresenterHeight) - (y * viewportUnit * Zoom);
		}

		internal double PresenterToViewportHeighCalculationIncludingXAxis(double y) {
			return (-y + TranslateY + PresenterHeight) / (viewportUnit * Zoom);
		}

		/// <summary>
		/// Scales a model length to pixels without adding the translation, e.g. 0.5 at zoom 2 gives
		/// 100 px.
		/// </summary>
		internal double ViewportToModelOffsetX_Transform(double x) {
			return (x) * viewportUnit * Zoom;
		}
		#endregion Transformations

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region Private Fields
		private int easterEggMode;
		private string _keyboardString = "";
		private bool isViewportMoving;
		private Point mousePositionAtPresenter;
		private Vector trasnaltionAtPosition;
		protected bool areLayersLoaded;
		#endregion Private Fields
	}
}
