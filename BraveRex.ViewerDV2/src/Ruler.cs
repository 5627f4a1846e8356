/*
 * A WPF ruler that draws tick marks and value labels along one edge of its own area into a single
 * DrawingVisual. Each Render call replaces the whole drawing. It places ticks from a
 * caller-supplied list and labels every omit-th tick, after turning its value into a string
 * through ValueConverter. Label text is built once per distinct string and kept in a cache shared
 * by all rulers. ValueConverter must be set before rendering and must return strings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Host;
using BraveRex.ViewerDV2.Extensions;

namespace BraveRex.ViewerDV2 {
    public class Ruler : DrawingVisualsHost {
        public enum Position { Left, Right, Top, Bottom }

        /// <summary>
        /// The visual has to be in Children for WPF to show what Render draws into it.
        /// </summary>
        public Ruler() {
            TickSubLength = 3;
            TickMainLength = 6;
            TextMargin = 1;
            MaxSubTicks = 5;
            rulerDV = new DrawingVisual();
            Children.Add(rulerDV);
            Pen = new Pen(Brushes.Black, 1);
        }

        public IValueConverter ValueConverter {
            get => valueConverter;
            set => valueConverter = value;
        }

        public Pen Pen {
            get => pen;
            // The pen is frozen when assigned, so later drawing calls reuse an object that can no
            // longer change.
            set {
                pen = value;
                pen.FreezeIfPossible();
            }
        }

        /// <summary>
        /// Horizontal rulers check tick positions against ActualWidth, and vertical ones against
        /// ActualHeight.
        /// </summary>
        public void RenderTop(List<RulerTick> rulerTicks, int horizontalOmit, int horizontalOffset) =>
            Render(rulerTicks, ActualWidth, Position.Top, horizontalOmit, horizontalOffset);

        public void RenderBottom(List<RulerTick> rulerTicks, int horizontalOmit, int horizontalOffset) =>
            Render(rulerTicks, ActualWidth, Position.Bottom, horizontalOmit, horizontalOffset);

        public void RenderRight(List<RulerTick> rulerTicks, int verticalOmit, int verticalOffset) =>
            Render(rulerTicks, ActualHeight, Position.Right, verticalOmit, verticalOffset);

        public void RenderLeft(List<RulerTick> rulerTicks, int verticalOmit, int verticalOffset) =>
            Render(rulerTicks, ActualHeight, Position.Left, verticalOmit, verticalOffset);

        protected void Render(List<RulerTick> rulersTicks, double length, Position position, int omit, int offset) {
            // RenderOpen discards the previous content, so every call must pass the full tick
            // list.
            using (var ctx = rulerDV.RenderOpen()) {
                for (var i = 0; i < rulersTicks.Count; ++i) {
                    var rulerTick = rulersTicks[i];
                    // pw places the tick in the global sequence, so the major pattern stays fixed
                    // as the visible range shifts; with omit 10 and offset 3, list index 7 gets a
                    // major, labelled tick.
                    var pw = i + offset;
                    var tickLength = pw % omit == 0 ? TickMainLength : TickSubLength;
                    // Ticks outside 0..length are skipped, and the small tolerance keeps ticks
                    // lying exactly on an edge.
                    if (rulerTick.Position > length + 1e-6 || rulerTick.Position < -1e-6) continue;
                    FormattedText text;
                    // When omit exceeds MaxSubTicks, minor ticks are dropped and only major ticks
                    // are drawn; with omit 2, every tick is drawn.
                    if (omit <= MaxSubTicks || pw % omit == 0) {
                        // Left and top rulers draw ticks at their far edge, ActualWidth or
                        // ActualHeight, while right and bottom rulers start at 0.
                        switch (position) {
                            case Position.Left: ctx.DrawLine(Pen, new Point(ActualWidth - tickLength, rulerTick.Position), new Point(ActualWidth, rulerTick.Position)); break;
                            case Position.Right: ctx.DrawLine(Pen, new Point(0, rulerTick.Position), new Point(tickLength, rulerTick.Position)); break;
                            case Position.Top: ctx.DrawLine(Pen, new Point(rulerTick.Position, ActualHeight - tickLength), new Point(rulerTick.Position, ActualHeight)); break;
                            case Position.Bottom: ctx.DrawLine(Pen, new Point(rulerTick.Position, 0), new Point(rulerTick.Position, tickLength)); break;
                        }
                    }

                    // Only major ticks get a label, so tickLength below always equals
                    // TickMainLength.
                    if (pw % omit != 0) continue;
                    text = DoubleToText((string)valueConverter.Convert(rulerTick.Value, typeof(double), null, null));
                    switch (position) {
                        case Position.Left: ctx.DrawText(text, new Point(ActualWidth - tickLength - TextMargin - text.Width, rulerTick.Position - text.Height / 2)); break;
                        case Position.Right: ctx.DrawText(text, new Point(tickLength + TextMargin, rulerTick.Position - text.Height / 2)); break;
                        case Position.Top: ctx.DrawText(text, new Point(rulerTick.Position - text.Width / 2, ActualHeight - TickMainLength - TextMargin - text.Height)); break;
                        case Position.Bottom: ctx.DrawText(text, new Point(rulerTick.Position - text.Width / 2, TickMainLength + TextMargin)); break;
                    }
                }
            }
        }

        /// <summary>
        /// Static and never cleared, so it grows by one entry for each distinct label string across
        /// all rulers.
        /// </summary>
        protected static Dictionary<string, FormattedText> textCache;
        protected readonly int TickSubLength;
        protected readonly int TickMainLength;
        protected readonly int TextMargin;
        protected readonly int MaxSubTicks;

        protected FormattedText DoubleToText(string value) {
            FormattedText result = null;

            if (!textCache.TryGetValue(value, out result)) {
                // Every label uses Helvetica at size 9 in black, with the current culture.
                result = new FormattedText(value, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Helvetica"), 9, Brushes.Black);

                textCache.Add(value, result);
            }

            return result;
        }

        protected Pen pen;
        protected DrawingVisual rulerDV;
        protected IValueConverter valueConverter;

        static Ruler() {
            textCache = new Dictionary<string, FormattedText>();
        }
    }
}
