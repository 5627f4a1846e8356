// Replacement for ClipperLib (Clipper 6 API) with the members EC2 calls: polygon clipping and
// offsetting on integer points, handed on to Clipper2.
using System.Collections.Generic;
using Clipper2Lib;

namespace ClipperLib
{
	public struct IntPoint
	{
		public long X;
		public long Y;

		public IntPoint(long x, long y)
		{
			X = x;
			Y = y;
		}

		public IntPoint(double x, double y)
		{
			X = (long)x;
			Y = (long)y;
		}
	}

	public enum PolyType { ptSubject, ptClip }
	public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor }
	public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative }
	public enum JoinType { jtSquare, jtRound, jtMiter }
	public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound }

	public class Clipper
	{
		private readonly Clipper64 clipper = new Clipper64();

		public bool AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
		{
			Paths64 converted = Convert.ToPaths(paths);
			// An open clip path is added here as a closed clip, whereas Clipper 6 throws for it.
			if (polyType == PolyType.ptClip)
			{
				clipper.AddClip(converted);
			}
			else if (closed)
			{
				clipper.AddSubject(converted);
			}
			else
			{
				clipper.AddOpenSubject(converted);
			}
			// Always true, whereas Clipper 6 returns false when no path had enough points.
			return true;
		}

		/// <summary>Clipper2 takes one fill rule for both sets: the subject's is used.</summary>
		public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType, PolyFillType clipFillType)
		{
			Paths64 result = new Paths64();
			// Open subject results are dropped here, whereas Clipper 6 throws unless given a
			// PolyTree.
			bool done = clipper.Execute(Convert.ToClipType(clipType), Convert.ToFillRule(subjFillType), result);
			solution.Clear();
			solution.AddRange(Convert.FromPaths(result));
			return done;
		}
	}

	public class ClipperOffset
	{
		private readonly Clipper2Lib.ClipperOffset offset;

		public ClipperOffset(double miterLimit = 2.0, double arcTolerance = 0.25)
		{
			offset = new Clipper2Lib.ClipperOffset(miterLimit, arcTolerance);
		}

		public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType)
		{
			offset.AddPath(Convert.ToPath(path), Convert.ToJoinType(joinType), Convert.ToEndType(endType));
		}

		public void Execute(ref List<List<IntPoint>> solution, double delta)
		{
			Paths64 result = new Paths64();
			offset.Execute(delta, result);
			solution = Convert.FromPaths(result);
		}
	}

	internal static class Convert
	{
		internal static Path64 ToPath(List<IntPoint> path)
		{
			Path64 result = new Path64(path.Count);
			foreach (IntPoint point in path)
			{
				result.Add(new Point64(point.X, point.Y));
			}
			return result;
		}

		internal static Paths64 ToPaths(List<List<IntPoint>> paths)
		{
			Paths64 result = new Paths64(paths.Count);
			foreach (List<IntPoint> path in paths)
			{
				result.Add(ToPath(path));
			}
			return result;
		}

		internal static List<List<IntPoint>> FromPaths(Paths64 paths)
		{
			List<List<IntPoint>> result = new List<List<IntPoint>>(paths.Count);
			foreach (Path64 path in paths)
			{
				List<IntPoint> points = new List<IntPoint>(path.Count);
				foreach (Point64 point in path)
				{
					points.Add(new IntPoint(point.X, point.Y));
				}
				result.Add(points);
			}
			return result;
		}

		internal static Clipper2Lib.ClipType ToClipType(ClipType type)
		{
			switch (type)
			{
				case ClipType.ctUnion: return Clipper2Lib.ClipType.Union;
				case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
				case ClipType.ctXor: return Clipper2Lib.ClipType.Xor;
				default: return Clipper2Lib.ClipType.Intersection;
			}
		}

		internal static FillRule ToFillRule(PolyFillType type)
		{
			switch (type)
			{
				case PolyFillType.pftNonZero: return FillRule.NonZero;
				case PolyFillType.pftPositive: return FillRule.Positive;
				case PolyFillType.pftNegative: return FillRule.Negative;
				default: return FillRule.EvenOdd;
			}
		}

		internal static Clipper2Lib.JoinType ToJoinType(JoinType type)
		{
			switch (type)
			{
				case JoinType.jtRound: return Clipper2Lib.JoinType.Round;
				case JoinType.jtMiter: return Clipper2Lib.JoinType.Miter;
				default: return Clipper2Lib.JoinType.Square;
			}
		}

		internal static Clipper2Lib.EndType ToEndType(EndType type)
		{
			switch (type)
			{
				case EndType.etClosedLine: return Clipper2Lib.EndType.Joined;
				case EndType.etOpenButt: return Clipper2Lib.EndType.Butt;
				case EndType.etOpenSquare: return Clipper2Lib.EndType.Square;
				case EndType.etOpenRound: return Clipper2Lib.EndType.Round;
				default: return Clipper2Lib.EndType.Polygon;
			}
		}
	}
}
