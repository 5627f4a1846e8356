/*
 * Extends a visual layer with two separate zoom factors, one for geometries and one for labels,
 * each held in a single shared ScaleTransform. Changing GeometriesScale or LabelsScale updates
 * that shared transform in place, so every brush and label that refers to it follows without being
 * rebuilt. A geometry scale change also recomputes pen thickness, and a label scale change
 * recomputes label widths. ScaleMode is a set of flags that decides which brushes get a shared
 * transform as their RelativeTransform and whether stroke thickness grows with GeometriesScale.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

using BraveRex.Extensions;

using Shapes = System.Windows.Shapes;

namespace BraveRex.OldControls.Primitives
{
    public class ScalableLayer : VisualLayer, IValueConverter
    {
        private const double EnforceCache = 1D;

        /// <summary>
        /// Shared by Fill, HoveredFill, Stroke and HoveredStroke when their ScaleMode flags are
        /// set; its ScaleX and ScaleY are set to GeometriesScale on each accepted change.
        /// </summary>
        private readonly ScaleTransform geometriesScaleTransform;
        /// <summary>
        /// Shared by every label transform group and, under the Foreground flag, by both foreground
        /// brushes, so one assignment rescales all of them.
        /// </summary>
        private readonly ScaleTransform labelsScaleTransform;

        /// <summary>
        /// Both scale properties default to 1 and are marked AffectsRender, so any accepted change
        /// also invalidates rendering.
        /// </summary>
        public static readonly DependencyProperty GeometriesScaleProperty =
          DependencyProperty.Register("GeometriesScale", typeof(double), typeof(ScalableLayer),
            new FrameworkPropertyMetadata(1D, FrameworkPropertyMetadataOptions.AffectsRender, GeometriesScaleChanged, CoerceGeometriesScale));

        public static readonly DependencyProperty LabelsScaleProperty =
          DependencyProperty.Register("LabelsScale", typeof(double), typeof(ScalableLayer),
            new FrameworkPropertyMetadata(1D, FrameworkPropertyMetadataOptions.AffectsRender, LabelsScaleChanged, CoerceLabelsScale));

        public static readonly DependencyProperty ScaleModeProperty = DependencyProperty.Register("ScaleMode",
          typeof(ScaleMode), typeof(ScalableLayer), new UIPropertyMetadata(ScaleMode.None, ScaleModeChanged));

        private static object CoerceGeometriesScale(DependencyObject d, object value)
        {
          ScalableLayer obj = d as ScalableLayer;

          return (obj != null) ? obj.OnCoerceGeometriesScale((double)value) : value;
        }
        private static void GeometriesScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScalableLayer obj = d as ScalableLayer;

            if (obj != null)
            {
                obj.OnGeometriesScaleChanged((double)e.OldValue, (double)e.NewValue);
            }
        }
        /// <summary>
        /// Returning UnsetValue makes WPF reject a negative value and keep the current one; zero is
        /// accepted.
        /// </summary>
        protected virtual object OnCoerceGeometriesScale(double value)
        {
            return value < 0 ? DependencyProperty.UnsetValue : value;
        }
        protected virtual void OnGeometriesScaleChanged(double oldValue, double newValue)
        {
            // X and Y always get the same factor. Thickness must be recomputed afterwards because
            // ScaleThikness multiplies by this new value when the StrokeThikness flag is set.
            geometriesScaleTransform.ScaleX = geometriesScaleTransform.ScaleY = newValue;
            ScaleStrokeThikness();
        }
        public double GeometriesScale
        {
            get { return (double)GetValue(GeometriesScaleProperty); }
            set { SetValue(GeometriesScaleProperty, value); }
        }

        private static object CoerceLabelsScale(DependencyObject d, object value)
        {
            ScalableLayer obj = d as ScalableLayer;

            return (obj != null) ? obj.OnCoerceLabelsScale((double)value) : value;
        }
        private static void LabelsScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScalableLayer obj = d as ScalableLayer;

            if (obj != null)
            {
                obj.OnLabelsScaleChanged((double)e.OldValue, (double)e.NewValue);
            }
        }
        protected virtual object OnCoerceLabelsScale(double value)
        {
            // Same rule as for geometries: negative values are rejected and the previous scale
            // stays.
            return value < 0 ? DependencyProperty.UnsetValue : value;
        }
        protected virtual void OnLabelsScaleChanged(double oldValue, double newValue)
        {
            labelsScaleTransform.ScaleX = labelsScaleTransform.ScaleY = newValue;

            // Label widths from GetLabelWidth depend on LabelsScale, so they are refreshed once
            // the transform holds the new value.
            UpdateLabelWidth();
        }
        public double LabelsScale
        {
            get { return (double)GetValue(LabelsScaleProperty); }
            set { SetValue(LabelsScaleProperty, value); }
        }

        private static void ScaleModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScalableLayer obj = d as ScalableLayer;

            if (obj != null)
            {
                obj.OnScaleModeChanged((ScaleMode)e.OldValue, (ScaleMode)e.NewValue);
            }
        }
        protected virtual void OnScaleModeChanged(ScaleMode oldValue, ScaleMode newValue)
        {
            // Only the new mode is needed, because each brush's transform is assigned or cleared
            // from the flags rather than toggled from the old value.
            UpdateBrushesTransforms(newValue);
        }
        public ScaleMode ScaleMode
        {
            get { return (ScaleMode)GetValue(ScaleModeProperty); }
            set { SetValue(ScaleModeProperty, value); }
        }

        protected override void OnStrokeThiknessChanged(double oldValue, double newValue)
        {
            ScaleStrokeThikness();
        }

        protected override void OnStrokeChanged(Brush oldValue, Brush newValue)
        {
            // Re-applies the current mode so that a newly assigned brush gets or loses the shared
            // transform according to the Stroke flag.
            UpdateStrokeTransforms(ScaleMode);

        }

        protected override void OnFillChanged(Brush oldValue, Brush newValue)
        {
            // Same as for strokes, using the Fill flag and the geometry transform, before the base
            // class handles the new fill.
            UpdateFillTransforms(ScaleMode);

            base.OnFillChanged(oldValue, newValue);
        }

        protected override double ScaleThikness(double thikness)
        {
            // Example: StrokeThickness 2 with GeometriesScale 1.5 and the StrokeThikness flag
            // gives base(2) * 1.5; without the flag the base value is used unchanged.
            return ((ScaleMode & ScaleMode.StrokeThikness) != 0) ? base.ScaleThikness(thikness) * GeometriesScale : base.ScaleThikness(thikness);
        }

        protected override TransformGroup GetLabelTransform()
        {
            // Each call builds a new group, but its scale child is the one shared
            // labelsScaleTransform; scaling is applied first, then rotation and translation, which
            // start as identity.
            TransformGroup transformGroup = new TransformGroup();

            transformGroup.Children.Add(labelsScaleTransform);
            transformGroup.Children.Add(new RotateTransform());
            transformGroup.Children.Add(new TranslateTransform());

            return transformGroup;
        }

        protected override Point CalculatePosition(AlignmentX alignmentX, AlignmentY alignmentY, Vector direction, Point start, Point end)
        {
            // Offsets are built from the normalised direction, so padding is in layout units times
            // LabelsScale and does not depend on the segment length.
            double labelsScale = LabelsScale;

            Point result;

            switch (alignmentX)
            {
                case AlignmentX.Left:
                    // Example: LabelPadding 4, LabelsScale 2 and direction (10, 0), which
                    // normalises to (1, 0), give start + (8, 0); Right mirrors this from the end
                    // point.
                    result = start + LabelPadding * direction.Normalise() * labelsScale;
                    break;
                case AlignmentX.Center:
                default:
                    // Center is the midpoint of start and end and ignores both padding and scale.
                    result = start + (end - start) / 2D;
                    break;
                case AlignmentX.Right:
                    result = end - LabelPadding * direction.Normalise() * labelsScale;
                    break;
            }

            switch (alignmentY)
            {
                case AlignmentY.Bottom:
                    {
                        // The same scaled padding is turned by rotate90 so the offset runs across
                        // the segment; Bottom adds it, Top subtracts it, and any other alignment
                        // leaves the point as it is.
                        result = result + rotate90.Transform(LabelPadding * direction.Normalise() * labelsScale);
                        break;
                    }
                case AlignmentY.Top:
                    {
                        result = result - rotate90.Transform(LabelPadding * direction.Normalise() * labelsScale);
                        break;
                    }
            }

            return result;
        }

        protected override double GetLabelWidth(DrawingGroup drawingGroup)
        {
            // Keeps measured widths in step with the label scale; for example, a base width of 30
            // at LabelsScale 0.5 reports 15.
            return base.GetLabelWidth(drawingGroup) * LabelsScale;
        }

        private void UpdateBrushesTransforms(ScaleMode value)
        {
            // Runs on every ScaleMode change; it finishes by recomputing thickness because the
            // StrokeThikness flag may have been switched.
            UpdateForegroundTransforms(value);
            UpdateHoveredForegroundTransforms(value);
            UpdateFillTransforms(value);
            UpdateHoveredFillTransforms(value);
            UpdateStrokeTransforms(value);
            UpdateHoveredStrokeTransforms(value);

            ScaleStrokeThikness();
        }

        private void UpdateForegroundTransforms(ScaleMode value)
        {
            // Each of these update methods skips a null brush; a set flag assigns the shared
            // transform and a cleared flag removes the relative transform by assigning null.
            if (Foreground != null)
            {
                Foreground.RelativeTransform = ((value & ScaleMode.Foreground) != 0) ? labelsScaleTransform : null;
            }
        }
        private void UpdateHoveredForegroundTransforms(ScaleMode value)
        {
            if (HoveredForeground != null)
            {
                HoveredForeground.RelativeTransform = ((value & ScaleMode.Foreground) != 0) ? labelsScaleTransform : null;
            }
        }
        private void UpdateFillTransforms(ScaleMode value)
        {
            if (Fill != null)
            {
                Fill.RelativeTransform = ((value & ScaleMode.Fill) != 0) ? geometriesScaleTransform : null;
            }
        }

        private void UpdateHoveredFillTransforms(ScaleMode value)
        {
            if (HoveredFill != null)
            {
                HoveredFill.RelativeTransform = ((value & ScaleMode.Fill) != 0) ? geometriesScaleTransform : null;
            }
        }


        private void UpdateStrokeTransforms(ScaleMode value)
        {
            if (Stroke != null)
            {
                Stroke.RelativeTransform = ((value & ScaleMode.Stroke) != 0) ? geometriesScaleTransform : null;
            }
        }

        private void UpdateHoveredStrokeTransforms(ScaleMode value)
        {
            if (HoveredStroke != null)
            {
                HoveredStroke.RelativeTransform = ((value & ScaleMode.Stroke) != 0) ? geometriesScaleTransform : null;
            }
        }

        /// <summary>
        /// Called when GeometriesScale, StrokeThickness or ScaleMode changes, so the pens reflect
        /// the latest combination of the three.
        /// </summary>
        protected virtual void ScaleStrokeThikness()
        {
            // The thickness is rounded to DimensionBase.RoundingDecimals, and every cached pen and
            // the hover pen share this one value, so they stay in step.
            double thikness = Math.Round(ScaleThikness(StrokeThickness), DimensionBase.RoundingDecimals);

            foreach (Pen pen in _pens.Values)
            {
                pen.Thickness = thikness;
            }

            hoverPen.Thickness = thikness;
        }

        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
          // Convert and ConvertBack both return 1 divided by the incoming double, so the mapping
          // is its own inverse: 2 becomes 0.5 and 0.5 becomes 2. The value must be a boxed double
          // or the cast throws.
          return 1D / (double)value;
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
          return 1D / (double)value;
        }

        #endregion
    }
}
