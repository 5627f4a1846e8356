/*
 * Hosts one content object inside a Viewbox inside a scroll viewer. Zooming sets the Viewbox's
 * width and height to the content's natural size times Zoom, and panning moves the scroll offsets.
 * OnApplyTemplate takes the scroll viewer, Viewbox and ContentPresenter from the template, or
 * builds any that are missing. It then hooks the presenter's SizeChanged, so each resize
 * recomputes the read-only Scale (the ratio that fits the whole content into the viewer) and then
 * resets or rescales Zoom. Every Zoom change, whether it comes from the property, the routed
 * commands, the wheel, the Home key or the template button, is clamped to Minimum and Maximum by
 * coercion. It then goes through UpdateScrollOffsets, which resizes the Viewbox and shifts the
 * offsets to keep the point under the mouse in place. Change callbacks that touch the visual parts
 * do nothing until the template has supplied them.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BraveRex.Controls.Input;

namespace BraveRex.Controls
{
    /// <summary>
    /// Represents an area that only allows a single child and provides zooming + panning capabilities to its content.
    /// </summary>
    /// <remarks>
    /// The Zooming is implemented through the size of an inner <see cref="Viewbox"/>.
    /// </remarks>
    [DefaultProperty("Zoom"), DefaultEvent("ZoomChanged"), TemplatePart(Name = PART_CustomKeyScrollViewer, Type = typeof(CustomKeyScrollViewer)), TemplatePart(Name = PART_ViewBox, Type = typeof(Viewbox)), TemplatePart(Name = PART_Button, Type = typeof(System.Windows.Controls.Button)), TemplatePart(Name = PART_ContentPresenter, Type = typeof(ContentPresenter)), TemplatePart(Name = PART_Slider, Type = typeof(Slider))]
    public class ZoomContentControl : ContentControl
    {
        /// <summary>
        /// Template part names. A template element needs exactly this x:Name for GetTemplateChild
        /// in OnApplyTemplate to find it. A missing scroll viewer, Viewbox or presenter is built in
        /// code instead, while a missing slider or button is simply left null.
        /// </summary>
        private const string PART_CustomKeyScrollViewer = "PART_CustomKeyScrollViewer";
        private const string PART_ViewBox = "PART_ViewBox";
        private const string PART_Slider = "PART_Slider";
        private const string PART_Button = "PART_Button";
        private const string PART_ContentPresenter = "PART_ContentPresenter";
        /// <summary>
        /// Names given to the RoutedCommand instances that RegisterCommands creates.
        /// </summary>
        private const string ZoomInCommandName = "ZoomInCommand";
        private const string ZoomOutCommandName = "ZoomOutCommand";
        private const string ZoomToActualCommandName = "ZoomToActualCommand";
        private const string ZoomToFillCommandName = "ZoomToFillCommand";
        private const string MouseWheelUpCommand = "MouseWheelUpCommand";
        private const string MouseWheelDownCommand = "MouseWheelDownCommand";
        /// <summary>
        /// Defaults used by the registrations in the static constructor. Note that Maximum is
        /// registered with DEFAULT_MAXIMUM_SCALE, so its default upper bound is 1000.
        /// </summary>
        private const double DEFAULT_MINIMUM_ZOOM = 0.001;
        private const double DEFAULT_MAXIMUM_ZOOM = 1;
        private const double DEFAULT_MAXIMUM_SCALE = 1000;
        private const double DEFAULT_SMALL_CHANGE = 0.01;
        private const double DEFAULT_LARGE_CHANGE = 0.1;
        private const double DEFAULT_INITIAL_ZOOM = 1;
        /// <summary>
        /// Parts resolved in OnApplyTemplate. They are null before then, which is why the Zoom,
        /// Scale and WheelZoomKey callbacks check m_contentPresenter or m_scrollViewer before doing
        /// any layout work.
        /// </summary>
        private CustomKeyScrollViewer m_scrollViewer;
        private Viewbox m_viewbox;
        private Slider m_slider;
        private System.Windows.Controls.Button m_button;
        private ContentPresenter m_contentPresenter;
        /// <summary>
        /// Backing delegate for ZoomChanged. The event accessors replace it atomically, and
        /// OnZoomChanged invokes it after the layout has been updated.
        /// </summary>
        private DependencyPropertyChangedEventHandler ZoomChangedEvent;
        /// <summary>
        /// Gets or sets the zoom level.
        /// </summary>
        /// <remarks>
        /// <para>With this property you can, for example, bind <see cref="Zoom"/> to a TextBox.Text.</para>
        /// <para>See also the <see cref="ZoomChanged"/> event.</para>
        /// </remarks>
        public static readonly DependencyProperty ZoomProperty;
        /// <summary>
        /// Gets or sets a value indicating whether the zoom adjusts when 
        /// the dimensions of the child content control change.
        /// When the zoom is automatically reset, <see cref="Zoom"/> shall 
        /// keep up to date.
        /// </summary>
        public static readonly DependencyProperty AutoResetZoomProperty;
        /// <summary>
        /// Gets or sets a value that determines how a child element is to be resized.
        /// </summary>
        public static readonly DependencyProperty ZoomModeProperty;
        /// <summary>
        /// Gets or sets the minimum zoom level.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty;
        /// <summary>
        /// Gets or sets the maximum zoom level.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty;
        /// <summary>
        /// Gets or sets the smallest change in zoom value on which to adjust zoom.
        /// </summary>
        public static readonly DependencyProperty SmallChangeProperty;
        /// <summary>
        /// Gets or sets the largest change in zoom value on which to adjust zoom.
        /// </summary>
        public static readonly DependencyProperty LargeChangeProperty;
        /// <summary>
        /// Backing delegate for ScaleChanged, invoked by OnScaleChanged.
        /// </summary>
        private DependencyPropertyChangedEventHandler ScaleChangedEvent;
        /// <summary>
        /// Write key for the read-only Scale property. UpdateZooms writes through it, and because
        /// it is protected, derived classes can write Scale too.
        /// </summary>
        protected static readonly DependencyPropertyKey ScalePropertyKey;
        /// <summary>
        /// Public read-only identity of Scale, taken from ScalePropertyKey in the static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty;
        /// <summary>
        /// PanningMode, PanningDeceleration and PanningRatio are ScrollViewer properties added with
        /// AddOwner. They share ScrollViewer's metadata, and a scroll viewer built in code is bound
        /// to them.
        /// </summary>
        public static readonly DependencyProperty PanningModeProperty;
        public static readonly DependencyProperty PanningRatioProperty;
        public static readonly DependencyProperty PanningDecelerationProperty;
        public static readonly DependencyProperty WheelZoomKeyProperty;
        /// <summary>
        /// Panning state. m_isDragging is set on left-button press and cleared on release.
        /// m_dragStartPoint holds the last pointer position in scroll viewer coordinates and moves
        /// forward after each move. m_originalCursor keeps the cursor to restore when the drag
        /// ends.
        /// </summary>
        private bool m_isDragging;
        private Point m_dragStartPoint;
        private Point m_dragCurrentPoint;
        private Cursor m_originalCursor;
        /// <summary>
        /// Occurs when the zoom value changes.
        /// </summary>
        public event DependencyPropertyChangedEventHandler ZoomChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free add: read the current list, combine the new handler into it, and
                // publish it with CompareExchange only if the field still holds what was read. If
                // another thread changed the field in between, the loop retries with the newer
                // list, so no subscription is lost.
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler = this.ZoomChangedEvent;
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler2;
                do
                {
                    dependencyPropertyChangedEventHandler2 = dependencyPropertyChangedEventHandler;
                    DependencyPropertyChangedEventHandler value2 = (DependencyPropertyChangedEventHandler)System.Delegate.Combine(dependencyPropertyChangedEventHandler2, value);
                    dependencyPropertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<DependencyPropertyChangedEventHandler>(ref this.ZoomChangedEvent, value2, dependencyPropertyChangedEventHandler2);
                }
                while (dependencyPropertyChangedEventHandler != dependencyPropertyChangedEventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Same retry loop as add, using Delegate.Remove. Removing a handler that was never
                // added leaves the list as it was.
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler = this.ZoomChangedEvent;
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler2;
                do
                {
                    dependencyPropertyChangedEventHandler2 = dependencyPropertyChangedEventHandler;
                    DependencyPropertyChangedEventHandler value2 = (DependencyPropertyChangedEventHandler)System.Delegate.Remove(dependencyPropertyChangedEventHandler2, value);
                    dependencyPropertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<DependencyPropertyChangedEventHandler>(ref this.ZoomChangedEvent, value2, dependencyPropertyChangedEventHandler2);
                }
                while (dependencyPropertyChangedEventHandler != dependencyPropertyChangedEventHandler2);
            }
        }
        /// <summary>
        /// Coercion entry for Zoom. It forwards to the overridable OnCoerceZoom, and passes the
        /// value through unchanged if the owner is not a ZoomContentControl.
        /// </summary>
        private static object CoerceZoomValue(DependencyObject d, object value)
        {
            var zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl != null)
            {
                return zoomContentControl.OnCoerceZoom((double)value);
            }
            return value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnZoomPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl != null)
            {
                // Before the template provides a presenter, the coerced Zoom is stored but the
                // Viewbox is not resized and ZoomChanged is not raised. The ResetZoom call at the
                // end of OnApplyTemplate applies the zoom later.
                if (zoomContentControl.m_contentPresenter != null)
                {
                    zoomContentControl.OnZoomChanged((double)e.OldValue, (double)e.NewValue);
                }
            }
        }
        /// <summary>
        /// Keeps the zoom level between <see cref="Minimum"/> and <see cref="Maximum"/>.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual double OnCoerceZoom(double value)
        {
            // With the defaults 0.001 and 1000, a value of 1500 becomes 1000, 0.0001 becomes 0.001
            // and 2.5 stays 2.5. Min is taken first and Max last, so if Minimum exceeds Maximum
            // the result is always Minimum.
            return System.Math.Max(System.Math.Min(value, Maximum), Minimum);
        }
        /// <summary>
        /// Resizes the content, keeps the point under the mouse in place and fires <see cref="ZoomChanged"/> event.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnZoomChanged(double oldValue, double newValue)
        {
            // The Viewbox size and scroll offsets are updated before listeners run, so ZoomChanged
            // handlers already see the content at its new size.
            this.UpdateScrollOffsets(oldValue, newValue);
            if (this.ZoomChangedEvent != null)
            {
                // The event arguments carry ZoomProperty and the coerced old and new values.
                DependencyPropertyChangedEventArgs eventArgs = new DependencyPropertyChangedEventArgs(ZoomProperty, oldValue, newValue);
                this.ZoomChangedEvent(this, eventArgs);
            }
        }
        /// <summary>
        /// Gets or sets the zoom level.
        /// </summary>
        public double Zoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)this.GetValue(ZoomContentControl.ZoomProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The write goes through the dependency property system, so CoerceZoomValue clamps
                // it first. If the clamped value equals the current one, no change callback runs,
                // so no resize happens and no event is raised.
                this.SetValue(ZoomContentControl.ZoomProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the zoom adjusts when 
        /// the dimensions of the child content control change.
        /// When the zoom is automatically reset, <see cref="Zoom"/> shall 
        /// keep up to date.
        /// </summary>
        public bool AutoResetZoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (bool)this.GetValue(ZoomContentControl.AutoResetZoomProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // AutoResetZoom is read only in UpdateZooms and has no change callback. Toggling
                // it therefore takes effect on the next content size change.
                this.SetValue(ZoomContentControl.AutoResetZoomProperty, value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnZoomModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl == null)
            {
                return;
            }
            // The casts rely on the property being registered with type ZoomMode.
            zoomContentControl.OnZoomModeChanged((ZoomMode)e.OldValue, (ZoomMode)e.NewValue);
        }
        /// <summary>
        /// Updates <see cref="Zoom"/> according to the new mode.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnZoomModeChanged(ZoomMode oldValue, ZoomMode newValue)
        {
            // A new mode takes effect at once: FillSize copies the current Scale into Zoom, and
            // ActualSize sets Zoom to 1.
            this.UpdateZoomByMode(newValue);
        }
        /// <summary>
        /// Gets or sets a value that determines how a child element is to be resized.
        /// </summary>
        public ZoomMode ZoomMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (ZoomMode)this.GetValue(ZoomContentControl.ZoomModeProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.ZoomModeProperty, value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceMinimumValue(DependencyObject d, object value)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl != null)
            {
                // The result becomes Minimum. OnCoerceZoom reads Minimum each time it clamps, so
                // this lower bound affects every later Zoom write.
                return zoomContentControl.OnCoerceMinimum((double)value);
            }
            return value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnMinimumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl == null)
            {
                return;
            }
            zoomContentControl.OnMinimumChanged((double)e.OldValue, (double)e.NewValue);
        }
        /// <summary>
        /// Adjusts <see cref="Minimum"/> property.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual double OnCoerceMinimum(double value)
        {
            // The base version keeps the value unchanged. Derived classes can override it to
            // restrict the lower zoom bound.
            return value;
        }
        /// <summary>
        /// Called when <see cref="Minimum"/> changes.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnMinimumChanged(double oldValue, double newValue)
        {
        }
        /// <summary>
        /// Gets or sets the minimum zoom level.
        /// </summary>
        public double Minimum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)this.GetValue(ZoomContentControl.MinimumProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.MinimumProperty, value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceMaximumValue(DependencyObject d, object value)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl != null)
            {
                // The result becomes Maximum, which OnCoerceZoom uses as the upper clamp for every
                // later Zoom write.
                return zoomContentControl.OnCoerceMaximum((double)value);
            }
            return value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnMaximumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl == null)
            {
                return;
            }
            zoomContentControl.OnMaximumChanged((double)e.OldValue, (double)e.NewValue);
        }
        /// <summary>
        /// Adjusts <see cref="Maximum"/> property.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual double OnCoerceMaximum(double value)
        {
            // The base version keeps the value unchanged. Derived classes can override it to
            // restrict the upper zoom bound.
            return value;
        }
        /// <summary>
        /// Called when <see cref="Maximum"/> changes.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnMaximumChanged(double oldValue, double newValue)
        {
        }
        /// <summary>
        /// Gets or sets the maximum zoom level.
        /// </summary>
        public double Maximum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)this.GetValue(ZoomContentControl.MaximumProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.MaximumProperty, value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceSmallChangeValue(DependencyObject d, object value)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl != null)
            {
                return zoomContentControl.OnCoerceSmallChange((double)value);
            }
            return value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnSmallChangePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl == null)
            {
                return;
            }
            zoomContentControl.OnSmallChangeChanged((double)e.OldValue, (double)e.NewValue);
        }
        /// <summary>
        /// Adjusts <see cref="SmallChange"/> property.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual double OnCoerceSmallChange(double value)
        {
            return value;
        }
        /// <summary>
        /// Called when <see cref="SmallChange"/> changes.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnSmallChangeChanged(double oldValue, double newValue)
        {
        }
        /// <summary>
        /// Gets or sets the smallest zoom adjustable.
        /// </summary>
        public double SmallChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)this.GetValue(ZoomContentControl.SmallChangeProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.SmallChangeProperty, value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceLargeChangeValue(DependencyObject d, object value)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl != null)
            {
                // The result becomes LargeChange, the step that OnZoomIn and OnZoomOut add to or
                // subtract from Zoom.
                return zoomContentControl.OnCoerceLargeChange((double)value);
            }
            return value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnLargeChangePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl == null)
            {
                return;
            }
            zoomContentControl.OnLargeChangeChanged((double)e.OldValue, (double)e.NewValue);
        }
        /// <summary>
        /// Adjusts <see cref="LargeChange"/> property.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual double OnCoerceLargeChange(double value)
        {
            // The base version keeps the value unchanged, so whatever the caller sets becomes the
            // zoom step.
            return value;
        }
        /// <summary>
        /// Called when <see cref="LargeChange"/> changes.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnLargeChangeChanged(double oldValue, double newValue)
        {
        }
        /// <summary>
        /// Gets or sets the largest zoom adjustable.
        /// </summary>
        public double LargeChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)this.GetValue(ZoomContentControl.LargeChangeProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.LargeChangeProperty, value);
            }
        }
        /// <summary>
        /// Occurs when the actual scale resulted from control templates and sizes 
        /// of the inner content control changes.
        /// </summary>
        public event DependencyPropertyChangedEventHandler ScaleChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler = this.ScaleChangedEvent;
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler2;
                do
                {
                    dependencyPropertyChangedEventHandler2 = dependencyPropertyChangedEventHandler;
                    DependencyPropertyChangedEventHandler value2 = (DependencyPropertyChangedEventHandler)System.Delegate.Combine(dependencyPropertyChangedEventHandler2, value);
                    dependencyPropertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<DependencyPropertyChangedEventHandler>(ref this.ScaleChangedEvent, value2, dependencyPropertyChangedEventHandler2);
                }
                while (dependencyPropertyChangedEventHandler != dependencyPropertyChangedEventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler = this.ScaleChangedEvent;
                DependencyPropertyChangedEventHandler dependencyPropertyChangedEventHandler2;
                do
                {
                    dependencyPropertyChangedEventHandler2 = dependencyPropertyChangedEventHandler;
                    DependencyPropertyChangedEventHandler value2 = (DependencyPropertyChangedEventHandler)System.Delegate.Remove(dependencyPropertyChangedEventHandler2, value);
                    dependencyPropertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<DependencyPropertyChangedEventHandler>(ref this.ScaleChangedEvent, value2, dependencyPropertyChangedEventHandler2);
                }
                while (dependencyPropertyChangedEventHandler != dependencyPropertyChangedEventHandler2);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnScalePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            if (zoomContentControl != null)
            {
                // Same guard as for Zoom: ScaleChanged is raised only once the template has
                // supplied a presenter.
                if (zoomContentControl.m_contentPresenter != null)
                {
                    zoomContentControl.OnScaleChanged((double)e.OldValue, (double)e.NewValue);
                }
            }
        }
        /// <summary>
        /// Fires <see cref="ScaleChanged"/> event.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnScaleChanged(double oldValue, double newValue)
        {
            if (this.ScaleChangedEvent != null)
            {
                DependencyPropertyChangedEventArgs eventArgs = new DependencyPropertyChangedEventArgs(ScaleProperty, oldValue, newValue);
                // The event arguments carry ScaleProperty and the old and new fit ratios.
                this.ScaleChangedEvent(this, eventArgs);
            }
        }
        /// <summary>
        /// Gets a read-only value for the actual scale resulted from control templates and sizes 
        /// of the inner content control.
        /// </summary>
        /// <remarks>
        /// Also see the <see cref="ScaleChanged"/> event.
        /// </remarks>
        public double Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Scale is 1.0 until the first UpdateZooms call. Zooming to fill before any size
                // change therefore sets Zoom to 1.
                return (double)this.GetValue(ZoomContentControl.ScaleProperty);
            }
        }
        /// <summary>
        /// Gets or sets a <see cref="PanningMode"/> value that determines 
        /// when panning occurs in response to mouse drag operations.
        /// </summary>
        public PanningMode PanningMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (PanningMode)this.GetValue(ZoomContentControl.PanningModeProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.PanningModeProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the ratio of scrolling offset to manipulation offset
        /// of the inner <see cref="ScrollViewer"/>.
        /// </summary>
        public double PanningRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)this.GetValue(ZoomContentControl.PanningRatioProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.PanningRatioProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the rate at which a scrolled element decelerates once 
        /// reaching its maximum offset during manipulation-inertia panning.
        /// </summary>
        public double PanningDeceleration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)this.GetValue(ZoomContentControl.PanningDecelerationProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.PanningDecelerationProperty, value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnWheelZoomKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomContentControl zoomContentControl = d as ZoomContentControl;
            // The scroll viewer check lets the value be stored before the template exists.
            // OnApplyTemplate then applies it by calling UpdateWheelZoomSettings itself.
            if (zoomContentControl != null && zoomContentControl.m_scrollViewer != null)
            {
                zoomContentControl.OnWheelZoomKeyChanged((WheelZoomModifierKeys)e.OldValue, (WheelZoomModifierKeys)e.NewValue);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnWheelZoomKeyChanged(WheelZoomModifierKeys oldValue, WheelZoomModifierKeys newValue)
        {
            // Moves the scroll viewer's vertical-scroll modifier so that it does not collide with
            // the new wheel-zoom key.
            UpdateWheelZoomSettings(newValue);
        }
        /// <summary>
        /// Gets or sets the key that triggers a zoom operation on the mouse wheel event.
        /// </summary>
        public WheelZoomModifierKeys WheelZoomKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (WheelZoomModifierKeys)this.GetValue(ZoomContentControl.WheelZoomKeyProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetValue(ZoomContentControl.WheelZoomKeyProperty, value);
            }
        }
        private static RoutedCommand zoomInCommand;
        /// <summary>
        /// The four commands are static and shared by every instance. RegisterCommands creates them
        /// while the type is initialized, before any getter can be read.
        /// </summary>
        public static RoutedCommand ZoomInCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ZoomContentControl.zoomInCommand;
            }
        }
        private static RoutedCommand zoomOutCommand;
        public static RoutedCommand ZoomOutCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ZoomContentControl.zoomOutCommand;
            }
        }
        private static RoutedCommand zoomToFillCommand;
        public static RoutedCommand ZoomToFillCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ZoomContentControl.zoomToFillCommand;
            }
        }
        private static RoutedCommand zoomToActualCommand;
        public static RoutedCommand ZoomToActualCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ZoomContentControl.zoomToActualCommand;
            }
        }
        /// <summary>
        /// Zooms in with step value set by <see cref="LargeChange"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnZoomIn()
        {
            // The sum is coerced. For example, Zoom 999.95 with step 0.1 becomes 1000 under the
            // default Maximum. Further zoom-ins at that bound change nothing and raise no
            // ZoomChanged.
            this.Zoom += this.LargeChange;
        }
        /// <summary>
        /// Zooms out with step value set by <see cref="LargeChange"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnZoomOut()
        {
            // For example, going from 0.05 with step 0.1 gives -0.05, which coercion lifts to the
            // default Minimum of 0.001.
            this.Zoom -= this.LargeChange;
        }
        /// <summary>
        /// Resets zoom value to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnZoomToActual()
        {
            this.Zoom = 1;
        }
        /// <summary>
        /// Sets zoom value to fit in the bounds of the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnZoomToFill()
        {
            // Copies the most recently computed Scale, so Zoom is exactly the ratio that fits the
            // content. If layout has not run since the last resize, Scale may be out of date. The
            // public ZoomToFill runs UpdateLayout first for this reason.
            this.Zoom = this.Scale;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnZoomOutExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Class command handlers. The sender is the instance whose class binding handled the
            // command. Each handler forwards to the virtual method, so an override also changes
            // what the keys, mouse gestures and template button do.
            ZoomContentControl zoomContentControl = sender as ZoomContentControl;
            if (zoomContentControl != null)
            {
                zoomContentControl.OnZoomOut();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnZoomToFillExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ZoomContentControl zoomContentControl = sender as ZoomContentControl;
            if (zoomContentControl != null)
            {
                zoomContentControl.OnZoomToFill();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnZoomInExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ZoomContentControl zoomContentControl = sender as ZoomContentControl;
            if (zoomContentControl != null)
            {
                zoomContentControl.OnZoomIn();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnZoomToActualExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ZoomContentControl zoomContentControl = sender as ZoomContentControl;
            if (zoomContentControl != null)
            {
                zoomContentControl.OnZoomToActual();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterCommands()
        {
            // Class-level bindings apply to every instance, and only act when the command or
            // gesture is routed through that instance.
            zoomInCommand = new RoutedCommand(ZoomInCommandName, typeof(ZoomContentControl));
            CommandManager.RegisterClassCommandBinding(typeof(ZoomContentControl), new CommandBinding(zoomInCommand, new ExecutedRoutedEventHandler(OnZoomInExecuted)));
            // Key.Add and Key.Subtract are the numeric keypad plus and minus keys. Each press
            // changes Zoom by LargeChange.
            CommandManager.RegisterClassInputBinding(typeof(ZoomContentControl), new InputBinding(zoomInCommand, new KeyGesture(Key.Add)));
            zoomOutCommand = new RoutedCommand(ZoomOutCommandName, typeof(ZoomContentControl));
            CommandManager.RegisterClassCommandBinding(typeof(ZoomContentControl), new CommandBinding(zoomOutCommand, new ExecutedRoutedEventHandler(OnZoomOutExecuted)));
            CommandManager.RegisterClassInputBinding(typeof(ZoomContentControl), new InputBinding(zoomOutCommand, new KeyGesture(Key.Subtract)));
            zoomToActualCommand = new RoutedCommand(ZoomToActualCommandName, typeof(ZoomContentControl));
            CommandManager.RegisterClassCommandBinding(typeof(ZoomContentControl), new CommandBinding(zoomToActualCommand, new ExecutedRoutedEventHandler(OnZoomToActualExecuted)));
            // Control with the Zoom key or with a middle click resets Zoom to 1. The same gestures
            // without Control zoom to fill, and so does the template button.
            CommandManager.RegisterClassInputBinding(typeof(ZoomContentControl), new InputBinding(zoomToActualCommand, new KeyGesture(Key.Zoom, ModifierKeys.Control)));
            CommandManager.RegisterClassInputBinding(typeof(ZoomContentControl), new InputBinding(zoomToActualCommand, new MouseGesture(MouseAction.MiddleClick, ModifierKeys.Control)));
            zoomToFillCommand = new RoutedCommand(ZoomToFillCommandName, typeof(ZoomContentControl));
            CommandManager.RegisterClassCommandBinding(typeof(ZoomContentControl), new CommandBinding(zoomToFillCommand, new ExecutedRoutedEventHandler(OnZoomToFillExecuted)));
            CommandManager.RegisterClassInputBinding(typeof(ZoomContentControl), new InputBinding(zoomToFillCommand, new KeyGesture(Key.Zoom)));
            CommandManager.RegisterClassInputBinding(typeof(ZoomContentControl), new InputBinding(zoomToFillCommand, new MouseGesture(MouseAction.MiddleClick)));
        }
        /// <summary>
        /// Zooms in with step value set by <see cref="LargeChange"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomIn()
        {
            this.OnZoomIn();
        }
        /// <summary>
        /// Zooms out with step value set by <see cref="LargeChange"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomOut()
        {
            this.OnZoomOut();
        }
        /// <summary>
        /// Resets zoom value to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomToActual()
        {
            this.OnZoomToActual();
        }
        /// <summary>
        /// Updates the layout and sets zoom value to fit in the bounds of the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomToFill()
        {
            // UpdateLayout runs any pending measure and arrange, so a presenter resize can reach
            // UpdateZooms and refresh Scale before it is copied into Zoom.
            this.UpdateLayout();
            this.OnZoomToFill();
        }
        /// <summary>
        /// Resets zoom value according to <see cref="ZoomMode"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetZoom()
        {
            // Delegates to the virtual OnResetZoom, which reapplies the current ZoomMode.
            this.OnResetZoom();
        }
        static ZoomContentControl()
        {
            // Registers the properties with these defaults: Maximum 1000, SmallChange 0.01,
            // LargeChange 0.1, Scale 1, Zoom 1, Minimum 0.001, ZoomMode ActualSize, AutoResetZoom
            // true and WheelZoomKey Control. Maximum, SmallChange, LargeChange, Zoom and Minimum
            // each route through a coerce callback and a change callback.
            ZoomContentControl.MaximumProperty = DependencyProperty.Register(
                "Maximum",
                typeof(double),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(
                    DEFAULT_MAXIMUM_SCALE,
                    new PropertyChangedCallback(OnMaximumPropertyChanged),
                    new CoerceValueCallback(CoerceMaximumValue)));
            ZoomContentControl.SmallChangeProperty = DependencyProperty.Register(
                "SmallChange",
                typeof(double),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(
                    DEFAULT_SMALL_CHANGE,
                    new PropertyChangedCallback(OnSmallChangePropertyChanged),
                    new CoerceValueCallback(CoerceSmallChangeValue)));
            // AddOwner reuses ScrollViewer's property identity and metadata instead of registering
            // a new property.
            ZoomContentControl.PanningModeProperty = ScrollViewer.PanningModeProperty.AddOwner(typeof(ZoomContentControl));
            ZoomContentControl.PanningDecelerationProperty = ScrollViewer.PanningDecelerationProperty.AddOwner(typeof(ZoomContentControl));
            // Overriding DefaultStyleKey makes WPF look up the theme style keyed by this type.
            // That style supplies the template whose named parts OnApplyTemplate looks for.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomContentControl), new FrameworkPropertyMetadata(typeof(ZoomContentControl)));
            ZoomContentControl.LargeChangeProperty = DependencyProperty.Register(
                "LargeChange",
                typeof(double),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(
                    DEFAULT_LARGE_CHANGE,
                    new PropertyChangedCallback(OnLargeChangePropertyChanged),
                    new CoerceValueCallback(CoerceLargeChangeValue)));
            // RegisterReadOnly returns only the key. The public ScaleProperty is taken from that
            // key below, and the Scale change callback raises ScaleChanged.
            ZoomContentControl.ScalePropertyKey = DependencyProperty.RegisterReadOnly(
                "Scale",
                typeof(double),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(1.0, new PropertyChangedCallback(OnScalePropertyChanged)));
            ZoomContentControl.WheelZoomKeyProperty = DependencyProperty.Register(
                "WheelZoomKey",
                typeof(WheelZoomModifierKeys),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(WheelZoomModifierKeys.Control, new PropertyChangedCallback(ZoomContentControl.OnWheelZoomKeyPropertyChanged)));
            ZoomContentControl.ScaleProperty = ZoomContentControl.ScalePropertyKey.DependencyProperty;
            // Zoom is registered with coercion, so each write is clamped against the current
            // Minimum and Maximum.
            ZoomContentControl.ZoomProperty = DependencyProperty.Register(
                "Zoom",
                typeof(double),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(
                    DEFAULT_INITIAL_ZOOM,
                    new PropertyChangedCallback(ZoomContentControl.OnZoomPropertyChanged),
                    new CoerceValueCallback(ZoomContentControl.CoerceZoomValue)));
            ZoomContentControl.MinimumProperty = DependencyProperty.Register(
                "Minimum",
                typeof(double),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(
                    DEFAULT_MINIMUM_ZOOM,
                    new PropertyChangedCallback(ZoomContentControl.OnMinimumPropertyChanged),
                    new CoerceValueCallback(ZoomContentControl.CoerceMinimumValue)));
            ZoomContentControl.ZoomModeProperty = DependencyProperty.Register(
                "ZoomMode",
                typeof(ZoomMode),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(
                    ZoomMode.ActualSize,
                    new PropertyChangedCallback(ZoomContentControl.OnZoomModePropertyChanged)));
            ZoomContentControl.AutoResetZoomProperty = DependencyProperty.Register(
                "AutoResetZoom",
                typeof(bool),
                typeof(ZoomContentControl),
                new FrameworkPropertyMetadata(true));
            ZoomContentControl.PanningRatioProperty = ScrollViewer.PanningRatioProperty.AddOwner(typeof(ZoomContentControl));
            // The commands and their class bindings are created last, once every property field is
            // set.
            RegisterCommands();
        }
        /// <summary>
        /// Picks up the template parts and creates those that are missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are resolved from the outside in. A code-built Viewbox is placed into the
            // resolved scroll viewer, and a code-built presenter into the resolved Viewbox.
            // Reordering these steps would leave a fallback part with no parent.
            m_scrollViewer = GetTemplateChild(PART_CustomKeyScrollViewer) as CustomKeyScrollViewer;
            if (m_scrollViewer == null)
            {
                m_scrollViewer = new CustomKeyScrollViewer();
                CustomKeyScrollViewer customKeyScrollViewer = m_scrollViewer;
                DependencyProperty panningModeProperty = ScrollViewer.PanningModeProperty;
                // Bindings with this control as the source carry PanningMode, PanningDeceleration
                // and PanningRatio to the scroll viewer built in code.
                var binding = new Binding("PanningMode");
                binding.Source = this;
                customKeyScrollViewer.SetBinding(panningModeProperty, binding);
                CustomKeyScrollViewer customKeyScrollViewer2 = m_scrollViewer;
                DependencyProperty panningDecelerationProperty = ScrollViewer.PanningDecelerationProperty;
                var binding2 = new Binding("PanningDeceleration");
                binding2.Source = this;
                customKeyScrollViewer2.SetBinding(panningDecelerationProperty, binding2);
                CustomKeyScrollViewer customKeyScrollViewer3 = m_scrollViewer;
                DependencyProperty panningRatioProperty = ScrollViewer.PanningRatioProperty;
                var binding3 = new Binding("PanningRatio");
                binding3.Source = this;
                customKeyScrollViewer3.SetBinding(panningRatioProperty, binding3);
                // Registers the code-built scroll viewer as a visual child of this control.
                AddVisualChild(m_scrollViewer);
            }
            // This has to come after the scroll viewer is resolved, because
            // UpdateWheelZoomSettings writes to it. It also applies any WheelZoomKey value that
            // the change callback skipped while m_scrollViewer was null.
            UpdateWheelZoomSettings(WheelZoomKey);
            m_viewbox = GetTemplateChild(PART_ViewBox) as Viewbox;
            if (m_viewbox == null)
            {
                m_viewbox = new Viewbox();
                // Only a code-built Viewbox is attached here. A Viewbox from the template keeps
                // the parent the template gives it.
                m_scrollViewer.Content = m_viewbox;
            }
            m_contentPresenter = GetTemplateChild(PART_ContentPresenter) as ContentPresenter;
            if (m_contentPresenter == null)
            {
                m_contentPresenter = new ContentPresenter();
                m_viewbox.Child = m_contentPresenter;
            }
            // From here on, each presenter resize recomputes Scale and updates Zoom through
            // UpdateZooms.
            m_contentPresenter.SizeChanged += new SizeChangedEventHandler(OnContentPresenterSizeChanged);
            m_slider = GetTemplateChild(PART_Slider) as Slider;
            m_button = GetTemplateChild(PART_Button) as System.Windows.Controls.Button;
            // The button is optional. When present, it runs the fill command, which goes through
            // the class command binding.
            if (m_button != null)
            {
                m_button.Command = ZoomToFillCommand;
            }
            // Applies ZoomMode once all parts exist. With the default ActualSize, this sets Zoom
            // to 1.
            ResetZoom();
        }
        /// <summary>
        /// Handles the <see cref="UIElement.MouseWheel"/> event.
        /// </summary>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // A wheel event already marked handled by an element below is left alone.
            if (e.Handled)
            {
                return;
            }
            // Only wheel events whose routed Source is this control itself are turned into zoom
            // steps.
            if (e.Source != this)
            {
                return;
            }
            // Any delta of zero or more counts as zoom-in. In both directions the held modifiers
            // must match WheelZoomKey exactly. The two enums are compared by their numeric values,
            // so with the default Control, Ctrl+Shift+wheel does not zoom.
            if (e.Delta >= 0)
            {
                if ((int)Keyboard.Modifiers != (int)WheelZoomKey)
                {
                    return;
                }
                OnZoomIn();
            }
            else
            {
                if ((int)Keyboard.Modifiers != (int)WheelZoomKey)
                {
                    return;
                }
                OnZoomOut();
            }
            // The event is marked handled only after a zoom step. Wheel turns without the matching
            // modifier stay available for scrolling.
            e.Handled = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnMouseDown(object sender, RoutedEventArgs e)
        {
            // Only a pressed left button can start a drag.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            // Walks up from the clicked element through the TemplatedParent chain. If it reaches
            // this control while every element on the way shares this control's DataContext, the
            // click landed on this control's own template parts and no drag starts. A different
            // DataContext, or the end of the chain, lets the drag start.
            FrameworkElement frameworkElement = e.OriginalSource as FrameworkElement;
            while (frameworkElement != null)
            {
                if (frameworkElement.DataContext != DataContext)
                {
                    break;
                }
                frameworkElement = (frameworkElement.TemplatedParent as FrameworkElement);
                if (frameworkElement == this)
                {
                    return;
                }
            }
            // The start point is recorded relative to the scroll viewer. Capturing the mouse and
            // changing the cursor wait for the first real movement in OnMouseMove.
            m_isDragging = true;
            m_dragStartPoint = Mouse.GetPosition(m_scrollViewer);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnMouseUp(object sender, RoutedEventArgs e)
        {
            // The drag ends only when the left button is actually up.
            if (Mouse.LeftButton != MouseButtonState.Released)
            {
                return;
            }
            m_isDragging = false;
            // Releases the capture taken in OnMouseMove and restores the cursor last saved there.
            System.Windows.Input.Mouse.Capture(null);
            Cursor = m_originalCursor;
        }
        /// <summary>
        /// Pans the content while the left mouse button is dragged.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnMouseMove(object sender, RoutedEventArgs e)
        {
            if (!m_isDragging)
            {
                return;
            }
            // Moves whose routed Source is not this control do not pan.
            if (e.Source != this)
            {
                return;
            }
            m_dragCurrentPoint = Mouse.GetPosition(m_scrollViewer);
            // On the first move away from the press point while nothing holds capture, the cursor
            // is saved, switched to ScrollAll, and capture goes to the scroll viewer so moves
            // outside its bounds still arrive.
            if (!m_dragStartPoint.Equals(m_dragCurrentPoint) && Mouse.Captured == null)
            {
                m_originalCursor = Cursor;
                Cursor = Cursors.ScrollAll;
                Mouse.Capture(m_scrollViewer);
            }
            // The offset moves opposite to the pointer so the content follows it. For example,
            // start X 200, current X 180 and HorizontalOffset 50 give 200 - 180 + 50 = 70: the
            // view scrolls right by 20 as the pointer moves left by 20.
            double a = m_dragStartPoint.X - m_dragCurrentPoint.X + m_scrollViewer.HorizontalOffset;
            double num = m_dragStartPoint.Y - m_dragCurrentPoint.Y + m_scrollViewer.VerticalOffset;
            m_scrollViewer.ScrollToHorizontalOffset(a);
            m_scrollViewer.ScrollToVerticalOffset(num);
            // This is the same as setting the start to the current point, so the next move only
            // pans by the distance travelled since this one.
            m_dragStartPoint += m_dragCurrentPoint - m_dragStartPoint;
        }
        /// <summary>
        /// Handles the <see cref="UIElement.PreviewKeyDown"/> event.
        /// </summary>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // In the tunnelling preview stage, Home fits the content before children see the key.
            // It uses the current Scale without running UpdateLayout first.
            if (e.Key == Key.Home)
            {
                OnZoomToFill();
                e.Handled = true;
                return;
            }
            // End is consumed without any zoom change, so neither the base handling nor the
            // children's KeyDown handlers receive it.
            if (e.Key == Key.End)
            {
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnContentPresenterSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateZooms();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateZooms()
        {
            // Scale is the largest factor at which the whole content fits in the viewer. A 400×300
            // viewer with 800×400 content gives min(0.5, 0.75) = 0.5. A zero content width or
            // height makes that ratio infinite, or NaN when the viewer side is also zero.
            Size size = m_contentPresenter.DesiredSize;
            double num = System.Math.Min(m_scrollViewer.ActualWidth / size.Width, m_scrollViewer.ActualHeight / size.Height);
            SetValue(ScalePropertyKey, num);
            // With AutoResetZoom true (the default), the ZoomMode is reapplied; otherwise Zoom is
            // rescaled by OnUpdateZoom.
            if (!AutoResetZoom)
            {
                OnUpdateZoom(num);
            }
            else
            {
                OnResetZoom();
            }
            // The Viewbox is resized here as well because an unchanged Zoom fires no change
            // callback, yet the content size has changed. A NaN Scale fails this equality, so the
            // Viewbox keeps its size in that case.
            if (num == Scale)
            {
                UpdateViewboxSize(size, Zoom);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateScrollOffsets(double oldZoom, double newZoom)
        {
            // Measuring with infinite space makes DesiredSize the content's natural size,
            // independent of the current Viewbox size.
            m_contentPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size desiredSize = m_contentPresenter.DesiredSize;
            // BeginInit and EndInit wrap the resize and offset changes as a single initialization
            // on the scroll viewer.
            m_scrollViewer.BeginInit();
            UpdateViewboxSize(desiredSize, newZoom);
            // The pointer position relative to the viewer is the anchor point. This holds even
            // when the zoom came from a key or the button, in which case it is wherever the mouse
            // happens to be.
            Point mousePosition = Mouse.GetPosition(m_scrollViewer);
            // Anchoring applies only along an axis where the zoomed content is larger than the
            // viewer. Along other axes the offset is left as it is.
            if (m_scrollViewer.ActualHeight < m_viewbox.ActualHeight)
            {
                // The content point under the pointer keeps its screen position. For example,
                // offset 100, pointer Y 50, old zoom 1 and new zoom 2 give (100 + 50) × 2 - 50 =
                // 250, so content Y 150, now at 300, stays 50 px below the top. The division
                // relies on Zoom never being 0, which a positive Minimum guarantees through
                // coercion.
                double verticalNewOffset = (m_scrollViewer.VerticalOffset + mousePosition.Y) * newZoom / oldZoom;
                verticalNewOffset -= mousePosition.Y;
                m_scrollViewer.ScrollToVerticalOffset(verticalNewOffset);
            }
            if (m_scrollViewer.ActualWidth < m_viewbox.ActualWidth)
            {
                // Same anchoring calculation as the vertical case, using the X coordinate and
                // HorizontalOffset.
                double horizontalNewOffset = (m_scrollViewer.HorizontalOffset + mousePosition.X) * newZoom / oldZoom;
                horizontalNewOffset -= mousePosition.X;
                m_scrollViewer.ScrollToHorizontalOffset(horizontalNewOffset);
            }
            m_scrollViewer.EndInit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateViewboxSize(Size size, double zoom)
        {
            m_viewbox.BeginInit();
            // The Viewbox is sized to the natural content size times zoom. For example, 800×400 at
            // zoom 0.5 gives 400×200, and the Viewbox scales the presenter to fill that.
            m_viewbox.Width = size.Width * zoom;
            m_viewbox.Height = size.Height * zoom;
            m_viewbox.EndInit();
            // The synchronous UpdateLayout means that ActualWidth and ActualHeight, which
            // UpdateScrollOffsets reads next, already reflect the new size.
            m_viewbox.UpdateLayout();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void UpdateZoomByMode(ZoomMode newValue)
        {
            // ZoomMode values other than FillSize and ActualSize leave Zoom unchanged.
            switch (newValue)
            {
                case ZoomMode.FillSize:
                    {
                        OnZoomToFill();
                        break;
                    }
                case ZoomMode.ActualSize:
                    {
                        OnZoomToActual();
                        break;
                    }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateWheelZoomSettings(WheelZoomModifierKeys newValue)
        {
            WheelZoomModifierKeys e = newValue;
            // With no wheel-zoom modifier, vertical scrolling is moved to Control. With Control or
            // Alt, vertical scrolling needs no modifier. Any other value leaves the earlier
            // setting in place.
            switch (e)
            {
                case WheelZoomModifierKeys.None:
                    m_scrollViewer.VerticalScrollModifier = ModifierKeys.Control;
                    break;
                case WheelZoomModifierKeys.Control:
                case WheelZoomModifierKeys.Alt:
                    m_scrollViewer.VerticalScrollModifier = ModifierKeys.None;
                    break;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnResetZoom()
        {
            // Called from OnApplyTemplate, from ResetZoom and from UpdateZooms when AutoResetZoom
            // is true. Derived classes can replace what a reset does.
            this.UpdateZoomByMode(this.ZoomMode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnUpdateZoom(double newScale)
        {
            // Scales Zoom by the ratio of newScale to the stored Scale, which keeps Zoom relative
            // to the fit ratio. For example, Zoom 2, Scale 0.5 and newScale 0.25 give 2 × 0.25 /
            // 0.5 = 1. The result is then coerced like any other Zoom write.
            this.Zoom = this.Zoom * newScale / this.Scale;
        }
    }
}
