// Stand-in for DynamicDataDisplay's plotters (a chart renderer, not rebuilt): Plotter hosts its
// IPlotterElement children over a central area framed by four panels; Plotter2D adds the viewport;
// ChartPlotter adds the legend and FitToView. Only the members EC2 calls.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Research.DynamicDataDisplay.Charts;

namespace Microsoft.Research.DynamicDataDisplay
{
    public interface IPlotterElement
    {
        Plotter Plotter { get; }

        void OnPlotterAttached(Plotter plotter);

        void OnPlotterDetaching(Plotter plotter);
    }

    /// <summary>A collection that reports every removal item by item, Clear included.</summary>
    public class D3Collection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            // ObservableCollection's own Clear raises a single Reset whose OldItems is null, so
            // OnChildrenChanged in Plotter would detach nothing. Removing from the end one item at
            // a time gives every child its OnPlotterDetaching call and takes its element off the
            // plot area.
            while (Count > 0)
                RemoveAt(Count - 1);
        }

        /// <summary>Removes the items whose type is exactly the given type; returns how many.</summary>
        public int RemoveItems(Type type)
        {
            return RemoveAll(item => item != null && item.GetType() == type);
        }

        public int RemoveAll(Type type)
        {
            return RemoveItems(type);
        }

        public int RemoveAll(Predicate<T> match)
        {
            var items = this.Where(item => match(item)).ToList();
            foreach (T item in items)
                Remove(item);
            return items.Count;
        }
    }

    public abstract class Plotter : ContentControl
    {
        private readonly D3Collection<IPlotterElement> children = new D3Collection<IPlotterElement>();

        protected Plotter()
        {
            TopPanel = new StackPanel();
            BottomPanel = new StackPanel();
            LeftPanel = new StackPanel { Orientation = Orientation.Horizontal };
            RightPanel = new StackPanel { Orientation = Orientation.Horizontal };
            CentralGrid = new Grid { ClipToBounds = true, Background = System.Windows.Media.Brushes.Transparent };
            MarkersCanvas = new Canvas();
            CentralGrid.Children.Add(MarkersCanvas);

            var root = new DockPanel();
            DockPanel.SetDock(TopPanel, Dock.Top);
            DockPanel.SetDock(BottomPanel, Dock.Bottom);
            DockPanel.SetDock(LeftPanel, Dock.Left);
            DockPanel.SetDock(RightPanel, Dock.Right);
            root.Children.Add(TopPanel);
            root.Children.Add(BottomPanel);
            root.Children.Add(LeftPanel);
            root.Children.Add(RightPanel);
            root.Children.Add(CentralGrid);
            Content = root;

            children.CollectionChanged += OnChildrenChanged;
        }

        public D3Collection<IPlotterElement> Children
        {
            get { return children; }
        }

        public Panel TopPanel { get; private set; }

        public Panel BottomPanel { get; private set; }

        public Panel LeftPanel { get; private set; }

        public Panel RightPanel { get; private set; }

        /// <summary>The plot area: graphs fill it, UI containers sit on its canvas.</summary>
        public Grid CentralGrid { get; private set; }

        internal Canvas MarkersCanvas { get; private set; }

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (IPlotterElement element in e.OldItems)
                {
                    element.OnPlotterDetaching(this);
                    var ui = element as UIElement;
                    if (ui != null)
                    {
                        CentralGrid.Children.Remove(ui);
                        MarkersCanvas.Children.Remove(ui);
                    }
                }
            if (e.NewItems != null)
                foreach (IPlotterElement element in e.NewItems)
                {
                    var ui = element as UIElement;
                    if (ui is ViewportUIContainer)
                        MarkersCanvas.Children.Add(ui);
                    else if (ui != null)
                        CentralGrid.Children.Insert(CentralGrid.Children.IndexOf(MarkersCanvas), ui);
                    element.OnPlotterAttached(this);
                }
            OnChildrenChanged();
        }

        protected virtual void OnChildrenChanged()
        {
        }
    }

    public class Plotter2D : Plotter
    {
        public Plotter2D()
        {
            Viewport = new Viewport2D(CentralGrid);
            Viewport.Changed += (sender, e) => InvalidateElements();
        }

        public Viewport2D Viewport { get; private set; }

        /// <summary>Redraws every child for the current viewport.</summary>
        protected void InvalidateElements()
        {
            foreach (IPlotterElement element in Children)
            {
                var container = element as ViewportUIContainer;
                if (container != null)
                    container.UpdatePosition();
                else
                    (element as UIElement)?.InvalidateVisual();
            }
        }

        protected override void OnChildrenChanged()
        {
            InvalidateElements();
        }
    }

    public class ChartPlotter : Plotter2D
    {
        public ChartPlotter()
        {
            Legend = new Legend(this);
            CommandBindings.Add(new CommandBinding(ChartCommands.FitToView,
                (sender, e) => FitToView(), (sender, e) => e.CanExecute = true));
        }

        public Legend Legend { get; private set; }

        public bool LegendVisible
        {
            get { return Legend.Visibility == Visibility.Visible; }
            set { Legend.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>Shows the union of the children's data bounds, with a small margin.</summary>
        public void FitToView()
        {
            Rect bounds = Rect.Empty;
            foreach (IPlotterElement element in Children)
            {
                var graph = element as ViewportElement2D;
                if (graph != null && !graph.ContentBounds.IsEmpty)
                    bounds.Union(graph.ContentBounds);
                var container = element as ViewportUIContainer;
                if (container != null)
                    bounds.Union(container.Position);
            }
            if (bounds.IsEmpty)
                return;

            double dx = bounds.Width > 0 ? bounds.Width * 0.05 : 1.0;
            double dy = bounds.Height > 0 ? bounds.Height * 0.05 : 1.0;
            bounds.Inflate(dx, dy);
            Viewport.Visible = bounds;
        }

        protected override void OnChildrenChanged()
        {
            base.OnChildrenChanged();
            Legend.Refresh();
        }
    }

    /// <summary>Lists the descriptions of the plotter's line graphs in its top right corner.</summary>
    public class Legend : StackPanel
    {
        private readonly ChartPlotter plotter;

        internal Legend(ChartPlotter plotter)
        {
            this.plotter = plotter;
            HorizontalAlignment = HorizontalAlignment.Right;
            VerticalAlignment = VerticalAlignment.Top;
            IsHitTestVisible = false;
            plotter.CentralGrid.Children.Add(this);
        }

        internal void Refresh()
        {
            Children.Clear();
            foreach (LineGraph graph in plotter.Children.OfType<LineGraph>())
                if (graph.Description != null && !string.IsNullOrEmpty(graph.Description.Brief))
                    Children.Add(new TextBlock { Text = graph.Description.Brief, Foreground = graph.LinePen?.Brush });
        }

        /// <summary>Takes the legend off the plotter.</summary>
        public void Remove()
        {
            plotter.CentralGrid.Children.Remove(this);
        }
    }

    public static class ChartCommands
    {
        public static RoutedUICommand FitToView { get; } =
            new RoutedUICommand("Fit to view", "FitToView", typeof(ChartCommands));
    }
}
