/*
 * Draws one beam span as a filled rectangle between the span's left and right points, with a ruler
 * line and the span length as text below it. The SpanData dependency property holds the span's
 * row. Setting it subscribes the control to that row's change notifications, unsubscribes it from
 * the previous row and redraws. Later row changes trigger either Measure then Render, or Render
 * alone, depending on the property name. Render takes its layout lines and pens from the host's
 * media kit and draws nothing until the row, the host, the media kit and both supports are
 * present.
 */
namespace EC2.Viewers.ViewerDV.Beam.DrawingVisual
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;

    using EC2.Data.MultispanBeam.Database.Rows;
    using EC2.Data.MultispanBeam.Database.Rows.Base;
    using EC2.Viewers.ViewerDV.Base;
    using EC2.Viewers.ViewerDV.Beam.Base;

    public class SpanControl : DrawingVisualBeam
    {
        /// <summary>
        /// Fill for an unselected span. The static constructor first assigns a solid brush, then
        /// replaces it with a vertical gradient.
        /// </summary>
        private static Brush normalSupportMedia;

        /// <summary>
        /// Fill for a selected span; it also ends up as a gradient.
        /// </summary>
        private static readonly Brush calculationSegmentMedia;

        public static readonly DependencyProperty SpanDataProperty;

        public BarRow SpanData
        {
            get
            {
                return (BarRow)GetValue(SpanDataProperty);
            }

            set
            {
                SetValue(SpanDataProperty, value);
            }
        }

        static SpanControl()
        {
            normalSupportMedia = new SolidColorBrush(Color.FromRgb(79, 140, 173));
            calculationSegmentMedia = new SolidColorBrush(Color.FromRgb(130, 173, 196));
            // The default value is null, so Render returns early until a row is assigned.
            SpanDataProperty = DependencyProperty.Register(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(29764), typeof(BarRow), typeof(SpanControl), new PropertyMetadata(null, new PropertyChangedCallback(SpanDataDependencyPropertyChanged)));

            GradientStopCollection gradientStopCollection = new GradientStopCollection();
            gradientStopCollection.Add(new GradientStop(Color.FromRgb(69, 122, 150), 0.0));
            gradientStopCollection.Add(new GradientStop(Color.FromRgb(79, 140, 173), 0.4));
            gradientStopCollection.Add(new GradientStop(Color.FromRgb(79, 140, 173), 0.6));
            gradientStopCollection.Add(new GradientStop(Color.FromRgb(93, 165, 204), 1.0));
            // An angle of 90 runs the gradient from top to bottom: darker at the top, a flat band
            // between 0.4 and 0.6, lighter at the bottom.
            normalSupportMedia = new LinearGradientBrush(gradientStopCollection, 90.0);

            GradientStopCollection gradientStopCollection2 = new GradientStopCollection();
            gradientStopCollection2.Add(new GradientStop(Color.FromRgb(97, 172, 213), 0.0));
            gradientStopCollection2.Add(new GradientStop(Color.FromRgb(110, 195, 241), 0.25));
            gradientStopCollection2.Add(new GradientStop(Color.FromRgb(110, 195, 241), 0.75));
            gradientStopCollection2.Add(new GradientStop(Color.FromRgb(97, 172, 213), 1.0));
            // The lighter colour holds across the middle half (0.25 to 0.75) and darkens toward
            // both edges.
            calculationSegmentMedia = new LinearGradientBrush(gradientStopCollection2, 90.0);
        }

        /// <summary>
        /// Subscribes before the first Render so later row edits redraw. Unsubscribing the old row
        /// stops it from redrawing this control. Setting null only unsubscribes, so the last
        /// drawing stays visible.
        /// </summary>
        protected static void SpanDataDependencyPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            SpanControl spanControl = element as SpanControl;
            BarRow barRow = e.NewValue as BarRow;
            BarRow barRow2 = e.OldValue as BarRow;
            if (barRow != null)
            {
                barRow.PropertyChanged += spanControl.SpanDataPropertyChanged;
                spanControl.Measure();
                spanControl.Render();
            }

            if (barRow2 != null)
            {
                barRow2.PropertyChanged -= spanControl.SpanDataPropertyChanged;
            }
        }

        /// <summary>
        /// Two property names run Measure and Render; a third runs only Render. Any other change is
        /// ignored.
        /// </summary>
        private void SpanDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(29784) == e.PropertyName || OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(29806) == e.PropertyName)
            {
                Measure();
                Render();
            }

            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(29830) == e.PropertyName)
            {
                Render();
            }
        }

        /// <summary>
        /// Has an empty body, so the Measure calls in this class have no effect before Render.
        /// </summary>
        public override void Measure()
        {
        }

        public override void Render()
        {
            if (SpanData == null)
            {
                return;
            }

            if (Host == null)
            {
                return;
            }

            if (Host.MediaKit == null)
            {
                return;
            }

            if (SpanData.LeftSupport == null || SpanData.RightSupport == null)
            {
                return;
            }

            // A reversed span is not drawn. Because RenderOpen has not been called, the previous
            // content remains.
            if (SpanData.RightPoint.X < SpanData.LeftPoint.X)
            {
                return;
            }

            // Abs makes the height independent of which line lies higher. For example, lines at 40
            // and 100 give a height of 60, and the rectangle starts at y = 40.
            double height = Math.Abs(base.MediaKit.TopSupportLowerLine - base.MediaKit.ButtomSupportUpperLine);
            Point point = SpanData.LeftPoint;
            double left = point.X;
            double top = base.MediaKit.TopSupportLowerLine;
            Point point2 = SpanData.RightPoint;
            double right = point2.X;
            Point point3 = SpanData.LeftPoint;
            // The width is the distance between the points. For example, a left X of 100 and a
            // right X of 350 give a width of 250.
            Boundaries = new Rect(left, top, right - point3.X, height);
            DrawingContext drawingContext = RenderOpen();
            Pen pen = base.MediaKit.RulerBorderPen;
            Pen spanBorderPen = base.MediaKit.SpanBorderPen;
            Brush textBrush = Brushes.Black;
            Brush fillBrush = normalSupportMedia;
            // Selection swaps all four drawing resources together.
            if (SpanData.IsSelected)
            {
                pen = base.MediaKit.RulerBorderPenSelected;
                textBrush = Brushes.Firebrick;
                fillBrush = calculationSegmentMedia;
                spanBorderPen = base.MediaKit.SpanBorderPenSelected;
            }

            // Guidelines are offset by half the pen thickness so the border snaps to device
            // pixels. For example, a pen 2 units thick gives an offset of 1.
            double lineThickness = spanBorderPen.Thickness / 2.0;
            GuidelineSet guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(Boundaries.Left + lineThickness);
            guidelineSet.GuidelinesX.Add(Boundaries.Right + lineThickness);
            guidelineSet.GuidelinesY.Add(Boundaries.Top + lineThickness);
            guidelineSet.GuidelinesY.Add(Boundaries.Bottom + lineThickness);
            drawingContext.PushGuidelineSet(guidelineSet);
            drawingContext.DrawGeometry(fillBrush, spanBorderPen, new RectangleGeometry(Boundaries));
            drawingContext.Pop();

            double length = SpanData.Length;
            // The font size is divided by the zoom multiplier. At a multiplier of 2 the text is 6
            // units high in drawing coordinates.
            FormattedText ftext = new FormattedText(length.ToString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(29854)), CultureInfo.GetCultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(29866)), FlowDirection.LeftToRight, new Typeface(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(29880)), 12.0 / base.ZoomMultiplier, textBrush);
            Point leftPoint = SpanData.LeftPoint;
            SupportRow leftSupport = SpanData.LeftSupport;
            // The ruler starts at the centre of the left support. If that support belongs to only
            // one bar, it starts at the support's right edge instead. For example, X = 0 and width
            // 30 give 15, or 30 for a single bar.
            double lineStart = leftPoint.X + leftSupport.Width / 2.0;
            if (leftSupport.BarsId.Count == 1)
            {
                lineStart += leftSupport.Width / 2.0;
            }

            // The ruler length comes from SpanData.Length, not from the rectangle width, so the
            // two can differ.
            double lineEnd = lineStart + SpanData.Length;
            // The text is centred on the ruler's midpoint by subtracting half its measured width.
            drawingContext.DrawText(ftext, new Point((lineStart + lineEnd) / 2.0 - ftext.Width / 2.0, base.MediaKit.ButtomTextUpperLine));
            // Drawn halfway between the upper and lower ruler lines.
            drawingContext.DrawLine(pen, new Point(lineStart, (base.MediaKit.RulerLowerLine + base.MediaKit.RulerUpperLine) / 2.0), new Point(lineEnd, (base.MediaKit.RulerLowerLine + base.MediaKit.RulerUpperLine) / 2.0));
            // Closing the context commits the new content and replaces the earlier drawing.
            drawingContext.Close();
        }

        /// <summary>
        /// The time-based overload draws nothing for a span.
        /// </summary>
        public override void Render(double time)
        {
        }
    }
}
