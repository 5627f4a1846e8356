/*
 * Keeps a WPF layer's line and rod pens at a fixed on-screen width and places labels next to
 * segments in document units. PixelScale converts pixel sizes into document units. Its coerce and
 * change callbacks, like those of RodPens, pass through to virtual hooks that do nothing by
 * default. ScaleStrokeThikness applies one thickness to both pen sets. CalculatePosition moves
 * labels clear of half that stroke width.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;
using BraveRex.OldControls.Primitives;
using EC2.Data;
using System.ComponentModel;

namespace EC2.Viewers.DiagrammaticView
{
  public class ReinforcementLayer : ScalableLayer
  {
	#region Fields

	public static readonly DependencyProperty PixelScaleProperty;
	public static readonly DependencyProperty RodPensProperty;
	public static readonly DependencyProperty SectionProperty;

	#endregion

	#region Constructors

	static ReinforcementLayer()
	{
	  // Coercion runs before the changed callback, so a derived layer's OnCoercePixelScale decides
	  // the value that OnPixelScaleChanged then receives.
	  PixelScaleProperty = DependencyProperty.Register("PixelScale", typeof(double), typeof(ReinforcementLayer),
		new UIPropertyMetadata(1000d, OnPixelScaleChangedCallback, OnCoercePixelScaleCallback));
	  RodPensProperty = DependencyProperty.Register("RodPens", typeof(ILookup<string, Pen>), typeof(ReinforcementLayer),
		new UIPropertyMetadata(null, OnRodPensChangedCallback, OnCoerceRodPensCallback));
	  SectionProperty = DependencyProperty.Register("Section", typeof(ShapeSettings), typeof(ReinforcementLayer),
		new FrameworkPropertyMetadata((PropertyChangedCallback)null));
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets or sets scale of pixel. (Document units per pixel)
	/// </summary>
	public double PixelScale
	{
	  get { return (double)GetValue(PixelScaleProperty); }
	  set { SetValue(PixelScaleProperty, value); }
	}
	public ILookup<string, Pen> RodPens
	{
	  get { return (ILookup<string, Pen>)GetValue(RodPensProperty); }
	  set { SetValue(RodPensProperty, value); }
	}
	[Category("Common Properties")]
	public ShapeSettings Section
	{
	  get { return GetValue(SectionProperty) as ShapeSettings; }
	  set { SetValue(SectionProperty, value); }
	}

	#endregion

	#region Methods

	/// <summary>
	/// If the object is not a ReinforcementLayer, the value is returned unchanged and no hook is
	/// called.
	/// </summary>
	private static object OnCoercePixelScaleCallback(DependencyObject d, object value)
	{
	  ReinforcementLayer layer = d as ReinforcementLayer;
	  if (layer != null)
		return layer.OnCoercePixelScale((double)value);
	  return value;
	}

	private static void OnPixelScaleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	  ReinforcementLayer layer = d as ReinforcementLayer;
	  if (layer != null)
		layer.OnPixelScaleChanged((double)e.OldValue, (double)e.NewValue);
	}

	/// <summary>
	/// Returns the value unchanged, so by default any double is accepted, including zero or a
	/// negative one.
	/// </summary>
	protected virtual double OnCoercePixelScale(double value)
	{
	  return value;
	}
	protected virtual void OnPixelScaleChanged(double oldValue, double newValue)
	{
	}

	private static object OnCoerceRodPensCallback(DependencyObject d, object value)
	{
	  ReinforcementLayer layer = d as ReinforcementLayer;
	  if (layer != null)
		return layer.OnCoerceRodPens((ILookup<string, Pen>)value);
	  return value;
	}

	private static void OnRodPensChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	  ReinforcementLayer layer = d as ReinforcementLayer;
	  if (layer != null)
		layer.OnRodPensChanged((ILookup<string, Pen>)e.OldValue, (ILookup<string, Pen>)e.NewValue);
	}

	protected virtual ILookup<string, Pen> OnCoerceRodPens(ILookup<string, Pen> value)
	{
	  return value;
	}
	protected virtual void OnRodPensChanged(ILookup<string, Pen> oldValue, ILookup<string, Pen> newValue)
	{
	}

	/// <summary>
	/// Converts the scaled pixel thickness into document units by multiplying by PixelScale. For
	/// example, a scaled thickness of 2 with PixelScale 1000 gives pens 2000 units wide. The pens
	/// are changed in place, so none may be frozen.
	/// </summary>
	protected override void ScaleStrokeThikness()
	{
	  var thikness = ScaleThikness(StrokeThickness) * PixelScale;
	  foreach (Pen pen in _pens.Values)
	  {
		pen.Thickness = thikness;
	  }
	  // RodPens defaults to null, so rod pens are skipped until a lookup is assigned.
	  if (RodPens != null)
	  {
		foreach (IGrouping<string, Pen> pens in RodPens)
		{
		  foreach (Pen pen in pens)
		  {
			pen.Thickness = thikness;
		  }
		}
	  }
	  // The fake pen is sized with GeometriesScale, not PixelScale, so it does not follow the
	  // pixel scale.
	  fakePen.Thickness = ScaleThikness(fakePenThikness) * GeometriesScale;
	}

	protected override Point CalculatePosition(AlignmentX alignmentX, AlignmentY alignmentY, Vector direction, Point start, Point end)
	{
	  Point position;
	  double labelsScale = LabelsScale;
	  // Gives half the stroke width in document units, so a label clears the drawn line. For
	  // example, StrokeThickness 2 and PixelScale 1000 give an offset of 1000.
	  double offset = StrokeThickness * PixelScale / 2.0;
	  switch (alignmentX)
	  {
		case AlignmentX.Left:
		  position = start + (LabelPadding / 2.0 * labelsScale + offset) * direction.Normalise();
		  break;
		case AlignmentX.Right:
		  position = end - (LabelPadding / 2.0 * labelsScale + offset) * direction.Normalise();
		  break;
		// Any other horizontal alignment puts the label at the segment's midpoint, with no padding
		// or offset.
		default:
		  position = start + (end - start) / 2.0;
		  break;
	  }
	  switch (alignmentY)
	  {
		case AlignmentY.Top:
		  // Top and Bottom shift the label along the direction rotated by rotate90, in opposite
		  // senses. Bottom uses 2.0 times the padding against 0.7 for Top. Any other vertical
		  // alignment adds no shift.
		  position = position - VisualLayer.rotate90.Transform((0.7 * LabelPadding * labelsScale + offset) * direction.Normalise());
		  break;
		case AlignmentY.Bottom:
		  position = position + VisualLayer.rotate90.Transform((2.0 * LabelPadding * labelsScale + offset) * direction.Normalise());
		  break;
	  }
	  return position;
	}
	#endregion
  }
}
