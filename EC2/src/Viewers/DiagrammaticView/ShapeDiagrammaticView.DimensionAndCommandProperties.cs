using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BraveRex.OldControls;
using BraveRex.OldControls.Primitives;
using System.Linq;
using System.Windows.Input;


namespace EC2.Viewers.DiagrammaticView
{
    public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource
    {
        #region DimensionStroke

        /// <summary>
        /// Called when the dependency property value is being coerced.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual Brush OnCoerceDimensionStroke(Brush value)
        {
            // The base coercion returns the brush unchanged, null included, so a null
            // DimensionStroke draws no dimension lines unless an override substitutes one.
            return value;
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeChanged(Brush oldValue, Brush newValue)
        {
        }

        /// <summary>
        /// Gets or sets the brush used to draw dimensions.
        /// </summary>
        [Category("Brushes")]
        public Brush DimensionStroke
        {
            // The cast fails unless DimensionStrokeProperty is registered with Brush or a derived
            // type.
            get { return (Brush)GetValue(DimensionStrokeProperty); }
            set { SetValue(DimensionStrokeProperty, value); }
        }

        #endregion

        #region DimensionStrokeThikness

        /// <summary>
        /// This callback only runs if it is passed to the property registration as the coerce
        /// callback.
        /// </summary>
        private static object OnCoerceDimensionStrokeThiknessCallback(DependencyObject obj, object value)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                // The callback is shared by every instance of the property, so it forwards to the
                // instance's virtual method. That lets subclasses override coercion without
                // registering the property again.
                return view.OnCoerceDimensionStrokeThikness((double)value);
            }
            return value;
        }

        private static void OnDimensionStrokeThiknessChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                view.OnDimensionStrokeThiknessChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Called when the dependency property value is being coerced.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual double OnCoerceDimensionStrokeThikness(double value)
        {
            return value;
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeThiknessChanged(double oldValue, double newValue)
        {
        }

        /// <summary>
        /// Gets or sets the thickness of the View's DimensionStroke in pixels.
        /// </summary>
        [Category("Appearance")]
        public double DimensionStrokeThikness
        {
            get { return (double)GetValue(DimensionStrokeThiknessProperty); }
            set { SetValue(DimensionStrokeThiknessProperty, value); }
        }

        #endregion

        #region DimensionPadding

        private static object OnCoerceDimensionPaddingCallback(DependencyObject obj, object value)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                return view.OnCoerceDimensionPadding((double)value);
            }
            return value;
        }

        private static void OnDimensionPaddingChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                view.OnDimensionPaddingChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Called when the dependency property value is being coerced.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual double OnCoerceDimensionPadding(double value)
        {
            return value;
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionPaddingChanged(double oldValue, double newValue)
        {
            // Only drawers that are ShapeDrawer receive the padding; other entries in Drawers are
            // skipped. With an empty Drawers collection the new value is kept on the view only, so
            // drawers added later are not updated by this loop.
            foreach (var drawer in Drawers.Values.OfType<ShapeDrawer>())
            {
                // The blank line inside the loop has no effect. Only DimensionPadding is forwarded
                // here; LabelPadding has no forwarding of its own.
                drawer.DimensionPadding = newValue;

            }
        }

        /// <summary>
        /// Gets or sets the dimension padding in pixels.
        /// </summary>
        [Category("Appearance")]
        public double DimensionPadding
        {
            get { return (double)GetValue(DimensionPaddingProperty); }
            set { SetValue(DimensionPaddingProperty, value); }
        }
        #endregion

        #region DimensionProtuberance

        private static object OnCoerceDimensionProtuberanceCallback(DependencyObject obj, object value)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                return view.OnCoerceDimensionProtuberance((double)value);
            }
            return value;
        }

        private static void OnDimensionProtuberanceChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                view.OnDimensionProtuberanceChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Called when the dependency property value is being coerced.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual double OnCoerceDimensionProtuberance(double value)
        {
            return value;
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionProtuberanceChanged(double oldValue, double newValue)
        {
            // The protuberance is pushed to every ShapeDrawer at the moment of change. Drawers
            // registered afterwards keep whatever value they were created with unless it is set
            // again.
            foreach (var drawer in Drawers.Values.OfType<ShapeDrawer>())
            {
                drawer.DimensionProtuberance = newValue;
            }
        }

        /// <summary>
        /// Gets or sets the dimension protuberance in pixels.
        /// </summary>
        [Category("Appearance")]
        public double DimensionProtuberance
        {
            get { return (double)GetValue(DimensionProtuberanceProperty); }
            set { SetValue(DimensionProtuberanceProperty, value); }
        }
        #endregion

        #region LabelPadding

        private static object OnCoerceLabelPaddingCallback(DependencyObject obj, object value)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                return view.OnCoerceLabelPadding((double)value);
            }
            return value;
        }

        private static void OnLabelPaddingChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                view.OnLabelPaddingChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Called when the dependency property value is being coerced.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual double OnCoerceLabelPadding(double value)
        {
            return value;
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnLabelPaddingChanged(double oldValue, double newValue)
        {
        }

        /// <summary>
        /// Gets or sets the label padding in pixels.
        /// </summary>
        [Category("Appearance")]
        public double LabelPadding
        {
            get { return (double)GetValue(LabelPaddingProperty); }
            set { SetValue(LabelPaddingProperty, value); }
        }
        #endregion

        #region PixelScale

        private static void OnAnimationDurationChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                // Duration is a struct, so the unboxing casts need the property's registered type
                // to be Duration, or they throw InvalidCastException.
                view.OnAnimationDurationChanged((Duration)e.OldValue, (Duration)e.NewValue);
            }
        }

        protected virtual void OnAnimationDurationChanged(Duration oldValue, Duration newValue)
        {
            // Sits under the PixelScale region but forwards the animation duration. Like the other
            // change handlers, it reaches only ShapeDrawer entries present in Drawers when the
            // value changes.
            foreach (var drawer in Drawers.Values.OfType<ShapeDrawer>())
            {
                drawer.Duration = newValue;
            }
        }

        private static object OnCoercePixelScaleCallback(DependencyObject obj, object value)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                // This static callback receives an object, so it casts to double before reaching
                // the typed virtual. When obj is not a ShapeDiagrammaticView, the value passes
                // through unchanged.
                return view.OnCoercePixelScale((double)value);
            }
            return value;
        }

        private static void OnPixelScaleChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                // The unboxing to double requires the property to be registered with a double
                // default, such as 1.0 rather than 1; an int default makes this cast throw.
                view.OnPixelScaleChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Called when the dependency property value is being coerced.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual double OnCoercePixelScale(double value)
        {
            // The base implementation accepts any double, including zero, negative values and NaN.
            // An override that should limit the scale must do it here, since drawers receive
            // exactly what this returns.
            return value;
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnPixelScaleChanged(double oldValue, double newValue)
        {
            // The drawing scale is copied into each ShapeDrawer so all layers draw at the same
            // scale. Without this loop the view's PixelScale would change while the drawers kept
            // drawing at the old one.
            foreach (var drawer in Drawers.Values.OfType<ShapeDrawer>())
            {
                drawer.PixelScale = newValue;

            }
        }

        /// <summary>
        /// Gets or sets the drawing scale.
        /// </summary>
        [Category("Appearance")]
        public double PixelScale
        {
            get { return (double)GetValue(PixelScaleProperty); }
            set { SetValue(PixelScaleProperty, value); }
        }

        #endregion

        #region Command

        private static void OnCommandChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                // A null in OldValue or NewValue casts to a null ICommand without error, and the
                // base handler does nothing with either value.
                view.OnCommandChanged((ICommand)e.OldValue, (ICommand)e.NewValue);
            }
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCommandChanged(ICommand oldValue, ICommand newValue)
        {
        }

        /// <summary>
        /// Gets or sets the command to invoke.
        /// </summary>
        [Category("Miscellaneous")]
        [Bindable(true)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion

        #region CommandParameter

        private static void OnCommandParameterChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                view.OnCommandParameterChanged(e.OldValue, e.NewValue);
            }
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCommandParameterChanged(object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Gets the parameter to pass to the Command property.
        /// </summary>
        [Bindable(true)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        [Category("Miscellaneous")]
        public object CommandParameter
        {
            // The property has only a getter, so the value can come only from bindings, styles or
            // SetValue, not from a plain setter. It is still declared Bindable so that XAML can
            // supply it.
            get { return GetValue(CommandParameterProperty); }
        }

        #endregion

        #region CommandTarget

        private static void OnCommandTargetChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                // Both values may be null, which is the usual case when no explicit target is set.
                view.OnCommandTargetChanged((IInputElement)e.OldValue, (IInputElement)e.NewValue);
            }
        }

        /// <summary>
        /// Called after the dependency property value has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCommandTargetChanged(IInputElement oldValue, IInputElement newValue)
        {
        }

        /// <summary>
        /// Gets or sets the target element on which to fire the command.
        /// </summary>
        [Category("Miscellaneous")]
        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }
        #endregion

        #region Events let user know that item was clicked

        /// <summary>
        /// Event raised when the Click event is fired.
        /// </summary>
        public event EventHandler<DimensionEventArgs> Click
        {
            // The event is stored through the routed ClickEvent rather than a delegate field, so
            // handlers attached to ancestors in XAML also receive it as it routes.
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Raises the Click event.
        /// </summary>
        protected virtual void OnClick(object source, string dimensionName)
        {
            // The args carry the routed event, so RaiseEvent routes it according to ClickEvent's
            // registered strategy. The source and dimension name go into the args untouched, and a
            // null dimensionName is not rejected here.
            var itemArgs = new DimensionEventArgs(ClickEvent, source, dimensionName);
            // Raising the event does not run Command. Invoking the command through ICommandSource
            // has to happen separately, so handlers and command must not assume each other.
            RaiseEvent(itemArgs);
        }
        #endregion
    }
}
