/*
 * Keeps a combined scale factor equal to Scale times PixelScale. Either dependency property's
 * change callback recomputes it from its own new value and the other's current value. Each
 * recomputation passes through the TotalScale setter, which notifies subclasses through
 * OnTotalScaleChanged. ScaleValue multiplies input by that factor.
 */
using System.ComponentModel;
using System.Windows;

namespace BraveRex.Controls
{
    public abstract class ScalableShape : InputShape, IScalable
    {
        /// <summary>
        /// Default for both Scale and PixelScale.
        /// </summary>
        protected const double defaultScale = 1.7;

        /// <summary>
        /// Starts at the product of the default Scale and PixelScale, each 1.7.
        /// </summary>
        private double m_TotalScale = defaultScale*defaultScale;

        /// <summary>
        /// The setter does not compare the old and new values, so the hook runs on every
        /// assignment.
        /// </summary>
        protected double TotalScale
        {
            get => m_TotalScale;
            set
            {
                var oldValue = m_TotalScale;
                m_TotalScale = value;
                // The field is updated first, so overrides that read TotalScale see the new value.
                OnTotalScaleChanged(oldValue, value);
            }
        }

        public static readonly DependencyProperty PixelScaleProperty = DependencyProperty.Register(
            name: nameof(PixelScale),
            propertyType: typeof(double),
            ownerType: typeof(ScalableShape),
            typeMetadata: new UIPropertyMetadata(
                defaultValue: defaultScale,
                propertyChangedCallback: (e, o) => (e as ScalableShape)?.OnPixelScaleChanged((double) o.OldValue, (double) o.NewValue),
                coerceValueCallback: null));

        /// <summary>
        /// Combines the new pixel scale with the current Scale; for example, Scale 2 and PixelScale
        /// set to 1.5 gives TotalScale 3.
        /// </summary>
        protected virtual void OnPixelScaleChanged(double oldValue, double newValue) =>
            TotalScale = Scale*newValue;

        [Category("Appearance")]
        public double PixelScale
        {
            get => (double) GetValue(PixelScaleProperty);
            set => SetValue(PixelScaleProperty, value);
        }

        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(
            name: nameof(Scale),
            propertyType: typeof(double),
            ownerType: typeof(ScalableShape),
            typeMetadata: new UIPropertyMetadata(
                defaultValue: defaultScale,
                propertyChangedCallback: (e, o) => (e as ScalableShape)?.OnPropertyChanged((double) o.OldValue, (double) o.NewValue),
                coerceValueCallback: (e, o) => (e as ScalableShape)?.OnCoerceScaleValue((double)o) ?? o
                ));

        /// <summary>
        /// Returns the value unchanged; the callback above falls back to the raw value for
        /// non-ScalableShape objects.
        /// </summary>
        private double OnCoerceScaleValue(double value) => value;

        /// <summary>
        /// Combines the new Scale with the current PixelScale.
        /// </summary>
        private void OnPropertyChanged(double oldValue, double newValue) =>
            TotalScale = newValue*PixelScale;

        public double Scale {
            get => (double) GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        protected virtual void OnTotalScaleChanged(double oldValue, double newValue) { }

        /// <summary>
        /// With defaults, 10 becomes 10 × 2.89 = 28.9.
        /// </summary>
        protected virtual double ScaleValue(double value) => value*TotalScale;
    }
}
