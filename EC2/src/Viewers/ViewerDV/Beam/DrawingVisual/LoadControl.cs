/*
 * Draws one beam load from a bound row into a drawing visual: a line, arrow, arc or outline that
 * depends on the load type, plus white-boxed value labels above it. Setting LoadData subscribes to
 * the row's change notifications, and each relevant property change re-runs Measure and/or Render,
 * so the picture follows edits to the row. Heights are scaled between the MinForceValue and
 * MaxForceValue fields, which the caller sets before rendering so that loads share one scale. A
 * timed Render(double) call advances a counter while the row is selected, and Render uses the
 * counter's parity to make the selection blink.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Viewers.ViewerDV.Base;
using EC2.Viewers.ViewerDV.Beam.Base;
using BraveRex.Converters;
using System.ComponentModel;
using BraveRex.Data;
using EC2.Utils;

namespace EC2.Viewers.ViewerDV.Beam.DrawingVisual
{
    public class LoadControl : DrawingVisualBeam
    {
        /// <summary>
        /// Counts timed renders while the row is selected; even values draw the Firebrick selection
        /// look, odd values the normal look, so successive ticks blink.
        /// </summary>
        private int renderCount;
        /// <summary>
        /// Upper end of the shared force scale; when zero at render time it is replaced by the
        /// row's own Force.
        /// </summary>
        private double maxForceValue;
        private double minForceValue;

        public static readonly DependencyProperty LoadDataProperty =
            DependencyProperty.Register("LoadData", typeof(LoadRow), typeof(LoadControl),
                new PropertyMetadata(null, new PropertyChangedCallback(LoadDataDependencyPropertyChanged)));

        public static readonly DependencyProperty IsColorizedProperty =
            DependencyProperty.Register("IsColorized", typeof(bool), typeof(LoadControl),
                new PropertyMetadata(true, new PropertyChangedCallback(IsColorizedDependencyPropertyChanged)));

        public double MaxForceValue
        {
            set { maxForceValue = value; }
        }

        public double MinForceValue
        {
            set { minForceValue = value; }
        }

        public LoadRow LoadData
        {
            get { return (LoadRow)GetValue(LoadDataProperty); }
            set { SetValue(LoadDataProperty, value); }
        }

        public bool IsColorized
        {
            get { return (bool)GetValue(IsColorizedProperty); }
            set { SetValue(IsColorizedProperty, value); }
        }

        protected static void IsColorizedDependencyPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            LoadControl loadControl = element as LoadControl;

            loadControl.Render();
        }

        /// <summary>
        /// Subscribes to the new row before unsubscribing from the old one, so only the current row
        /// drives redraws.
        /// </summary>
        protected static void LoadDataDependencyPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            LoadControl loadControl = element as LoadControl;

            LoadRow newRow = e.NewValue as LoadRow;
            LoadRow oldRow = e.OldValue as LoadRow;

            if (newRow != null)
            {
                newRow.PropertyChanged += loadControl.loadRow_PropertyChanged;

                loadControl.Measure();
                loadControl.Render();
            }

            if (oldRow != null)
                oldRow.PropertyChanged -= loadControl.loadRow_PropertyChanged;
        }

        /// <summary>
        /// Geometry-affecting properties (forces, application location) go through Measure first;
        /// visibility and selection only need a redraw, and ordinate data first asks the host to
        /// detect changes.
        /// </summary>
        private void loadRow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "OrdinateData")
            {
                Host.DetectChanges(this);
                Render();
            }

            if (e.PropertyName == "IsVisible")
            {
                Render();
            }

            if (e.PropertyName == "Force2" || e.PropertyName == "Force" || e.PropertyName == "ApplicationLoc")
            {
                Measure();
                Render();
            }

            if (e.PropertyName == "IsSelected")
            {
                Render();
            }
        }

        /// <summary>
        /// Leaves the previous drawing untouched when data, host, media kit or load case is
        /// missing, or when the right point lies left of the left point.
        /// </summary>
        public override void Render()
        {
            if (LoadData == null)
                return;

            if (Host == null)
                return;

            if (Host.MediaKit == null)
                return;

            if (LoadData.Case == null)
                return;

            if (LoadData.RightPoint.X < LoadData.LeftPoint.X)
                return;

            Color loadColor = Colors.Blue;
            Color selectionColor = (Color)ColorConverter.ConvertFromString("Firebrick");
            Brush textBrush = Brushes.Black;

            // Only even renderCount values get the selection colours; the timed Render(double)
            // overload flips the parity on each tick.
            if (LoadData.IsSelected && renderCount % 2 == 0)
            {
                textBrush = Brushes.Firebrick;
                loadColor = Colors.Firebrick;
                selectionColor = Colors.Firebrick;
            }

            // Colorizing replaces the load colour even during the selection blink, though the text
            // brush and selection pen keep Firebrick.
            if (IsColorized)
            {
                loadColor = ColorGenerator.GetColor(LoadData.Case.Index);
            }

            Brush loadBrush = new SolidColorBrush(loadColor);

            // Dividing by ZoomMultiplier keeps on-screen sizes steady; at zoom 2 the pen is 0.5
            // units wide and still looks one pixel thick.
            Pen loadPen = new Pen(loadBrush, 1d / ZoomMultiplier);
            Pen loadPenSelected = new Pen(new SolidColorBrush(selectionColor), 0.5 / ZoomMultiplier);

            double arrowSize = 12d / ZoomMultiplier;
            double arrowAngle = 90;
            double arrowBase = MediaKit.TopSupportLowerLine - arrowSize / 2;

            // RenderOpen replaces the visual's content, so when IsVisible is false the open and
            // close below leave the visual empty.
            DrawingContext dc = RenderOpen();

            double start = 0;
            double end = 0;

            if (LoadData.IsVisible)
            {
                // Without a scale set, the load becomes its own maximum, so a lone load reaches
                // the upper force line.
                if (maxForceValue == 0)
                    maxForceValue = LoadData.Force;

                double ka1 = 1;
                double ka2 = 1;

                // Equal bounds would divide by zero, so both factors stay 1 and both ends sit on
                // the upper force line.
                if (minForceValue != maxForceValue)
                {
                    // Example: min 0, max 10 and Force 5 give ka1 = 0.5, so top is halfway between
                    // ForceMinLine and ForceUpperLine.
                    ka1 = (LoadData.Force - minForceValue) / (maxForceValue - minForceValue);
                    ka2 = (LoadData.Force2 - minForceValue) / (maxForceValue - minForceValue);
                }

                double top = (MediaKit.ForceUpperLine - MediaKit.ForceMinLine) * ka1 + MediaKit.ForceMinLine;
                // The clamp stops top from going past ForceMinLine, for example when a force lies
                // below minForceValue and ka1 turns negative.
                top = System.Math.Min(top, MediaKit.ForceMinLine);

                double top2 = (MediaKit.ForceUpperLine - MediaKit.ForceMinLine) * ka2 + MediaKit.ForceMinLine;
                top2 = System.Math.Min(top2, MediaKit.ForceMinLine);

                // A zero force collapses its end to the support line, so the vertical line from
                // top to the support has no length.
                if (LoadData.Force == 0)
                    top = MediaKit.TopSupportLowerLine;

                if (LoadData.Force2 == 0)
                    top2 = MediaKit.TopSupportLowerLine;

                switch (LoadData.LoadType)
                {
                    // Start and end record the horizontal extent each case covers, which later
                    // sizes the selection border.
                    case LoadType.ConcentratedForce:

                        dc.DrawLine(loadPen, new Point(LoadData.LeftPoint.X, top), new Point(LoadData.LeftPoint.X, MediaKit.TopSupportLowerLine));
                        dc.DrawGeometry(loadBrush, loadPen, GeometryFactory.CreateArrow(new Point(LoadData.LeftPoint.X, arrowBase), arrowAngle, arrowSize));

                        start = LoadData.LeftPoint.X;
                        end = LoadData.LeftPoint.X;

                        break;
                    case LoadType.ConcentratedBendingMoment:

                        // A moment draws a fixed-height stem and a half-circle arc of radius 20
                        // screen units centred on the point.
                        dc.DrawLine(loadPen, new Point(LoadData.LeftPoint.X, MediaKit.ForceMinLine), new Point(LoadData.LeftPoint.X, MediaKit.TopSupportLowerLine));

                        double radius = 20d / ZoomMultiplier;
                        start = LoadData.LeftPoint.X - radius;
                        end = LoadData.LeftPoint.X + radius;

                        // The sign of Force picks which end of the arc gets the arrow: the left
                        // end for negative, the right end otherwise.
                        if (LoadData.Force < 0)
                        {
                            dc.DrawGeometry(loadBrush, loadPen, GeometryFactory.CreateArrow(new Point(start, MediaKit.ForceMinLine + 2d / ZoomMultiplier), 113d, arrowSize));
                        }
                        else
                        {
                            dc.DrawGeometry(loadBrush, loadPen, GeometryFactory.CreateArrow(new Point(end, MediaKit.ForceMinLine + 2d / ZoomMultiplier), 67d, arrowSize));
                        }

                        dc.DrawGeometry(null, loadPen, GeometryFactory.CreateArc(new Point(start, MediaKit.ForceMinLine + 5d / ZoomMultiplier), radius, 180, SweepDirection.Clockwise));

                        break;

                    case LoadType.ContinuesLoad:

                        dc.DrawLine(loadPen, new Point(LoadData.LeftPoint.X, top), new Point(LoadData.RightPoint.X, top));
                        dc.DrawLine(loadPen, new Point(LoadData.LeftPoint.X, top), new Point(LoadData.LeftPoint.X, MediaKit.TopSupportLowerLine));
                        dc.DrawLine(loadPen, new Point(LoadData.RightPoint.X, top), new Point(LoadData.RightPoint.X, MediaKit.TopSupportLowerLine));
                        dc.DrawGeometry(loadBrush, loadPen, GeometryFactory.CreateArrow(new Point(LoadData.LeftPoint.X, arrowBase), arrowAngle, arrowSize));
                        dc.DrawGeometry(loadBrush, loadPen, GeometryFactory.CreateArrow(new Point(LoadData.RightPoint.X, arrowBase), arrowAngle, arrowSize));

                        start = LoadData.LeftPoint.X;
                        end = LoadData.RightPoint.X;

                        break;

                    case LoadType.TrapezoidalLoad:

                        dc.DrawLine(loadPen, new Point(LoadData.LeftPoint.X, top), new Point(LoadData.LeftPoint.X, MediaKit.TopSupportLowerLine));
                        // The top edge slopes from top at the left point to top2 at the right
                        // point, so the two forces set the two end heights.
                        dc.DrawLine(loadPen, new Point(LoadData.LeftPoint.X, top), new Point(LoadData.RightPoint.X, top2));
                        dc.DrawLine(loadPen, new Point(LoadData.RightPoint.X, top2), new Point(LoadData.RightPoint.X, MediaKit.TopSupportLowerLine));

                        // End arrows are drawn only for positive forces; zero or negative ends get
                        // just the outline.
                        if (LoadData.Force > 0)
                            dc.DrawGeometry(loadBrush, loadPen, GeometryFactory.CreateArrow(new Point(LoadData.LeftPoint.X, arrowBase), arrowAngle, arrowSize));

                        if (LoadData.Force2 > 0)
                            dc.DrawGeometry(loadBrush, loadPen, GeometryFactory.CreateArrow(new Point(LoadData.RightPoint.X, arrowBase), arrowAngle, arrowSize));

                        start = LoadData.LeftPoint.X;
                        end = LoadData.RightPoint.X;

                        break;
                }

                // Widens the extent by 9 screen units each side; a concentrated load at X = 100
                // and zoom 1 gets a border from 91 to 109.
                double dashSize = 9d / ZoomMultiplier;

                start = start - dashSize;
                end = end + dashSize;

                if (LoadData.IsSelected && renderCount % 2 == 0)
                {
                    dc.DrawRoundedRectangle(null, MediaKit.LoadBorderPenSelected,
                        new Rect(new Point(start, MediaKit.ForceUpperLine - 3d / ZoomMultiplier), new Point(end, MediaKit.TopSupportLowerLine + 4d / ZoomMultiplier)),
                        2d / ZoomMultiplier, 2d / ZoomMultiplier);
                }

                double leftX = LoadData.LeftPoint.X;
                double rightX = LoadData.RightPoint.X;

                UnitsConverter converter = new UnitsConverter();

                string s = string.Format("{0} {1}", converter.Convert(LoadData.Force), UnitsHelper.Instance.ForceUnit);
                string s2 = string.Format("{0} {1}", converter.Convert(LoadData.Force2), UnitsHelper.Instance.ForceUnit);

                // Distributed loads are labelled per metre; point forces and moments keep the
                // plain unit.
                if (LoadData.LoadType == LoadType.ContinuesLoad || LoadData.LoadType == LoadType.TrapezoidalLoad)
                {
                    s = s + "/m";
                    s2 = s2 + "/m";
                }

                FormattedText formattedText = new FormattedText(s, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight,
                    new Typeface("Arial"), 12d / ZoomMultiplier, textBrush);

                FormattedText formattedText2 = new FormattedText(s2, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight,
                    new Typeface("Arial"), 12d / ZoomMultiplier, textBrush);

                // Most loads centre the first label between the two points; a trapezoidal load
                // instead centres it over the left point and a second label over the right point.
                Point textPoint = new Point((leftX + rightX) / 2d - formattedText.Width / 2d, MediaKit.TopTextUpperLine);

                if (LoadData.LoadType == LoadType.TrapezoidalLoad)
                    textPoint = new Point(leftX - formattedText.Width / 2d, MediaKit.TopTextUpperLine);

                Point textPoint2 = new Point(rightX - formattedText2.Width / 2d, MediaKit.TopTextUpperLine);
                double border = 2d / ZoomMultiplier;

                // The white box behind each label extends border units past the text on every side
                // so the label stays readable over the load lines.
                dc.DrawRoundedRectangle(Brushes.White, loadPenSelected,
                    new Rect(new Point(textPoint.X - border, textPoint.Y - border),
                        new Point(textPoint.X + formattedText.Width + border, textPoint.Y + formattedText.Height + border)),
                    0.05, 0.05);

                if (LoadData.LoadType == LoadType.TrapezoidalLoad)
                {
                    dc.DrawRoundedRectangle(Brushes.White, loadPenSelected,
                        new Rect(new Point(textPoint2.X - border, textPoint2.Y - border),
                            new Point(textPoint2.X + formattedText2.Width + border, textPoint2.Y + formattedText2.Height + border)),
                        0.05, 0.05);
                }

                dc.DrawText(formattedText, textPoint);

                if (LoadData.LoadType == LoadType.TrapezoidalLoad)
                    dc.DrawText(formattedText2, textPoint2);
            }

            // Closing the context commits everything drawn since RenderOpen to the visual.
            dc.Close();
        }

        /// <summary>
        /// Measure has an empty body here, so callers that run Measure before Render only get the
        /// redraw.
        /// </summary>
        public override void Measure()
        {
        }

        /// <summary>
        /// Counts a tick and redraws only while the row is selected, so unselected loads are not
        /// redrawn here and keep their last drawing.
        /// </summary>
        public override void Render(double time)
        {
            if (LoadData != null)
                if (LoadData.IsSelected)
                {
                    renderCount++;
                    Render();
                }
        }
    }
}
