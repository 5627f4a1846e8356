/*
 * Draws the load envelope chart for a beam and keeps it in step with the project data. The input
 * properties are bound to the project's reinforcement data in InitializeBindings, and any change
 * reaches PlotDataChanged, which calls Render to drop old text markers and rebuild the chart. The
 * constructor creates seven line series and adds each to the plotter with its own pen.
 * FillLoadCaseEnvelope fills series 0 and 6 with the upper and lower bounds of every case of the
 * page's load type, sampled along the span, and series 5 with the beam axis. When the shear tab is
 * selected, each case curve is differentiated before sampling.
 */
namespace EC2.Pages
{
	using BraveRex.Data;
	using EC2.Data;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Media;

	using Point = System.Windows.Point;

	public partial class BeamLoadsPage : Page
	{
		#region Fields
		private static readonly SolidColorBrush ColumnBlack;
		private static readonly SolidColorBrush ColumnBrown;
		private static readonly SolidColorBrush ColumnPink;
		private static readonly SolidColorBrush ColumnViolet;

		/// <summary>
		/// Seven point series, indexed as described in the constructor; the constructor allocates
		/// them before InitializeComponent so they exist before any binding can trigger a redraw.
		/// </summary>
		private Microsoft.Research.DynamicDataDisplay.DataSources.ObservableDataSource<Point>[] LowVFLoadLine;
		private Microsoft.Research.DynamicDataDisplay.ChartPlotter BeamPlot;
		private Pen HalfWhite;
		private Pen NonLimitState;
		private Pen ULSSingleBarLimitState;
		private Pen ULSDoubleBarLimitState;
		private Pen ULSSingleBarCompressiveLimitState;
		private Microsoft.Research.DynamicDataDisplay.Charts.HorizontalLine ZeroLineInterceptor;
		private TextBlock PN1;
		private TextBlock PN2;
		private TextBlock MN1;
		private TextBlock MN2;
		private double plotExtentX;
		private double plotExtentY;
		private Microsoft.Research.DynamicDataDisplay.PointMarkers.TrianglePointMarker NMin;
		private Microsoft.Research.DynamicDataDisplay.PointMarkers.TrianglePointMarker MMin;
		private Microsoft.Research.DynamicDataDisplay.LineAndMarker<Microsoft.Research.DynamicDataDisplay.MarkerPointsGraph> LowerCurveThin;
		private Microsoft.Research.DynamicDataDisplay.LineAndMarker<Microsoft.Research.DynamicDataDisplay.MarkerPointsGraph> LowerCurveThick;
		private TextBlock NxTxtRect;
		private TextBlock NxTxtIcon;
		private Canvas LongReina;
		private Canvas LongitudinalBarArea;
		private DockPanel WallBorder;
		private StackPanel OuterSPanel;
		private Border WarningBorder;
		#endregion

		#region Public properties
		/// <summary>
		/// Each input property stores its value through GetValue/SetValue in the dependency
		/// property system, which is what lets the bindings set in InitializeBindings feed it; the
		/// getter casts the stored value to the declared type.
		/// </summary>
		public DataCell MA
		{
			get { return (DataCell)GetValue(MAProperty); }
			set { SetValue(MAProperty, value); }
		}

		public DataCell MC
		{
			get { return (DataCell)GetValue(MCProperty); }
			set { SetValue(MCProperty, value); }
		}

		public DataCell MomentFactorA
		{
			get { return (DataCell)GetValue(MomentFactorAProperty); }
			set { SetValue(MomentFactorAProperty, value); }
		}

		public DataCell MomentFactorC
		{
			get { return (DataCell)GetValue(MomentFactorCProperty); }
			set { SetValue(MomentFactorCProperty, value); }
		}

		public DataCell Q
		{
			get { return (DataCell)GetValue(QProperty); }
			set { SetValue(QProperty, value); }
		}

		public DataCell P
		{
			get { return (DataCell)GetValue(PProperty); }
			set { SetValue(PProperty, value); }
		}

		public DataCell LengthI
		{
			get { return (DataCell)GetValue(LengthIProperty); }
			set { SetValue(LengthIProperty, value); }
		}

		public DataCell Offset
		{
			get { return (DataCell)GetValue(OffsetProperty); }
			set { SetValue(OffsetProperty, value); }
		}

		public ReinforcementScheme Scheme
		{
			get { return (ReinforcementScheme)GetValue(SchemeProperty); }
			set { SetValue(SchemeProperty, value); }
		}

		public LoadCaseType LoadType
		{
			get { return (LoadCaseType)GetValue(LoadTypeProperty); }
			set { SetValue(LoadTypeProperty, value); }
		}

		public bool ConsiderSelfWeight
		{
			get { return (bool)GetValue(ConsiderSelfWeightProperty); }
			set { SetValue(ConsiderSelfWeightProperty, value); }
		}

		public BeamEnvelopeType EnvelopeType
		{
			get { return (BeamEnvelopeType)GetValue(EnvelopeTypeProperty); }
			set { SetValue(EnvelopeTypeProperty, value); }
		}
		#endregion

