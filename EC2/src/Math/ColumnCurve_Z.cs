/*
 * Models a function of position along a member that has at most one break point X, with a
 * quadratic or linear piece on each side, and uses it for bending moment and shear curves. The
 * constructors fill the coefficients from a ColumnCase and its load scheme, or from given end and
 * middle values. Any coefficient left NaN marks a missing term. The Type property classifies the
 * curve from which coefficients are NaN, and every evaluation, extremum, root and sampling method
 * switches on that type, so the NaN pattern must stay consistent. Differentiate rewrites the
 * coefficients in place into the derivative, which changes Type.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BraveRex.Data;
using EC2.Data;
using BraveRex.Controls.Viewers;
using System.Runtime.CompilerServices;



namespace EC2.Math
{
	/// <summary>
	/// Trida popisujici interval obecne lomene funkce (max 2 teleskopy,
	/// tj. navzajem spojite i zvlastni usecky a paraboly).
	/// </summary>
	public partial class ColumnCurve_Z
	{

		// konstanty
		private const double Precision = 1e-5;

		// velicny teleskopu
		public double a;
		/// <summary>
		/// b1 and c1 are the linear and constant terms left of X, and b2 and c2 those right of X;
		/// the quadratic term a is shared by both sides.
		/// </summary>
		public double b1, b2;
		public double c1, c2;
		/// <summary>
		/// Position of the break that separates the two sections; the parameterless constructor
		/// leaves it at 0.
		/// </summary>
		public double X;


		/// <summary>
		/// Leaves every coefficient NaN, so Type reports Unknown until a caller assigns a, b1 and
		/// c1 directly, as CalculateSolutions does to build one-sided parabolas.
		/// </summary>
		public ColumnCurve_Z()
		{
			a = b1 = b2 = c1 = c2 = double.NaN;
		}

		// Constructor hook left by the obfuscator; it does nothing.
		static void Initialize(object instance) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColumnCurve_Z(ColumnCase columnCase, double mfA, double mfC)
		{
			double moment_a, moment_c, moment_slope, alpha, beta;
			double parabola_moment, fixed_moment_a, fixed_moment_c, pinned_moment;
			double combined_moment_a, combined_moment_c, combined_pinned_moment;

			Initialize(this);
			// Coefficients a scheme does not set stay NaN, so a scheme missing from the switch
			// below gives an Unknown curve.
			a = b1 = b2 = c1 = c2 = double.NaN;

			X = (double)columnCase.Offset;
			GetEffectiveScheme(columnCase);

			moment_a = (double)columnCase.Ma_z;
			moment_c = (double)columnCase.Mc_z;
			// Slope of the straight line joining the end moments; a zero GeomLength gives an
			// infinite or NaN slope, since double division does not throw.
			moment_slope = (moment_c - moment_a) / (double)columnCase.GeomLength;
			// alpha and beta split the length at the load point, e.g. Offset 1 on GeomLength 4
			// gives alpha 0.25 and beta 0.75.
			alpha = (double)columnCase.Offset / (double)columnCase.GeomLength;
			beta = 1 - alpha;

			switch (columnCase.Scheme)
			{
			// With a = −Q/2 and b1 = Q·L/2 + slope, the parabola is the load moment Q·x·(L−x)/2
			// added to the end-moment line; for Q 2, L 4 and zero end moments it peaks at x 2 with
			// 4, i.e. Q·L²/8.
			case ReinforcementScheme.UniformSupportedSupported:
				a = -0.5 * (double)columnCase.Q;
				b1 = -a * (double)columnCase.GeomLength + moment_slope;
				c1 = moment_a;
				break;

			// Two lines meeting at Offset: b1 and b2 differ by exactly P, and c2 adds P·Offset so
			// both lines give the same value at the load point. For P 10, L 4, Offset 1 and no end
			// moments, b1 is 7.5, b2 is −2.5 and the peak at x 1 is 7.5.
			case ReinforcementScheme.PointSupportedSupported:
				b1 = (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength) + moment_slope;
				c1 = mfA * (double)columnCase.Ma_z;
				b2 = -(double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength + moment_slope;
				c2 = (double)columnCase.P * (double)columnCase.Offset + mfA * (double)columnCase.Ma_z;
				break;

			// Sum of the uniform and point cases: both slopes carry the −a·L term from Q plus the
			// split of P, and the shared a bends both sections.
			case ReinforcementScheme.CombinedSupportedSupported:
				a = -0.5 * (double)columnCase.Q;
				b1 = -a * (double)columnCase.GeomLength + (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength) + moment_slope;
				c1 = mfA * (double)columnCase.Ma_z;
				b2 = -a * (double)columnCase.GeomLength - (double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength + moment_slope;
				c2 = (double)columnCase.P * (double)columnCase.Offset + mfA * (double)columnCase.Ma_z;
				break;

			case ReinforcementScheme.UniformFixedFixed:
				a = -0.5 * (double)columnCase.Q;
				// parabola_moment equals −Q·L²/12; the start value is scaled by mfA, and the slope
				// term carries the difference between the mfC and mfA scalings across the length.
				parabola_moment = a * (double)columnCase.GeomLength * (double)columnCase.GeomLength / 6;
				b1 = -a * (double)columnCase.GeomLength + parabola_moment * (mfC - mfA) / (double)columnCase.GeomLength;
				c1 = mfA * parabola_moment;
				break;

			case ReinforcementScheme.PointFixedFixed:
				// Fixed-end moments P·L·α·β² and P·L·α²·β, negated and scaled by mfA and mfC.
				// Their difference over the length tilts both lines equally, so the jump in slope
				// stays P.
				fixed_moment_a = -mfA * (double)columnCase.P * (double)columnCase.GeomLength * alpha * beta * beta;
				fixed_moment_c = -mfC * (double)columnCase.P * (double)columnCase.GeomLength * alpha * alpha * beta;
				b1 = (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength) + (fixed_moment_c - fixed_moment_a) / (double)columnCase.GeomLength;
				c1 = fixed_moment_a;
				b2 = -(double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength + (fixed_moment_c - fixed_moment_a) / (double)columnCase.GeomLength;
				c2 = (double)columnCase.P * (double)columnCase.Offset + fixed_moment_a;
				break;

			case ReinforcementScheme.CombinedFixedFixed:
				a = -0.5 * (double)columnCase.Q;
				// The uniform part enters as −a·L/6 inside the bracket, so combined_moment_a is
				// −mfA·(P·L·α·β² + Q·L²/12), and likewise at the other end with mfC.
				combined_moment_a = -mfA * (double)columnCase.GeomLength * ((double)columnCase.P * alpha * beta * beta - a * (double)columnCase.GeomLength / 6);
				combined_moment_c = -mfC * (double)columnCase.GeomLength * ((double)columnCase.P * alpha * alpha * beta - a * (double)columnCase.GeomLength / 6);
				b1 = -a * (double)columnCase.GeomLength + (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength) + (combined_moment_c - combined_moment_a) / (double)columnCase.GeomLength;
				c1 = combined_moment_a;
				b2 = -a * (double)columnCase.GeomLength - (double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength + (combined_moment_c - combined_moment_a) / (double)columnCase.GeomLength;
				c2 = (double)columnCase.P * (double)columnCase.Offset + combined_moment_a;
				break;

			case ReinforcementScheme.UniformSupportedPinned:
				a = -0.5 * (double)columnCase.Q;
				// c1 = mfA·a·L²/4, i.e. −mfA·Q·L²/8 at the start; the −c1/L term in b1 brings the
				// value at x = L back to zero.
				c1 = mfA * a * (double)columnCase.GeomLength * (double)columnCase.GeomLength / 4;
				b1 = -a * (double)columnCase.GeomLength - c1 / (double)columnCase.GeomLength;
				break;

			case ReinforcementScheme.PointSupportedPinned:
				// pinned_moment is −mfA·P·L·α·β·(1−α/2) at the start; subtracting pinned_moment/L
				// from both slopes makes the right line reach zero at x = L.
				pinned_moment = -mfA * (double)columnCase.P * (double)columnCase.GeomLength * alpha * beta * (1 - alpha / 2);
				b1 = (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength) - pinned_moment / (double)columnCase.GeomLength;
				c1 = pinned_moment;
				b2 = -(double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength - pinned_moment / (double)columnCase.GeomLength;
				c2 = (double)columnCase.P * (double)columnCase.Offset + pinned_moment;
				break;

			case ReinforcementScheme.CombinedSupportedPinned:
				a = -0.5 * (double)columnCase.Q;
				// The uniform part enters as −a·L/4 inside the bracket, giving
				// −mfA·(P·L·α·β·(1−α/2) + Q·L²/8).
				combined_pinned_moment = -mfA * (double)columnCase.GeomLength * ((double)columnCase.P * alpha * beta * (1 - alpha / 2) - a * (double)columnCase.GeomLength / 4);
				b1 = -a * (double)columnCase.GeomLength + (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength) - combined_pinned_moment / (double)columnCase.GeomLength;
				c1 = combined_pinned_moment;
				b2 = -a * (double)columnCase.GeomLength - (double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength - combined_pinned_moment / (double)columnCase.GeomLength;
				c2 = (double)columnCase.P * (double)columnCase.Offset + combined_pinned_moment;
				X = (double)columnCase.Offset;
				break;

			case ReinforcementScheme.UniformPinnedPinned:
				a = -0.5 * (double)columnCase.Q;
				// Zero end moments: the parabola Q·x·(L−x)/2 with c1 at 0.
				b1 = -a * (double)columnCase.GeomLength;
				c1 = 0;
				break;

			case ReinforcementScheme.PointPinnedPinned:
				// Zero end moments: the lines start at 0, meet at P·α·β·L under the load and
				// return to 0 at L.
				b1 = (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength);
				c1 = 0;
				b2 = -(double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength;
				c2 = (double)columnCase.P * (double)columnCase.Offset;
				break;

			case ReinforcementScheme.CombinedPinnedPinned:
				a = -0.5 * (double)columnCase.Q;
				b1 = -a * (double)columnCase.GeomLength + (double)columnCase.P * (1 - (double)columnCase.Offset / (double)columnCase.GeomLength);
				c1 = 0;
				b2 = -a * (double)columnCase.GeomLength - (double)columnCase.P * (double)columnCase.Offset / (double)columnCase.GeomLength;
				c2 = (double)columnCase.P * (double)columnCase.Offset;
				break;
			}
		}


        // pr. pole, FEM veliciny uvnitr nosniku
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColumnCurve_Z(ReinforcementScheme scheme, double length, double offset, double MA, double MB, double MC, double mfA, double mfC)
        {
            Initialize(this);
            a = b1 = b2 = c1 = c2 = double.NaN;
            X = offset;

            // When all three moments are within Precision of zero, the constructor returns with
            // every coefficient NaN, which gives an Unknown curve.
            if (System.Math.Abs(MA) < Precision && System.Math.Abs(MB) < Precision && System.Math.Abs(MC) < Precision)
                return;

            // Schemes other than the two user-defined ones leave the coefficients NaN.
            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                    // parabola prochazejici body MA, MB (v polovine delky) a MC
                    a = (2.0 * MC - 4.0 * MB + 2.0 * MA) / (length * length);
                    // Checked at x = 0, L/2 and L, these coefficients give MA, MB and MC.
                    b1 = (-1.0 * MC + 4.0 * MB - 3.0 * MA) / length;
                    c1 = MA;
                    // Rescales the end values while keeping the curvature a. The curve becomes
                    // a·x² + (a·L·(mfA−1) + mfA·b1)·x + mfA·MA, which gives mfA·MA at x 0 and
                    // mfA·MC at x L.
                    b1 = a * length * (mfA - 1) + mfA * b1;
                    c1 = mfA * c1;
                    break;

                case ReinforcementScheme.PointUserDefined:
                    // Two lines through (0, MA), (offset, MB) and (length, MC); an offset of 0, or
                    // one equal to length, divides by zero.
                    b1 = (MB - MA) / offset;
                    c1 = MA;
                    b2 = (MC - MB) / (length - offset);
                    c2 = MB - b2 * offset;
                    // Each segment is shifted vertically, so the left one starts at mfA·MA and the
                    // right one ends at mfC·MC. With factors other than 1, the two lines no longer
                    // meet at offset.
                    c1 += (mfA - 1) * MA;
                    c2 += (mfC - 1) * MC;
                    break;
            }
        }

        
        // vnitrni sily na 2 prutech
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColumnCurve_Z(ReinforcementScheme scheme, double length, double offset, double VA, double VC)
        {
            Initialize(this);
            a = b1 = b2 = c1 = c2 = double.NaN;
            X = offset;

            // Both shears within Precision of zero leave an Unknown curve.
            if (System.Math.Abs(VA) < Precision && System.Math.Abs(VC) < Precision)
                return;

            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                    // Straight line from VA at 0 to VC at length.
                    b1 = (VC - VA) / length;
                    c1 = VA;
                    break;
                case ReinforcementScheme.PointUserDefined:
                    // Only c1 and c2 are set, so Type reports Terrace: VA left of offset and VC
                    // right of it.
                    c1 = VA;
                    c2 = VC;
                    break;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReinforcementScheme GetEffectiveScheme(ColumnCase columnCase)
        {
            // With ConsiderSelfWeight, the point schemes other than PointPinnedPinned map to
            // CombinedFixedFixed and PointPinnedPinned maps to CombinedPinnedPinned. Every other
            // scheme, and any scheme without self weight, comes back unchanged.
            if (!columnCase.ConsiderSelfWeight)
                return columnCase.Scheme;

            switch (columnCase.Scheme)
            {
                case ReinforcementScheme.PointSupportedSupported:
                case ReinforcementScheme.PointFixedFixed:
                case ReinforcementScheme.PointSupportedPinned:
                case ReinforcementScheme.PointUserDefined:
                    return ReinforcementScheme.CombinedFixedFixed;
                case ReinforcementScheme.PointPinnedPinned:
                    return ReinforcementScheme.CombinedPinnedPinned;
                default:
                    return columnCase.Scheme;
            }
        }



        public ColumnCurveType Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The shape follows only from which coefficients are NaN. A set a means Parabola
                // or TwoParabolas; b1 NaN with both c values set means Terrace; b1 and c1 set mean
                // Line or two lines. Any other mix is Unknown.
                bool a_is_nan = double.IsNaN(a);
                bool b1_is_nan = double.IsNaN(b1);
                bool b2_is_nan = double.IsNaN(b2);
                bool c1_is_nan = double.IsNaN(c1);
                bool c2_is_nan = double.IsNaN(c2);

                if (!a_is_nan)
                {
                    if (b1_is_nan || c1_is_nan)
                        return ColumnCurveType.Unknown;
                    if (b2_is_nan && c2_is_nan)
                        return ColumnCurveType.Parabola;
                    if (!b2_is_nan && !c2_is_nan)
                        return ColumnCurveType.TwoParabolas;
                    return ColumnCurveType.Unknown;
                }

                if (b1_is_nan)
                {
                    if (b2_is_nan && !c1_is_nan && !c2_is_nan)
                        return ColumnCurveType.Terrace;
                    return ColumnCurveType.Unknown;
                }

                if (c1_is_nan)
                    return ColumnCurveType.Unknown;

                if (b2_is_nan && c2_is_nan)
                    return ColumnCurveType.Line;
                if (b2_is_nan || c2_is_nan)
                    return ColumnCurveType.Unknown;

                // dve usecky do tvaru Z
                if (System.Math.Abs(b1 - b2) < Precision)
                    return ColumnCurveType.TwoLinesZ;

                // Slopes that differ by more than Precision meet in a kink, e.g. 7.5 and −2.5 from
                // a point load.
                return ColumnCurveType.TwoLinesV;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? HasBreak(ColumnCurveType type)
        {
            // Null for Unknown means the shape cannot be sampled; CalculateValues stops on it.
            switch (type)
            {
                case ColumnCurveType.Parabola:
                case ColumnCurveType.Line:
                    return false;
                case ColumnCurveType.TwoParabolas:
                case ColumnCurveType.TwoLinesV:
                case ColumnCurveType.TwoLinesZ:
                case ColumnCurveType.Terrace:
                    return true;
                default:
                    return null;
            }
        }


        // tato metoda prevrati funkci na derivaci
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Differentiate()
        {
            // Each case moves Type down one shape. A Parabola becomes a Line of slope 2a, two
            // lines become a Terrace of their slopes, and TwoParabolas become TwoLinesZ because
            // both new slopes equal 2a. Terrace and Unknown return false unchanged.
            switch (Type)
            {
                case ColumnCurveType.Line:
                    // The derivative of b1*x + c1 is the constant b1, kept in c1 with a zero
                    // slope so that Type still reports Line.
                    c1 = b1;
                    a = b2 = double.NaN;
                    b1 = 0;
                    break;

                case ColumnCurveType.Parabola:
                    c1 = b1;
                    b1 = 2 * a;
                    a = double.NaN;
                    break;

                case ColumnCurveType.TwoLinesZ:
                case ColumnCurveType.TwoLinesV:
                    c1 = b1;
                    c2 = b2;
                    a = b1 = b2 = double.NaN;
                    break;

                case ColumnCurveType.TwoParabolas:
                    c1 = b1;
                    c2 = b2;
                    b1 = b2 = 2 * a;
                    a = double.NaN;
                    break;

                default:
                    return false;
            }

            return true;
        }



        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d CalculateExtendedMinMax(double x, double ext = 0.0)
        {
            // Searches the whole real line, so the extremum used is not clipped to any range.
            return CalculateExtendedMinMax(x, Interval1d.MakeInfinite(), ext);
        }



        
        
        // zjisti extremni hodnoty funkce v okoli bodu x (velikosti ext) v intervalu range
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d CalculateExtendedMinMax(double x, Interval1d range, double ext = 0.0)
        {
            ColumnCurveType type;
            System.Nullable<bool> is_minimum;
            double extreme_value, other_value;
            Point extremum, left_extremum, right_extremum;
            Interval1d neighbourhood, left_neighbourhood, right_neighbourhood, break_neighbourhood;
            ColumnCurve curve1, curve2;
            double shift, x_upper, x_lower;
            bool in_left, in_right;

            // With no neighbourhood, the result is the value at x taken together with 0 in one
            // Interval1d.
            if (ext < Precision)
                return new Interval1d(CalculateValue(x, DiscontinuitySide.Left), 0.0, true);

            type = Type;
            is_minimum = IsMinimum(type);
            // The same fallback applies to shapes without a single minimum or maximum: Line,
            // Terrace, TwoLinesZ, Unknown, a parabola with |a| ≤ Precision, or a TwoLinesV whose
            // slopes do not change sign.
            if (!is_minimum.HasValue)
                return new Interval1d(CalculateValue(x, DiscontinuitySide.Left), 0.0, true);

            extreme_value = 0;
            other_value = 0;

            switch (type)
            {
                case ColumnCurveType.Parabola:
                case ColumnCurveType.TwoLinesV:
                    extremum = CalculateExtremum(range);
                    neighbourhood = new Interval1d(extremum.X - ext, extremum.X + ext, true);
                    // shift points away from the extremum, so x+shift is the farther sample and
                    // x−shift the nearer one. For the parabola x² at x 3 with ext 1, the samples
                    // are 16 at x 4 and 4 at x 2.
                    shift = ext * System.Math.Sign(x - extremum.X);
                    other_value = CalculateValue(type, range.ToRange(x + shift), DiscontinuitySide.Left);
                    // Within ext of the extremum, the extremum itself is the nearest reachable
                    // value.
                    if (neighbourhood.Contains(x))
                        extreme_value = extremum.Y;
                    else
                        extreme_value = CalculateValue(type, x - shift, DiscontinuitySide.Left);
                    break;

                case ColumnCurveType.TwoParabolas:
                    // Each side is treated as its own parabola sharing a, so that both vertices
                    // can be found.
                    curve1 = new ColumnCurve();
                    curve1.a = a;
                    curve1.b1 = b1;
                    curve1.c1 = c1;
                    curve2 = new ColumnCurve();
                    curve2.a = a;
                    curve2.b1 = b2;
                    curve2.c1 = c2;

                    left_extremum = curve1.CalculateExtremum(Interval1d.MakeInfinite());
                    // The left vertex is combined through the * operator with the half-line up to
                    // X; only a result that is not IsNull is widened by ext.
                    left_neighbourhood = new Interval1d(left_extremum.X) * new Interval1d(double.NegativeInfinity, X, true);
                    if (!left_neighbourhood.IsNull)
                        left_neighbourhood.Enlarge(ext);

                    right_extremum = curve2.CalculateExtremum(Interval1d.MakeInfinite());
                    right_neighbourhood = new Interval1d(right_extremum.X) * new Interval1d(X, double.PositiveInfinity, true);
                    if (!right_neighbourhood.IsNull)
                        right_neighbourhood.Enlarge(ext);

                    shift = ext * System.Math.Sign(x - (x < X ? left_extremum.X : right_extremum.X));
                    break_neighbourhood = new Interval1d(X);
                    // The break gets its own neighbourhood only when the slopes 2aX+b1 and 2aX+b2
                    // have opposite signs. A zero slope gives a sign difference of 1 and does not
                    // count.
                    if (System.Math.Abs(System.Math.Sign(2 * a * X + b1) - System.Math.Sign(2 * a * X + b2)) > 1.5)
                        break_neighbourhood.Enlarge(ext);

                    x_upper = range.ToRange(x + shift);
                    x_lower = range.ToRange(x - shift);

                    if (!left_neighbourhood.IsNull && !right_neighbourhood.IsNull && break_neighbourhood.Contains(x))
                        other_value = CalculateValue(type, X, DiscontinuitySide.Left);
                    else
                        other_value = CalculateValue(type, x_upper, DiscontinuitySide.Left);

                    in_left = left_neighbourhood.Contains(x);
                    in_right = right_neighbourhood.Contains(x);
                    // If x is near both vertices, the closer one wins.
                    if (in_left && in_right)
                    {
                        in_left = System.Math.Abs(x - left_extremum.X) < System.Math.Abs(x - right_extremum.X);
                        in_right = !in_left;
                    }

                    if (in_left)
                        extreme_value = left_extremum.Y;
                    else if (in_right)
                        extreme_value = right_extremum.Y;
                    else if (left_neighbourhood.IsNull && right_neighbourhood.IsNull && break_neighbourhood.Contains(x))
                        extreme_value = CalculateValue(type, X, DiscontinuitySide.Left);
                    else
                        extreme_value = CalculateValue(type, x_lower, DiscontinuitySide.Left);
                    break;
            }

            // Zero is always inside the result. A minimum shape puts the extreme value on the low
            // side, and a maximum shape puts it on the high side.
            if (is_minimum.Value)
                return new Interval1d(System.Math.Min(extreme_value, 0), System.Math.Max(other_value, 0), true);
            return new Interval1d(System.Math.Min(other_value, 0), System.Math.Max(extreme_value, 0), true);
        }




        
        
        // vypocita hodnotu v bode x
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double CalculateValue(double x, DiscontinuitySide side = DiscontinuitySide.Left)
        {
            // Takes the left-hand value at X unless told otherwise.
            return CalculateValue(Type, x, side);
        }

        
        // Minima a maxima jsou hledana pro diskontinuity!
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d CalculateMinMax(double x)
        {
            Interval1d min_max;
            ColumnCurveType type;

            min_max = new Interval1d();
            type = Type;
            // Both one-sided values at x go into the interval, so at the break the left and right
            // limits both appear.
            min_max = min_max + CalculateValue(type, x, DiscontinuitySide.Left);
            min_max = min_max + CalculateValue(type, x, DiscontinuitySide.Right);
            return min_max;
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d CalculateMinMax(Interval1d range)
	    {
            Interval1d min_max;
            ColumnCurveType type;
            MinMaxCurve extremums;

            min_max = new Interval1d();
            
            type = Type;

            // Endpoint values are taken from inside the range: the right limit at the lower end
            // and the left limit at the upper end.
            min_max = min_max + CalculateValue(type, range.Lower, DiscontinuitySide.Right);
            min_max = min_max + CalculateValue(type, range.Upper, DiscontinuitySide.Left);

            extremums = new MinMaxCurve();
            // For shapes without extremum candidates, only the two endpoint values are used.
            if (!CalculateAllExtremums(range, extremums))
                return min_max;

            foreach (var point in extremums.Points.Items)
            {
                min_max = min_max + point.Max;
                min_max = min_max + point.Min;
            }

            return min_max;
	    }

       
        
        // vrati hodnotu funkce (dle urcene strany, kde nastava diskontinuita) v bode x
        // pokud hodnota neexistuje vraci double.NaN
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double CalculateValue(ColumnCurveType type, double x, DiscontinuitySide side = DiscontinuitySide.Left)
        {
            // Stays NaN for an Unknown type.
            double result = double.NaN;
            bool on_left_section;

            // Points within Precision of X are resolved by side; elsewhere position alone picks
            // the section. For example, with X 1, x 0.999999 counts as being at X.
            if (x < X - Precision)
                on_left_section = true;
            else if (x > X + Precision)
                on_left_section = false;
            else
                on_left_section = side == DiscontinuitySide.Left;

            switch (type)
            {
                case ColumnCurveType.Line:
                    result = b1 * x + c1;
                    break;

                case ColumnCurveType.Terrace:
                    result = on_left_section ? c1 : c2;
                    break;

                case ColumnCurveType.TwoParabolas:
                    if (on_left_section)
                        result = a * x * x + b1 * x + c1;
                    else
                        result = a * x * x + b2 * x + c2;
                    break;

                case ColumnCurveType.TwoLinesV:
                case ColumnCurveType.TwoLinesZ:
                    if (on_left_section)
                        result = b1 * x + c1;
                    else
                        result = b2 * x + c2;
                    break;

                case ColumnCurveType.Parabola:
                    result = a * x * x + b1 * x + c1;
                    break;
            }

            return result;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CalculateValues(Interval1d range, double step, ObservableCollection<Point> points)
        {
            ColumnCurveType type;
            double end;
            bool single_jump_completed;

            // Returns false without adding points for a null or null-length range, a range shorter
            // than step, or a shape that HasBreak cannot classify.
            if (range == null || range.IsNull || (range.Length < step))
                return false;

            type = Type;
            System.Nullable<bool> has_break = HasBreak(type);
            if (!has_break.HasValue)
                return false;

            // end reaches Precision past Upper, so a last sample that rounding puts just beyond
            // Upper is kept, and u clamps it back to Upper.
            end = range.Upper + Precision;

            if (!has_break.Value)
            {
                for (double x = range.Lower; x < end; x += step)
                {
                    double u = x > range.Upper ? range.Upper : x;
                    double y = CalculateValue(type, x, DiscontinuitySide.Left);
                    points.Add(new Point(u, y));
                }
                return true;
            }
            else
            {
                single_jump_completed = false;
            }

            for (double x = range.Lower; x < end; x += step)
            {
                double u = x > range.Upper ? range.Upper : x;

                // The first sample at or past X emits the jump once, as two points at X with the
                // left value then the right value, so a plot draws a vertical step.
                if (!single_jump_completed && u > X - Precision)
                {
                    double y1 = CalculateValue(type, X, DiscontinuitySide.Left);
                    double y2 = CalculateValue(type, X, DiscontinuitySide.Right);

                    points.Add(new Point(X, y1));
                    points.Add(new Point(X, y2));
                    
                    single_jump_completed = true;

                    // A sample within Precision of X is dropped because the jump points already
                    // cover it. For range [0,2], step 0.5 and X 1, the points are 0, 0.5, (1,
                    // left), (1, right), 1.5 and 2.
                    if (u < X + Precision)
                        continue; // neprida bod [u_step;y(u_step)]
                }
                double y = CalculateValue(type, u, DiscontinuitySide.Left);
                points.Add(new Point(u, y));
            }
            return true;
        }

        
        // vrati bod extremu funkce v intervalu range, pokud extrem nelze urcit, vraci [NaN;NaN]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point CalculateExtremum(Interval1d range)
        { 
            Point p = new Point(double.NaN, double.NaN);
            double double_1, double_2;
            double double_3, double_4;
            bool bool_1, bool_2;

            // Stays [NaN;NaN] for null or empty ranges and for Line, Terrace, TwoLinesZ and
            // Unknown.
            if (range == null)
                return p;
            if (range.IsNull)
                return p;

            switch (Type)
            {
                case ColumnCurveType.Parabola:
                    // Vertex of the parabola, not clipped to range: for a 1, b1 −4 and c1 1 it is
                    // (2, −3).
                    p.X = -0.5 * b1 / a;
                    p.Y = c1 - 0.25 * b1 * b1 / a;
                    break;

                case ColumnCurveType.TwoParabolas:
                    double_1 = -0.5 * b1 / a;
                    double_2 = -0.5 * b2 / a;
                    double_3 = c1 - 0.25 * b1 * b1 / a;
                    double_4 = c2 - 0.25 * b2 * b2 / a;

                    // Each vertex counts only if it lies on its own side of X and inside the
                    // range.
                    bool_1 = double_1 >= range.Lower && double_1 < X;
                    bool_2 = double_2 <= range.Upper && double_2 > X;

                    if (bool_1 && bool_2)
                        bool_1 = System.Math.Sign(a) * double_3 < System.Math.Sign(a) * double_4;

                    if (bool_1 || bool_2)
                    {
                        p.X = bool_1 ? double_1 : double_2;
                        p.Y = bool_1 ? double_3 : double_4;
                    }
                    else
                    {
                        // With no vertex available, the kink at X, evaluated on the left piece, is
                        // returned.
                        p.X = X;
                        p.Y = a * X * X + b1 * X + c1;
                    }
                    break;

                case ColumnCurveType.TwoLinesV:
                    // For TwoLinesV the kink at X is the extremum.
                    p.X = X;
                    p.Y = b1 * X + c1;
                    break;
            }

            return p;
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CalculateAllExtremums(Interval1d range, MinMaxCurve extremums)
        {
            double double_1, double_2;

            if (range == null)
                return false;
            if (range.IsNull)
                return false;

	        switch(Type)
	        {
                case ColumnCurveType.Parabola:
                case ColumnCurveType.TwoLinesV:
                    extremums.InsertOrReplace(new MinMaxPoint(CalculateExtremum(range)));
                    break;

                case ColumnCurveType.TwoParabolas:
                    double_1 = -0.5 * b1 / a;
                    double_2 = -0.5 * b2 / a;
                    // The break at X is always a candidate, followed by each vertex that lies on
                    // its own side and inside the range.
                    extremums.InsertOrReplace(new MinMaxPoint(X, a * X * X + b1 * X + c1));
                    if (double_1 >= range.Lower && double_1 < X)
                        extremums.InsertOrReplace(new MinMaxPoint(double_1, a * double_1 * double_1 + b1 * double_1 + c1));
                    if (double_2 <= range.Upper && double_2 > X)
                        extremums.InsertOrReplace(new MinMaxPoint(double_2, a * double_2 * double_2 + b2 * double_2 + c2));
                    break;

                default:
                    // Line, Terrace, TwoLinesZ and Unknown add nothing and return false.
                    return false;
	        }

            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Collection<double> CalculateSolutions(double Y, Interval1d range)
        {
            Collection<double> sols = new Collection<double>();
            CalculateSolutions(Y, range, sols);
            return sols;
        }


        // hleda body x, ve kterych funkce nabyva hodnoty Y, vraci pocet pridanych reseni
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CalculateSolutions(double Y, Interval1d range, Collection<double> sols)
        {
            Interval1d u = new Interval1d(); // [u_lower;u_upper]
            ColumnCurveType type = Type;
            // sols_count lets the method return only how many roots it appended to a collection
            // that may already hold values.
            int sols_count = sols.Count;

            double double_1, double_2;
            ColumnCurve_Z curve1, curve2;
            Collection<double> col1, col2;
            double value_1, value_2, min_value, max_value, solution;

            switch (type)
            {
                case ColumnCurveType.Parabola:
                    // Solves a·x²+b1·x+c1 = Y; a negative discriminant adds nothing.
                    double_1 = b1 * b1 - 4 * a * (c1 - Y);
                    if (double_1 >= 0)
                    {
                        double_2 = System.Math.Sqrt(double_1);
                        u.Set((-b1 - double_2) / (2 * a), (-b1 + double_2) / (2 * a), true);

                        if (range.Contains(u.Lower))
                            sols.Add(u.Lower);
                        if (!u.IsEmpty && range.Contains(u.Upper))
                            sols.Add(u.Upper);
                    }
                    break;

                case ColumnCurveType.TwoParabolas:
                    // The copies carry only a, b and c, so each reports Parabola. Each one is
                    // solved on its own half of the range, and both halves include X.
                    curve1 = new ColumnCurve_Z();
                    curve1.a = a;
                    curve1.b1 = b1;
                    curve1.c1 = c1;

                    curve2 = new ColumnCurve_Z();
                    curve2.a = a;
                    curve2.b1 = b2;
                    curve2.c1 = c2;

                    col1 = curve1.CalculateSolutions(Y, new Interval1d(range.Lower, X, true));
                    col2 = curve2.CalculateSolutions(Y, new Interval1d(X, range.Upper, true));

                    foreach (double sol1 in col1)
                        sols.Add(sol1);

                    foreach (double sol2 in col2)
                    {
                        // A root at X can come from both halves; the right one is skipped when it
                        // lies within Precision of the last root added.
                        if (sols.Count == 0 || !(System.Math.Abs(sol2 - sols[sols.Count - 1]) < Precision))
                            sols.Add(sol2);
                    }
                    break;

                case ColumnCurveType.TwoLinesV:
                    // Lower holds the left line's root and Upper the right line's; each counts
                    // only on its own side of X.
                    u.Set((Y - c1) / b1, (Y - c2) / b2, false);
                    if (u.Lower <= X && range.Contains(u.Lower))
                        sols.Add(u.Lower);
                    // When both roots equal X, which happens when the kink value equals Y, the
                    // right one is dropped.
                    if (u.Upper >= X && (u.Upper > X || u.Lower != X) && range.Contains(u.Upper))
                        sols.Add(u.Upper);
                    break;

                case ColumnCurveType.TwoLinesZ:
                    // A Y between the two values at X is met at the jump itself; above or below
                    // them, one line, chosen by the slope sign, is solved. With slopes 1, c1 0, c2
                    // 2 and X 1: Y 2 gives 1, Y 5 gives 3 and Y 0 gives 0.
                    value_1 = b1 * X + c1;
                    value_2 = b2 * X + c2;
                    min_value = System.Math.Min(value_1, value_2);
                    max_value = System.Math.Max(value_1, value_2);
                    solution = X;
                    if (Y > max_value)
                        solution = (Y - (b1 > 0 ? c2 : c1)) / b1;
                    else if (Y < min_value)
                        solution = (Y - (b1 > 0 ? c1 : c2)) / b1;
                    if (range.Contains(solution))
                        sols.Add(solution);
                    break;

                case ColumnCurveType.Line:
                    solution = (Y - c1) / b1;
                    if (range.Contains(solution))
                        sols.Add(solution);
                    break;

                case ColumnCurveType.Terrace:
                    // For a step, a Y between c1 and c2 is met at X; outside them, a range end is
                    // picked from which level is higher.
                    solution = X;
                    if (Y < System.Math.Min(c1, c2))
                        solution = c1 > c2 ? range.Upper : range.Lower;
                    else if (Y > System.Math.Max(c1, c2))
                        solution = c1 > c2 ? range.Lower : range.Upper;
                    if (range.Contains(solution))
                        sols.Add(solution);
                    break;
            }

            return sols.Count - sols_count;
        }


        // true - extrem je minimum, false - extrem je maximum, null - nelze urcit
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Nullable<bool> IsMinimum(ColumnCurveType type)
        {
            switch (type)
            {
                case ColumnCurveType.Parabola:
                case ColumnCurveType.TwoParabolas:
                    // The sign of the curvature decides for parabolas; a flat |a| ≤ Precision
                    // gives null.
                    if (a > Precision)
                        return true;
                    if (a < -Precision)
                        return false;
                    return null;

                case ColumnCurveType.TwoLinesV:
                    // A V opens upward when the slope goes from below Precision to above it, so a
                    // slope near zero counts on the falling side.
                    if (b1 < Precision && b2 > Precision)
                        return true;
                    if (b1 > Precision && b2 < Precision)
                        return false;
                    return null;

                default:
                    return null;
            }
        }
    }
}
