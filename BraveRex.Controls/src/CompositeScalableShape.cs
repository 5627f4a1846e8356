using System.ComponentModel;
using System.Windows;

namespace BraveRex.Controls
{
    /// <summary>
    /// A composite shape with the scale factors of <see cref="ScalableShape"/>; each part provider
    /// that can scale takes the total scale.
    /// </summary>
    public abstract class CompositeScalableShape : CompositeInputShape, IScalable
    {
        protected const double defaultScale = 1.7;

        /// <summary>
        /// Stays 0 until Scale or PixelScale is first set, because WPF runs change callbacks only
        /// on a change and not for the registered defaults. Once set, it is always Scale times
        /// PixelScale.
        /// </summary>
        private double m_TotalScale;

        protected double TotalScale
        {
            get => m_TotalScale;
            set
            {
                var oldValue = m_TotalScale;
                m_TotalScale = value;
                // Providers are updated on every assignment, even when the value does not change.
                OnTotalScaleChanged(oldValue, value);
            }
        }

        public static readonly DependencyProperty PixelScaleProperty = DependencyProperty.Register(
            nameof(PixelScale),
            typeof(double),
            typeof(CompositeScalableShape),
            new UIPropertyMetadata(defaultScale, (e, o) => (e as CompositeScalableShape)?.OnPixelScaleChanged((double)o.OldValue, (double)o.NewValue)));

        protected virtual void OnPixelScaleChanged(double oldValue, double newValue) =>
            TotalScale = Scale * newValue;

        [Category("Appearance")]
        public double PixelScale
        {
            get => (double)GetValue(PixelScaleProperty);
            set => SetValue(PixelScaleProperty, value);
        }

        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(
            nameof(Scale),
            typeof(double),
            typeof(CompositeScalableShape),
            new UIPropertyMetadata(defaultScale, (e, o) => (e as CompositeScalableShape)?.OnScaleChanged((double)o.OldValue, (double)o.NewValue)));

        protected virtual void OnScaleChanged(double oldValue, double newValue) =>
            TotalScale = newValue * PixelScale;

        [Category("Appearance")]
        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        /// <summary>
        /// Hands the total scale to every part provider that scales.
        /// </summary>
        protected virtual void OnTotalScaleChanged(double oldValue, double newValue)
        {
            foreach (var provider in PartProviders)
            {
                if (provider is IScalable scalable)
                    scalable.Scale = newValue;
            }
        }

        /// <summary>
        /// A part provider added after the scale was set takes it too.
        /// </summary>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            // The zero check skips children added while TotalScale is unset, so they keep their
            // own scale.
            if (visualAdded is IScalable scalable && TotalScale != 0)
                scalable.Scale = TotalScale;
        }

        /// <summary>
        /// Returns 0 for any value until a scale has been set.
        /// </summary>
        protected virtual double ScaleValue(double value) => value * TotalScale;
    }
}
