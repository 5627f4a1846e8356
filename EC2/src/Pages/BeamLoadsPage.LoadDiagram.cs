/*
 * Draws the beam load diagram on BeamPlotter from the project's ReinforcementBundle. It shows the
 * beam grid, reads the span length and load case, fills the shared point collections Lines[0] to
 * Lines[5] and adds text markers. The distributed load becomes a comb of verticals joined along
 * the top at whole-number steps, the point load a single vertical at its position, and the
 * supports one continuous polyline in Lines[4] picked by scheme. Support and label heights come
 * from the larger load magnitude relative to L. Points and markers are only appended; nothing here
 * clears Lines or BeamPlotter.Children.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Linq;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using Microsoft.Research.DynamicDataDisplay.Charts.Shapes;
using EC2.Chart.Markers;
using EC2.Math;
using EC2.Data;

namespace EC2.Pages
{
	public partial class BeamLoadsPage : Page
	{
		/// <summary>
		/// Project.Issue must hold a ReinforcementBundle, because the direct cast below throws
		/// InvalidCastException for any other object type.
		/// </summary>
		private void BeamLoadDiagramDraw(ProjectData Project)
		{
			ReinforcementBundle bundle;
			double L, PointPosition, PointLoad, LineLoad, UnitLength;
			BeamCase BeamCase;
			int LineCounter;
			TrianglePointMarker TriMarker1, TriMarker2;
			TextMarker MarkerLine, MarkerPoint, MarkerLStart, MarkerLEnd;
			TextBlock LineLoadText;
			double UnitValue, UnitRatio, UnitLoad, LabelOffset;
			Run run;

			ReinforcementScheme scheme;

			// DiagramScale is reset before it feeds both the signed triangle sizes and UnitLoad
			// further down.
			DiagramScale = 1;
			BeamDiagramGrid.Visibility = Visibility.Visible;
			TrussDiagramGrid.Visibility = Visibility.Collapsed;
			ColumnDiagramGrid.Visibility = Visibility.Collapsed;
			// Hidden, unlike Collapsed, keeps the section grid's layout space while it is not
			// drawn.
			SectionDiagramGrid.Visibility = Visibility.Hidden;

			// Beam graph:
			bundle = (ReinforcementBundle)Project.Issue;
			// Calculate runs before Length, Case and the loads are read, so those reads see the
			// state it leaves.
			bundle.Calculate();
			L = (double)bundle.Length;
			BeamCase = bundle.Case;
			PointPosition = (double)BeamCase.PointLoadPosition;
			PointLoad = (double)BeamCase.PointLoad;
			// Q counts only outside the point-load scheme, so there the line load is G alone; e.g.
			// Q = 3, G = 2 gives 5 for a uniform case and 2 for a point case.
			LineLoad = (double)(BeamCase.IsPointLoadScheme ? 0m : BeamCase.Q) + BeamCase.G;

			// A zero total skips the whole block, so Q = 2 with G = -2 in a uniform case draws no
			// line load and no label.
			if ((BeamCase.IsUniformScheme || BeamCase.IsCombinedScheme || (BeamCase.IsPointLoadScheme && System.Math.Abs(BeamCase.G) > Calculator.zeroAccuracy)) && System.Math.Abs(LineLoad) > Calculator.zeroAccuracy)
			{
				// L / Floor(L) stretches whole-number steps so the last one lands exactly on L;
				// e.g. L = 5.5 gives Floor 5 and a step of 1.1, so six ticks at 0, 1.1 … 5.5. L
				// below 1 is drawn as a single step of L.
				UnitLength = L / System.Math.Max(1, System.Math.Floor(L));
				for (LineCounter = 0; LineCounter <= System.Math.Max(1, System.Math.Floor(L)); LineCounter++)
				{
					// Each tick adds a rise from the beam to the load height, then a run along the
					// top to the next tick, so Lines[0] forms one comb-shaped path.
					Lines[0].Collection.Add(new Point(LineCounter * UnitLength, 0));
					Lines[0].Collection.Add(new Point(LineCounter * UnitLength, LineLoad));
					// The top run is skipped after the last tick so the path stops at x = L
					// instead of running one step past it.
					if (LineCounter + 1 <= System.Math.Max(1, System.Math.Floor(L)))
						Lines[0].Collection.Add(new Point((LineCounter + 1) * UnitLength, LineLoad));
					// Lines[1] gets one point per tick on the beam line, so it has exactly as many
					// points as there are verticals.
					Lines[1].Collection.Add(new Point(LineCounter * UnitLength, 0));
				}

				TriMarker1 = LineLoadGraph.MarkerGraph.Marker as TrianglePointMarker;
				if (TriMarker1 != null)
					TriMarker1.Size = DiagramScale * System.Math.Sign(LineLoad) * MarkerSize;

				MarkerLine = new TextMarker();
				MarkerLine.VerticalAlignment = VerticalAlignment.Bottom;
				MarkerLine.TextMargin = new Thickness(3);
				// The label goes in the half of the span away from the point-load position; e.g. L
				// = 6 with the point at 2 puts it at x = 4.5.
				MarkerLine.Position = new Point(((double)BeamCase.PointLoadPosition < L / 2 ? 0.75 : 0.25) * L, LineLoad);
				// The marker's content must be a TextBlock, since the as-cast result is used
				// without a null check.
				LineLoadText = MarkerLine.Content as TextBlock;
				LineLoadText.Inlines.Add(new Run(LocalizationManager.Language.Items[26736]));
				if (bundle.HasLoadIndex)
				{
					// ",UL" and the subscript q are added only when the bundle has a load index,
					// and ",UL" also needs a non-point scheme.
					if (!BeamCase.IsPointLoadScheme)
						LineLoadText.Inlines.Add(new Run(",UL"));
					run = new Run("q");
					run.FontSize = 10;
					run.BaselineAlignment = System.Windows.BaselineAlignment.Subscript;
					LineLoadText.Inlines.Add(run);
				}
				BeamPlotter.Children.Add(MarkerLine);
			}

			// The point load is drawn only for combined or point schemes and only when its
			// magnitude passes the zero tolerance.
			if ((BeamCase.IsCombinedScheme || BeamCase.IsPointLoadScheme) && System.Math.Abs(PointLoad) > Calculator.zeroAccuracy)
			{
				Lines[2].Collection.Add(new Point(PointPosition, 0));
				Lines[2].Collection.Add(new Point(PointPosition, PointLoad));
				// Lines[3] holds only the foot point, where the point-load marker sits on the
				// beam.
				Lines[3].Collection.Add(new Point(PointPosition, 0));
				TriMarker2 = PointLoadGraph.MarkerGraph.Marker as TrianglePointMarker;
				if (TriMarker2 != null)
					TriMarker2.Size = DiagramScale * System.Math.Sign(PointLoad) * MarkerSize;

				MarkerPoint = new TextMarker();
				MarkerPoint.HorizontalAlignment = HorizontalAlignment.Left;
				MarkerPoint.Label = LocalizationManager.Language.Items[26737];
				MarkerPoint.Position = new Point(PointPosition, PointLoad);
				MarkerPoint.TextMargin = new Thickness(3);
				BeamPlotter.Children.Add(MarkerPoint);
			}

			LabelOffset = SupportSize / 2;
			// UnitValue is the larger load magnitude and falls back to Ceiling(L) when both are
			// zero, e.g. 6 for L = 5.5, so the support size never collapses to zero.
			UnitValue = System.Math.Max(System.Math.Abs(LineLoad), System.Math.Abs(PointLoad));
			if (UnitValue < Calculator.zeroAccuracy)
				UnitValue = Math.Calculator.Ceiling(L);
			// 2·UnitValue is the height spanned by Lines[5] and L is the beam length, so UnitRatio
			// turns a horizontal size into vertical units; e.g. UnitValue 10, L 5 gives 4.
			UnitRatio = 2 * UnitValue / L;
			// With positive DiagramScale and SupportSize, UnitLoad is negative, so support shapes
			// and end labels sit below the beam line y = 0.
			UnitLoad = -DiagramScale * SupportSize * UnitRatio;

			scheme = BeamCase.Scheme;
			// Simply supported or pinned at both ends: a triangle with its apex at each end,
			// joined by the beam line; the path returns to each apex so it stays one polyline.
			if (scheme == ReinforcementScheme.UniformSupportedSupported || scheme == ReinforcementScheme.PointSupportedSupported || scheme == ReinforcementScheme.CombinedSupportedSupported || scheme == ReinforcementScheme.UniformPinnedPinned || scheme == ReinforcementScheme.PointPinnedPinned || scheme == ReinforcementScheme.CombinedPinnedPinned)
			{
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(-LabelOffset, UnitLoad));
				Lines[4].Collection.Add(new Point(LabelOffset, UnitLoad));
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(L, 0));
				Lines[4].Collection.Add(new Point(L - LabelOffset, UnitLoad));
				Lines[4].Collection.Add(new Point(L + LabelOffset, UnitLoad));
				Lines[4].Collection.Add(new Point(L, 0));
			}
			// A hatched vertical wall at x = 0 spanning five units of UnitLoad, then the beam,
			// then a triangle at L; each tick runs LabelOffset left and half a unit along the wall
			// before returning to it.
			if (scheme == ReinforcementScheme.UniformSupportedPinned || scheme == ReinforcementScheme.PointSupportedPinned || scheme == ReinforcementScheme.CombinedSupportedPinned)
			{
				Lines[4].Collection.Add(new Point(0, -UnitLoad * 3));
				Lines[4].Collection.Add(new Point(0, -UnitLoad * 2));
				Lines[4].Collection.Add(new Point(-LabelOffset, -UnitLoad * 3 + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, -UnitLoad * 2));
				Lines[4].Collection.Add(new Point(0, -UnitLoad));
				Lines[4].Collection.Add(new Point(-LabelOffset, -UnitLoad * 2 + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, -UnitLoad));
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(-LabelOffset, -UnitLoad + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(0, UnitLoad));
				Lines[4].Collection.Add(new Point(-LabelOffset, UnitLoad - UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, UnitLoad));
				Lines[4].Collection.Add(new Point(0, UnitLoad * 2));
				Lines[4].Collection.Add(new Point(-LabelOffset, UnitLoad * 2 - UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, UnitLoad * 2));
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(L, 0));
				Lines[4].Collection.Add(new Point(L - LabelOffset, UnitLoad));
				Lines[4].Collection.Add(new Point(L + LabelOffset, UnitLoad));
				Lines[4].Collection.Add(new Point(L, 0));
			}
			// Both ends get the hatched wall, the right one with ticks toward +x; the path ends at
			// (L, 2·UnitLoad) without returning. Schemes outside these three groups add nothing to
			// Lines[4].
			if (scheme == ReinforcementScheme.UniformFixedFixed || scheme == ReinforcementScheme.PointFixedFixed || scheme == ReinforcementScheme.CombinedFixedFixed)
			{
				Lines[4].Collection.Add(new Point(0, -UnitLoad * 3));
				Lines[4].Collection.Add(new Point(0, -UnitLoad * 2));
				Lines[4].Collection.Add(new Point(-LabelOffset, -UnitLoad * 3 + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, -UnitLoad * 2));
				Lines[4].Collection.Add(new Point(0, -UnitLoad));
				Lines[4].Collection.Add(new Point(-LabelOffset, -UnitLoad * 2 + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, -UnitLoad));
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(-LabelOffset, -UnitLoad + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(0, UnitLoad));
				Lines[4].Collection.Add(new Point(-LabelOffset, UnitLoad - UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, UnitLoad));
				Lines[4].Collection.Add(new Point(0, UnitLoad * 2));
				Lines[4].Collection.Add(new Point(-LabelOffset, UnitLoad * 2 - UnitLoad / 2));
				Lines[4].Collection.Add(new Point(0, UnitLoad * 2));
				Lines[4].Collection.Add(new Point(0, 0));
				Lines[4].Collection.Add(new Point(L, 0));
				Lines[4].Collection.Add(new Point(L, -UnitLoad * 3));
				Lines[4].Collection.Add(new Point(L + LabelOffset, -UnitLoad * 3 + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(L, -UnitLoad * 3));
				Lines[4].Collection.Add(new Point(L, -UnitLoad * 2));
				Lines[4].Collection.Add(new Point(L + LabelOffset, -UnitLoad * 2 + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(L, -UnitLoad * 2));
				Lines[4].Collection.Add(new Point(L, -UnitLoad));
				Lines[4].Collection.Add(new Point(L + LabelOffset, -UnitLoad + UnitLoad / 2));
				Lines[4].Collection.Add(new Point(L, -UnitLoad));
				Lines[4].Collection.Add(new Point(L, 0));
				Lines[4].Collection.Add(new Point(L + LabelOffset, UnitLoad - UnitLoad / 2));
				Lines[4].Collection.Add(new Point(L, 0));
				Lines[4].Collection.Add(new Point(L, UnitLoad));
				Lines[4].Collection.Add(new Point(L + LabelOffset, UnitLoad * 2 - UnitLoad / 2));
				Lines[4].Collection.Add(new Point(L, UnitLoad));
				Lines[4].Collection.Add(new Point(L, UnitLoad * 2));
			}

			// This vertical spans ±UnitValue at x = 0, the same extent that UnitRatio assumes.
			Lines[5].Collection.Add(new Point(0, -UnitValue));
			Lines[5].Collection.Add(new Point(0, UnitValue));

			MarkerLStart = new TextMarker();
			MarkerLStart.HorizontalAlignment = HorizontalAlignment.Left;
			MarkerLStart.Label = LocalizationManager.Language.Items[26734];
			MarkerLStart.TextMargin = new Thickness(3);
			// The start and end labels sit LabelOffset inside the span at support-base height,
			// aligned left and right so that each one faces inward.
			MarkerLStart.Position = new Point(LabelOffset, UnitLoad);
			BeamPlotter.Children.Add(MarkerLStart);

			MarkerLEnd = new TextMarker();
			MarkerLEnd.HorizontalAlignment = HorizontalAlignment.Right;
			MarkerLEnd.Label = LocalizationManager.Language.Items[26735];
			MarkerLEnd.TextMargin = new Thickness(3);
			MarkerLEnd.Position = new Point(L - LabelOffset, UnitLoad);
			BeamPlotter.Children.Add(MarkerLEnd);
		}
	}
}
