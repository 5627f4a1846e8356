using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;
using Microsoft.Research.DynamicDataDisplay.Charts;
using EC2.Data;
using EC2.Chart.Graph;
using EC2.Chart.Elements;
using EC2.Chart.Base;
using EC2.Chart.ViewportRestrictions;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace EC2.Chart
{
  /// <summary>
  /// Pro zobrazeni vetsiho mnozstvi zaznamu dat (hodnot) je vhodne volit specialni zobrazovaci plochy Plotter2D/ChartPlotter, ktere jsou prizpusobeny pro zobrazeni vetsiho mnozstvi dat s ohledem na rychlost zobrazeni.
  /// https://dynamicdatadisplay.codeplex.com
  /// </summary>
  public class ChartPlotterForMultispanBeamDeflection : ChartPlotterForMultispanBeam
  {
    /// <summary>
    /// Omezeni maximalniho svisleho rozsahu grafu
    /// </summary>
    private YAxisViewportRestriction yAxisViewportRestriction = null;

    public ChartPlotterForMultispanBeamDeflection() : this(false)
    {
    }

    /// <summary>
    /// The viewport keeps the restriction that ties the vertical range to the allowed deflection.
    /// </summary>
    public ChartPlotterForMultispanBeamDeflection(bool forScreenshot = false) : base(forScreenshot)
    {
      yAxisViewportRestriction = new YAxisViewportRestriction();
      plotter.Viewport.Restrictions.Add(yAxisViewportRestriction);
    }

    /// <summary>
    /// Allowed deflection that bounds the vertical range; default 1.0. Each change passes through
    /// the callback below to the viewport restriction.
    /// </summary>
    public static readonly DependencyProperty MaximumAllowableDeflectionProperty = DependencyProperty.Register(
      "MaximumAllowableDeflection",
      typeof(double),
      typeof(ChartPlotterForMultispanBeamDeflection),
      new PropertyMetadata(
        1.0,
        new PropertyChangedCallback(MaximumAllowableDeflectionDataChanged)
        )
      );

    public double MaximumAllowableDeflection
    {
      get
      {
        return (double)GetValue(MaximumAllowableDeflectionProperty);
      }
      set
      {
        SetValue(MaximumAllowableDeflectionProperty, value);
      }
    }

    /// <summary>
    /// Sets the restriction's proportion ratio to the allowed deflection times 250, so 1.0 gives
    /// 250 and 0.02 gives 5.
    /// </summary>
    protected static void MaximumAllowableDeflectionDataChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
    {
      ChartPlotterForMultispanBeamDeflection _BeamDeflectionPlotter = element as ChartPlotterForMultispanBeamDeflection;
      if (_BeamDeflectionPlotter != null && e.Property == ChartPlotterForMultispanBeamDeflection.MaximumAllowableDeflectionProperty && e.NewValue != null)
      {
        double _Y_MAX = 0.0;
        if (_BeamDeflectionPlotter != null)
          _Y_MAX = _BeamDeflectionPlotter.MaximumAllowableDeflection * 250.0;
        // Assumes yAxisViewportRestriction has been assigned; while it is still null this line
        // throws.
        _BeamDeflectionPlotter.yAxisViewportRestriction.ProportionRatio = _Y_MAX;
      }
    }

    /// <summary>
    /// The header uses the amplitude text, unlike the two axis titles.
    /// </summary>
    public override void InitializeText(System.Resources.ResourceSet resourcesSet)
    {
      HeaderText = resourcesSet.GetString("MsBeDeHeaderTextAmplitude");
      VerticalAxisTitle = resourcesSet.GetString("MsBeDeVerticalAxisTitle");
      HorizontalAxisTitle = resourcesSet.GetString("MsBeDeHorizontalAxisTitle");
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="y"></param>
    /// <returns></returns>
    protected override double VerticalAxisConverter(double y)
    {
      //V inverznim smeru, protoze diagram deformace grafu je otocen o 180 stupnu
      return -y;
    }

    /// <summary>
    /// Maps each data point to the plot: X is kept, Y is converted to milli units and negated so
    /// the deflection diagram is drawn flipped, e.g. 0.012 becomes -12.
    /// </summary>
    protected override Point XYMapping(Point point)
    {
      //V inverznim smeru, protoze diagram deformace grafu je otocen o 180 stupnu
      return new Point(point.X, -BraveRex.Converters.Units.ValueToMilli(point.Y));
    }
  }
}
