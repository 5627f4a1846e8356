/*
 * Sets up the common chart for diagram images: a ChartPlotter with four preset pens, a gray line
 * at y = 0, an axis label, a header label and a two-entry legend. The constructor only creates and
 * styles these elements, and Initialize attaches them to the plotter's panels. Subclasses fill the
 * sources array, implement UpdatePlot, and use SuspendClear to pause, clear or resume every data
 * source around a batch of point changes.
 */
using System.Runtime.CompilerServices;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Windows;
using System.Windows.Media;
using BraveRex.Common;
using BraveRex.Converters;
using EC2.Data;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using EC2.Math;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace EC2.Pages.DiagramImage
{
  /// <summary>
  /// Derived classes supply the plotting logic and reuse the plotter, pens and header built here.
  /// </summary>
  public abstract class MainDiagramImage
  {
    /// <summary>
    /// Redraws the chart for the given issue, using the ULS load case unless another is passed.
    /// </summary>
    public abstract void UpdatePlot(IssueData issue, LoadCaseType loadType = LoadCaseType.ULS);

    protected ChartPlotter m_ChartPlotter;
    public ChartPlotter ChartPlotter => m_ChartPlotter;

    protected Pen PlotPen1;
    protected Pen PlotPen2;
    protected Pen PlotPen3;
    protected Pen PlotPen4;
    /// <summary>
    /// Either the array or any of its entries may be null, and SuspendClear skips both cases.
    /// </summary>
    protected ObservableDataSource<Point>[] sources;
    /// <summary>
    /// Drawn at y = 0 as a fixed reference line behind the plotted curves.
    /// </summary>
    private HorizontalLine ghostLine;
    protected TextBlock XLabel;
    protected TextBlock YLabel;
    private TextBlock LegendText;
    private TextBlock LegendTitle;
    private Canvas LegendSolidLine;
    private Canvas LegendDashedLine;
    protected DockPanel HeaderPanel;
    protected StackPanel LegendPanel;
    protected Border LegendBorder;


    private BitmapImageToByteArrayConverter converter = new BitmapImageToByteArrayConverter();

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected MainDiagramImage()
    {
      // Elements below are only created and styled here; none is attached to the plotter until
      // Initialize runs.
      m_ChartPlotter = new ChartPlotter();

      PlotPen1 = new Pen(Brushes.Blue, 2.0d);
      PlotPen1.DashStyle = DashStyles.Solid;

      PlotPen2 = new Pen(Brushes.Orange, 2.0d);
      PlotPen2.DashStyle = DashStyles.Solid;

      PlotPen3 = new Pen(Brushes.DarkGreen, 2.0d);
      PlotPen3.DashStyle = DashStyles.Dot;

      PlotPen4 = new Pen(Brushes.DarkGreen, 2.0d);
      PlotPen4.DashStyle = DashStyles.Dot;

      ghostLine = new HorizontalLine(0);
      ghostLine.Stroke = Brushes.DarkGray;

      XLabel = new TextBlock();
      XLabel.Text = Properties.Resources.m_;
      XLabel.VerticalAlignment = VerticalAlignment.Bottom;

      // Header text is built from two resource strings joined by " m".
      YLabel = new TextBlock()
      {
        Text = Properties.Resources.BendingMoments + " m" + Properties.Resources.kNm,
        HorizontalAlignment = HorizontalAlignment.Left,
      };

      // The "max" entry is blue and the "min" entry is orange, matching the colours of PlotPen1
      // and PlotPen2.
      LegendText = new TextBlock();
      LegendText.Text = Properties.Resources.max;
      LegendText.Foreground = Brushes.Blue;
      LegendText.VerticalAlignment = VerticalAlignment.Center;

      LegendTitle = new TextBlock();
      LegendTitle.Text = Properties.Resources.min;
      LegendTitle.Foreground = Brushes.Orange;
      LegendTitle.VerticalAlignment = VerticalAlignment.Center;

      LegendSolidLine = new Canvas();
      LegendSolidLine.HorizontalAlignment = HorizontalAlignment.Center;
      LegendSolidLine.Height = 2.0d;
      LegendSolidLine.Width = 32.0d;
      LegendSolidLine.Background = Brushes.Blue;

      LegendDashedLine = new Canvas();
      LegendDashedLine.HorizontalAlignment = HorizontalAlignment.Center;
      LegendDashedLine.Height = 2.0d;
      LegendDashedLine.Width = 32.0d;
      // The left margin of 8 separates the second swatch from the first entry's text.
      LegendDashedLine.Margin = new Thickness(8, 0, 0, 0);
      LegendDashedLine.Background = Brushes.Orange;

      HeaderPanel = new DockPanel();
      HeaderPanel.HorizontalAlignment = HorizontalAlignment.Stretch;

      LegendPanel = new StackPanel();
      LegendPanel.Orientation = Orientation.Horizontal;
      LegendPanel.Margin = new Thickness(4, 0, 4, 0);

      LegendBorder = new Border();
      LegendBorder.BorderThickness = new Thickness(1);
      LegendBorder.CornerRadius = new CornerRadius(2);
      LegendBorder.BorderBrush = Brushes.Black;
      LegendBorder.Margin = new Thickness(0, 2, 0, 2);
      LegendBorder.VerticalAlignment = VerticalAlignment.Center;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Initialize()
    {
      m_ChartPlotter.Children.Add(ghostLine);

      m_ChartPlotter.RightPanel.Children.Add(XLabel);

      DockPanel.SetDock(YLabel, Dock.Left);
      DockPanel.SetDock(LegendBorder, Dock.Right);

      LegendPanel.Children.Add(LegendSolidLine);
      LegendPanel.Children.Add(LegendText);
      LegendPanel.Children.Add(LegendDashedLine);
      LegendPanel.Children.Add(LegendTitle);

      LegendBorder.Child = LegendPanel;

      // LegendBorder is added first so it takes the right edge. YLabel is added last and, with
      // DockPanel's default LastChildFill, fills the remaining width while its left alignment
      // keeps the text at the left.
      HeaderPanel.Children.Add(LegendBorder);
      HeaderPanel.Children.Add(YLabel);
      m_ChartPlotter.TopPanel.Children.Add(HeaderPanel);
    }

    /// <summary>
    /// Picks which steps SuspendClear performs on every non-null source.
    /// </summary>
    protected enum SourceAction { Suspend, Resume, SuspendAndClear, ClearAndResume }
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void SuspendClear(SourceAction action)
    {

      if (sources != null)
      {
        // ClearAndResume empties each collection before resuming, so the plot refreshes from an
        // empty series.
        if ((action == SourceAction.ClearAndResume) || (action == SourceAction.Resume))
        {
          for (int i = 0; i < sources.Length; ++i)
          {

            var source = sources[i];
            if (source != null)
            {
              if (action == SourceAction.ClearAndResume)
              {
                source.Collection.Clear();
                source.ResumeUpdate();
              }
              if (action == SourceAction.Resume)
              {
                source.ResumeUpdate();
              }
            }
          }
        }
        else
        {
          if ((action == SourceAction.SuspendAndClear) || (action == SourceAction.Suspend))
          {
            for (int i = 0; i < sources.Length; ++i)
            {
              var source = sources[i];
              if (source != null)
              {
                // Updates are suspended before the clear, so with SuspendAndClear the collection
                // is emptied while the source is paused.
                source.SuspendUpdate();
                if (action == SourceAction.SuspendAndClear)
                {
                  source.Collection.Clear();
                }
              }
            }
          }
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected static double ReverseValue(double y)
    {
      return -y;
    }
  }
}
