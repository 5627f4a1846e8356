/*
 * Builds bending-moment envelopes for a column and reads design moments off them. UpdateLoadCases
 * turns each ULS load case into a Y and a Z moment curve. It then samples all the curves every
 * 0.05 along the column length to build positive and negative envelope polylines.
 * CalcBendingMoment has to run afterwards, because it reads those polylines at each reinforcement
 * section through GetMinMaxFromPlot, which relies on their X values rising.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BraveRex.Data;
using EC2.Data;

namespace EC2.Math
{
	public class BendingMomentMethods
	{
        /// <summary>
        /// Get Minimal and Maximal allowed value for a point with x coordinate
        /// </summary>
        /// <param name="plot">All polygonal chain</param>
        /// <param name="x">X coordinate of point</param>
		public static Interval1d GetMinMaxFromPlot(ObservableCollection<Point> plot, double x)
		{
			// A null or empty plot gives a default interval.
			if (plot == null || plot.Count == 0) return new Interval1d();

			// find interval
			int i1 = 0;
			// Finds the first point lying beyond x by more than the tolerance, which only works
			// when the plot is sorted by X.
			int j = plot.Count;
			for (; i1 < j; ++i1)
				if (plot[i1].X >= x + MinMaxPoint.tol)
					break;

			// When x lies before the first point, the first Y value stands for the whole range.
			if (i1 == 0) return new Interval1d(plot[0].Y);

			// When no point lies beyond x, the last Y value is used.
			if (i1 >= j) return new Interval1d(plot[j - 1].Y);
			// linear value
			Interval1d res = new Interval1d();
			// Walks back over every point within tolerance of x and collects their Y values, so a
			// vertical step at x yields both ends: points (5,10) and (5,20) at x = 5 give 10 and
			// 20.
			int i = i1 - 1;
			for (; i >= 0; --i)
			{
				if (plot[i].X < x - MinMaxPoint.tol)
					break;
				res += plot[i].Y;
			}

			// No point lay within tolerance, so the value is interpolated between the neighbours:
			// points (0,0) and (10,100) at x = 5 give tau = 0.5 and a value of 50.
			if (i1 == i + 1)
			{
				double tau = (x - plot[i].X) / (plot[i1].X - plot[i].X);
				res += tau * (plot[i1].Y - plot[i].Y) + plot[i].Y;
			}

			return res;
		}

        /// <summary>
        /// Calculate maximal and minimal moment envelope
        /// </summary>
        /// <param name="bundle">Current column data</param>
		public static void CalcBendingMoment(ColumnBundle bundle)
		{
			for (int i = 0; i < bundle.ColumnBendingMoment.SectionList.Items.Count; i++)
			{
				ColumnReinforcementSection item = bundle.ColumnBendingMoment.SectionList.Items[i];
				// The section position is the coordinate at which the envelopes are read.
				double x = (double)item.Position;

				// Y axis
				Interval1d valy = GetMinMaxFromPlot(bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnY.Collection, x);
				valy += GetMinMaxFromPlot(bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnY.Collection, x);
				// Adding 0 puts zero among the collected values, next to both envelopes.
				valy += 0;

				// Z axis
				Interval1d valz = GetMinMaxFromPlot(bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnZ.Collection, x);
				valz += GetMinMaxFromPlot(bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnZ.Collection, x);
				valz += 0;

				// Upper bounds go to M1 and M1_z, and lower bounds to M2 and M2_z. M_circ then
				// takes the larger vector length of the pairs: (3,4) and (-6,-8) give 5 and 10, so
				// M_circ is 10.
				item.M1 = (DataCell)valy.Upper;
				item.M2 = (DataCell)valy.Lower;
				item.M1_z = (DataCell)valz.Upper;
				item.M2_z = (DataCell)valz.Lower;

				// resultant
				item.M_circ = (DataCell)System.Math.Max(
					System.Math.Sqrt(
									System.Math.Pow((double)item.M1, 2) + System.Math.Pow((double)item.M1_z, 2)
							)
					,
					System.Math.Sqrt(
									System.Math.Pow((double)item.M2, 2) + System.Math.Pow((double)item.M2_z, 2)
							)
					);
			}
		}

        /// <summary>
        /// Update nodes of moment diagram and moment envelope diagram
        /// </summary>
        /// <param name="bundle">Current column data</param>
        /// <param name="shapeData">Data with shape reinforcement</param>
		public static void UpdateLoadCases(ColumnBundle bundle, ShapeSettings shapeData)
		{
			// Covers the column from 0 to its length, and eps_mm is the step between envelope
			// samples.
			Interval1d Int = new Interval1d(0, bundle.GeomLength, true);
			double eps_mm = 0.05;

			// Factors that are not set default to 1.0.
			DataCell factorA = bundle.ColumnBendingMoment.MomentFactorA ?? (DataCell)1.0;
			double momentFactorA = (double)factorA;
			DataCell factorC = bundle.ColumnBendingMoment.MomentFactorC ?? (DataCell)1.0;
			double momentFactorC = (double)factorC;

			Collection<ColumnCurve> curves = new Collection<ColumnCurve>();
			Collection<ColumnCurve_Z> curves_z = new Collection<ColumnCurve_Z>();

			// The diagrams are cleared first because the steps below only append to them.
			bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnY.Collection.Clear();
			bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnY.Collection.Clear();
			bundle.ColumnReinforcementDraw.BendingMomentDiagramOnY.Collection.Clear();
			bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnZ.Collection.Clear();
			bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnZ.Collection.Clear();
			bundle.ColumnReinforcementDraw.BendingMomentDiagramOnZ.Collection.Clear();

			double Double_Precision = 1e-08;

			// main calculation by case list
			foreach (ColumnCase currentCase in bundle.ColumnCases.Cases.Items)
			{
				// Every case gets the length, including the non-ULS cases that are skipped next.
				currentCase.GeomLength = (DataCell)bundle.GeomLength;

				if (currentCase.LoadType != LoadCaseType.ULS)
					continue;

				// When P and Q are both zero on either axis, Ma, Mc, Q and Q_z are each raised by
				// 1e-8 before the curves are built.
				if (((double)currentCase.P == 0 && (double)currentCase.Q == 0)
					|| ((double)currentCase.P_z == 0 && (double)currentCase.Q_z == 0))
				{
					currentCase.Ma = (DataCell)((double)currentCase.Ma + Double_Precision);
					currentCase.Mc = (DataCell)((double)currentCase.Mc + Double_Precision);
					currentCase.Q = (DataCell)((double)currentCase.Q + Double_Precision);
					currentCase.Q_z = (DataCell)((double)currentCase.Q_z + Double_Precision);
				}

				// Y axis
				ColumnCurve curve = new ColumnCurve(currentCase, momentFactorA, momentFactorC);
				curves.Add(curve);
				curve.CalculateValues(Int, eps_mm, bundle.ColumnReinforcementDraw.BendingMomentDiagramOnY.Collection);
				// Closing points at both ends bring each case's diagram back to the axis before
				// the next case is appended to the same collection.
				bundle.ColumnReinforcementDraw.BendingMomentDiagramOnY.Collection.Add(new Point(Int.Upper, 0));
				bundle.ColumnReinforcementDraw.BendingMomentDiagramOnY.Collection.Add(new Point(Int.Lower, 0));

				// Z axis
				ColumnCurve_Z curve_z = new ColumnCurve_Z(currentCase, momentFactorA, momentFactorC);
				curves_z.Add(curve_z);
				curve_z.CalculateValues(Int, eps_mm, bundle.ColumnReinforcementDraw.BendingMomentDiagramOnZ.Collection);
				bundle.ColumnReinforcementDraw.BendingMomentDiagramOnZ.Collection.Add(new Point(Int.Upper, 0));
				bundle.ColumnReinforcementDraw.BendingMomentDiagramOnZ.Collection.Add(new Point(Int.Lower, 0));
			}

			double shift_eps = 0;
			if (bundle.ColumnBendingMoment.ShiftMomentCurve)
			{
				// shift_eps stays 0 unless curve shifting is switched on.
				shift_eps = Calculator.CalculateCurveExtension(shapeData, bundle);
			}

			// The extra 1e-5 lets the loop reach the end despite rounding in the running sum.
			// Clamping then puts that sample exactly at the end, for example a length of 3.0 with
			// sixty 0.05 steps summing just above 3.0. A length such as 3.02 ends with its last
			// sample at 3.0.
			double maxPosition = Int.Upper + 1e-05;
			double BMy0 = 0;
			while (BMy0 < maxPosition)
			{
				double x0 = BMy0 > Int.Upper ? Int.Upper : BMy0;

				Interval1d max = new Interval1d();
				Interval1d max_z = new Interval1d();

				// Y axis
				foreach (ColumnCurve curve in curves)
				{
					// The shifted min/max of every curve at x0 is merged, so both envelopes share
					// the same rising x0 values.
					Interval1d result = curve.CalculateExtendedMinMax(x0, Int, shift_eps);
					max += result;
				}

				bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnY.Collection.Add(new Point(x0, max.Upper));
				bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnY.Collection.Add(new Point(x0, max.Lower));

				// Z axis
				foreach (ColumnCurve_Z curve in curves_z)
				{
					Interval1d VAL_Z = curve.CalculateExtendedMinMax(x0, Int, shift_eps);
					max_z += VAL_Z;
				}

				bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnZ.Collection.Add(new Point(x0, max_z.Upper));
				bundle.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnZ.Collection.Add(new Point(x0, max_z.Lower));
				// The step advances by the same 0.05 used for the curves.
				BMy0 += eps_mm;
			}
		}
	}
}
