/*
 * Draws a beam's vertical-force envelope into the chart plotter held by the base class, and can
 * render that chart to a bitmap. UpdatePlot suspends and clears the data sources, then fills the
 * max and min series (sources 0 and 1) from one of two inputs: ULS load cases sampled along the
 * beam, or a stored min/max curve. The helper it uses returns the force range found. That range,
 * scaled by m_ForceFactor through ConvertForce, places four markers at the corners of the beam's
 * ends and zone labels above the zone boundary lines.
 */
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using EC2.Chart.Markers;
using EC2.Data;
using EC2.Math;
using EC2.Pages.DiagramImage;
using BraveRex.Data;

namespace EC2.Pages.DiagramImage
{
	public class VerticalForceDiagramImage : MainDiagramImage
	{
		/// <summary>
		/// Samples per unit of beam length in the load-case path: the step is 1/m_Resolution, so 10
		/// gives 0.1.
		/// </summary>
		private int m_Resolution;
		/// <summary>
		/// Scales only the y coordinate of marker positions; points written to sources are left
		/// unscaled.
		/// </summary>
		private double m_ForceFactor;
		private TextMarker m_MarkerStartMax;
		private TextMarker m_MarkerStartMin;
		private TextMarker m_MarkerEndMax;
		private TextMarker m_MarkerEndMin;

		#region Update Plots

		#region Vertical Forces

		public override void UpdatePlot(IssueData issue, LoadCaseType loadType = LoadCaseType.ULS)
		{
			Interval1d interval;
			ReinforcementZoneList zoneList;
			int count;
			double x;
			int i;
			VerticalLine line;
			ReinforcementZone zone;
			TextMarker text;
			BeamEnvelopeType type;

			SuspendClear(SourceAction.SuspendAndClear);
			// Lines and text markers from an earlier call are removed so repeated updates do not
			// stack; the four corner markers are added again below.
			m_ChartPlotter.Children.RemoveItems(typeof(VerticalLine));
			m_ChartPlotter.Children.RemoveItems(typeof(HorizontalLine));
			m_ChartPlotter.Children.RemoveItems(typeof(TextMarker));

			Interval1d bunInterval = new Interval1d(0, (double)issue.Reinforcement.LengthI, true);
			interval = new Interval1d();

			type = issue.Reinforcement.EnvelopeType;
			// Any other envelope type leaves interval at its default, and the markers take those
			// bounds.
			switch (type)
			{
				case BeamEnvelopeType.LoadCases:
					interval += GetIntervalVerticalByLoadCase(issue);
					break;

				case BeamEnvelopeType.Manual:
					interval += GetIntervalVerticalManual(issue);
					break;
			}

			SuspendClear(SourceAction.Resume);

			m_MarkerStartMax.Position = ConvertForce(bunInterval.Lower, interval.Upper);
			m_MarkerStartMin.Position = ConvertForce(bunInterval.Lower, interval.Lower);
			m_MarkerEndMin.Position = ConvertForce(bunInterval.Upper, interval.Lower);
			m_MarkerEndMax.Position = ConvertForce(bunInterval.Upper, interval.Upper);

			m_ChartPlotter.Children.Add(m_MarkerStartMax);
			m_ChartPlotter.Children.Add(m_MarkerStartMin);
			m_ChartPlotter.Children.Add(m_MarkerEndMin);
			m_ChartPlotter.Children.Add(m_MarkerEndMax);

			zoneList = issue.Reinforcement.VerticalForce.ZoneList;
			count = zoneList.Items.Count;
			x = 0;
			// Runs count+1 times so there is a boundary line at each zone start plus one at the
			// end: zones of length 2 and 3 give lines at 0, 2 and 5, and labels at 1 and 3.5.
			for (i = 0; i <= count; i++)
			{
				line = new VerticalLine(x);
				line.Stroke = Brushes.DimGray;
				line.StrokeThickness = 1;
				m_ChartPlotter.Children.Add(line);

				if (i == count)
				{
					break;
				}

				zone = zoneList.Items[i];
				text = new TextMarker();
				text.HorizontalContentAlignment = HorizontalAlignment.Center;
				text.VerticalContentAlignment = VerticalAlignment.Bottom;
				text.Brush = Brushes.DimGray;
				text.Text = zone.Zone;
				// The label is centred on the zone midpoint at the scaled top of the range.
				text.Position = ConvertForce(x + (double)zone.Length / 2d, interval.Upper);
				m_ChartPlotter.Children.Add(text);

				x += (double)zone.Length;
			}

			m_ChartPlotter.LegendVisible = false;
		}

