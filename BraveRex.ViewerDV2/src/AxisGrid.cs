/*
 * Draws light grid lines and the two zero axes of a plotting surface into one DrawingVisual, which
 * is the host's only child. Render takes the ruler tick lists for each direction and the presenter
 * size, then redraws the whole grid on each call. Ticks whose value is zero become the axis lines,
 * and those are drawn last with the axis pen.
 */
namespace BraveRex.ViewerDV2
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using Base.Host;

    public class AxisGrid : DrawingVisualsHost
    {
        /// <summary>
        /// Omit steps up to this value keep every grid line; larger steps thin the lines to every
        /// omit-th tick.
        /// </summary>
        protected readonly int MaxSubTicks;
        protected readonly FormattedText formattedTextY;
        protected readonly FormattedText formattedTextZ;

        /// <summary>
        /// All grid and axis drawing goes into this single visual, so each Render replaces what the
        /// previous one drew.
        /// </summary>
        protected DrawingVisual axisGridDV;

        protected Pen gridPen;
        protected Pen axisPen;

        public AxisGrid()
        {
            MaxSubTicks = 5;
            axisGridDV = new DrawingVisual();
            Children.Add(axisGridDV);
            // Assigning through the properties rather than the fields freezes both default pens.
            GridPen = new Pen(new SolidColorBrush(Color.FromRgb(225, 225, 225)), 1);
            AxisPen = new Pen(Brushes.Gray, 1);
            formattedTextY = new FormattedText("y", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Helvetica"), 12, Brushes.Gray);
            formattedTextZ = new FormattedText("z", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Helvetica"), 12, Brushes.Gray);
        }

        // Public properties
        public Pen GridPen
        {
            get
            {
                return gridPen;
            }

            set
            {
                gridPen = value;
                // Freezing makes the pen immutable, so a caller must assign a new pen to change
                // it; a pen that cannot be frozen makes Freeze throw InvalidOperationException.
                gridPen.Freeze();
            }
        }
        public Pen AxisPen
        {
            get
            {
                return axisPen;
            }

            set
            {
                axisPen = value;
                axisPen.Freeze();
            }
        }

        // Public methods
        public void Render(List<RulerTick> rulerTicksHorizontal, List<RulerTick> rulerTicksVertical, double presenterWidth, double presenterHeight, int horizontalOmit, int horizontalOffset, int verticalOmit, int verticalOffset)
        {
            // When this call returns false, nothing is redrawn and the visual keeps its previous
            // content.
            if (BasServices.RegisterAvailabilityCode(4))
            {
                // RenderOpen discards the visual's old drawing, and disposing the context commits
                // the new one.
                using (DrawingContext dc = axisGridDV.RenderOpen())
                {
                    // NaN marks "no zero tick found", so an axis line is drawn only when a tick
                    // with value zero exists.
                    double verticalAxisLine = Double.NaN;
                    double horizontalAxisLine = Double.NaN;

                    // Vertical ruler ticks
                    for (int i = 0; i < rulerTicksVertical.Count; i++)
                    {
                        RulerTick tick = rulerTicksVertical[i];
                        int v = i + verticalOffset;
                        // Example: with an omit of 10 and an offset of 3, tick index 7 gives v =
                        // 10 and is drawn, while index 0 gives 3 and is skipped. Any omit of 5 or
                        // less, including 0, short-circuits the test, so the modulo never divides
                        // by zero.
                        if (verticalOmit <= MaxSubTicks || v % verticalOmit == 0) dc.DrawLine(GridPen, new Point(0, tick.Position), new Point(presenterWidth, tick.Position));

                        // If several ticks have value zero, the last one wins.
                        if (tick.Value == 0) verticalAxisLine = tick.Position;
                    }
                    // Horizontal ruler ticks
                    for (int i = 0; i < rulerTicksHorizontal.Count; i++)
                    {
                        RulerTick tick = rulerTicksHorizontal[i];
                        int v = i + horizontalOffset;
                        if (horizontalOmit <= MaxSubTicks || v % horizontalOmit == 0) dc.DrawLine(GridPen, new Point(tick.Position, 0), new Point(tick.Position, presenterHeight));
                        
                        if (tick.Value == 0) horizontalAxisLine = tick.Position;
                    }
                    // Axis lines
                    if (!Double.IsNaN(verticalAxisLine))
                    {
                        dc.DrawLine(AxisPen, new Point(0, verticalAxisLine), new Point(presenterWidth, verticalAxisLine));
                        // The "y" label sits at the right end of the horizontal axis line, with
                        // its right edge 5 units in from the presenter's edge and its bottom 3
                        // units above the line.
                        dc.DrawText(formattedTextY, new Point(presenterWidth - formattedTextY.Width - 5, verticalAxisLine - formattedTextY.Height - 3));
                    }
                    
                    if (!Double.IsNaN(horizontalAxisLine))
                    {
                        dc.DrawLine(AxisPen, new Point(horizontalAxisLine, 0), new Point(horizontalAxisLine, presenterHeight));
                        // The "z" label sits 3 units right of the vertical axis line, 5 units
                        // below the top.
                        dc.DrawText(formattedTextZ, new Point(horizontalAxisLine + 3, 5));
                    }
                }
            }
        }
    }
}
