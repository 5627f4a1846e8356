/*
 * Builds the closed outline of an I-shaped section as a WPF freezable geometry: a top flange, a
 * web and a bottom flange, each centred on the same vertical axis. Six dimension dependency
 * properties and the inherited Center feed static coerce and change callbacks. These forward to
 * protected virtual hooks on the instance. Every change hook redraws through UpdatePath using the
 * current values of all seven, so the properties can be set in any order and each intermediate
 * state is drawn.
 */
using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.SectionDrawViewer.Geometries;

public class HGeometry : CenteredGeometryBase
{
	/// <summary>
	/// Registered in the static constructor with a default of 0, so an instance made with the
	/// parameterless constructor draws a degenerate outline until its dimensions are set.
	/// </summary>
	public static readonly DependencyProperty HProperty;

	public static readonly DependencyProperty BProperty;

	public static readonly DependencyProperty BfProperty;

	public static readonly DependencyProperty HfProperty;

	public static readonly DependencyProperty Bf1Property;

	public static readonly DependencyProperty Hf1Property;

	public double H
	{
		get
		{
			return (double)GetValue(HProperty);
		}
		set
		{
			SetValue(HProperty, value);
		}
	}

	public double B
	{
		get
		{
			return (double)GetValue(BProperty);
		}
		set
		{
			SetValue(BProperty, value);
		}
	}

	public double Bf
	{
		get
		{
			return (double)GetValue(BfProperty);
		}
		set
		{
			SetValue(BfProperty, value);
		}
	}

	public double Hf
	{
		get
		{
			return (double)GetValue(HfProperty);
		}
		set
		{
			SetValue(HfProperty, value);
		}
	}

	public double Bf1
	{
		get
		{
			return (double)GetValue(Bf1Property);
		}
		set
		{
			SetValue(Bf1Property, value);
		}
	}

	public double Hf1
	{
		get
		{
			return (double)GetValue(Hf1Property);
		}
		set
		{
			SetValue(Hf1Property, value);
		}
	}

	static HGeometry()
	{
		// The default must be written as 0.0, a double, because the getters unbox with a double
		// cast and an int default would fail there.
		HProperty = DependencyProperty.Register("H", typeof(double), typeof(HGeometry), new UIPropertyMetadata(0.0, OnHChanged, CoerceH));
		BProperty = DependencyProperty.Register("B", typeof(double), typeof(HGeometry), new UIPropertyMetadata(0.0, OnBChanged, CoerceB));
		BfProperty = DependencyProperty.Register("Bf", typeof(double), typeof(HGeometry), new UIPropertyMetadata(0.0, OnBfChanged, CoerceBf));
		HfProperty = DependencyProperty.Register("Hf", typeof(double), typeof(HGeometry), new UIPropertyMetadata(0.0, OnHfChanged, CoerceHf));
		Bf1Property = DependencyProperty.Register("Bf1", typeof(double), typeof(HGeometry), new UIPropertyMetadata(0.0, OnBf1Changed, CoerceBf1));
		Hf1Property = DependencyProperty.Register("Hf1", typeof(double), typeof(HGeometry), new UIPropertyMetadata(0.0, OnHf1Changed, CoerceHf1));
		// Center is declared on the base class; overriding its metadata adds a change callback so
		// that moving the centre also rebuilds the outline.
		CenteredGeometryBase.CenterProperty.OverrideMetadata(typeof(HGeometry), new UIPropertyMetadata(OnCenterChanged));
	}

	public HGeometry()
	{
	}

	/// <summary>
	/// Parameter names shadow the properties, hence the this. prefix. Each assignment fires its
	/// change hook, so the outline is rebuilt six times, and the earlier rebuilds still see 0 for
	/// the dimensions not yet assigned.
	/// </summary>
	public HGeometry(double B, double H, double Bf, double Hf, double Bf1, double Hf1)
	{
		this.B = B;
		this.H = H;
		this.Bf = Bf;
		this.Hf = Hf;
		this.Bf1 = Bf1;
		this.Hf1 = Hf1;
	}

