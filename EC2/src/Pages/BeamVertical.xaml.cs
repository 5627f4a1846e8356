/*
 * Plots upper and lower force envelopes along a beam's length in a chart built in code, with zone
 * boundary lines and labels, and handles the page's commands and UI events. The constructor
 * assembles pens, markers, header and legend around four point sources whose stored Y values are
 * scaled by WorldHeight through WorldPoint when drawn. DrawPlot is the redraw path: it clears the
 * sources and then, according to the envelope type, fills them from sampled load-case curves
 * (GetMinMaxVFInterval) or from a stored min/max curve (GetMinMax). It then places the corner
 * markers and zone lines using the returned value range. The calculate command and IncrementBy
 * both end in DrawPlot, which reads its data from the page's DataContext as ProjectData.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using EC2.Chart.Markers;
using EC2.Data;
using EC2.Math;
using BraveRex;
using BraveRex.Converters;
using BraveRex.Dialogs;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace EC2.Pages
{
	/// <summary>
	/// Interaction logic for BeamVertical.xaml
	/// </summary>
	public partial class BeamVerticalForcePage : Page
	{
		public ChartPlotter Plotter { get { return plotterF; } }
		/// <summary>
		/// 2 &lt;&lt; 6 is 128, so GetMinMaxVFInterval samples the beam at steps of 1/128 of a
		/// length unit.
		/// </summary>
		const int _nSteps = 2 << 6;
	    /// <summary>
	    /// Index 0 holds the max envelope, 1 the min envelope, 2 the per-load-case curves drawn
	    /// with _penVF, and 3 the zero baseline drawn with _penNc in manual mode.
	    /// </summary>
	    readonly ObservableDataSource<Point>[] _ds;
		readonly ChartPlotter plotterF;

		static readonly SolidColorBrush _maxBrush = Brushes.Blue;
		static readonly SolidColorBrush _minBrush = Brushes.Orange;
		static readonly SolidColorBrush _vfBrush = Brushes.DarkGreen;
		/// <summary>
		/// Scale applied to each Y value by WorldPoint at draw time; collections and returned
		/// intervals keep unscaled values, so marker positions must also pass through WorldPoint.
		/// </summary>
		static double WorldHeight = Units.ValueToKilo(1.0);

		readonly Pen _envelopMax;
		readonly Pen _envelopMin;
		readonly Pen _penVF;
		readonly Pen _penNc;
		/// <summary>
		/// Gray reference line at Y = 0, added once in the constructor; DrawPlot's removals target
		/// only VerticalLine and TextMarker items.
		/// </summary>
		readonly HorizontalLine _lineVF;

		/// <summary>
		/// Corner labels at the beam ends: start markers align right and end markers align left so
		/// text sits outside the span, and max markers align bottom and min markers align top so
		/// text sits above or below its value.
		/// </summary>
		readonly TextMarker _markerStartMax;
		readonly TextMarker _markerStartMin;
		readonly TextMarker _markerEndMax;
		readonly TextMarker _markerEndMin;

		readonly TextBlock _unitLabel;
		readonly TextBlock _title;
		readonly TextBlock _maxLabel;
		readonly TextBlock _minLabel;
		readonly Canvas _maxSample;
		readonly Canvas _minSample;
		readonly DockPanel _header;
		readonly StackPanel _legend;
		readonly Border _legendBorder;

		/// <summary>
		/// The widgets are created before InitializeComponent, but PlotBorder and ResultMessage
		/// come from the XAML, so the plotter can only be placed into PlotBorder after that call.
		/// </summary>
		public BeamVerticalForcePage()
		{
			_ds = new ObservableDataSource<Point>[]
			{
				new ObservableDataSource<Point>(),
				new ObservableDataSource<Point>(),
				new ObservableDataSource<Point>(),
				new ObservableDataSource<Point>()
			};

			plotterF = new ChartPlotter();

			_envelopMax = new Pen(_maxBrush, 2.0) { DashStyle = DashStyles.Solid };
			_envelopMin = new Pen(_minBrush, 2.0) { DashStyle = DashStyles.Solid };
			_penVF = new Pen(_vfBrush, 2.0) { DashStyle = DashStyles.Dot };
			_penNc = new Pen(_vfBrush, 2.0) { DashStyle = DashStyles.Dot };

			_lineVF = new HorizontalLine(0) {Stroke = Brushes.DarkGray};

			_markerStartMax = new TextMarker
			{
				HorizontalContentAlignment = HorizontalAlignment.Right,
				VerticalContentAlignment = VerticalAlignment.Bottom,
				Text = "",
				TextMargin = new Thickness(4.0, 0.0, 4.0, 0.0)
			};
			_markerStartMin = new TextMarker
			{
				HorizontalContentAlignment = HorizontalAlignment.Right,
				VerticalContentAlignment = VerticalAlignment.Top,
				Text = "",
				TextMargin = new Thickness(4.0, 0.0, 4.0, 0.0)
			};
			_markerEndMax = new TextMarker
			{
				HorizontalContentAlignment = HorizontalAlignment.Left,
				VerticalContentAlignment = VerticalAlignment.Bottom,
				Text = "",
				TextMargin = new Thickness(4.0, 0.0, 4.0, 0.0)
			};
			_markerEndMin = new TextMarker
			{
				HorizontalContentAlignment = HorizontalAlignment.Left,
				VerticalContentAlignment = VerticalAlignment.Top,
				Text = "",
				TextMargin = new Thickness(4.0, 0.0, 4.0, 0.0)
			};

			_unitLabel = new TextBlock
			{
				Text = EC2.Properties.Resources.m_,
				VerticalAlignment = VerticalAlignment.Bottom
			};
			_title = new TextBlock
			{
				Text = EC2.Properties.Resources.VerticalForces + "" + EC2.Properties.Resources.kN,
				HorizontalAlignment = HorizontalAlignment.Left
			};
			_maxLabel = new TextBlock
			{
				Text = EC2.Properties.Resources.max,
				Foreground = _maxBrush,
				VerticalAlignment = VerticalAlignment.Center
			};
			_minLabel = new TextBlock
			{
				Text = EC2.Properties.Resources.min,
				Foreground = _minBrush,
				VerticalAlignment = VerticalAlignment.Center
			};

			_maxSample = new Canvas
			{
				HorizontalAlignment = HorizontalAlignment.Center,
				Height = 2.0,
				Width = 32.0,
				Background = _maxBrush
			};
			_minSample = new Canvas
			{
				HorizontalAlignment = HorizontalAlignment.Center,
				Height = 2.0,
				Width = 32.0,
				Margin = new Thickness(8.0, 0.0, 0.0, 0.0),
				Background = _minBrush
			};

			_header = new DockPanel { HorizontalAlignment = HorizontalAlignment.Stretch };
			_legend = new StackPanel
			{
				Orientation = Orientation.Horizontal,
				Margin = new Thickness(4.0, 0.0, 4.0, 0.0)
			};
			_legendBorder = new Border
			{
				BorderThickness = new Thickness(1.0),
				CornerRadius = new CornerRadius(2.0),
				BorderBrush = Brushes.Black,
				Margin = new Thickness(0.0, 2.0, 0.0, 2.0),
				VerticalAlignment = VerticalAlignment.Center
			};

			InitializeComponent();

			// Each source maps its stored points through WorldPoint, so code can add raw values
			// and the chart shows them vertically scaled.
			foreach (ObservableDataSource<Point> ds in _ds)
			{
				if (ds != null)
					ds.SetXYMapping(WorldPoint);
			}

			Plotter.Children.Add(_lineVF);

			// Line graphs are added in index order; a PenDescription with an empty string gives
			// them no legend text, and DrawPlot also hides the legend.
			plotterF.AddLineGraph(_ds[0], _envelopMax, new PenDescription(string.Empty));
			plotterF.AddLineGraph(_ds[1], _envelopMin, new PenDescription(string.Empty));
			if (_ds[2] != null)
				plotterF.AddLineGraph(_ds[2], _penVF, new PenDescription(string.Empty));
			if (_ds[3] != null)
				plotterF.AddLineGraph(_ds[3], _penNc, new PenDescription(string.Empty));

			// The legend is a hand-built strip in the top panel: 32 by 2 canvases painted with the
			// envelope brushes stand in for line samples next to the max and min labels.
			Plotter.RightPanel.Children.Add(_unitLabel);

			DockPanel.SetDock(_title, Dock.Left);
			DockPanel.SetDock(_legendBorder, Dock.Right);

			_legend.Children.Add(_maxSample);
			_legend.Children.Add(_maxLabel);
			_legend.Children.Add(_minSample);
			_legend.Children.Add(_minLabel);
			_legendBorder.Child = _legend;

			_header.Children.Add(_legendBorder);
			_header.Children.Add(_title);

			Binding b = new Binding("")
			{
				Source = Plotter.CentralGrid,
				Mode = BindingMode.OneWay
			};
			_header.SetBinding(FrameworkElement.WidthProperty, b);

			Plotter.TopPanel.Children.Add(_header);
			PlotBorder.Child = plotterF;
		}

		static Point WorldPoint(double x, double y) { return new Point(x, WorldHeight * y); }
		static Point WorldPoint(Point a) { return WorldPoint(a.X, a.Y); }

		/// <summary>
		/// Creates a new issue: pending edits in the focused control are pushed to the data first
		/// so the dialog sees current values, and the project changes only when the dialog returns
		/// true.
		/// </summary>
		void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			FocusedControl.UpdateBindingSource();

			IssueDescriptionDialog dlg = new IssueDescriptionDialog(App.mainWindow)
			{
				Project = project
			};

			bool? result = dlg.ShowDialog();
			if (!result.HasValue || !result.Value)
				return;

			project.AddIssue(dlg.Result);
		}

		/// <summary>
		/// Renames the current issue, using the same flow as CommandExecuted but with the dialog
		/// prefilled with the issue's name and ending in UpdateIssue.
		/// </summary>
		void CommandExecuted2(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			FocusedControl.UpdateBindingSource();

			IssueDescriptionDialog dlg = new IssueDescriptionDialog(App.mainWindow)
			{
				Result = project.Issue.Name,
				Project = project
			};

			bool? result = dlg.ShowDialog();
			if (!result.HasValue || !result.Value)
				return;

			project.UpdateIssue(dlg.Result);
		}

		/// <summary>
		/// Runs the project calculation and redraws; when Calculate reports a count above one, the
		/// focused control is refreshed as well.
		/// </summary>
		void CommandExecuted3(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			int count;
			project.Calculate(out count);

			if (count > 1)
				FocusedControl.Refresh(App.mainWindow, default(RefreshDirection), 0.5);

			DrawPlot();
		}

		/// <summary>
		/// Clears and refills every source while updates are suspended, so the chart redraws once
		/// on ResumeUpdate rather than per point, then rebuilds markers and zone lines.
		/// </summary>
		void DrawPlot()
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			foreach (ObservableDataSource<Point> ds in _ds)
			{
				if (ds == null)
					continue;

				ds.SuspendUpdate();
				ds.Collection.Clear();
			}

			// Old zone lines and all text markers, including the four reused corner markers, are
			// removed so the re-adds below do not duplicate them.
			Plotter.Children.RemoveItems(typeof(VerticalLine));
			Plotter.Children.RemoveItems(typeof(TextMarker));

			ReinforcementBundle r = project.Issue.Reinforcement;
			Interval1d length = new Interval1d(0, (double)r.LengthI, true);
			Interval1d res = new Interval1d();

			// Any other envelope type leaves res empty and the sources cleared.
			switch(r.EnvelopeType)
			{
				case BeamEnvelopeType.LoadCases:
					res += GetMinMaxVFInterval(project);
					break;

				case BeamEnvelopeType.Manual:
					res += GetMinMax(project);
					break;
			}

			foreach (ObservableDataSource<Point> ds in _ds)
			{
				if (ds != null)
					ds.ResumeUpdate();
			}

			// Corners combine the beam ends (0 and LengthI) with the lowest and highest values
			// gathered in res.
			_markerStartMax.Position = WorldPoint(length.Lower, res.Upper);
			_markerStartMin.Position = WorldPoint(length.Lower, res.Lower);
			_markerEndMin.Position = WorldPoint(length.Upper, res.Lower);
			_markerEndMax.Position = WorldPoint(length.Upper, res.Upper);

			Plotter.Children.Add(_markerStartMax);
			Plotter.Children.Add(_markerStartMin);
			Plotter.Children.Add(_markerEndMin);
			Plotter.Children.Add(_markerEndMax);

			ReinforcementZoneList zones = r.VerticalForce.ZoneList;
			int zoneCount = zones.Items.Count;
			double position = 0.0;

			// Draws zoneCount + 1 boundary lines and one centred label per zone. For zone lengths
			// 1, 2 and 1, lines fall at 0, 1, 3 and 4 and labels at 0.5, 2 and 3.5, all at the top
			// of the value range.
			for (int k = 0; k <= zoneCount; k++)
			{
				VerticalLine line = new VerticalLine(position)
				{
					Stroke = Brushes.DimGray,
					StrokeThickness = 1.0
				};
				Plotter.Children.Add(line);

				if (k == zoneCount)
					break;

				ReinforcementZone zone = zones.Items[k];
				TextMarker marker = new TextMarker
				{
					HorizontalContentAlignment = HorizontalAlignment.Center,
					VerticalContentAlignment = VerticalAlignment.Bottom,
					Brush = Brushes.DimGray,
					Text = zone.Zone
				};
				marker.Position = WorldPoint(position + (double)zone.Length / 2.0, res.Upper);
				Plotter.Children.Add(marker);

				position += (double)zone.Length;
			}

			Plotter.LegendVisible = false;

			// Re-reads the opacity binding so ResultMessage reflects the new result.
			BindingExpression opacity = ResultMessage.GetBindingExpression(UIElement.OpacityProperty);
			if (opacity != null)
				opacity.UpdateTarget();
		}

		/// <summary>
		/// Fills the max and min sources from the stored VF curve within 0..LengthI, then gathers
		/// both curves' Y values into one interval.
		/// </summary>
		Interval1d GetMinMax(ProjectData data)
		{
			ReinforcementBundle r = data.Issue.Reinforcement;
			Interval1d range = new Interval1d(0, (double)r.LengthI, true);

			MinMaxCurve envelop = r.VFCurve;
			MinMaxCurve points = envelop.MinMaxPointsInRange(range, 0.0);

			if (points != null)
			{
				points.GetPoints(_ds[0].Collection, MinMaxPoint.CurveType.Max);
				points.GetPoints(_ds[1].Collection, MinMaxPoint.CurveType.Min);
			}

			Interval1d interval1D = new Interval1d();
			// Walks both collections by the same index, so the min curve must hold at least as
			// many points as the max curve.
			int i = _ds[0].Collection.Count -1;

			while(i >= 0)
			{
				interval1D += _ds[0].Collection[i].Y;
				interval1D += _ds[1].Collection[i].Y;
				i--;
			}

			// Two points at Y = 0 across the full length form the baseline drawn with _penNc.
			if (_ds[3] != null)
			{
				_ds[3].Collection.Add(new Point(range.Lower, 0.0));
				_ds[3].Collection.Add(new Point(range.Upper, 0.0));
			}

			return interval1D;
		}

		/// <summary>
		/// Builds a differentiated BeamCurve for each ULS load case and samples them along the
		/// beam. At each x the extended min/max of all curves becomes one point on the max and min
		/// envelopes, and the overall range is returned.
		/// </summary>
		Interval1d GetMinMaxVFInterval(ProjectData data)
		{
			ReinforcementBundle r = data.Issue.Reinforcement;
			BendingMomentData moment = r.BendingMoment;
			Interval1d range = new Interval1d(0, (double)r.LengthI, true);

			double stepLength = 1.0 / _nSteps;
			// A missing moment factor counts as 1.0.
			double a = (double)(moment.MomentFactorA ?? (BraveRex.Data.DataCell)1.0);
			double c = (double)(moment.MomentFactorC ?? (BraveRex.Data.DataCell)1.0);

			var l1 = new Collection<BeamCurve>();
			foreach (var beamCase in r.BeamCases.Cases.Items)
			{
				if (beamCase.LoadType != LoadCaseType.ULS)
					continue;

				BeamCurve bl = new BeamCurve(beamCase, a, c);
				bl.Differentiate();
				l1.Add(bl);
			}

			// Each ULS curve is appended to the same source. The two zero points return the
			// polyline from the end to the start along the axis, so the next case begins at x = 0
			// instead of joining the previous curve's last value.
			if (_ds[2] != null)
			{
				foreach(var beamCase in r.BeamCases.Cases.Items)
				{
					if (beamCase.LoadType != LoadCaseType.ULS)
						continue;

					var n = new BeamCurve(beamCase, a, c);
					n.Differentiate();
					n.CalculateValues(range, stepLength, _ds[2].Collection);

					_ds[2].Collection.Add(new Point(range.Upper, 0.0));
					_ds[2].Collection.Add(new Point(range.Lower, 0.0));
				}
			}

			Interval1d i = new Interval1d();

			// epsilon lets the loop reach the end despite floating-point drift; for LengthI = 2 it
			// yields about 257 samples at 0, 1/128, …, 2.
			const double epsilon = 1.0e-5;
			double end = range.Upper + epsilon;

			// Iterate through points.
			for (double p = 0.0; p < end; p += stepLength)
			{
				// A step that overshoots the end is clamped, so the last sample is exactly at
				// LengthI.
				double x = p > range.Upper ? range.Upper : p;

				Interval1d minMax = new Interval1d();

				foreach (var beamCurve in l1)
					minMax += beamCurve.CalculateExtendedMinMax(x, range, 0.0);

				_ds[0].Collection.Add(new Point(x, minMax.Upper));
				_ds[1].Collection.Add(new Point(x, minMax.Lower));
				i += minMax;
			}

			return i;
		}

		/// <summary>
		/// Shows the zone name of the clicked button's row in a message box; clicks from other
		/// senders or rows without a zone are ignored.
		/// </summary>
		void ShowZoneDetails(object sender, RoutedEventArgs e)
		{
			Button button = sender as Button;
			if (button == null)
				return;

			ReinforcementZone zone = button.DataContext as ReinforcementZone;
			if (zone == null)
				return;

			MessageBox.Show(App.mainWindow, zone.Zone, EC2.Properties.Resources.Details);
		}

		/// <summary>
		/// Climbs the visual tree from the event's origin to the nearest DataGridRow and shows or
		/// hides its details to match the expander.
		/// </summary>
		void ExpandedOrCollapsed(object sender, RoutedEventArgs ea)
		{
			Expander expander = sender as Expander;
			if (expander == null)
				return;

			DependencyObject parent = (DependencyObject) ea.OriginalSource;
			while (parent != null)
			{
				DataGridRow row = parent as DataGridRow;
				if (row != null)
				{
					row.DetailsVisibility = expander.IsExpanded ? Visibility.Visible : Visibility.Collapsed;
					break;
				}

				parent = VisualTreeHelper.GetParent(parent);
			}
		}

		/// <summary>
		/// Fits the chart to its data through the plotter's FitToView command, but only when the
		/// command can execute on this plotter.
		/// </summary>
		void FitToView()
		{
			RoutedUICommand command = ChartCommands.FitToView;
			if (command == null)
				return;

			if (command.CanExecute(null, Plotter))
				command.Execute(null, Plotter);
		}

		/// <summary>
		/// Converts the text back through the binding's own converter; only a NaN result, meaning
		/// the input was not taken, makes UpdateTarget restore the text from the bound value.
		/// </summary>
		void MinMarginChanged(object sender, RoutedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
				return;

			BindingExpression expression = textBox.GetBindingExpression(TextBox.TextProperty);

			if (expression == null)
				return;

			Binding binding = expression.ParentBinding;
			if (binding == null || binding.Converter == null)
				return;

			double xval = (double) binding.Converter.ConvertBack(textBox.Text, typeof(double), null, null);

			if (!double.IsNaN(xval))
				return;

			expression.UpdateTarget();
		}

		/// <summary>
		/// Only OffsetToLengthRule errors are handled; the rule itself updates the target.
		/// </summary>
		void OffsetValidationError(object sender, ValidationErrorEventArgs e)
		{
			Rules.OffsetToLengthRule rule = e.Error.RuleInError as Rules.OffsetToLengthRule;
			if (rule == null)
				return;

			rule.UpdateTarget(e);
		}

		// Spread the tabs evenly over the width of the tab control.
		void TabItemSize(object sender, SizeChangedEventArgs e)
		{
			TabControl t = sender as TabControl;
			if (t == null)
				return;

			// For example, a 600-pixel-wide control with three tabs gives each tab a width of 200.
			int count = t.Items.Count;
			double w = t.ActualWidth;
			w /= count;

			foreach (TabItem item in t.Items)
				item.Width = w;
		}

		/// <summary>
		/// Redraws, then fits the view so the axes match the new data range.
		/// </summary>
		void IncrementBy(object sender, RoutedEventArgs e)
		{
			DrawPlot();
			FitToView();
		}
	}
}
