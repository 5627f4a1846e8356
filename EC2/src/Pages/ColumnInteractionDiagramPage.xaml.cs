using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using EC2.Data;
using EC2.Math;
using EC2.Utils;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using EC2.Utils.Extensions;
using Microsoft.Windows.Controls;

namespace EC2.Pages
{
	/// <summary>
	/// Interaction logic for ColumnInteractionDiagramPage.xaml
	/// </summary>
	public partial class ColumnInteractionDiagramPage : Page, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged (string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler (this, new PropertyChangedEventArgs (propertyName));
		}

		/// <summary>
		/// Upper slider bound; it starts at 10 and keeps its last value whenever SetupSlider skips
		/// because a diagram is empty.
		/// </summary>
		private double _maximalAxialForceOnSlider = 10;

		public double MaximalAxialForceOnSlider
		{
			get { return _maximalAxialForceOnSlider; }
			set
			{
				_maximalAxialForceOnSlider = value;
				OnPropertyChanged("MaximalAxialForceOnSlider");
			}
		}

		private double _minimalAxialForceOnSlider = -10;

		public double MinimalAxialForceOnSlider
		{
			get { return _minimalAxialForceOnSlider; }
			set
			{
				_minimalAxialForceOnSlider = value;
				OnPropertyChanged("MinimalAxialForceOnSlider");
			}
		}

		private double _axialForceOnSlider;

		/// <summary>
		/// Setting this property redraws the My–Mz curve, so SetupSlider's clamping also redraws
		/// it.
		/// </summary>
		public double AxialForceOnSlider
		{
			get { return _axialForceOnSlider; }
			set
			{
				// A NaN value is rejected, but the change is still raised so a bound control reads
				// back the stored value.
				if (double.IsNaN(value))
				{
					OnPropertyChanged("AxialForceOnSlider");
					return;
				}
				_axialForceOnSlider = value;
				// The curve is rebuilt before the change is raised, so listeners see the matching
				// points.
				RecalculateInteractionDiagramMyMzWithNFromSlider();
				OnPropertyChanged("AxialForceOnSlider");
			}
		}

		private ProjectData _projectData;

		/// <summary>
		/// The set of points for the My–Mz curve at the slider's axial force;
		/// RecalculateInteractionDiagramMyMzWithNFromSlider replaces its contents in place.
		/// </summary>
		private ObservableDataSource<Point> _interactionDiagramMyMzWithNFromSlider =
			new ObservableDataSource<Point>();

		public ObservableDataSource<Point> InteractionDiagramMyMzWithNFromSlider
		{
			get { return _interactionDiagramMyMzWithNFromSlider; }
		}

		public ColumnInteractionDiagramPage()
		{
			InitializeComponent();
		}

		public void Page_Loaded(object sender, RoutedEventArgs e)
		{
			SetupSlider();
			// The bounds are set from the current diagram points before the reinforcement refresh.
			_projectData.Issue.ColumnReinforcement.Refresh();
		}

		public void Page_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			_projectData = this.DataContext as ProjectData;
			// If the DataContext is not a ProjectData, the field stays null and slider setup is
			// skipped.
			if (_projectData == null) return;
			SetupSlider();
		}
		
		protected void SetupSlider()
		{
			var drawData = _projectData.Issue.ColumnReinforcement.ColumnReinforcementDraw;
			// Bounds can only be derived when both the N–My and N–Mz diagrams have points.
			if (drawData.InteractionDiagramNMy.Collection.Count > 0
				&& drawData.InteractionDiagramNMz.Collection.Count > 0)
			{
				double maxNMy, minNMy, hiNMy, loNMy;
				InteractionMethods.MaxAndMinAxialForce(drawData.InteractionDiagramNMy.Collection.ToList(), AxialForceOnSlider, out maxNMy, out minNMy, out hiNMy, out loNMy);
				double maxNMz, minNMz, hiNMz, loNMz;
				InteractionMethods.MaxAndMinAxialForce(drawData.InteractionDiagramNMz.Collection.ToList(), AxialForceOnSlider, out maxNMz, out minNMz, out hiNMz, out loNMz);
				// The smaller maximum is used so that both diagrams cover the chosen N. For
				// example, maxima of 500 and 450 give 450 minus zeroAccuracy, which stays just
				// inside the boundary.
				MaximalAxialForceOnSlider = System.Math.Min(maxNMy, maxNMz) - Calculator.zeroAccuracy;
				MinimalAxialForceOnSlider = System.Math.Max(minNMy, minNMz) + Calculator.zeroAccuracy;
				double newAxialForceOnSlider = AxialForceOnSlider;
				// The current value is clamped into the new range, so -600 with a minimum of -400
				// becomes -400 plus zeroAccuracy.
				newAxialForceOnSlider = System.Math.Min(newAxialForceOnSlider, MaximalAxialForceOnSlider);
				newAxialForceOnSlider = System.Math.Max(newAxialForceOnSlider, MinimalAxialForceOnSlider);
				AxialForceOnSlider = newAxialForceOnSlider;
			}
		}

		protected void RecalculateInteractionDiagramMyMzWithNFromSlider()
		{
			var drawData = _projectData.Issue.ColumnReinforcement.ColumnReinforcementDraw;
			// The My–Mz curve is computed from both N–M diagrams at the slider's axial force.
			this._interactionDiagramMyMzWithNFromSlider.ReplaceAllPointsBy(
				InteractionMethods.
					GetInteractionDiagramForColumnBetweenBendingMoments(_projectData, AxialForceOnSlider,
						drawData.InteractionDiagramNMy.Collection.ToList(), drawData.InteractionDiagramNMz.Collection.ToList()));
		}
	}
}