	/// <summary>
	/// Freezable cloning and freezing need a fresh instance of the concrete type; the Freezable
	/// machinery then copies the property values onto it.
	/// </summary>
	protected override Freezable CreateInstanceCore()
	{
		return new HGeometry();
	}

	/// <summary>
	/// The type check lets a callback for any other object pass the value through unchanged.
	/// </summary>
	private static object CoerceH(DependencyObject a, object b)
	{
		if (a is HGeometry hGeometry)
		{
			return hGeometry.OnCoerceH((double)b);
		}
		return (double)b;
	}

	private static void OnHChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
	{
		if (a is HGeometry hGeometry)
		{
			hGeometry.OnHChanged((double)b.OldValue, (double)b.NewValue);
		}
	}

	private static object CoerceB(DependencyObject a, object b)
	{
		if (a is HGeometry hGeometry)
		{
			return hGeometry.OnCoerceB((double)b);
		}
		return (double)b;
	}

	private static void OnBChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
	{
		if (a is HGeometry hGeometry)
		{
			hGeometry.OnBChanged((double)b.OldValue, (double)b.NewValue);
		}
	}

	private static object CoerceBf(DependencyObject a, object b)
	{
		if (a is HGeometry hGeometry)
		{
			return hGeometry.OnCoerceBf((double)b);
		}
		return (double)b;
	}

	private static void OnBfChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
	{
		if (a is HGeometry hGeometry)
		{
			hGeometry.OnBfChanged((double)b.OldValue, (double)b.NewValue);
		}
	}

	private static object CoerceHf(DependencyObject a, object b)
	{
		if (a is HGeometry hGeometry)
		{
			return hGeometry.OnCoerceHf((double)b);
		}
		return (double)b;
	}

	private static void OnHfChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
	{
		if (a is HGeometry hGeometry)
		{
			hGeometry.OnHfChanged((double)b.OldValue, (double)b.NewValue);
		}
	}

	private static object CoerceBf1(DependencyObject a, object b)
	{
		if (a is HGeometry hGeometry)
		{
			return hGeometry.OnCoerceBf1((double)b);
		}
		return (double)b;
	}

	private static void OnBf1Changed(DependencyObject a, DependencyPropertyChangedEventArgs b)
	{
		if (a is HGeometry hGeometry)
		{
			hGeometry.OnBf1Changed((double)b.OldValue, (double)b.NewValue);
		}
	}

	private static object CoerceHf1(DependencyObject a, object b)
	{
		if (a is HGeometry hGeometry)
		{
			return hGeometry.OnCoerceHf1((double)b);
		}
		return (double)b;
	}

	private static void OnHf1Changed(DependencyObject a, DependencyPropertyChangedEventArgs b)
	{
		if (a is HGeometry hGeometry)
		{
			hGeometry.OnHf1Changed((double)b.OldValue, (double)b.NewValue);
		}
	}

	private static object CoerceCenter(DependencyObject a, object b)
	{
		if (a is HGeometry hGeometry)
		{
			return hGeometry.OnCoerceCenter((Point)b);
		}
		return (Point)b;
	}

	private static void OnCenterChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
	{
		if (a is HGeometry hGeometry)
		{
			hGeometry.OnCenterChanged((Point)b.OldValue, (Point)b.NewValue);
		}
	}

	protected virtual Point OnCoerceCenter(Point value)
	{
		return value;
	}

	protected virtual void OnCenterChanged(Point oldValue, Point newValue)
	{
		UpdatePath(Center, B, H, Bf, Hf, Bf1, Hf1);
	}

	/// <summary>
	/// Overridable hook; here nothing is clamped, so negative or inconsistent sizes, such as Hf +
	/// Hf1 greater than H, are drawn as given and the outline crosses itself.
	/// </summary>
	protected virtual double OnCoerceH(double value)
	{
		return value;
	}

	protected virtual void OnHChanged(double oldValue, double newValue)
	{
		UpdatePath(Center, B, H, Bf, Hf, Bf1, Hf1);
	}

	protected virtual double OnCoerceB(double value)
	{
		return value;
	}

