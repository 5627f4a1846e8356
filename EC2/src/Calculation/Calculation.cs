/*
 * Turns beam analysis results into design diagrams, each a list of points by ascending X.
 * LinearStaticCalculator solves the model per load case and samples moment, shear and deflection
 * along each element. ConectedDiagramCalculator sums case diagrams into combination diagrams,
 * EnvelopeCalculator keeps the largest and smallest value at each X, and ListCutterCalculator
 * drops envelope points inside supports whose Type is not 0. The merges walk their inputs with
 * forward-only indices, so every input must be sorted by X.
 */
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System;
using Fem.Lab;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Rows;
namespace EC2.Calculation
{
	using Math = System.Math;
	public class EnvelopeCalculator
	{
		/// <summary>
		/// A sorted merge: each pass takes the smallest unread X of any diagram and reads every
		/// unfinished diagram there, using its own point or else the line from its previous point.
		/// It records the extremes, which start at 0. Example: A (0,1),(2,3) and B
		/// (0,-2),(1,-4),(2,0) give positive (0,1),(1,2),(2,3) and negative (0,-2),(1,-4),(2,0).
		/// </summary>
		public static Envelope Calculate(List<List<Point>> diagrams)
		{
			int capacity;
			if (Enumerable.Count(diagrams) > 0)
			{
				capacity = Enumerable.Count(Enumerable.First(diagrams));
			}
			else
			{
				capacity = 0;
			}
			int[] indices = new int[diagrams.Count];
			Envelope envelope = new Envelope();
			envelope.positive = new List<Point>(capacity);
			envelope.negative = new List<Point>(capacity);
			// No diagrams, or only empty ones, leave both lists empty.
			while (!AllPointsProcessed(diagrams, indices))
			{
				double minValue = 0.0;
				double maxValue = 0.0;
				double x = double.PositiveInfinity;
				for (int i = 0; i < Enumerable.Count(diagrams); i++)
				{
					if (indices[i] < diagrams[i].Count)
					{
						Point point = diagrams[i][indices[i]];
						x = Math.Min(point.X, x);
					}
				}
				for (int j = 0; j < Enumerable.Count(diagrams); j++)
				{
					if (indices[j] < diagrams[j].Count)
					{
						double value;
						if (x == diagrams[j][indices[j]].X)
						{
							Point point2 = diagrams[j][indices[j]];
							value = point2.Y;
						}
						else
						{
							Point point3 = diagrams[j][indices[j] - 1];
							value = point3.Y + (diagrams[j][indices[j]].Y - diagrams[j][indices[j] - 1].Y) / (diagrams[j][indices[j]].X - diagrams[j][indices[j] - 1].X) * (x - diagrams[j][indices[j] - 1].X);
						}
						if (!double.IsNaN(value))
						{
							minValue = Math.Min(minValue, value);
							maxValue = Math.Max(maxValue, value);
						}
						// Only diagrams with a point at x move on, so two points at one X are read
						// in two passes and give the envelope two points there.
						if (x == diagrams[j][indices[j]].X)
						{
							indices[j]++;
						}
					}
				}
				envelope.positive.Add(new Point(x, maxValue));
				envelope.negative.Add(new Point(x, minValue));
			}
			return envelope;
		}
		private static bool AllPointsProcessed(List<List<Point>> diagrams, int[] indices)
		{
			for (int i = 0; i < Enumerable.Count(diagrams); i++)
			{
				if (diagrams[i].Count != indices[i])
				{
					return false;
				}
			}
			return true;
		}
	}
	/// <summary>
	/// The calculators fill the internal fields directly; the properties expose the same lists.
	/// </summary>
	public class Envelope
	{
		internal List<Point> positive;
		internal List<Point> negative;
		public List<Point> Positive
		{
			get
			{
				return this.positive;
			}
			set
			{
				this.positive = value;
			}
		}
		public List<Point> Negative
		{
			get
			{
				return this.negative;
			}
			set
			{
				this.negative = value;
			}
		}
	}
	/// <summary>
	/// Builds the diagram of each load combination from the diagrams of the load cases: at every
	/// point the sum of each case's value times the combination's factor for that case.
	/// </summary>
	public class ConectedDiagramCalculator
	{
		private const double Tolerance = 1e-9;

