namespace BraveRex.Controls.Primitives
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// A part provider whose sizes follow a scale factor, set by the composite shape that holds
    /// it.
    /// </summary>
    public abstract class ScalableShapePartProvider : ShapePartProvider, IScalable
    {
        /// <summary>
        /// The texts the part writes beside its geometry (the bar layers of a section drawing).
        /// </summary>
        protected readonly ShapePartContainer<LabelShapePart> labels;

        protected ScalableShapePartProvider()
        {
            labels = CreateHitTestableContainer<LabelShapePart>();
        }

        /// <summary>
        /// Gives a part drawn as bar lines the round line ends and joins of the section drawing,
        /// before its geometry is built.
        /// </summary>
        protected static void InitializeShape(Shape shape)
        {
            shape.StrokeStartLineCap = PenLineCap.Round;
            shape.StrokeEndLineCap = PenLineCap.Round;
            shape.StrokeLineJoin = PenLineJoin.Round;
        }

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
