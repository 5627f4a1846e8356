// Replacement for the maker's finite-element library (Fem.Lab), written from EC2's callers: the
// model classes of a 2-D beam (nodes, restraints, loads, elements). Loads act in the V direction
// (positive downward, as EC2 enters gravity loads), displacements follow the same axes.
using System.Collections.Generic;

namespace Fem.Lab
{
	/// <summary>A node coordinate or a load/displacement pair in the U (along the beam) and V (across) directions.</summary>
	public class UV
	{
		/// <summary>Prescribed values of a node's displacements; null leaves that one free.</summary>
		public class DisplacementLimitation
		{
			/// <summary>Displacement along the beam.</summary>
			public double? u1;
			/// <summary>Displacement across the beam.</summary>
			public double? u2;
			/// <summary>Rotation.</summary>
			public double? u3;
		}

		public UV(double u, double v)
		{
			U = u;
			V = v;
		}

		public double U { get; set; }
		public double V { get; set; }

		/// <summary>Restraints of the node; null for a free node.</summary>
		public DisplacementLimitation Displacements { get; set; }
	}

	/// <summary>A nodal load: forces in U and V and a moment.</summary>
	public class ConcentrateLoad
	{
		public ConcentrateLoad(double u, double v, double m)
		{
			U = u;
			V = v;
			M = m;
		}

		public double U { get; set; }
		public double V { get; set; }
		public double M { get; set; }
	}

	/// <summary>One load case: uniform loads per element index and concentrated loads per node index.</summary>
	public class LoadCase2D
	{
		public LoadCase2D()
		{
			ElementContinuesLoad = new Dictionary<int, UV>();
			NodalConcentratesLoads = new Dictionary<int, ConcentrateLoad>();
		}

		public Dictionary<int, UV> ElementContinuesLoad { get; private set; }
		public Dictionary<int, ConcentrateLoad> NodalConcentratesLoads { get; private set; }
	}

	/// <summary>A straight beam through the nodes (in the order given), one element between each two neighbours.</summary>
	public class SystemBeam2D
	{
		public SystemBeam2D(List<UV> nodes, double youngModulus, double area, double inertia)
		{
			Nodes = nodes;
			E = youngModulus;
			A = area;
			I = inertia;
			LinearElements = new List<LinearElementDesc>();
			for (int i = 0; i < nodes.Count - 1; i++)
			{
				LinearElements.Add(new LinearElementDesc(this, i, i + 1));
			}
		}

		public List<UV> Nodes { get; private set; }
		public List<LinearElementDesc> LinearElements { get; private set; }
		public double E { get; private set; }
		public double A { get; private set; }
		public double I { get; private set; }
	}
}
