namespace BraveRex.Controls.Primitives
{
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// A part provider whose sizes follow a scale factor, set by the composite shape that holds
    /// it.
    /// </summary>
    public abstract class ScalableShapePartProvider : ShapePartProvider, IScalable
    {
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(
            nameof(Scale),
            typeof(double),
            typeof(ScalableShapePartProvider),
            new UIPropertyMetadata(1d, (e, o) => (e as ScalableShapePartProvider)?.OnScaleChanged((double)o.OldValue, (double)o.NewValue)));

        [Category("Appearance")]
        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        protected virtual void OnScaleChanged(double oldValue, double newValue) { }

        /// <summary>
        /// Converts a model size to drawing units, e.g. 10 with Scale 3 gives 30.
        /// </summary>
        protected virtual double ScaleValue(double value) => value * Scale;
    }
}