		private Interval1d GetIntervalVerticalManual(IssueData issue)
		{
			ReinforcementBundle bundle = issue.Reinforcement;
			Interval1d interval2 = new Interval1d(0, (double)bundle.LengthI, true);
			MinMaxCurve curve = bundle.VFCurve;
			// The curve is clipped to the beam length; a null result leaves series 0 and 1
			// unfilled here.
			MinMaxCurve range = curve.MinMaxPointsInRange(interval2, 0.0);

			if (range != null)
			{
				range.GetPoints(sources [0].Collection, MinMaxPoint.CurveType.Max);
				range.GetPoints(sources [1].Collection, MinMaxPoint.CurveType.Min);
			}

			Interval1d interval = new Interval1d();
			// Reads both series at the same index, so series 1 needs at least as many points as
			// series 0.
			for (int i = sources [0].Collection.Count - 1; i >= 0; i--)
			{
				interval += sources [0].Collection [i].Y;
				interval += sources [1].Collection [i].Y;
			}

			// A zero baseline spanning the beam goes into series 3 when that source exists.
			if (sources [3] != null)
			{
				sources [3].Collection.Add(new Point(interval2.Lower, 0));
				sources [3].Collection.Add(new Point(interval2.Upper, 0));
			}

			return interval;
		}


		private Interval1d GetIntervalVerticalByLoadCase(IssueData issue)
		{
			double d;
			double x;
			Interval1d b;
			Interval1d interval;
			double delta = 1e-5;
			ReinforcementBundle bundle = issue.Reinforcement;
			BendingMomentData moment = bundle.BendingMoment;
			Interval1d interval2 = new Interval1d(0, (double)bundle.LengthI, true);
			double val = 1.0 / m_Resolution;
			Collection<BeamCurve> list = new Collection<BeamCurve>();
			// Missing moment factors default to 1, which leaves the curves unscaled.
			double num = ((moment.MomentFactorA == null) ? 1d : (double)moment.MomentFactorA);
			double num3 = ((moment.MomentFactorC == null) ? 1d : (double)moment.MomentFactorC);
			foreach (BeamCase beamCase in bundle.BeamCases.Cases.Items)
			{
				if (beamCase.LoadType != LoadCaseType.ULS)
				{
					continue;
				}
				BeamCurve beamCurve2 = new BeamCurve(beamCase, num, num3);
				beamCurve2.Differentiate();
				list.Add(beamCurve2);
			}
			// Each ULS case is rebuilt and drawn separately into series 2. Points at the beam end
			// and start follow each case and bring the curve back to zero.
			if (sources [2] != null)
			{
				foreach (BeamCase beamCase in bundle.BeamCases.Cases.Items)
				{
					if (beamCase.LoadType != LoadCaseType.ULS)
					{
						continue;
					}
					BeamCurve item = new BeamCurve(beamCase, num, num3);
					item.Differentiate();
					item.CalculateValues(interval2, val, sources [2].Collection);
					sources [2].Collection.Add(new Point(interval2.Upper, 0));
					sources [2].Collection.Add(new Point(interval2.Lower, 0));
				}
			}
			interval = new Interval1d();
			// delta lets a step that overshoots the length by rounding still run, with x clamped
			// to the end. With length 1 and step 0.1, for example, d may reach 1.0000000000000002
			// and is sampled as 1.
			for (d = 0; d < interval2.Upper + delta; d += val)
			{
				x = (d > interval2.Upper) ? interval2.Upper : d;
				b = new Interval1d();
				foreach (BeamCurve beamCurve3 in list)
				{
					// At each x the range widens to cover every case's min and max, giving the
					// envelope.
					b += beamCurve3.CalculateExtendedMinMax(x, interval2, 0.0);
				}
				sources [0].Collection.Add(new Point(x, b.Upper));
				sources [1].Collection.Add(new Point(x, b.Lower));
				interval += b;
			}
			return interval;
		}

		#endregion // Vertical Forces

		#endregion // Update Plots


		protected Point ConvertForce(double x, double y)
		{
			return new Point(x, m_ForceFactor * y);
		}
		protected Point ConvertForce(Point pnt)
		{
			return ConvertForce(pnt.X, pnt.Y);
		}

		/// <summary>
		/// The plotter is hosted in a hidden, borderless 600×400 window that is shown and closed to
		/// force layout, then rendered at 96 DPI. Clearing Content afterwards detaches the plotter,
		/// because a WPF element can have only one parent.
		/// </summary>
		public RenderTargetBitmap CreateScreenshot()
		{
			RenderTargetBitmap rtb;

			Window win = new Window();
			win.ResizeMode = ResizeMode.NoResize;
			win.ShowActivated = false;
			win.Width = 600;
			win.Height = 400;
			win.WindowStyle = WindowStyle.None;
			win.AllowsTransparency = true;
			win.Background = null;
			win.ShowInTaskbar = false;
			win.Content = m_ChartPlotter;
			Window w = win;
			w.Visibility = Visibility.Hidden;
			w.Show();
			w.Close();
			rtb = new RenderTargetBitmap(600, 400, 96, 96, PixelFormats.Default);
			rtb.Render(m_ChartPlotter);
			w.Content = null;

			return rtb;
		}
	}
}