		/// <summary>
		/// Factor i belongs to diagram i. The case diagrams run over the same beam but not always
		/// through the same points, since each case adds its own extremes: the sum is taken at every
		/// X of any case, a case without a point there read linearly between its neighbours. Where a
		/// case has two points at one X (a jump), the combination gets the value from the left and
		/// the one from the right.
		/// </summary>
		public static List<List<Point>> CalculateForCombinations(List<Combination> combinations, List<List<Point>> diagrams)
		{
			List<double> grid = new List<double>();
			// An X within Tolerance above the last kept value merges into it: 0, 0.5e-9 and 1.2e-9
			// give 0 and 1.2e-9.
			foreach (double x in diagrams.SelectMany(d => d.Select(p => p.X)).OrderBy(x => x))
			{
				if (grid.Count == 0 || x - grid[grid.Count - 1] > Tolerance)
				{
					grid.Add(x);
				}
			}
			List<List<Point>> result = new List<List<Point>>(combinations.Count);
			foreach (Combination combination in combinations)
			{
				List<Point> diagram = new List<Point>(grid.Count);
				// Cursors restart per combination and only move forward, as the grid ascends.
				int[] indices = new int[diagrams.Count];
				foreach (double x in grid)
				{
					double left = 0.0;
					double right = 0.0;
					// Diagrams beyond the factor count, and factors beyond the diagram count, are
					// left out of the sum.
					for (int i = 0; i < diagrams.Count && i < combination.FinalFactors.Length; i++)
					{
						List<Point> d = diagrams[i];
						while (indices[i] < d.Count && d[indices[i]].X < x - Tolerance)
						{
							indices[i]++;
						}
						double fromLeft, fromRight;
						// The first point within Tolerance gives the value from the left; the
						// cursor then moves to the last such point, which gives the value from the
						// right.
						if (indices[i] < d.Count && d[indices[i]].X <= x + Tolerance)
						{
							fromLeft = d[indices[i]].Y;
							while (indices[i] + 1 < d.Count && d[indices[i] + 1].X <= x + Tolerance)
							{
								indices[i]++;
							}
							fromRight = d[indices[i]].Y;
						}
						else if (indices[i] == 0 || indices[i] == d.Count)
						{
							// Before the first point or after the last, the case holds its end
							// value; an empty case counts as 0.
							fromLeft = fromRight = d.Count == 0 ? 0.0 : d[System.Math.Min(indices[i], d.Count - 1)].Y;
						}
						else
						{
							Point a = d[indices[i] - 1], b = d[indices[i]];
							// Example: a=(0,0), b=(4,8), x=1 gives 8·1/4 = 2.
							fromLeft = fromRight = a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X);
						}
						left += combination.FinalFactors[i] * fromLeft;
						right += combination.FinalFactors[i] * fromRight;
					}
					diagram.Add(new Point(x, left));
					// Example: one case with (2,5),(2,-3) and factor 1.5 gives (2,7.5) then
					// (2,-4.5).
					if (right != left)
					{
						diagram.Add(new Point(x, right));
					}
				}
				result.Add(diagram);
			}
			return result;
		}
	}
}
namespace EC2.Calculation.FEM
{
	using Math = System.Math;
	public class LinearStaticCalculator
	{
		public const int PrecisionForNewton = 2;
		public const int PrecisionForMeter = 8;
		/// <summary>
		/// Adds one moment, shear and deflection diagram per load case, in LoadCases order. Each
		/// element is sampled at its characteristic points, the numberOfSection+1 even section
		/// points and the support edges inside it, all as fractions of its length, mapped to X from
		/// the start node's U.
		/// </summary>
		public BeamStaticData Calculate(int numberOfSection, LinearStaticCalculatorInputData inputData, IEnumerable<SupportRow> supports)
		{
			BeamStaticData beamStaticData = new BeamStaticData
			{
				BendingMomentDiagrams = new List<List<Point>>(inputData.LoadCases.Count),
				ShearForceDiagrams = new List<List<Point>>(inputData.LoadCases.Count),
				DeflectionDiagrams = new List<List<Point>>(inputData.LoadCases.Count)
			};
			// Built by repeated addition, so the last point is only about 1; numberOfSection 0
			// yields just 0.
			List<double> sectionPoints = new List<double>();
			double position = 0.0;
			double step = 1.0 / numberOfSection;
			int j;
			for (j = 0; j <= numberOfSection; j++)
			{
				sectionPoints.Add(position);
				position += step;
			}
			int index = 0;
			List<double> supportEdges = new List<double>();
			double halfWidth;
			if (supports != null)
			{
				// Both edges of every support are shifted left by half the first support's width;
				// the element scan below only moves forward, so the edges must ascend.
				halfWidth = supports.First<SupportRow>().Width / 2.0;
				foreach (SupportRow support in supports)
				{
					supportEdges.Add(support.LeftPoint.X - halfWidth);
					supportEdges.Add(support.RightPoint.X - halfWidth);
				}
			}
			foreach (LoadCase2D loadCase in inputData.LoadCases)
			{
				index = 0;
				List<Point> momentDiagram = new List<Point>();
				List<Point> shearDiagram = new List<Point>();
				List<Point> deflectionDiagram = new List<Point>();
				beamStaticData.BendingMomentDiagrams.Add(momentDiagram);
				beamStaticData.ShearForceDiagrams.Add(shearDiagram);
				beamStaticData.DeflectionDiagrams.Add(deflectionDiagram);
				SystemBeam2D discreateModel = inputData.DiscreateModel;
				// Solve precedes every element read, so the samples below belong to this case; the
				// one model is reused for all cases.
				SolverHelper.Solve(discreateModel, loadCase);
				foreach (LinearElementDesc element in discreateModel.LinearElements)
				{
					List<double> points = element.GetCharacteristicPoints(LinearElementDesc.PlotType.MomentDiagram, true);
					points.AddRange(sectionPoints);
					// Skips edges before this element's start; an edge exactly at the start
					// becomes relative 0.
					for (; index < supportEdges.Count && supportEdges[index] < discreateModel.Nodes[element.StartNodeIndex].U; index++)
					{
					}
					// The cursor carries on to the next element, so each edge is added to at most
					// one element per case.
					while (index < supportEdges.Count && supportEdges[index] < discreateModel.Nodes[element.EndNodeIndex].U)
					{
						double relativeEdge = (supportEdges[index] - discreateModel.Nodes[element.StartNodeIndex].U) / element.Length;
						points.Add(relativeEdge);
						index++;
					}
					points.Sort();
					IEnumerable<double> distinctPoints;
					distinctPoints = points.Distinct<double>();
					foreach (double point in distinctPoints)
					{
						double relative = point;
						double x = discreateModel.Nodes[element.StartNodeIndex].U + relative * element.Length;
						momentDiagram.Add(new Point
						{
							Y = Math.Round(element.BendingMoment(relative, true), 2),
							X = x
						});
						shearDiagram.Add(new Point
						{
							Y = Math.Round(element.ShearForce(relative, true), 2),
							X = x
						});
						deflectionDiagram.Add(new Point
						{
							Y = Math.Round(element.VerticalDisplacement(relative, true), 8),
							X = x
						});
					}
				}
			}
			return beamStaticData;
		}
	}
	public class LinearStaticCalculatorInputData
	{
		private List<LoadCase2D> loadCases;
		private SystemBeam2D discreateModel;
		public List<LoadCase2D> LoadCases
		{
			get
			{
				return this.loadCases;
			}
			set
			{
				this.loadCases = value;
			}
		}
		public SystemBeam2D DiscreateModel
		{
			get
			{
				return this.discreateModel;
			}
			set
			{
				this.discreateModel = value;
			}
		}
	}
}
namespace EC2.Calculation
{
	public class ListCutterCalculator
	{
		/// <summary>
		/// Keeps the first and last points and each other point not strictly inside the current
		/// interval; points and intervals must ascend. Example: intervals (1,2),(5,6) and X
		/// 0,1.5,3,5.5,7 keep 0, 3 and 7.
		/// </summary>
		public static List<Point> Calculate(List<Point> listIn, List<Tuple<double, double>> intervals)
		{
			List<Point> outList = new List<Point>();
			int intervalIndex = 0;
			for (int i = 0; i < listIn.Count; i++)
			{
				// The cursor stops at the last interval, so later points are tested against it and
				// kept.
				while (intervalIndex < intervals.Count - 1 && intervals[intervalIndex].Item2 < listIn[i].X)
				{
					intervalIndex++;
				}
				if (i == 0 || i == listIn.Count - 1)
				{
					outList.Add(listIn[i]);
				}
				else if (intervals.Count == 0 || !(intervals[intervalIndex].Item1 < listIn[i].X) || !(intervals[intervalIndex].Item2 > listIn[i].X))
				{
					outList.Add(listIn[i]);
				}
			}
			return outList;
		}
		/// <summary>
		/// Only supports whose Type is not 0 cut, all with half the first support's width. The end
		/// steps use the positive count for both lists, which holds when both share their X values,
		/// as EnvelopeCalculator builds them.
		/// </summary>
		public static Envelope Calculate(Envelope envelopeIn, IList<SupportRow> supports)
		{
			Envelope result = new Envelope();
			if (supports != null && supports.Count > 0)
			{
				List<Tuple<double, double>> list = new List<Tuple<double, double>>();
				double halfWidth = supports[0].Width / 2.0;
				foreach (SupportRow support in supports)
				{
					if (support.Type != 0)
					{
						list.Add(new Tuple<double, double>(support.LeftPoint.X - halfWidth, support.RightPoint.X - halfWidth));
					}
				}
				result.Positive = ListCutterCalculator.Calculate(envelopeIn.positive, list);
				result.Negative = ListCutterCalculator.Calculate(envelopeIn.negative, list);
				if (result.Positive.Count > 2 && result.Negative.Count > 2)
				{
					// Where the end support cuts, the end point takes its neighbour's Y, flat
					// between the first two points.
					if (Enumerable.First(supports).Type != 0)
					{
						result.Positive[0] = new Point(result.Positive[0].X, result.Positive[1].Y);
						result.Negative[0] = new Point(result.Negative[0].X, result.Negative[1].Y);
					}
					if (Enumerable.Last(supports).Type != 0)
					{
						int count = result.Positive.Count;
						result.Positive[count - 1] = new Point(result.Positive[count - 1].X, result.Positive[count - 2].Y);
						result.Negative[count - 1] = new Point(result.Negative[count - 1].X, result.Negative[count - 2].Y);
					}
				}
			}
			else
			{
				// The result shares the input's lists, not copies.
				result.Positive = envelopeIn.positive;
				result.Negative = envelopeIn.negative;
			}
			return result;
		}
	}
}