	protected virtual void OnBChanged(double oldValue, double newValue)
	{
		UpdatePath(Center, B, H, Bf, Hf, Bf1, Hf1);
	}

	protected virtual double OnCoerceBf(double value)
	{
		return value;
	}

	protected virtual void OnBfChanged(double oldValue, double newValue)
	{
		UpdatePath(Center, B, H, Bf, Hf, Bf1, Hf1);
	}

	protected virtual double OnCoerceHf(double value)
	{
		return value;
	}

	protected virtual void OnHfChanged(double oldValue, double newValue)
	{
		UpdatePath(Center, B, H, Bf, Hf, Bf1, Hf1);
	}

	protected virtual double OnCoerceBf1(double value)
	{
		return value;
	}

	protected virtual void OnBf1Changed(double oldValue, double newValue)
	{
		UpdatePath(Center, B, H, Bf, Hf, Bf1, Hf1);
	}

	protected virtual double OnCoerceHf1(double value)
	{
		return value;
	}

	protected virtual void OnHf1Changed(double oldValue, double newValue)
	{
		UpdatePath(Center, B, H, Bf, Hf, Bf1, Hf1);
	}

	/// <summary>
	/// Traces the twelve corners from the top-left corner clockwise on screen, with y growing
	/// downward. Example: centre (0,0), bf=200, h=300, hf=20, b=10, bf1=100, hf1=15 gives a top
	/// flange spanning x -100..100 at y -150..-130, a web at x -5..5, and a bottom flange at x
	/// -50..50 at y 135..150.
	/// </summary>
	private void UpdatePath(Point center, double b, double h, double bf, double hf, double bf1, double hf1)
	{
		// Top-left of the top flange: half of Bf left of the centre and half of H above it, so the
		// section is centred vertically on H.
		Point point = new Point(center.X - bf / 2.0, center.Y - h / 2.0);
		using StreamGeometryContext streamGeometryContext = geometry.Open();
		streamGeometryContext.BeginFigure(point, isFilled: true, isClosed: true);
		streamGeometryContext.LineTo(new Point(point.X + bf, point.Y), isStroked: true, isSmoothJoin: true);
		streamGeometryContext.LineTo(new Point(point.X + bf, point.Y + hf), isStroked: true, isSmoothJoin: true);
		// The web's right face sits at (bf - b)/2 + b from the left edge, which centres a web of
		// width b under a flange of width bf.
		streamGeometryContext.LineTo(new Point(point.X + (b + (bf - b) / 2.0), point.Y + hf), isStroked: true, isSmoothJoin: true);
		streamGeometryContext.LineTo(new Point(point.X + (b + (bf - b) / 2.0), point.Y + (h - hf1)), isStroked: true, isSmoothJoin: true);
		// The bottom flange is centred the same way with offset (bf - bf1)/2, so a bottom flange
		// wider than the top one extends past both sides.
		streamGeometryContext.LineTo(new Point(point.X + (bf1 + (bf - bf1) / 2.0), point.Y + (h - hf1)), isStroked: true, isSmoothJoin: true);
		streamGeometryContext.LineTo(new Point(point.X + (bf1 + (bf - bf1) / 2.0), point.Y + h), isStroked: true, isSmoothJoin: true);
		streamGeometryContext.LineTo(new Point(point.X + (bf - bf1) / 2.0, point.Y + h), isStroked: true, isSmoothJoin: true);
		streamGeometryContext.LineTo(new Point(point.X + (bf - bf1) / 2.0, point.Y + (h - hf1)), isStroked: true, isSmoothJoin: true);
		streamGeometryContext.LineTo(new Point(point.X + (bf - b) / 2.0, point.Y + (h - hf1)), isStroked: true, isSmoothJoin: true);
		streamGeometryContext.LineTo(new Point(point.X + (bf - b) / 2.0, point.Y + hf), isStroked: true, isSmoothJoin: true);
		// No segment back to the start is added; isClosed on BeginFigure closes the outline from
		// here up to the start point.
		streamGeometryContext.LineTo(new Point(point.X, point.Y + hf), isStroked: true, isSmoothJoin: true);
	}
}
