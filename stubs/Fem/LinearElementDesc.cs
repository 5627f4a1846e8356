// Replacement for the maker's finite-element library (Fem.Lab): an Euler-Bernoulli beam element
// and the internal forces along it after SolverHelper.Solve. Positions are relative (0..1) when
// the flag is true, else lengths from the start node. Moments are positive when sagging, shear is
// dM/dx, the displacement is positive downward.
using System;
using System.Collections.Generic;

namespace Fem.Lab
{
	public class LinearElementDesc
	{
		public enum PlotType
		{
			MomentDiagram,
			ShearDiagram,
			DisplacementDiagram
		}

		private readonly SystemBeam2D model;
		// Results of the last solve: end displacements v1, t1, v2, t2 and the uniform load.
		internal double v1, t1, v2, t2, q;

		internal LinearElementDesc(SystemBeam2D model, int start, int end)
		{
			this.model = model;
			StartNodeIndex = start;
			EndNodeIndex = end;
		}

		public int StartNodeIndex { get; private set; }
		public int EndNodeIndex { get; private set; }

		public double Length
		{
			get { return model.Nodes[EndNodeIndex].U - model.Nodes[StartNodeIndex].U; }
		}

		/// <summary>The ends and, for the moment diagram, the point of zero shear inside the element.</summary>
		public List<double> GetCharacteristicPoints(PlotType type, bool relative)
		{
			List<double> points = new List<double> { 0d };
			if (type == PlotType.MomentDiagram && q != 0d)
			{
				double x = ShearForce(0d, true) / q;
				if (x > 0d && x < Length)
				{
					points.Add(x / Length);
				}
			}
			points.Add(1d);
			if (!relative)
			{
				for (int i = 0; i < points.Count; i++)
				{
					points[i] *= Length;
				}
			}
			return points;
		}

		public double VerticalDisplacement(double position, bool relative)
		{
			double L = Length, x = relative ? position * L : position, s = x / L;
			double homogeneous = (1 - 3 * s * s + 2 * s * s * s) * v1 + L * (s - 2 * s * s + s * s * s) * t1
				+ (3 * s * s - 2 * s * s * s) * v2 + L * (s * s * s - s * s) * t2;
			return homogeneous + q * x * x * (L - x) * (L - x) / (24 * model.E * model.I);
		}

		/// <summary>M = -EI v''.</summary>
		public double BendingMoment(double position, bool relative)
		{
			double L = Length, x = relative ? position * L : position, s = x / L;
			double curvature = (-6 + 12 * s) / (L * L) * v1 + (-4 + 6 * s) / L * t1
				+ (6 - 12 * s) / (L * L) * v2 + (-2 + 6 * s) / L * t2;
			return -model.E * model.I * curvature - q * (2 * L * L - 12 * L * x + 12 * x * x) / 24;
		}

		/// <summary>V = dM/dx = -EI v'''.</summary>
		public double ShearForce(double position, bool relative)
		{
			double L = Length, x = relative ? position * L : position;
			double third = 12 / (L * L * L) * (v1 - v2) + 6 / (L * L) * (t1 + t2);
			return -model.E * model.I * third - q * (24 * x - 12 * L) / 24;
		}
	}
}
