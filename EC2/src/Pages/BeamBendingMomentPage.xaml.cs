/*
 * Draws a beam's bending-moment envelope on a DynamicDataDisplay chart and handles the page's
 * section table and commands. UpdatePlot is the hub: property changes, page load, calculation and
 * section edits all lead to it. It clears four shared data sources and refills them from either
 * the manual min/max curve or the load-case envelope. It then adds a label pair and two vertical
 * bars for each reinforcement section. Every plotted y passes through ConvertMoment, through the
 * data-source mapping or directly for markers, so curves and markers share one scale and sign.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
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
using BraveRex.Data;
using BraveRex.Dialogs;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace EC2.Pages
{
	public partial class BeamBendingMomentPage : Page
	{
		/// <summary>
		/// Number of plot steps per unit of beam length; the load-case envelope samples every
		/// 1/plotDivisions along x.
		/// </summary>
		private int plotDivisions;
		private static readonly SolidColorBrush blueBrush;
		private static readonly SolidColorBrush orangeBrush;
		private static readonly SolidColorBrush darkGreenBrush;
		private static readonly SolidColorBrush transparentBrush;
		/// <summary>
		/// Index 0 holds the max curve (pen1, blue), 1 the min curve (pen2, orange), 2 the
		/// individual case curves (pen3, dotted green), 3 the zero baseline of the manual envelope
		/// (pen4, gray). UpdatePlot reads 0 and 1 again for the section markers, so this order must
		/// be kept.
		/// </summary>
		private ObservableDataSource<Point>[] dataSources;
		private ChartPlotter plotter;
		private Pen pen1;
		private Pen pen2;
		private Pen pen3;
		private Pen pen4;
		private HorizontalLine zeroLine;
		private TextBlock titleText;
		private TextBlock unitText;
		private TextBlock minText;
		private TextBlock lengthText;
		private Canvas upperCanvas;
		private Canvas lowerCanvas;
		private DockPanel plotDock;
		private StackPanel legendPanel;
		private Border plotFrame;
		public static readonly DependencyProperty AddByNumberProperty;
		public static readonly DependencyProperty MomentFactorAProperty;
		public static readonly DependencyProperty MomentFactorCProperty;
		public static readonly DependencyProperty LoadTypeProperty;
		public static readonly DependencyProperty ShiftMomentCurveProperty;
		/// <summary>
		/// Factor applied to every y in ConvertMoment. It is the value Units.ValueToKilo returns
		/// for -1, so stored moments are negated and scaled by the same factor before drawing.
		/// </summary>
		private static double momentSign;

		/// <summary>
		/// Fills the brushes before any instance exists, so the instance constructor can build its
		/// pens from them.
		/// </summary>
		static BeamBendingMomentPage()
		{
			blueBrush = Brushes.Blue;
			orangeBrush = Brushes.Orange;
			darkGreenBrush = Brushes.DarkGreen;
			transparentBrush = Brushes.Transparent;
			// AddByNumber defaults to 2, and CoerceAddByNumber keeps it at 2 or more.
			AddByNumberProperty = DependencyProperty.Register("AddByNumber", typeof(int), typeof(BeamBendingMomentPage), new PropertyMetadata(2, null, new CoerceValueCallback(CoerceAddByNumber)));
			MomentFactorAProperty = DependencyProperty.Register("MomentFactorA", typeof(DataCell), typeof(BeamBendingMomentPage), new PropertyMetadata(new PropertyChangedCallback(PlotDataChanged)));
			MomentFactorCProperty = DependencyProperty.Register("MomentFactorC", typeof(DataCell), typeof(BeamBendingMomentPage), new PropertyMetadata(new PropertyChangedCallback(PlotDataChanged)));
			LoadTypeProperty = DependencyProperty.Register("LoadType", typeof(LoadCaseType), typeof(BeamBendingMomentPage), new PropertyMetadata(new PropertyChangedCallback(PlotDataChanged)));
			ShiftMomentCurveProperty = DependencyProperty.Register("ShiftMomentCurve", typeof(bool), typeof(BeamBendingMomentPage), new PropertyMetadata(new PropertyChangedCallback(PlotDataChanged)));
			momentSign = Units.ValueToKilo(-1d);
		}

		public BeamBendingMomentPage()
		{
			// Built like the vertical force page: max, min, case curves and the manual zero axis.
			plotDivisions = 2 << 6;
			dataSources = new ObservableDataSource<Point>[]
			{
				new ObservableDataSource<Point>(),
				new ObservableDataSource<Point>(),
				new ObservableDataSource<Point>(),
				new ObservableDataSource<Point>()
			};
			plotter = new ChartPlotter();
			pen1 = new Pen(blueBrush, 2d);
			pen2 = new Pen(orangeBrush, 2d);
			pen3 = new Pen(darkGreenBrush, 1d) { DashStyle = DashStyles.Dot };
			pen4 = new Pen(Brushes.DarkGray, 1d);
			zeroLine = new HorizontalLine(0d) { Stroke = Brushes.DarkGray };

			InitializeComponent();
			// The bindings are set in code after InitializeComponent, so the loaded XAML is
			// already in place when they attach.
			SetPropertyBindings();

			// The collections keep raw moment values, and the mapping converts each point when it
			// is drawn. Markers and segments added straight to the plotter skip this mapping, so
			// UpdatePlot converts their points itself.
			foreach (ObservableDataSource<Point> source in dataSources)
				source.SetXYMapping(ConvertMoment);
			// The zero line is a HorizontalLine, not a Segment or TextMarker, so it is not removed
			// when UpdatePlot clears its children.
			plotter.Children.Add(zeroLine);
			plotter.AddLineGraph(dataSources[0], pen1, new PenDescription(string.Empty));
			plotter.AddLineGraph(dataSources[1], pen2, new PenDescription(string.Empty));
			plotter.AddLineGraph(dataSources[2], pen3, new PenDescription(string.Empty));
			plotter.AddLineGraph(dataSources[3], pen4, new PenDescription(string.Empty));
			PlotBorder.Child = plotter;
		}

		public int AddByNumber
		{
			get { return (int)GetValue(AddByNumberProperty); }
			set { SetValue(AddByNumberProperty, value); }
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

		public LoadCaseType LoadType
		{
			get { return (LoadCaseType)GetValue(LoadTypeProperty); }
			set { SetValue(LoadTypeProperty, value); }
		}

		public bool ShiftMomentCurve
		{
			get { return (bool)GetValue(ShiftMomentCurveProperty); }
			set { SetValue(ShiftMomentCurveProperty, value); }
		}

		public ChartPlotter Plotter
		{
			get { return plotter; }
		}

		/// <summary>
		/// Change callback shared by the four plot-related properties. Each of them is registered
		/// with this callback, so any change to one of them rebuilds the plot and refits the view.
		/// </summary>
		public static void PlotDataChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
		{
			BeamBendingMomentPage page = element as BeamBendingMomentPage;
			if (page == null)
				return;

			if (e.Property == MomentFactorAProperty
				|| e.Property == MomentFactorCProperty
				|| e.Property == LoadTypeProperty
				|| e.Property == ShiftMomentCurveProperty)
			{
				page.UpdatePlot();
				page.FitToView();
			}
		}

		/// <summary>
		/// Each property gets its own Binding instance. LoadType is the only two-way binding, so a
		/// value set on the page is written back to the source, while the other three only read.
		/// </summary>
		private void SetPropertyBindings()
		{
			Binding binding = new Binding("");
			binding.Mode = BindingMode.OneWay;
			SetBinding(MomentFactorAProperty, binding);

			binding = new Binding("");
			binding.Mode = BindingMode.OneWay;
			SetBinding(MomentFactorCProperty, binding);

			binding = new Binding("");
			binding.Mode = BindingMode.TwoWay;
			SetBinding(LoadTypeProperty, binding);

			binding = new Binding("");
			binding.Mode = BindingMode.OneWay;
			SetBinding(ShiftMomentCurveProperty, binding);
		}

		/// <summary>
		/// Does nothing without a ProjectData context. Updates are suspended and every collection
		/// is cleared before refilling, so observers see a single change per source instead of one
		/// per point.
		/// </summary>
		private void UpdatePlot()
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			foreach (ObservableDataSource<Point> source in dataSources)
			{
				if (source != null)
				{
					source.SuspendUpdate();
					source.Collection.Clear();
				}
			}
			// Drops the section bars and labels from the previous run so they do not pile up; the
			// line graphs and the zero line stay.
			plotter.Children.RemoveItems(typeof(Segment));
			plotter.Children.RemoveItems(typeof(TextMarker));

			// An envelope type other than Manual or LoadCases leaves all four sources empty.
			switch (project.Issue.Reinforcement.EnvelopeType)
			{
				case BeamEnvelopeType.Manual:
					PlotManualEnvelope(project);
					break;
				case BeamEnvelopeType.LoadCases:
					PlotLoadCaseEnvelope(project);
					break;
			}

			foreach (ObservableDataSource<Point> source in dataSources)
			{
				if (source != null)
					source.ResumeUpdate();
			}

			// Recomputes the characteristic sections before the list is read, so the markers below
			// match the curves just drawn.
			Calculator.UpdateBendingMomentCharacteristicSections(project.Issue.Reinforcement, double.NaN);
			ReinforcementSectionList sectionList = project.Issue.Reinforcement.BendingMoment.SectionList;
			foreach (ReinforcementSection section in sectionList.Items)
			{
				double position = (double)section.Position;
				// Combines the values read from the max and min curves at the section's x, so
				// Upper and Lower cover both curves.
				Interval1d range = BendingMomentMethods.GetMinMaxFromPlot(dataSources[0].Collection, position);
				range = range + BendingMomentMethods.GetMinMaxFromPlot(dataSources[1].Collection, position);
				range = range + 0d;
				// Characteristic sections get a zero text margin, the others 3.
				double margin = section.IsCharacteristic ? 0d : 3d;

				// Two labels per section: one top-aligned at the upper value and one
				// bottom-aligned at the lower value, both run through ConvertMoment like the
				// curves.
				TextMarker upperMarker = new TextMarker();
				upperMarker.VerticalContentAlignment = VerticalAlignment.Top;
				upperMarker.Text = section.Name;
				upperMarker.TextMargin = new Thickness(margin);
				upperMarker.Position = ConvertMoment(position, range.Upper);
				plotter.Children.Add(upperMarker);

				TextMarker lowerMarker = new TextMarker();
				lowerMarker.VerticalContentAlignment = VerticalAlignment.Bottom;
				lowerMarker.Text = section.Name;
				lowerMarker.TextMargin = new Thickness(margin);
				lowerMarker.Position = ConvertMoment(position, range.Lower);
				plotter.Children.Add(lowerMarker);

				// The blue bar goes from the axis up to the upper value and the orange bar from
				// the axis to the lower value, matching the max and min curve colors.
				Segment upperSegment = new Segment();
				upperSegment.StartPoint = ConvertMoment(position, 0d);
				upperSegment.EndPoint = ConvertMoment(position, range.Upper);
				upperSegment.Stroke = blueBrush;
				upperSegment.StrokeThickness = 2d;
				plotter.Children.Add(upperSegment);

				Segment lowerSegment = new Segment();
				lowerSegment.StartPoint = ConvertMoment(position, 0d);
				lowerSegment.EndPoint = ConvertMoment(position, range.Lower);
				lowerSegment.Stroke = orangeBrush;
				lowerSegment.StrokeThickness = 2d;
				plotter.Children.Add(lowerSegment);
			}
			// AddLineGraph adds legend entries, which are hidden here.
			plotter.LegendVisible = false;
		}

		/// <summary>
		/// Builds one BeamCurve for each beam case of the current LoadType, scaled by factors A and
		/// C. A null factor counts as 1. The envelope at each x is the combined min/max extent of
		/// all these curves.
		/// </summary>
		private void PlotLoadCaseEnvelope(ProjectData project)
		{
			ReinforcementBundle reinforcement = project.Issue.Reinforcement;
			BendingMomentData bendingMoment = reinforcement.BendingMoment;
			Interval1d beamRange = new Interval1d(0d, (double)reinforcement.LengthI, true);
			double step = 1d / plotDivisions;
			double factorA = (double)(bendingMoment.MomentFactorA ?? (DataCell)1d);
			double factorC = (double)(bendingMoment.MomentFactorC ?? (DataCell)1d);
			LoadCaseType loadType = LoadType;

			Collection<BeamCurve> curves = new Collection<BeamCurve>();
			foreach (BeamCase beamCase in reinforcement.BeamCases.Cases.Items)
			{
				if (beamCase.LoadType == loadType)
					curves.Add(new BeamCurve(beamCase, factorA, factorC));
			}

			// Every matching case is traced into source 2. After each case, two points at y = 0 go
			// to the right end and then back to the left end, so the next case starts at the axis
			// at x = 0 and is not joined to the previous case's last point by a diagonal.
			if (dataSources[2] != null)
			{
				foreach (BeamCase beamCase in reinforcement.BeamCases.Cases.Items)
				{
					if (beamCase.LoadType != loadType)
						continue;

					BeamCurve curve = new BeamCurve(beamCase, factorA, factorC);
					curve.CalculateValues(beamRange, step, dataSources[2].Collection);
					dataSources[2].Collection.Add(new Point(beamRange.Upper, 0d));
					dataSources[2].Collection.Add(new Point(beamRange.Lower, 0d));
				}
			}

			// Reads ShiftMomentCurve from the bending-moment data, not from the page property.
			// When it is off, the extension is 0 and the curves are not widened.
			double extension = bendingMoment.ShiftMomentCurve
				? Calculator.CalculateCurveExtension(project.Element.ShapeData, reinforcement, default(bool?))
				: 0d;
			// With step 1/128, a length of 5 gives x = 0, 0.0078125, …, 5, which is 641 points.
			// The 1e-05 tolerance keeps the end point when accumulated x lands just past the
			// length, and the clamp below then pins it to exactly the length.
			double end = beamRange.Upper + 1e-05;
			for (double x = 0d; x < end; x += step)
			{
				double position = x > beamRange.Upper ? beamRange.Upper : x;
				Interval1d envelope = new Interval1d();
				foreach (BeamCurve curve in curves)
				{
					Interval1d extent = curve.CalculateExtendedMinMax(position, beamRange, extension);
					envelope = envelope + extent;
				}
				dataSources[0].Collection.Add(new Point(position, envelope.Upper));
				dataSources[1].Collection.Add(new Point(position, envelope.Lower));
			}
		}

		/// <summary>
		/// Takes the stored min/max curve, limited to the beam range and widened by the same
		/// extension as the load-case path. Max points go to source 0 and min points to source 1. A
		/// null result leaves both empty.
		/// </summary>
		private void PlotManualEnvelope(ProjectData project)
		{
			ReinforcementBundle reinforcement = project.Issue.Reinforcement;
			Interval1d beamRange = new Interval1d(0d, (double)reinforcement.LengthI, true);
			MinMaxCurve curve = reinforcement.BMCurve;
			BendingMomentData bendingMoment = reinforcement.BendingMoment;
			double extension = bendingMoment.ShiftMomentCurve
				? Calculator.CalculateCurveExtension(project.Element.ShapeData, reinforcement, default(bool?))
				: 0d;

			MinMaxCurve pointsInRange = curve.MinMaxPointsInRange(beamRange, extension);
			if (pointsInRange != null)
			{
				pointsInRange.GetPoints(dataSources[0].Collection, MinMaxPoint.CurveType.Max);
				pointsInRange.GetPoints(dataSources[1].Collection, MinMaxPoint.CurveType.Min);
			}

			// Draws the zero baseline from one end of the beam to the other.
			if (dataSources[3] != null)
			{
				dataSources[3].Collection.Add(new Point(beamRange.Lower, 0d));
				dataSources[3].Collection.Add(new Point(beamRange.Upper, 0d));
			}
		}

		/// <summary>
		/// UpdateBindingSource runs before any removal, so an edit still pending in the focused
		/// control is written first. Only the Delete key removes the grid's selected rows.
		/// </summary>
		private void SectionTable_KeyDown(object sender, KeyEventArgs e)
		{
			DataGrid grid = sender as DataGrid;
			if (grid == null)
				return;

			FocusedControl.UpdateBindingSource();
			if (e.Key == Key.Delete)
				RemoveSections(grid.SelectedItems);
		}

		/// <summary>
		/// Returns how many sections the list actually dropped. Characteristic sections are never
		/// removed; they are only reported. The others are removed only after the user answers Yes,
		/// and the dialog defaults to No.
		/// </summary>
		private int RemoveSections(IList items)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return 0;

			List<ReinforcementSection> removable = new List<ReinforcementSection>();
			List<ReinforcementSection> characteristic = new List<ReinforcementSection>();
			foreach (ReinforcementSection item in items)
			{
				if (item.IsCharacteristic)
					characteristic.Add(item);
				else
					removable.Add(item);
			}

			if (removable.Count > 0)
			{
				// One section uses the singular text with the bare name. Several use the plural
				// text with each name on its own line.
				string question;
				StringBuilder names = new StringBuilder();
				if (removable.Count == 1)
				{
					question = Properties.Resources.SectionToRemove;
					names.Append(removable[0].Section);
				}
				else
				{
					question = Properties.Resources.SectionsToRemove;
					foreach (ReinforcementSection section in removable)
					{
						names.AppendLine();
						names.Append("");
						names.Append(section.Section);
						names.Append("");
					}
				}

				MessageBoxResult answer = MessageBox.Show(App.mainWindow, string.Format(question, names.ToString()), Properties.Resources.SectionRemove, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
				// Any answer but Yes empties the list, so nothing is removed, but the
				// characteristic report below still shows.
				if (answer != MessageBoxResult.Yes)
					removable.Clear();
			}

			if (characteristic.Count > 0)
			{
				string message;
				StringBuilder names = new StringBuilder();
				if (characteristic.Count == 1)
				{
					message = Properties.Resources.SectionIsCharacteristic;
					names.Append(characteristic[0].Section);
				}
				else
				{
					message = Properties.Resources.SectionsAreCharacteristic;
					names.Append(Environment.NewLine);
					foreach (ReinforcementSection section in characteristic)
					{
						names.Append("");
						names.Append(section.Section);
						names.Append("");
						names.AppendLine();
					}
				}

				MessageBox.Show(App.mainWindow, string.Format(message, names.ToString()), Properties.Resources.SectionCantBeRemoved, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}

			ReinforcementSectionList sectionList = project.Issue.Reinforcement.BendingMoment.SectionList;
			// Removing only the user reason keeps a section that still has another reason.
			// RemoveUnreasonedSections then drops the sections left with none.
			foreach (ReinforcementSection section in removable)
				section.RemoveReasons(ReinforcementSection.UserReason);

			int removed = sectionList.RemoveUnreasonedSections();
			// The plot is rebuilt only when the list changed.
			if (removed > 0)
				UpdatePlot();
			return removed;
		}

		/// <summary>
		/// Walks up from the clicked element to its row and shows or hides that row's details to
		/// match the expander.
		/// </summary>
		private void RowDetailsExpander_Changed(object sender, RoutedEventArgs e)
		{
			Expander expander = sender as Expander;
			if (expander == null)
				return;

			DataGridRow row = FindDataGridRow(e.OriginalSource);
			if (row == null)
				return;

			row.DetailsVisibility = expander.IsExpanded ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Runs the chart's FitToView command against the plotter, and only if the command can
		/// execute for it.
		/// </summary>
		private void FitToView()
		{
			RoutedUICommand command = ChartCommands.FitToView;
			if (command == null)
				return;

			if (command.CanExecute(null, plotter))
				command.Execute(null, plotter);
		}

		/// <summary>
		/// When the view supports sorting, replaces the sort of both bending-moment views with a
		/// single ascending sort before the first plot. The plot is then drawn and fitted.
		/// </summary>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			ICollectionView view = project.Issue.Reinforcement.BendingMoment.BMTableSelector.View.View;
			if (view.CanSort)
			{
				view.SortDescriptions.Clear();
				view.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
			}

			view = project.Issue.Reinforcement.BendingMoment.BMListSelector.View.View;
			if (view.CanSort)
			{
				view.SortDescriptions.Clear();
				view.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
			}

			UpdatePlot();
			FitToView();
		}

		/// <summary>
		/// Rebuilds the plot but does not refit the view, unlike PlotDataChanged.
		/// </summary>
		private void ShiftCurve_Changed(object sender, RoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project != null)
				UpdatePlot();
		}

		/// <summary>
		/// The issue is added only when ShowDialog returns true; false or null leaves the project
		/// unchanged.
		/// </summary>
		private void AddIssue_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			FocusedControl.UpdateBindingSource();
			IssueDescriptionDialog dialog = new IssueDescriptionDialog(App.mainWindow);
			dialog.Project = project;
			bool? result = dialog.ShowDialog();
			if (result.HasValue && result.Value)
				project.AddIssue(dialog.Result);
		}

		/// <summary>
		/// The dialog starts with the current issue name, and the project is updated only when the
		/// dialog returns true.
		/// </summary>
		private void RenameIssue_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			FocusedControl.UpdateBindingSource();
			IssueDescriptionDialog dialog = new IssueDescriptionDialog(App.mainWindow);
			dialog.Result = project.Issue.Name;
			dialog.Project = project;
			bool? result = dialog.ShowDialog();
			if (result.HasValue && result.Value)
				project.UpdateIssue(dialog.Result);
		}

		private void Calculate_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			// Ctrl+Shift together runs only the bending-moment reinforcement calculation.
			// Otherwise the whole project is calculated, and the focused control is refreshed when
			// the count it returns is above 1.
			ModifierKeys modifiers = Keyboard.Modifiers;
			if ((modifiers & ModifierKeys.Shift) != 0 && (modifiers & ModifierKeys.Control) != 0)
			{
				Calculator.CalcReinforcementBendingMoment(project);
			}
			else
			{
				int count = 0;
				project.Calculate(out count);
				if (count > 1)
					FocusedControl.Refresh(App.mainWindow, default(RefreshDirection), 0.5);
			}
			// The plot is rebuilt after either path, without refitting the view.
			UpdatePlot();
		}

		private void AddSections_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;

			// When ModeSwitch is checked, a single section is added at the set distance. Otherwise
			// the page re-divides the beam into AddByNumber parts. It first removes the
			// UserDivision reason from every section, then adds the new division sections, and
			// finally drops sections left with no reason. This replaces the earlier division while
			// keeping sections that have other reasons.
			FocusedControl.UpdateBindingSource();
			ReinforcementBundle reinforcement = project.Issue.Reinforcement;
			double length = reinforcement.LengthI.Value;
			int divisions = AddByNumber;
			double distance = (double)reinforcement.Distance;
			int changes = 0;

			if (ModeSwitch.IsChecked == true)
			{
				changes = reinforcement.BendingMoment.SectionList.AddSection(distance, length) ? 1 : 0;
			}
			else
			{
				ReinforcementSectionList sectionList = reinforcement.BendingMoment.SectionList;
				sectionList.RemoveReasons(ReinforcementSection.Reason.UserDivision);
				changes += sectionList.AddSections(divisions, length);
				changes += sectionList.RemoveUnreasonedSections();
			}

			if (changes > 0)
				UpdatePlot();
		}

		/// <summary>
		/// Deletes the row's section through RemoveSections, with the same confirmation. A
		/// characteristic section is skipped here without any message.
		/// </summary>
		private void DeleteSection_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			DataGridRow row = FindDataGridRow(e.OriginalSource);
			if (row == null)
				return;

			ReinforcementSection section = (ReinforcementSection)row.Item;
			if (section.IsCharacteristic)
				return;

			FocusedControl.UpdateBindingSource();
			List<ReinforcementSection> sections = new List<ReinforcementSection>();
			sections.Add(section);
			RemoveSections(sections);
		}

		/// <summary>
		/// Negates y, so 3 becomes -3.
		/// </summary>
		public static double ReverseValue(double y)
		{
			return -y;
		}

		/// <summary>
		/// Applies momentSign to y and leaves x as is.
		/// </summary>
		public static Point ConvertMoment(double x, double y)
		{
			return new Point(x, momentSign * y);
		}

		public static Point ConvertMoment(Point pnt)
		{
			return ConvertMoment(pnt.X, pnt.Y);
		}

		/// <summary>
		/// Values below 2 become 2, for example 0 or 1 gives 2, while 5 stays 5.
		/// </summary>
		public static object CoerceAddByNumber(DependencyObject d, object baseValue)
		{
			int value = (int)baseValue;
			return value < 2 ? 2 : value;
		}

		/// <summary>
		/// Climbs visual parents until it finds a DataGridRow. Returns null when the start is not a
		/// DependencyObject or no row encloses it.
		/// </summary>
		public static DataGridRow FindDataGridRow(object parent)
		{
			DependencyObject current = parent as DependencyObject;
			while (current != null && !(current is DataGridRow))
				current = VisualTreeHelper.GetParent(current);
			return current as DataGridRow;
		}
	}
}
