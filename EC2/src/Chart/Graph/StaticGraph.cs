/*
 * Draws a list of fixed-pixel-size graph elements, such as text, anchored at data-space positions
 * on a plot viewport, and reports their combined extent as content bounds. The AddTextElement
 * overloads all end in the brush overload, which appends to the shared element list. Rendering and
 * bound computation both place each element through GetScreenPoint, which maps its data position
 * to screen space and shifts it by alignment and margin. UpdateCore maps each element's screen box
 * back to data space and unions the results.
 */
using EC2.Chart.Elements;
using Microsoft.Research.DynamicDataDisplay;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace EC2.Chart.Graph
{
    public partial class StaticGraph : ViewportElement2D
    {
        protected List<IStaticGraphElement> elements;

        /// <summary>
        /// Last bounds pushed to ContentBounds. It starts as an all-zero Rect, so the first valid
        /// bounds usually pass the change test.
        /// </summary>
        private Rect SavedRect;

        public List<IStaticGraphElement> Elements { get => elements; set => elements = value; }

        /// <summary>
        /// When false, UpdateCore skips bound computation and ContentBounds keeps its previous
        /// value.
        /// </summary>
        public bool HasContentBounds { get; set; }

        public StaticGraph()
        {
            elements = new List<IStaticGraphElement>();
            HasContentBounds = true;
            InitializeElement(this);
            base.ManualTranslate = true;
        }

        protected override void OnRenderCore(DrawingContext dc, RenderState state)
        {
            foreach (IStaticGraphElement element in elements)
            {
                // Each element receives its aligned top-left screen point, not its raw position.
                element.Render(dc, GetScreenPoint(element), (Microsoft.Research.DynamicDataDisplay.Plotter2D)Plotter2D);
            }
        }

        protected override void UpdateCore()
        {
            base.UpdateCore();
            CoordinateTransform transform = Viewport.Transform;
            // Union with an empty Rect yields just the added point, so the first element's corner
            // seeds the box.
            Rect bounds = Rect.Empty;
            // An empty list returns here after base.UpdateCore, leaving ContentBounds unchanged.
            if (elements.Count <= 0 || !HasContentBounds)
            {
                return;
            }

            foreach (IStaticGraphElement element in elements)
            {
                System.Windows.Point screenPoint = GetScreenPoint(element);
                // The far corner is the top-left plus the element's width and height. Both corners
                // are converted, so the data box spans the whole element whichever way screen Y
                // maps to data Y.
                System.Windows.Point farPoint = new System.Windows.Point(screenPoint.X + element.Width, screenPoint.Y + element.Height);
                bounds.Union(screenPoint.ScreenToData(transform));
                bounds.Union(farPoint.ScreenToData(transform));
            }

            // If any edge is NaN, nothing is stored.
            if (double.IsNaN(bounds.Top) || double.IsNaN(bounds.Bottom) || double.IsNaN(bounds.Left) || double.IsNaN(bounds.Right))
            {
                return;
            }

            // Edges must move more than 0.3 data units to count. For example, a saved Top of 1.0
            // against a new 1.2 keeps the old bounds, while 1.4 replaces them.
            if (System.Math.Abs(SavedRect.Top - bounds.Top) > 0.3
                || System.Math.Abs(SavedRect.Left - bounds.Left) > 0.3
                || System.Math.Abs(SavedRect.Right - bounds.Right) > 0.3
                || System.Math.Abs(SavedRect.Bottom - bounds.Bottom) > 0.3)
            {
                SavedRect = bounds;
                base.ContentBounds = bounds;
            }
        }

        protected System.Windows.Point GetScreenPoint(IStaticGraphElement element, double offsetX = 0.0, double offsetY = 0.0)
        {
            CoordinateTransform transform = ((Microsoft.Research.DynamicDataDisplay.Viewport2D)Viewport).Transform;
            System.Windows.Point point = element.Position.DataToScreen(transform);
            double x = 0.0;
            double y = 0.0;

            // Left puts the element wholly left of the point. With X 100, Width 40 and Margin 5, x
            // is 55, so its right edge sits at 95. Right gives 105. Any unlisted value, such as
            // Stretch, leaves x at 0.
            switch (element.HorizontalAlignmentToPosition)
            {
                case HorizontalAlignment.Left:
                    x = point.X - element.Width - element.Margin;
                    break;
                case HorizontalAlignment.Center:
                    x = point.X - element.Width / 2.0;
                    break;
                case HorizontalAlignment.Right:
                    x = point.X + element.Margin;
                    break;
            }

            // Top puts the element above the point and Bottom puts it below, each separated by
            // Margin. Unlisted values leave y at 0.
            switch (element.VerticalAlignmentToPosition)
            {
                case VerticalAlignment.Center:
                    y = point.Y - element.Height / 2.0;
                    break;
                case VerticalAlignment.Top:
                    y = point.Y - element.Height - element.Margin;
                    break;
                case VerticalAlignment.Bottom:
                    y = point.Y + element.Margin;
                    break;
            }

            // Offsets are added after alignment. Callers in this class pass none.
            return new System.Windows.Point(x + offsetX, y + offsetY);
        }

        public void AddTextElement(string text, double positionX, double positionY, double margin = 0.0, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center, VerticalAlignment verticalAlignment = VerticalAlignment.Center)
        {
            AddTextElement(text, new System.Windows.Point(positionX, positionY), margin, horizontalAlignment, verticalAlignment);
        }

        public void AddTextElement(string text, System.Windows.Point position, double margin = 0.0, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center, VerticalAlignment verticalAlignment = VerticalAlignment.Center)
        {
            // Defaults to no text index and a black brush.
            AddTextElement(text, null, position, Brushes.Black, margin, horizontalAlignment, verticalAlignment);
        }

        public void AddTextElement(string text, string textIndex, System.Windows.Point position, double margin = 0.0, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center, VerticalAlignment verticalAlignment = VerticalAlignment.Center)
        {
            AddTextElement(text, textIndex, position, Brushes.Black, margin, horizontalAlignment, verticalAlignment);
        }

        public void AddTextElement(string text, string textIndex, System.Windows.Point position, System.Windows.Media.Brush brush, double margin = 0.0, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center, VerticalAlignment verticalAlignment = VerticalAlignment.Center)
        {
            TextElement textElement = new TextElement
            {
                Brush = brush,
                Text = text,
                TextIndex = textIndex,
                Position = position,
                HorizontalAlignmentToPosition = horizontalAlignment,
                VerticalAlignmentToPosition = verticalAlignment,
                Margin = margin
            };
            elements.Add(textElement);
        }
    }
}