		#region Private members
		/// <summary>
		/// Scales a value by ConversionRatio, for example a ratio of 2 turns 4 into 8.
		/// </summary>
		double GetCanvasHeight(double a)
		{
			return  ConversionRatio* a;  
		}

		/// <summary>
		/// Only y is scaled; x passes through unchanged, so (3, 4) with a ratio of 2 gives (3, 8).
		/// </summary>
		private Point GetCanvasCoordinates(double x, double y)
		{
			var py = GetCanvasHeight(y);
			return new Point((double)x, py);
		}

		Point GetCanvasCoordinates(Point p)
		{
			return GetCanvasCoordinates(p.X, p.Y);
		}
		/// <summary>
		/// Returns false for anything that is not a BeamCase, null included; otherwise true only
		/// when the case's load type equals the page's LoadType, the same test FillLoadCaseEnvelope
		/// uses to pick cases.
		/// </summary>
		bool IsCaseType(object value)
		{
			var lcase = value as BeamCase;
			if (lcase == null) return false;
			var type = lcase.LoadType;
			return type == LoadType;
		}
		#region Event handling
		/// <summary>
		///  Преначертава страницата при промяна на някое от входните свойства.
		/// </summary>
		/// <param name="element">Страницата, чието свойство е променено</param>
		/// <param name="e">Параметри на промяната</param>
		public static void PlotDataChanged(DependencyObject element,
			DependencyPropertyChangedEventArgs e)
		{

			// Calls for any other kind of element are ignored.
			var page = element as BeamLoadsPage;
			if (page == null)
				return;
				if (e.Property == ConsiderSelfWeightProperty)
					page.Render();
				if (e.Property == LengthIProperty)
					page.Render();
				if (e.Property == LoadTypeProperty)
					page.Render();
				// MA and MC share one check because either moment redraws the same way.
				if (e.Property == MAProperty || e.Property == MCProperty)
					page.Render();
				if (e.Property == MomentFactorAProperty)
					page.Render();
				if (e.Property == MomentFactorCProperty)
					page.Render();
				if (e.Property == OffsetProperty)
					page.Render();
				if (e.Property == PProperty)
					page.Render();
				if (e.Property == QProperty)
					page.Render();
				if (e.Property == SchemeProperty)
					page.Render();
				if (e.Property == EnvelopeTypeProperty)
					page.Render();
				// After a load type change the page redraws and then refreshes the case list view;
				// the cast requires ItemsSource to be an ICollectionView.
				if (e.Property == LoadTypeProperty)
				{
					var collection = (ICollectionView)page.BeamCases.ItemsSource;
					collection.Refresh();
				}
		}
		#endregion
		#region Rendering
		public BeamLoadsPage()
		{
			// Series 0 max, 1-4 reinforcement, 5 beam axis, 6 min (as FillManualEnvelope fills them).
			LowVFLoadLine = new Microsoft.Research.DynamicDataDisplay.DataSources.ObservableDataSource<Point>[7];
			for (int i = 0; i < LowVFLoadLine.Length; i++)
			{
				LowVFLoadLine[i] = new Microsoft.Research.DynamicDataDisplay.DataSources.ObservableDataSource<Point>();
			}
			InitializeComponent();
			InitializeBindings();

			// One brush per series, in the same order as the seven series, so brushes[i] colours
			// LowVFLoadLine[i]; the array must stay as long as the series array or the loop below
			// fails.
			Brush[] brushes = { Brushes.Blue, BGMTopReinforcementBrush, BGMBottomReinforcementBrush, VFBottomReinforcementBrush, VFTopReinforcementBrush, Brushes.DarkGray, Brushes.Orange };
			for (int i = 0; i < LowVFLoadLine.Length; i++)
			{
				// Each series gets a 2-unit-wide pen and an empty legend description.
				Microsoft.Research.DynamicDataDisplay.Plotter2DExtensions.AddLineGraph(plotter, LowVFLoadLine[i], new Pen(brushes[i], 2d), new Microsoft.Research.DynamicDataDisplay.PenDescription(string.Empty));
			}
		}

		/// <summary>
		/// Redraws the envelope of the selected diagram (bending moment or shear force).
		/// </summary>
		private void Render()
		{
			// Markers of the last drawing go first; FillManualEnvelope adds new ones.
			plotter.Children.RemoveItems(typeof(EC2.Chart.Markers.TextMarker));
			// Runs only after the old markers are removed, so markers from earlier drawings do not
			// pile up.
			RefreshEnvelopeChart();
		}

		private void DrawMomentDiagram()
		{
			// Redraws only while the bending moment tab is selected.
			if (BMEnvelope.IsSelected)
				Render();
		}

		private void DrawShearDiagram()
		{
			// Redraws only while the shear force tab is selected.
			if (VFEnvelope.IsSelected)
				Render();
		}

