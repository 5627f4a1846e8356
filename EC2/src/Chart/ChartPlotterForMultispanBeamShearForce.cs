/*
 * Draws the shear-force chart of a multispan beam and can mark its reinforcement zones on top of
 * it. On each Refresh the base chart is redrawn first, then RenderZones lays the zones out along
 * the beam when the setting for zones in these charts is on. Zones come from the ZoneList
 * dependency property, and each zone is placed by adding up the lengths of the zones before it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;
using Microsoft.Research.DynamicDataDisplay.Charts;
using EC2.Data;
using EC2.Chart.Graph;
using EC2.Chart.Elements;
using EC2.Chart.Base;
using EC2.Chart.ViewportRestrictions;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Collections;

namespace EC2.Chart
{
  /// <summary>
  /// Pro zobrazeni vetsiho mnozstvi zaznamu dat (hodnot) je vhodne volit specialni zobrazovaci plochy Plotter2D/ChartPlotter, ktere jsou prizpusobeny pro zobrazeni vetsiho mnozstvi dat s ohledem na rychlost zobrazeni.
  /// https://dynamicdatadisplay.codeplex.com
  /// </summary>
  public class ChartPlotterForMultispanBeamShearForce : ChartPlotterForMultispanBeam
  {
    /// <summary>
    /// Defaults to null; its change callback is empty, so a new list is drawn only at the next
    /// Refresh.
    /// </summary>
    public static readonly DependencyProperty ZoneListProperty = DependencyProperty.Register(
      "ZoneList",
      typeof(System.Collections.IList),
      typeof(ChartPlotterForMultispanBeamShearForce),
      new PropertyMetadata(
        null,
        new PropertyChangedCallback(DependencyPropertyChanged)
        )
      );

    public IList ZoneList
    {
      get
      {
        return (IList)GetValue(ZoneListProperty);
      }
      set
      {
        SetValue(ZoneListProperty, value);
      }
    }

    protected static void DependencyPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
    {
    }

    public ChartPlotterForMultispanBeamShearForce() : this(false)
    {
    }

    public ChartPlotterForMultispanBeamShearForce(bool forScreenshot = false) : base(forScreenshot)
    {
    }

    /// <summary>
    /// Zone x positions are running sums of lengths, e.g. lengths 2 and 3 give boundary lines at 0,
    /// 2 and 5 and labels at 1 and 3.5.
    /// </summary>
    protected void RenderZones()
    {
      if (Calculations.Settings.ShowMultispanBeamAnalysisZoneInChartsMsBe == true)
      {
        // Clearing first keeps repeated refreshes from stacking copies; with a null ZoneList the
        // chart is left with no zone elements.
        sgSectors.Elements.Clear();
        if (ZoneList != null)
        {
          double _length = 0.0;
          // Each item is cast to ReinforcementZone, so an item of another type throws here.
          foreach (ReinforcementZone _ReinforcementZone in ZoneList)
          {
            sgSectors.Elements.Add(new VerticalLineElement(_length) { Pen = PlotPenSelected });
            string _ID = _ReinforcementZone.Zone;
            double _double = (double)_ReinforcementZone.Length;
            double _X = _length + _double /2;
            Rect _PlotterRect = plotter.Viewport.Visible;
            // Labels sit at the bottom edge of the viewport as it is visible during this refresh.
            Point _position = new Point(_X, _PlotterRect.Bottom);
            sgSectors.AddTextElement(_ID, null, _position, PlotBrushSelected, 1, System.Windows.HorizontalAlignment.Center, System.Windows.VerticalAlignment.Bottom);
            _length += (double)_ReinforcementZone.Length;
          }
          // Closes the last zone at the total length.
          sgSectors.Elements.Add(new VerticalLineElement(_length) { Pen = PlotPenSelected });
        }
      }
    }

    public override void Refresh()
    {
      base.Refresh();
      RenderZones();
    }

    public override void InitializeText(System.Resources.ResourceSet resourcesSet)
    {
      HeaderText = resourcesSet.GetString("MsBeSDVerticalAxisTitle");
      VerticalAxisTitle = resourcesSet.GetString("MsBeSDVerticalAxisTitle");
      HorizontalAxisTitle = resourcesSet.GetString("MsBeSDHorizontalAxisTitle");
    }
  }
}
