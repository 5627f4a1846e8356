namespace EC2.Viewers.ReinforcementDrawViewer
{
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Media;
  using EC2.Data;

  using BraveRex.Controls;
  using BraveRex.Controls.Primitives;
  using BraveRex.Converters;

  /// <summary>
  /// Represents a CAD plan of precise reinforcements for a beam.
  /// </summary>
  public partial class ReinforcementDrawShape : DimensionableShape
  {
    #region Constants

    private const double DefaultMinimumWidth = 10d;

    private const double DefaultMinimumHeight = 100d;

    /// <summary>
    /// This offset and the leader distance below are in drawing units and are not multiplied by the
    /// zoom.
    /// </summary>
    private const double MeasureDistanceShearOffset = 2d;

    private const double LeadersDistanceStraightStirrups = 10d;

    /// <summary>
    /// These offsets are fractions rather than drawing units, set apart for the top and bottom
    /// rods.
    /// </summary>
    private const double LeaderOffsetTopRod = 0.2;

    private const double LeaderOffsetBottomRod = 0.3;

    private const double MinimumDistanceToSupports = 20d;

    private const double MinimalUpperCrossBarLength = 20d;

    /// <summary>
    /// This maximum is smaller than MinimalUpperCrossBarLength, so any code that clamps between the
    /// two must not assume that minimum is at most maximum.
    /// </summary>
    private const double MaximumUpperCrossBarLength = 11d;

    private const double MinimalMiddleSheetBarLength = 20d;

    private const double MinimalMiddleSheetBarWidth = 20d;

    #endregion

    #region Fields

    // Containers
    /// <summary>
    /// The zone sections container
    /// </summary>
    protected readonly ShapePartContainer<GeometryShapePart> zoneSectionsContainer;
    /// <summary>
    /// The section lines container
    /// </summary>
    protected readonly ShapePartContainer<GeometryShapePart> sectionLinesContainer;
    /// <summary>
    /// The leaders container
    /// </summary>
    protected readonly ShapePartContainer<GeometryShapePart> leadersContainer;
    /// <summary>
    /// The axis container
    /// </summary>
    protected readonly ShapePartContainer<GeometryShapePart> axisContainer;
    // Geometries
    private double measureDistanceShearYTop;
    /// <summary>
    /// This distance and measureDistanceShearYTop place the shear measurement lines.
    /// </summary>
    private double measureDistanceShearY;
    private GeometryGroup beamSupports;
    /// <summary>
    /// The translation transform for reinforcements drawing
    /// </summary>
    private readonly TranslateTransform translateTransform;
    /// <summary>
    /// The beam geometry and the axis lines are rebuilt from reinforcementDrawContext when
    /// DrawXYAxis runs.
    /// </summary>
    private BeamBaseGeometry beam;
    private LineGeometry xAxis;
    private LineGeometry yAxis;
    private GeometryGroup shearGeometryGroup;
    private GeometryGroup topMainRodGeometryGroup;
    private GeometryGroup bottomMainRodGeometryGroup;
    private GeometryGroup sectionLinesGeometryGroup;
    private LineGeometry measureDistanceShearTopLine;
    private LineGeometry measureDistanceShearBottomLine;
    /// <summary>
    /// Both the height and the length handlers dereference this context without a null check, so it
    /// has to exist before either property changes.
    /// </summary>
    private ReinforcementDrawContext reinforcementDrawContext = new ReinforcementDrawContext();
    /// <summary>
    /// These extra coordinate values are kept as plain doubles.
    /// </summary>
    private List<double> additionalGeometry;

    // Pens
    /// <summary>
    /// The shear pen
    /// </summary>
    private readonly Pen shearPen;
    /// <summary>
    /// The section lines pen
    /// </summary>
    private readonly Pen sectionLinesPen;
    /// <summary>
    /// The leaders pen
    /// </summary>
    private readonly Pen leadersPen;
    /// <summary>
    /// The stirrups pen
    /// </summary>
    private readonly Pen stirrupsPen;
    /// <summary>
    /// The axis pen has no stroke property, so its brush and thickness are not changed by any of
    /// the handlers here.
    /// </summary>
    private readonly Pen axisPen;

    #endregion

    #region Pens

    /// <summary>
    /// Gets the shear pen.
    /// </summary>
    protected Pen ShearPen
    {
      get { return shearPen; }
    }

    /// <summary>
    /// Gets the section lines pen.
    /// </summary>
    protected Pen SectionLinesPen
    {
      get { return sectionLinesPen; }
    }

    /// <summary>
    /// Gets the leaders pen.
    /// </summary>
    protected Pen LeadersPen
    {
      get { return leadersPen; }
    }

    /// <summary>
    /// Gets the stirrups pen.
    /// </summary>
    protected Pen StirrupsPen
    {
      get { return stirrupsPen; }
    }

    #endregion

    #region ShearStroke

    /// <summary>
    /// ShearStrokeProperty property.
    /// </summary>
    public static readonly DependencyProperty ShearStrokeProperty;

    /// <summary>
    /// Gets or sets shape shear stroke.
    /// </summary>
    public Brush ShearStroke
    {
      get { return (Brush)GetValue(ShearStrokeProperty); }

      set { SetValue(ShearStrokeProperty, value); }
    }

    private static void OnShearStrokePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      // The cast is checked because WPF hands the callback the owning DependencyObject. The same
      // pattern repeats in every property callback of this class.
      var shape = d as ReinforcementDrawShape;
      if (shape != null)
      {
        shape.OnShearStrokeChanged((Brush)args.OldValue, (Brush)args.NewValue);
      }
    }

    /// <summary>
    /// Handle ShearStroke property change.
    /// </summary>
    /// <param name="oldValue">OldValue of the ShearStroke property</param>
    /// <param name="newValue">NewValue of the ShearStroke property</param>
    protected virtual void OnShearStrokeChanged(Brush oldValue, Brush newValue)
    {
      // One brush feeds three pens, so shear geometry, stirrups and leaders always share a colour.
      // Each pen is pushed to its own container, which means a container added here later must
      // also be notified or it keeps the old brush.
      shearPen.Brush = newValue;
      OnShapePartContainerPenChanged(geometries, shearPen);
      // The stirrups pen takes its colour from ShearStroke, but its thickness comes separately
      // from StirrupsThickness.
      stirrupsPen.Brush = newValue;
      OnShapePartContainerPenChanged(zoneSectionsContainer, stirrupsPen);
      // Leaders have no thickness property of their own here, so only their colour follows
      // ShearStroke.
      leadersPen.Brush = newValue;
      OnShapePartContainerPenChanged(leadersContainer, leadersPen);
    }
    #endregion

    #region ShearStrokeThickness

    /// <summary>
    /// ShearStrokeThicknessProperty property.
    /// </summary>
    public static readonly DependencyProperty ShearStrokeThicknessProperty;

    /// <summary>
    /// Gets or sets shape shear stroke thickness.
    /// </summary>
    public BarThickness ShearStrokeThickness
    {
      get { return (BarThickness)GetValue(ShearStrokeThicknessProperty); }

      set { SetValue(ShearStrokeThicknessProperty, value); }
    }

    private static void OnShearStrokeThicknessPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      var shape = d as ReinforcementDrawShape;
      if (shape != null)
      {
        shape.OnShearStrokeThicknessChanged((BarThickness)args.OldValue, (BarThickness)args.NewValue);
      }
    }

    /// <summary>
    /// Handle ShearStrokeThickness property change.
    /// </summary>
    /// <param name="oldValue">OldValue of the ShearStrokeThickness property</param>
    /// <param name="newValue">NewValue of the ShearStrokeThickness property</param>
    protected virtual void OnShearStrokeThicknessChanged(BarThickness oldValue, BarThickness newValue)
    {
      // A null bar size leaves the pen at its current thickness instead of clearing it.
      if (newValue == null)
      {
        return;
      }

      // The bar size is converted with Units.ValueToCenti before being used as a pen width, so the
      // drawn line thickness scales with the rod diameter.
      shearPen.Thickness = Units.ValueToCenti((double)newValue.Value);
      OnShapePartContainerPenChanged(geometries, shearPen);
    }

    #endregion

    #region SectionLinesStroke

    /// <summary>
    /// SectionLinesStrokeProperty property.
    /// </summary>
    public static readonly DependencyProperty SectionLinesStrokeProperty;

    /// <summary>
    /// Gets or sets shape section lines stroke.
    /// </summary>
    public Brush SectionLinesStroke
    {
      get { return (Brush)GetValue(SectionLinesStrokeProperty); }

      set { SetValue(SectionLinesStrokeProperty, value); }
    }

    private static void OnSectionLinesStrokePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      var shape = d as ReinforcementDrawShape;
      if (shape != null)
      {
        shape.OnSectionLinesStrokeChanged((Brush)args.OldValue, (Brush)args.NewValue);
      }
    }

    /// <summary>
    /// Handle SectionLinesStroke property change.
    /// </summary>
    /// <param name="oldValue">OldValue of the SectionLinesStroke property</param>
    /// <param name="newValue">NewValue of the SectionLinesStroke property</param>
    protected virtual void OnSectionLinesStrokeChanged(Brush oldValue, Brush newValue)
    {
      sectionLinesPen.Brush = newValue;
      OnShapePartContainerPenChanged(sectionLinesContainer, sectionLinesPen);
    }

    #endregion

    #region SectionLinesStrokeThickness

    /// <summary>
    /// SectionLinesStrokeThicknessProperty property.
    /// </summary>
    public static readonly DependencyProperty SectionLinesStrokeThicknessProperty;

    /// <summary>
    /// Gets or sets shape section lines stroke thickness.
    /// </summary>
    public double SectionLinesStrokeThickness
    {
      get { return (double)GetValue(SectionLinesStrokeThicknessProperty); }

      set { SetValue(SectionLinesStrokeThicknessProperty, value); }
    }

    private static void OnSectionLinesStrokeThicknessPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      var shape = d as ReinforcementDrawShape;
      if (shape != null)
      {
        shape.OnSectionLinesStrokeThicknessChanged((double)args.OldValue, (double)args.NewValue);
      }
    }

    /// <summary>
    /// Handle SectionLinesStrokeThickness property change.
    /// </summary>
    /// <param name="oldValue">OldValue of the SectionLinesStrokeThickness property</param>
    /// <param name="newValue">NewValue of the SectionLinesStrokeThickness property</param>
    protected virtual void OnSectionLinesStrokeThicknessChanged(double oldValue, double newValue)
    {
      // This value is used as a pen width as given, with no unit conversion, unlike the bar-size
      // thicknesses above.
      sectionLinesPen.Thickness = newValue;
      OnShapePartContainerPenChanged(sectionLinesContainer, sectionLinesPen);
    }

    #endregion

    #region StirrupsThickness

    /// <summary>
    /// StirrupsThicknessProperty property.
    /// </summary>
    public static readonly DependencyProperty StirrupsThicknessProperty;

    /// <summary>
    /// Gets or sets shape stirrups thickness.
    /// </summary>
    public BarThickness StirrupsThickness
    {
      get { return (BarThickness)GetValue(StirrupsThicknessProperty); }

      set { SetValue(StirrupsThicknessProperty, value); }
    }

    private static void OnStirrupsThicknessPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      var shape = d as ReinforcementDrawShape;
      if (shape != null)
      {
        shape.OnStirrupsThicknessChanged((BarThickness)args.OldValue, (BarThickness)args.NewValue);
      }
    }

    /// <summary>
    /// Handle StirrupsThickness property change.
    /// </summary>
    /// <param name="oldValue">OldValue of the StirrupsThickness property</param>
    /// <param name="newValue">NewValue of the StirrupsThickness property</param>
    protected virtual void OnStirrupsThicknessChanged(BarThickness oldValue, BarThickness newValue)
    {
      // A null bar size leaves the stirrups pen thickness unchanged.
      if (newValue == null)
      {
        return;
      }

      // The stirrup thickness goes through the same unit conversion as the shear thickness, so the
      // two stay comparable on the drawing.
      stirrupsPen.Thickness = Units.ValueToCenti((double)newValue.Value);
      OnShapePartContainerPenChanged(zoneSectionsContainer, stirrupsPen);
    }

    #endregion

    #region BeamHeight

    /// <summary>
    /// BeamHeightProperty property.
    /// </summary>
    public static readonly DependencyProperty BeamHeightProperty;

    /// <summary>
    /// Gets or sets the beam height.
    /// </summary>
    public double BeamHeight
    {
      get { return (double)GetValue(BeamHeightProperty); }

      set { SetValue(BeamHeightProperty, value); }
    }

    private static void OnBeamHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      var shape = d as ReinforcementDrawShape;
      if (shape != null)
      {
        shape.OnBeamHeightChanged((double)args.OldValue, (double)args.NewValue);
      }
    }

    /// <summary>
    /// Handle BeamHeight property change.
    /// </summary>
    /// <param name="oldValue">OldValue of the BeamHeight property</param>
    /// <param name="newValue">NewValue of the BeamHeight property</param>
    protected virtual void OnBeamHeightChanged(double oldValue, double newValue)
    {
      // Only the top rod point in the draw context follows the height, and DrawXYAxis runs
      // afterwards so the axes use it. Unlike the length handler, a zero height is not filtered
      // out and is passed on as is.
      reinforcementDrawContext.XAxisTopRodPoint = ComputeXAxisTopRodPoint(newValue);
      DrawXYAxis();
    }

    #endregion

    #region BeamLength

    /// <summary>
    /// BeamLengthProperty property.
    /// </summary>
    public static readonly DependencyProperty BeamLengthProperty;

    /// <summary>
    /// Gets or sets the beam length.
    /// </summary>
    public double BeamLength
    {
      get { return (double)GetValue(BeamLengthProperty); }

      set { SetValue(BeamLengthProperty, value); }
    }

    private static void OnBeamLengthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      var shape = d as ReinforcementDrawShape;
      if (shape != null)
      {
        shape.OnBeamLengthChanged((double)args.OldValue, (double)args.NewValue);
      }
    }

    /// <summary>
    /// Handle BeamLength property change.
    /// </summary>
    /// <param name="oldValue">OldValue of the BeamLength property</param>
    /// <param name="newValue">NewValue of the BeamLength property</param>
    protected virtual void OnBeamLengthChanged(double oldValue, double newValue)
    {
      // A zero length is ignored, leaving the zoom and the x-axis end point as they were. Only
      // exactly zero is caught, so a negative length still reaches the division below and yields a
      // negative zoom.
      if (newValue == 0d)
      {
        return;
      }

      // The scale is set so that the beam length maps onto 700 drawing units, e.g. a length of 350
      // gives a zoom of 2 and a length of 1400 gives 0.5. The zero guard above is what keeps this
      // division from producing infinity.
      zoom = 700 / newValue;
      // The x-axis end point is derived from the new length through the same helper that
      // OnBeamHeightChanged uses for the top rod point. The axes are redrawn only after the
      // context has been updated, so they pick up the new end point.
      reinforcementDrawContext.XAxisEndPoint = ComputeXAxisTopRodPoint(newValue);
      DrawXYAxis();
    }

    #endregion

    /// <summary>
    /// SupportLeftProperty property.
    /// </summary>
    public static readonly DependencyProperty SupportLeftProperty;

    /// <summary>
    /// SupportsProperty property.
    /// </summary>
    public static readonly DependencyProperty SupportsProperty;
    /// <summary>
    /// SupportRightProperty property.
    /// </summary>
    public static readonly DependencyProperty SupportRightProperty;
    /// <summary>
    /// DistanceToTopRodProperty property.
    /// </summary>
    public static readonly DependencyProperty DistanceToTopRodProperty;

    /// <summary>
    /// DistanceToBottomRodProperty property.
    /// </summary>
    public static readonly DependencyProperty DistanceToBottomRodProperty;

    /// <summary>
    /// BeamSectionsProperty property.
    /// </summary>
    public static readonly DependencyProperty BeamSectionsProperty;

    /// <summary>
    /// ZoneListProperty property.
    /// </summary>
    public static readonly DependencyProperty ZoneListProperty;

    /// <summary>
    /// MainRodsProperty property.
    /// </summary>
    public static readonly DependencyProperty MainRodsProperty;

    /// <summary>
    /// IsBMCalculatedProperty property.
    /// </summary>
    public static readonly DependencyProperty IsBMCalculatedProperty;

    /// <summary>
    /// IsVFCalculatedProperty property.
    /// </summary>
    public static readonly DependencyProperty IsVFCalculatedProperty;

    /// <summary>
    /// IsRDCalculatedProperty property.
    /// </summary>
    public static readonly DependencyProperty IsRDCalculatedProperty;

    /// <summary>
    /// ExtremeStirrupsPositionProperty property.
    /// </summary>
    public static readonly DependencyProperty ExtremeStirrupsPositionProperty;
  }
}
