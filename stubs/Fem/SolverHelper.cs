// Replacement for the maker's finite-element library (Fem.Lab): the linear static solve of a
// SystemBeam2D under one LoadCase2D. Three degrees of freedom per node (U, V, rotation), stiffness
// assembled from the elements, restraints from UV.Displacements, dense Gauss elimination. The
// results are kept in the elements until the next solve.
using System;

namespace Fem.Lab
{
	public static class SolverHelper
	{
		public static void Solve(SystemBeam2D model, LoadCase2D loadCase)
		{
			int n = model.Nodes.Count * 3;
			double[,] k = new double[n, n];
			double[] f = new double[n];
			double ea = model.E * model.A, ei = model.E * model.I;

			for (int e = 0; e < model.LinearElements.Count; e++)
			{
				LinearElementDesc element = model.LinearElements[e];
				double L = element.Length;
				int[] dof = { 3 * element.StartNodeIndex, 3 * element.StartNodeIndex + 1, 3 * element.StartNodeIndex + 2,
					3 * element.EndNodeIndex, 3 * element.EndNodeIndex + 1, 3 * element.EndNodeIndex + 2 };
				double a = ea / L, b = ei / (L * L * L);
				double[,] ke =
				{
					{ a, 0, 0, -a, 0, 0 },
					{ 0, 12 * b, 6 * L * b, 0, -12 * b, 6 * L * b },
					{ 0, 6 * L * b, 4 * L * L * b, 0, -6 * L * b, 2 * L * L * b },
					{ -a, 0, 0, a, 0, 0 },
					{ 0, -12 * b, -6 * L * b, 0, 12 * b, -6 * L * b },
					{ 0, 6 * L * b, 2 * L * L * b, 0, -6 * L * b, 4 * L * L * b }
				};
				for (int i = 0; i < 6; i++)
				{
					for (int j = 0; j < 6; j++)
					{
						k[dof[i], dof[j]] += ke[i, j];
					}
				}

				UV load;
				element.q = 0d;
				if (loadCase.ElementContinuesLoad.TryGetValue(e, out load))
				{
					element.q = load.V;
					f[dof[0]] += load.U * L / 2;
					f[dof[3]] += load.U * L / 2;
					f[dof[1]] += load.V * L / 2;
					f[dof[2]] += load.V * L * L / 12;
					f[dof[4]] += load.V * L / 2;
					f[dof[5]] -= load.V * L * L / 12;
				}
			}

			foreach (var nodal in loadCase.NodalConcentratesLoads)
			{
				f[3 * nodal.Key] += nodal.Value.U;
				f[3 * nodal.Key + 1] += nodal.Value.V;
				f[3 * nodal.Key + 2] += nodal.Value.M;
			}

			// Restraints. Without any restraint along the beam the axial rigid-body motion is held
			// at the first node; the beam carries no axial load from its callers.
			bool axialHeld = false;
			for (int i = 0; i < model.Nodes.Count; i++)
			{
				UV.DisplacementLimitation limitation = model.Nodes[i].Displacements;
				if (limitation == null)
				{
					continue;
				}
				axialHeld |= limitation.u1.HasValue;
				Restrain(k, f, 3 * i, limitation.u1);
				Restrain(k, f, 3 * i + 1, limitation.u2);
				Restrain(k, f, 3 * i + 2, limitation.u3);
			}
			if (!axialHeld)
			{
				Restrain(k, f, 0, 0d);
			}

			double[] d = GaussElimination(k, f);

			foreach (LinearElementDesc element in model.LinearElements)
			{
				element.v1 = d[3 * element.StartNodeIndex + 1];
				element.t1 = d[3 * element.StartNodeIndex + 2];
				element.v2 = d[3 * element.EndNodeIndex + 1];
				element.t2 = d[3 * element.EndNodeIndex + 2];
			}
		}

		private static void Restrain(double[,] k, double[] f, int dof, double? value)
		{
			if (!value.HasValue)
			{
				return;
			}
			int n = f.Length;
			for (int i = 0; i < n; i++)
			{
				f[i] -= k[i, dof] * value.Value;
				k[i, dof] = 0d;
				k[dof, i] = 0d;
			}
			k[dof, dof] = 1d;
			f[dof] = value.Value;
		}

		private static double[] GaussElimination(double[,] k, double[] f)
		{
			int n = f.Length;
			double scale = 0d;
			for (int i = 0; i < n; i++)
			{
				scale = Math.Max(scale, Math.Abs(k[i, i]));
			}
			for (int c = 0; c < n; c++)
			{
				int pivot = c;
				for (int r = c + 1; r < n; r++)
				{
					if (Math.Abs(k[r, c]) > Math.Abs(k[pivot, c]))
					{
						pivot = r;
					}
				}
				// A zero pivot means the beam can move freely: too few supports.
				if (Math.Abs(k[pivot, c]) <= scale * 1e-13)
				{
					throw new InvalidOperationException("The beam is not supported enough to be solved.");
				}
				if (pivot != c)
				{
					for (int j = 0; j < n; j++)
					{
						double t = k[c, j]; k[c, j] = k[pivot, j]; k[pivot, j] = t;
					}
					double tf = f[c]; f[c] = f[pivot]; f[pivot] = tf;
				}
				for (int r = c + 1; r < n; r++)
				{
					double factor = k[r, c] / k[c, c];
					if (factor == 0d)
					{
						continue;
					}
					for (int j = c; j < n; j++)
					{
						k[r, j] -= factor * k[c, j];
					}
					f[r] -= factor * f[c];
				}
			}
			double[] d = new double[n];
			for (int r = n - 1; r >= 0; r--)
			{
				double sum = f[r];
				for (int j = r + 1; j < n; j++)
				{
					sum -= k[r, j] * d[j];
				}
				d[r] = sum / k[r, r];
			}
			return d;
		}
	}
}