		/// <summary>
		/// Envelope of the cases of the page's load type, sampled along the beam like the bending
		/// moment and vertical force pages do; the shear envelope differentiates each case curve.
		/// </summary>
		private void FillLoadCaseEnvelope(ProjectData project)
		{
			ReinforcementBundle bundle = project.Issue.Reinforcement;
			BendingMomentData moment = bundle.BendingMoment;
			// The sampled span runs from 0 to the reinforcement's LengthI.
			EC2.Math.Interval1d span = new EC2.Math.Interval1d(0d, (double)bundle.LengthI, true);
			// A missing moment factor counts as 1, so each curve is built unscaled at that end.
			double a = (double)(moment.MomentFactorA ?? (DataCell)1d);
			double c = (double)(moment.MomentFactorC ?? (DataCell)1d);
			bool shear = VFEnvelope.IsSelected;
			OJGJMJCELELNNMCMMJKIPCEJEOGLFDCALDFG.Visibility = Visibility.Visible;
			KIMJGOOOEMGPGHKLDLCDNAIFGBKNOLDLNMGJ.Visibility = Visibility.Collapsed;

			var curves = new System.Collections.ObjectModel.Collection<EC2.Math.BeamCurve>();
			// Cases of any other load type are skipped.
			foreach (BeamCase beamCase in bundle.BeamCases.Cases.Items)
			{
				if (beamCase.LoadType != LoadType)
					continue;
				var curve = new EC2.Math.BeamCurve(beamCase, a, c);
				// For the shear envelope the curve is differentiated once before sampling, so the
				// sampled values come from its derivative rather than the moment curve itself.
				if (shear)
					curve.Differentiate();
				curves.Add(curve);
			}

			// 2 << 6 is 128, so the step is 1/128 = 0.0078125; as a power-of-two fraction it adds
			// up without rounding for ordinary spans, and a span of length 1 yields 129 samples, x
			// = 0 to 1.
			double step = 1d / (2 << 6);
			// The small allowance keeps the sample that lands exactly on the span end from being
			// lost to a strict comparison.
			double end = span.Upper + 1e-05;
			for (double x = 0d; x < end; x += step)
			{
				// Any x that passes the end but stays within the allowance is clamped back to the
				// span end.
				double position = x > span.Upper ? span.Upper : x;
				// Each position starts from a fresh interval, and every case's extended min/max
				// there is folded into it with +=.
				var envelope = new EC2.Math.Interval1d();
				foreach (EC2.Math.BeamCurve curve in curves)
					envelope += curve.CalculateExtendedMinMax(position, span, 0d);
				// The upper bound goes to series 0 and the lower bound to series 6, giving the max
				// and min curves of the envelope.
				LowVFLoadLine[0].Collection.Add(new Point(position, envelope.Upper));
				LowVFLoadLine[6].Collection.Add(new Point(position, envelope.Lower));
			}
			// Two points at height 0, one at each end of the span, draw the beam axis as series 5.
			LowVFLoadLine[5].Collection.Add(new Point(span.Lower, 0d));
			LowVFLoadLine[5].Collection.Add(new Point(span.Upper, 0d));
		}

		/// <summary>
		/// Binds every input property to the project's beam data (the page's data context is the
		/// ProjectData). Each binding that changes a value goes through PlotDataChanged and redraws
		/// the page.
		/// </summary>
		private void InitializeBindings()
		{
			// Length, moment factors and envelope type come from the reinforcement and its bending
			// moment data, while the other inputs come from its current case.
			SetBinding( LengthIProperty, new Binding("Issue.Reinforcement.LengthI") { Mode = BindingMode.OneWay } );
			SetBinding( MomentFactorAProperty, new Binding("Issue.Reinforcement.BendingMoment.MomentFactorA") { Mode = BindingMode.OneWay } );
			SetBinding( MomentFactorCProperty, new Binding("Issue.Reinforcement.BendingMoment.MomentFactorC") { Mode = BindingMode.OneWay } );
			SetBinding( OffsetProperty, new Binding("Issue.Reinforcement.Case.Offset") { Mode = BindingMode.OneWay } );
			SetBinding( PProperty, new Binding("Issue.Reinforcement.Case.P") { Mode = BindingMode.OneWay } );
			SetBinding( QProperty, new Binding("Issue.Reinforcement.Case.Q") { Mode = BindingMode.OneWay } );
			SetBinding( SchemeProperty, new Binding("Issue.Reinforcement.Case.Scheme") { Mode = BindingMode.OneWay } );
			// LoadType alone is two-way, so a load type chosen on the page is written back to the
			// current case; every other binding only reads.
			SetBinding( LoadTypeProperty, new Binding("Issue.Reinforcement.Case.LoadType") { Mode = BindingMode.TwoWay } );
			SetBinding( ConsiderSelfWeightProperty, new Binding("Issue.Reinforcement.Case.ConsiderSelfWeight") { Mode = BindingMode.OneWay } );
			SetBinding( EnvelopeTypeProperty, new Binding("Issue.Reinforcement.EnvelopeType") { Mode = BindingMode.OneWay } );
			SetBinding( MAProperty, new Binding("Issue.Reinforcement.Case.MA") { Mode = BindingMode.OneWay } );
			SetBinding( MCProperty, new Binding("Issue.Reinforcement.Case.MC") { Mode = BindingMode.OneWay } );
			
		}
		#endregion
		#region Properties
		private double ConversionRatio;
		#endregion
		#endregion
	}
}
