/*
 * Draws a discontinuity marker as an open polyline built from two end points and a height, using
 * points from GeometryCalculator.CalculateDiscontinuityLine. Each of the three dependency
 * properties has a static change callback that forwards to a virtual instance hook. Each hook
 * calls UpdateGeometry with the changed value plus the current values of the other two, which
 * rewrites the inherited geometry. WPF raises no change callback for default values, so no figure
 * is written until StartPoint, EndPoint or Height changes.
 */
namespace BraveRex.Media
{
	using System.Windows;
	using System.Windows.Media;

	public class DiscontinuityLineGeometry : GeometryBaseImpl
	{
		private static readonly RotateTransform Rotation = new RotateTransform(-90);

		/// <summary>
		/// Defaults to (0,0). Setting a different point runs OnStartPointPropertyChanged and then
		/// the figure rebuild.
		/// </summary>
		public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register(
			OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(618),
			typeof(Point),
			typeof(DiscontinuityLineGeometry),
			new UIPropertyMetadata(default(Point), OnStartPointPropertyChanged));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void OnStartPointPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The callback is registered only on this type, so the cast fails only for an
			// unexpected owner, which is then ignored.
			var line = d as DiscontinuityLineGeometry;
			if (line != null)
				line.OnStartPointChanged((Point)e.OldValue, (Point)e.NewValue);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnStartPointChanged(Point oldValue, Point newValue)
		{
			// The new start point comes from the callback argument. End point and height are read
			// from the current property values, so all three inputs stay consistent.
			UpdateGeometry(newValue, EndPoint, Height);
		}

		public Point StartPoint
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (Point)GetValue(StartPointProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(StartPointProperty, value);
			}
		}

		public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register(
			OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(642),
			typeof(Point),
			typeof(DiscontinuityLineGeometry),
			new UIPropertyMetadata(default(Point), OnEndPointPropertyChanged));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void OnEndPointPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var line = d as DiscontinuityLineGeometry;
			if (line != null)
				line.OnEndPointChanged((Point)e.OldValue, (Point)e.NewValue);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnEndPointChanged(Point oldValue, Point newValue)
		{
			// Mirrors OnStartPointChanged, with the end point as the changed input.
			UpdateGeometry(StartPoint, newValue, Height);
		}

		public Point EndPoint
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (Point)GetValue(EndPointProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(EndPointProperty, value);
			}
		}

		/// <summary>
		/// Height defaults to 10.0 and, unlike the two points, also has a coercion callback.
		/// </summary>
		public static readonly DependencyProperty HeightProperty = DependencyProperty.Register(
			OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(662),
			typeof(double),
			typeof(DiscontinuityLineGeometry),
			new UIPropertyMetadata(10.0, OnHeightPropertyChanged, CoerceHeightProperty));

		/// <summary>
		/// WPF runs coercion before the change callback, so OnHeightChanged receives the value that
		/// OnCoerceHeight returns.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static object CoerceHeightProperty(DependencyObject d, object value)
		{
			var line = d as DiscontinuityLineGeometry;
			if (line != null)
				return line.OnCoerceHeight((double)value);
			return value;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void OnHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var line = d as DiscontinuityLineGeometry;
			if (line != null)
				line.OnHeightChanged((double)e.OldValue, (double)e.NewValue);
		}

		/// <summary>
		/// Subclasses can override this hook to clamp or adjust Height. The base version returns
		/// the value unchanged, so zero or negative heights reach the calculator as set.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual double OnCoerceHeight(double value)
		{
			return value;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnHeightChanged(double oldValue, double newValue)
		{
			UpdateGeometry(StartPoint, EndPoint, newValue);
		}

		public double Height
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (double)GetValue(HeightProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(HeightProperty, value);
			}
		}

		/// <summary>
		/// Freezable calls this when cloning, then copies the property values onto the fresh
		/// instance. A subclass needs its own override so that clones keep its type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Freezable CreateInstanceCore()
		{
			return new DiscontinuityLineGeometry();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateGeometry(Point start, Point end, double height)
		{
			// The result must hold at least seven points, because indices 1 to 6 are read below and
			// index 0 is never drawn.
			Point[] points = GeometryCalculator.CalculateDiscontinuityLine(start, end, height);

			// Disposing the context at the end of the using block commits the figure to the
			// geometry.
			using (StreamGeometryContext context = geometry.Open())
			{
				// The figure is neither filled nor closed, so the marker is an open stroke from
				// the overshoot at points[1] to the one at points[6].
				context.BeginFigure(points[1], false, false);
				// Indices 2 to 6 give five stroked segments with smooth joins. With the six drawn
				// points p1 to p6, the segments run p1-p2, p2-p3, p3-p4, p4-p5 and p5-p6.
				for (int i = 2; i < 7; i++)
				{
					context.LineTo(points[i], true, true);
				}
			}
		}
	}
}
