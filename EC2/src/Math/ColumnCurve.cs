/*
 * Holds a curve along a column, made of at most two pieces that meet at the break position X. Each
 * piece is a parabola, a line or a constant, and a coefficient set to NaN marks a part the curve
 * does not have. The constructors fill the coefficients from bending moments (a parabola through
 * three values, or two lines) or from shear forces (a line, or a step), scaled by the end
 * multipliers. Type reads the shape from which coefficients are set, and evaluation, extremum,
 * root and sampling methods all switch on that shape. Differentiate rewrites the coefficients in
 * place, so Type differs after the call.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using EC2.Data;

namespace EC2.Math
{
    public class ColumnCurve
    {
#pragma warning disable

        /// <summary>
        /// Tolerance for treating moments, forces and slopes as zero, and the half-width of the
        /// zone around X where the DiscontinuitySide argument picks the piece.
        /// </summary>
        private const double Eps = 1e-5;

        /// <summary>
        /// Quadratic coefficient, shared by both pieces when the curve is TwoParabolas; NaN means
        /// neither piece is quadratic.
        /// </summary>
        public double a;
        /// <summary>
        /// Slope and constant of the left piece, used for x below X, or for the whole curve when it
        /// has a single piece.
        /// </summary>
        public double b1;
        public double b2;
        /// <summary>
        /// Slope and constant of the right piece, used for x above X; both stay NaN for
        /// single-piece curves, and a NaN b2 with a set c2 gives the step of a Terrace.
        /// </summary>
        public double c1;
        public double c2;
        /// <summary>
        /// Position of the break between the two pieces, in the same x units the coefficients are
        /// evaluated in.
        /// </summary>
        public double X;

        /// <summary>
        /// Gives an Unknown curve that callers fill field by field, as CalculateExtendedMinMax
        /// does; X is not assigned and keeps the default 0.
        /// </summary>
        public ColumnCurve()
        {
            a = b1 = b2 = c1 = c2 = double.NaN;
        }

        // Bending moment around y of a column case: the curve ColumnCurve_Z builds around z, taken from a copy of the
        // case that carries Ma and Mc as its z moments.
        public ColumnCurve(ColumnCase columnCase, double mfA, double mfC)
        {
            var yCase = new ColumnCase(columnCase.LoadType, columnCase, columnCase.Index) { Ma_z = columnCase.Ma, Mc_z = columnCase.Mc };
            var curve = new ColumnCurve_Z(yCase, mfA, mfC);
            // Copies every coefficient and X, so this instance evaluates exactly like the curve
            // built from the y-moment copy.
            a = curve.a;
            b1 = curve.b1;
            b2 = curve.b2;
            c1 = curve.c1;
            c2 = curve.c2;
            X = curve.X;
        }

        // Z diagramu ohybových momentů

        // scheme - schéma celého nosníku
        // length - délka nosníku v metrech
        // offset - vzdálenost výpočtového úseku od začátku nosníku, v metrech
        // MA - hodnota ohybového momentu na začátku výpočtového úseku, v kN*m
        // MB - hodnota ohybového momentu v místě ZMĚNY výpočtového úseku, v kN*m
        // MC - hodnota ohybového momentu na konci výpočtového úseku, v kN*m
        // mfA - multiplikátor výpočetní hodnoty uživatelem definovaného podélného zatížení na začátku nosníku, například ohyb od tlaku
        // mfC - multiplikátor výpočetní hodnoty uživatelem definovaného podélného zatížení na konci nosníku, například ohyb od tlaku (relevantní pouze pro typ PointUserDefined)

        public ColumnCurve(ReinforcementScheme scheme, double length, double offset, double MA, double MB, double MC, double mfA, double mfC)
        {
            // Starts from all-NaN so that only the coefficients set below count toward Type; X is
            // the break even for a single parabola.
            a = b1 = b2 = c1 = c2 = double.NaN;
            X = offset;

            // When all three moments are within Eps of zero the curve stays Unknown, so the
            // evaluation methods return NaN or false for it.
            if (System.Math.Abs(MA) < Eps && System.Math.Abs(MB) < Eps && System.Math.Abs(MC) < Eps)
                return;

            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                    // These three lines give the parabola through (0, MA), (length/2, MB) and
                    // (length, MC): with MA = 0, MB = 10, MC = 0 and length 4, a = -2.5, b1 = 10,
                    // c1 = 0, and the value at x = 2 is -10 + 20 = 10.
                    a = (2d * MC - 4d * MB + 2d * MA)/(length * length);
                    b1 = (-1d * MC + 4d * MB - 3d * MA)/length;
                    c1 = MA;
                    // Scales the value at x = 0 by mfA and shifts the slope by a*length*(mfA - 1);
                    // with mfA = 1 both lines leave the coefficients unchanged.
                    b1 = a * length * (mfA - 1d) + mfA * b1;
                    c1 = mfA * c1;
                    break;
                case ReinforcementScheme.PointUserDefined:
                    // The left line runs from (0, MA) to (offset, MB) and the right line from
                    // (offset, MB) to (length, MC); with MA = 0, MB = 6, MC = 0, length 4 and
                    // offset 1, b1 = 6, c1 = 0, b2 = -2, c2 = 8. The slopes are finite only for
                    // offset strictly between 0 and length.
                    b1 = (MB - MA)/offset;
                    c1 = MA;
                    b2 = (MC - MB)/(length - offset);
                    c2 = MB - b2 * offset;
                    // The left constant becomes mfA*MA, and the right line is shifted by (mfC -
                    // 1)*MC; different slopes make the result TwoLinesV.
                    c1 += (mfA - 1d) * MA;
                    c2 += (mfC - 1d) * MC;
                    break;
            }
        }

        // Z diagramu posouvajících sil
        // scheme - schéma celého nosníku
        // length - délka nosníku v metrech
        // offset - vzdálenost výpočtového úseku od začátku nosníku, v metrech
        // VA - hodnota posouvající síly na začátku výpočtového úseku, v kN
        // VC - hodnota posouvající síly na konci výpočtového úseku, v kN
        public ColumnCurve(ReinforcementScheme scheme, double length, double offset, double VA, double VC)
        {
            a = b1 = b2 = c1 = c2 = double.NaN;
            X = offset;

            // Both shears within Eps of zero leave the curve Unknown, as for the moment
            // constructor.
            if (System.Math.Abs(VA) < Eps && System.Math.Abs(VC) < Eps)
                return;

            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                    // A single line from VA at x = 0 that reaches VC at x = length.
                    b1 = (VC - VA)/length;
                    c1 = VA;
                    break;
                case ReinforcementScheme.PointUserDefined:
                    // Only constants are set, so Type reports a Terrace: VA left of X and VC right
                    // of it.
                    c1 = VA;
                    c2 = VC;
                    break;
            }
        }

        /// <summary>
        /// Returns the scheme unchanged when self weight is not considered; otherwise the four
        /// point schemes listed first map to CombinedFixedFixed and PointPinnedPinned maps to
        /// CombinedPinnedPinned, and any other scheme is returned as it is.
        /// </summary>
        private static ReinforcementScheme GetComplexScheme(ColumnCase b)
        {
            if (!b.ConsiderSelfWeight)
                return b.Scheme;

            switch (b.Scheme)
            {
                case ReinforcementScheme.PointUserDefined:
                case ReinforcementScheme.PointSupportedSupported:
                case ReinforcementScheme.PointFixedFixed:
                case ReinforcementScheme.PointSupportedPinned:
                    return ReinforcementScheme.CombinedFixedFixed;
                case ReinforcementScheme.PointPinnedPinned:
                    return ReinforcementScheme.CombinedPinnedPinned;
            }

            return b.Scheme;
        }

        // Vrací typ výpočtové křivky

        
        public ColumnCurveType Type
        {
            get
            {
                // The shape is read anew on each access from which coefficients are not NaN; any
                // mix not matched below is Unknown.
                Boolean isA = !double.IsNaN(a);
                Boolean isB1 = !double.IsNaN(b1);
                Boolean isB2 = !double.IsNaN(b2);
                Boolean isC1 = !double.IsNaN(c1);
                Boolean isC2 = !double.IsNaN(c2);

                if (isA)
                {
                    if (isB1 && isC1 && isB2 && isC2)
                        return ColumnCurveType.TwoParabolas;
                    if (isB1 && isC1 && !isB2 && !isC2)
                        return ColumnCurveType.Parabola;
                    return ColumnCurveType.Unknown;
                }

                // Two lines whose slopes differ by less than Eps are TwoLinesZ (parallel with a
                // jump at X); otherwise TwoLinesV, which meet at a corner.
                if (isB1 && isC1 && isB2 && isC2)
                {
                    // Dva viditelně rozdílné úseky přímek
                    if (System.Math.Abs(b1 - b2) < Eps)
                        return ColumnCurveType.TwoLinesZ;
                    return ColumnCurveType.TwoLinesV;
                }

                if (isB1 && isC1 && !isB2 && !isC2)
                    return ColumnCurveType.Line;

                // Constants on both sides with no slopes form a step at X.
                if (!isB1 && !isB2 && isC1 && isC2)
                    return ColumnCurveType.Terrace;

                return ColumnCurveType.Unknown;

            }
        }
        
        /// <summary>
        /// True for the shapes whose two pieces meet at X, false for single pieces, null for
        /// Unknown; CalculateValues uses the null to refuse sampling.
        /// </summary>
        public static Boolean? HasBreak(ColumnCurveType type)
        {
            switch (type)
            {
                case ColumnCurveType.TwoParabolas :
                case ColumnCurveType.TwoLinesV :
                case ColumnCurveType.TwoLinesZ :
                case ColumnCurveType.Terrace :
                    return true ;
                case ColumnCurveType.Parabola :
                case ColumnCurveType.Line :
                    return false;
                case ColumnCurveType.Unknown:
                    return null;
                default:
                    return null;
            }
        }

        // Výpočet derivace

        public Boolean Differentiate()
        {
            // Replaces the curve by its derivative and returns true, or returns false and leaves
            // it unchanged for Terrace and Unknown; the old b values must be read before they are
            // overwritten.
            ColumnCurveType type;
            switch (type = Type)
            {
                case ColumnCurveType.Parabola:
                    c1 = b1;
                    b1 = 2d * a;
                    a = double.NaN;
                    break;

                case ColumnCurveType.TwoLinesV:
                case ColumnCurveType.TwoLinesZ:
                    // Each line's slope becomes a constant, turning two lines into a Terrace with
                    // the step at X.
                    c1 = b1;
                    c2 = b2;
                    b1 = b2 = a = double.NaN;
                    break;

                case ColumnCurveType.Line:
                    // A line's derivative is its constant slope, kept as a Line with b1 = 0.
                    c1 = b1;
                    b2 = a = double.NaN;
                    b1 = 0;
                    break;

                case ColumnCurveType.TwoParabolas:
                    // Both pieces get slope 2a, so the slopes are equal and Type then reports
                    // TwoLinesZ.
                    c1 = b1;
                    c2 = b2;
                    b1 = b2 = 2d * a;
                    a = double.NaN;
                    break;

                default:
                    return false;
            }

            return true;
        }

        // Výpočet extrémní hodnoty v místě X s extendnutou hodnotou v mezích okolí rozsahu extenze disperze extenze

        public Interval1d CalculateExtendedMinMax(double x, double ext = 0)
        {
            return CalculateExtendedMinMax(x, Interval1d.MakeInfinite(), ext);
        }

        // Výpočet extrémní hodnoty v místě X s extendnutou hodnotou ve vymezeném intervalu v mezích okolí rozsahu extenze disperze extenze

        public Interval1d CalculateExtendedMinMax(double x, Interval1d range, double ext = 0)
        {
            // With no extension, or no decided shape below, the result is just the interval
            // between the value at x and zero.
            if (ext < Eps)
                return new Interval1d(CalculateValue(x, DiscontinuitySide.Left), 0, true);

            ColumnCurveType type = Type;
            Boolean? inside = InsideCurve(type);

            // InsideCurve returns true for a curve with a minimum (a > Eps, or a V falling then
            // rising), false for one with a maximum, and null otherwise.
            if (!inside.HasValue)
                return new Interval1d(CalculateValue(x, DiscontinuitySide.Left), 0, true);

            double inner = 0, outer = 0;

            switch (type)
            {
                case ColumnCurveType.Parabola:
                case ColumnCurveType.TwoLinesV:
                    // With a = 1, b1 = c1 = 0, x = 3 and ext = 1: the extremum is (0, 0) and i =
                    // 1, so outer is the value at 4 (16); 3 is outside [-1, 1], so inner is the
                    // value at 2 (4), and the result is [0, 16].
                    Point extremum = CalculateExtremum(range);
                    Interval1d radius = new Interval1d(extremum.X - ext, extremum.X + ext, true);
                    double i = ext * System.Math.Sign(x - extremum.X);

                    outer = CalculateValue(type, range.ToRange(x + i), DiscontinuitySide.Left);
                    // Within ext of the extremum the extremum itself is the nearest value;
                    // otherwise the value one ext closer to it is used.
                    inner = radius.Contains(x) ? extremum.Y : CalculateValue(type, x - i, DiscontinuitySide.Left);
                    break;

                case ColumnCurveType.TwoParabolas:
                    // Splits the curve into its left and right parabolas so each vertex can be
                    // found on its own.
                    ColumnCurve left = new ColumnCurve();
                    left.a = a;
                    left.b1 = b1;
                    left.c1 = c1;
                    ColumnCurve right = new ColumnCurve();
                    right.a = a;
                    right.b1 = b2;
                    right.c1 = c2;

                    Interval1d leftSide = new Interval1d(double.NegativeInfinity, X, true);
                    Interval1d rightSide = new Interval1d(X, double.PositiveInfinity, true);

                    Point leftExtremum = left.CalculateExtremum(Interval1d.MakeInfinite());
                    Interval1d leftRadius = new Interval1d(leftExtremum.X);
                    // The vertex point is multiplied by its own side of X; when the result is null
                    // the radius is left null and no vertex zone exists on that side.
                    leftRadius = (Interval1d)(leftRadius * leftSide);
                    if (!leftRadius.IsNull)
                        leftRadius.Enlarge(ext);

                    Point rightExtremum = right.CalculateExtremum(Interval1d.MakeInfinite());
                    Interval1d rightRadius = new Interval1d(rightExtremum.X);
                    rightRadius = (Interval1d)(rightRadius * rightSide);
                    if (!rightRadius.IsNull)
                        rightRadius.Enlarge(ext);

                    // One ext step away from the vertex of the side x is on, so far and near below
                    // bracket the values within ext of x.
                    double k = ext * System.Math.Sign(x - (x < X ? leftExtremum.X : rightExtremum.X));

                    Interval1d breakRadius = new Interval1d(X);
                    double leftSlope = System.Math.Sign(2 * a * X + b1);
                    double rightSlope = System.Math.Sign(2 * a * X + b2);
                    // Slope signs are -1, 0 or 1, so a difference above 1.5 means +1 against -1: X
                    // is a peak or valley of the joined curve and gets its own ext-wide zone.
                    if (System.Math.Abs(leftSlope - rightSlope) > 1.5)
                        breakRadius.Enlarge(ext);

                    double far = range.ToRange(x + k);
                    double near = range.ToRange(x - k);

                    // Near a peak or valley at X with vertex zones on both sides, the value at X
                    // is taken as the far value.
                    if (!leftRadius.IsNull && !rightRadius.IsNull && breakRadius.Contains(x))
                        outer = CalculateValue(type, X, DiscontinuitySide.Left);
                    else
                        outer = CalculateValue(type, far, DiscontinuitySide.Left);

                    Boolean inLeft = leftRadius.Contains(x);
                    Boolean inRight = rightRadius.Contains(x);
                    // When x lies in both vertex zones, the vertex closer to x is used.
                    if (inLeft && inRight)
                    {
                        inLeft = System.Math.Abs(x - leftExtremum.X) < System.Math.Abs(x - rightExtremum.X);
                        inRight = !inLeft;
                    }

                    if (inLeft)
                        inner = leftExtremum.Y;
                    else if (inRight)
                        inner = rightExtremum.Y;
                    else if (leftRadius.IsNull && rightRadius.IsNull && breakRadius.Contains(x))
                        inner = CalculateValue(type, X, DiscontinuitySide.Left);
                    else
                        inner = CalculateValue(type, near, DiscontinuitySide.Left);
                    break;
            }

            // The curve's minimum or maximum kind picks which value bounds from below; both bounds
            // are clamped to include zero.
            return new Interval1d(System.Math.Min(inside.Value ? inner : outer, 0), System.Math.Max(inside.Value ? outer : inner, 0), true);
        }

        // Výpočet hodnoty v místě X

        public double CalculateValue(double x, DiscontinuitySide side = DiscontinuitySide.Left)
        {
            // Recomputes Type on every call; the private overload accepts a Type already read.
            return CalculateValue(Type, x, side);
        }

        // Výpočet extrémní hodnoty v místě X

        public Interval1d CalculateMinMax(double x)
        {
            Interval1d range = new Interval1d();
            ColumnCurveType type = Type;
            // At X the left and right values both enter the interval, so a jump at the break is
            // covered; elsewhere the two values are the same.
            range =   (Interval1d)(range + CalculateValue(type, x, DiscontinuitySide.Left));
            range =   (Interval1d)(range + CalculateValue(type, x, DiscontinuitySide.Right));
           
            return range;
        }

        // Výpočet extrémní hodnoty v rozsahu

        public Interval1d CalculateMinMax(Interval1d range)
        {
            Interval1d answer = new Interval1d();
            ColumnCurveType type = Type;
            // Each end is evaluated from inside the range: the right side at the lower end, the
            // left side at the upper end.
            answer = (Interval1d)(answer + CalculateValue(type, range.Lower, DiscontinuitySide.Right));
            answer = (Interval1d)(answer + CalculateValue(type, range.Upper, DiscontinuitySide.Left));

            MinMaxCurve extremums = new MinMaxCurve();
            // Extremums are added only for shapes CalculateAllExtremums handles; for the others
            // only the two end values count.
            if (CalculateAllExtremums(range, extremums))
                foreach (MinMaxPoint extremum in extremums.Points.Items)
                {
                    answer = (Interval1d)(answer + extremum.Max);
                    answer += extremum.Min;
                }

            return answer;
        }

        // Výpočet hodnoty na X za pomoci typu křivky

        double CalculateValue(ColumnCurveType curveType, double x, DiscontinuitySide side = DiscontinuitySide.Left)
        {
            double value;
            // Points more than Eps from X choose their piece by position; within Eps the side
            // argument decides, so with X = 2 the point 2.000001 uses the side passed in.
            Boolean isLeft = x < X - Eps ? true : (x > X + Eps ? false : side == DiscontinuitySide.Left);

            switch (curveType)
            {
                case ColumnCurveType.Parabola:
                    value = a*x*x + b1*x + c1;
                    break;

                case ColumnCurveType.TwoParabolas:
                    value = (isLeft ? a*x*x + b1*x + c1 : a*x*x + b2*x + c2);
                    break;

                case ColumnCurveType.TwoLinesV:
                case ColumnCurveType.TwoLinesZ:
                    value = (isLeft ? b1*x + c1 : b2*x + c2);
                    break;

                case ColumnCurveType.Line:
                    value = b1*x + c1;
                    break;

                case ColumnCurveType.Terrace:
                    value = isLeft ? c1 : c2;
                    break;

                default:
                    value = double.NaN;
                    break;
            }

            return value;
        }

        // Vypočte body křivky pro danou oblast

        public Boolean CalculateValues(Interval1d range, Double step, ObservableCollection<Point> points)
        {
            // A null or empty range, or one shorter than a step, gives no points and returns
            // false.
            if (range == null || range.IsNull || range.Length < step) 
                return false;

            ColumnCurveType type = Type;
            Boolean? hasBreak = HasBreak(type);

            if (!hasBreak.HasValue) 
                return false;
            // The Eps margin keeps the last sample at range.Upper despite rounding in the repeated
            // additions, and g clamps any overshoot back to Upper.
            Double upper = range.Upper + Eps;

            if (hasBreak.Value)
            {
                Boolean breakAdded = false;

                for (Double k = range.Lower; k < upper; k += step)
                {
                    Double g = k > range.Upper ? range.Upper : k;

                    // The first sample at or past X adds two points at X, left value then right,
                    // so a jump shows as a vertical segment; with range [0, 1], step 0.25 and X =
                    // 0.5 the points are at 0, 0.25, 0.5, 0.5, 0.75 and 1.
                    if (!breakAdded && g > X - Eps)
                    {
                        double left = CalculateValue(type, X, DiscontinuitySide.Left);
                        double right = CalculateValue(type, X, DiscontinuitySide.Right);

                        points.Add(new Point(X, left));
                        points.Add(new Point(X, right));

                        breakAdded = true;

                        // A sample within Eps of X is already covered by the two break points and
                        // is not added again.
                        if (g < X + Eps)
                            continue;
                    }

                    double value = CalculateValue(type, g, DiscontinuitySide.Left);

                    points.Add(new Point(g, value));
                }
            }
            else
                for (Double k = range.Lower; k < upper; k += step)
                {
                    Double g = k > range.Upper ? range.Upper : k;

                    double value = CalculateValue(type, g, DiscontinuitySide.Left);

                    points.Add(new Point(g, value));
                }

            return true;
        }

        // Výpočet jednoho extrému v okolí rozsahu
        
        public Point CalculateExtremum(Interval1d range)
        {
            // Gives a NaN point for a null or empty range and for shapes without a handled
            // extremum; a single parabola's vertex is returned whether or not it lies in range.
            Point answer = new Point(double.NaN, double.NaN);

            if (range == null || range.IsNull)
                return answer;

            switch (Type)
            {
                case ColumnCurveType.Parabola:
                    answer.X = -0.5*b1/a;
                    answer.Y = c1 - 0.25*b1*b1/a;
                    break;

                case ColumnCurveType.TwoParabolas:
                    double x1 = -0.5*b1/a;
                    double x2 = -0.5*b2/a;
                    double y1 = c1 - 0.25*b1*b1/a;
                    double y2 = c2 - 0.25*b2*b2/a;

                    // Each vertex counts only within range and on its own side of X: the left one
                    // in [Lower, X), the right one in (X, Upper].
                    bool isLeftInRange = x1 >= range.Lower && x1 < X;
                    bool isRightInRange = x2 <= range.Upper && x2 > X;

                    if (!isLeftInRange && !isRightInRange)
                    {
                        answer.X = X;
                        answer.Y = a*X*X + b1*X + c1;
                        break;
                    }

                    bool useLeft = isLeftInRange;
                    // Multiplying by the sign of a picks the lower vertex when the parabolas open
                    // upward and the higher one when they open downward; with a = -1, y1 = 3 and
                    // y2 = 5 the right vertex wins.
                    if (isLeftInRange && isRightInRange)
                        useLeft = System.Math.Sign(a) * y1 < System.Math.Sign(a) * y2;

                    answer.X = useLeft ? x1 : x2;

                    answer.Y = useLeft ? y1 : y2;


                    break;

                case ColumnCurveType.TwoLinesV:
                    // The corner of a V lies at X, evaluated on the left line.
                    answer.X = X;
                    answer.Y = b1 * X + c1;
                    break;
            }

            return answer;
        }

        // Výpočet všech extrémů v oblasti

        public Boolean CalculateAllExtremums(Interval1d range, MinMaxCurve extremums)
        {
            if (range == null || range.IsNull)
                return false;

            ColumnCurveType type = Type;

            switch (type)
            {
                case ColumnCurveType.Parabola:
                case ColumnCurveType.TwoLinesV:
                    extremums.InsertOrReplace(new MinMaxPoint(CalculateExtremum(range)));
                    break;

                case ColumnCurveType.TwoParabolas:
                    double x1 = -0.5*b1/a;
                    double x2 = -0.5*b2/a;
                    // The value at X, from the left piece, is always added; each vertex is added
                    // only inside range and on its own side of X.
                    extremums.InsertOrReplace(new MinMaxPoint(X, a * X * X + b1 * X + c1));
                    if (x1 >= range.Lower && x1 < X)
                        extremums.InsertOrReplace(new MinMaxPoint(x1, a * x1 * x1 + b1 * x1 + c1));
                    if (x2 <= range.Upper && x2 > X)
                        extremums.InsertOrReplace(new MinMaxPoint(x2, a * x2 * x2 + b2 * x2 + c2));
                    break;

                default:
                    return false;
            }

            return true;
        }

        // Výpočet všech průsečíků úrovně Y s křivkou v oblasti

        public Collection<double> CalculateSolutions(double Y, Interval1d range)
        {
            Collection<double> xs = new Collection<double>();
            CalculateSolutions(Y, range, xs);
            return xs;
        }

        // Výpočet všech průsečíků úrovně Y s křivkou v oblasti

        public int CalculateSolutions(double Y, Interval1d range, Collection<double> sols)
        {
            Interval1d sol = new Interval1d();
            ColumnCurveType type = Type;
            // The count before the call is kept so the method returns only how many roots it
            // appended.
            int answer = sols.Count;

            double D;
            double r, solution;
            switch (type)
            {
                case ColumnCurveType.Parabola:
                    // Roots of a*x^2 + b1*x + (c1 - Y) = 0; a negative discriminant adds nothing.
                    D = b1*b1 - 4*a*(c1 - Y);
                    if(D >= 0)
                    {
                        r = System.Math.Sqrt(D);
                        sol.Set((-b1 - r)/(2*a), (-b1 + r)/(2*a), true);
                        if (range.Contains(sol.Lower))
                            sols.Add(sol.Lower);
                        // The second root is added only when sol is not empty; for D equal to zero
                        // both roots equal -b1/(2a).
                        if (!sol.IsEmpty && range.Contains(sol.Upper))
                            sols.Add(sol.Upper);
                    }
                    break;

                case ColumnCurveType.TwoParabolas:
                    BeamCurve ps1 = new BeamCurve(); 
                    ps1.a = a;
                    ps1.b1 = b1;
                    ps1.c1 = c1;
                    BeamCurve ps2 = new BeamCurve();
                    ps2.a = a;
                    ps2.b1 = b2;
                    ps2.c1 = c2;

                    // The left parabola is solved up to X and the right one from X onwards.
                    var ps1s = ps1.CalculateSolutions(Y, new Interval1d(range.Lower,  X, true));
                    var ps2s = ps2.CalculateSolutions(Y, new Interval1d(X, range.Upper, true));

                    foreach (double s1 in ps1s)
                        sols.Add(s1);//hodnota vlevo od bodu X
                    // A right root within Eps of the last added root is skipped, so a level met by
                    // both pieces at X is listed once.
                    foreach (double s2 in ps2s)
                        if (sols.Count == 0 || !(System.Math.Abs(s2 - sols[sols.Count - 1]) < Eps))
                            sols.Add(s2);//hodnota vpravo od bodu X

                    break;

                case ColumnCurveType.TwoLinesV:
                    // The third argument is false so that the two roots are not reordered. Each
                    // root is checked against range and against its own side of X.
                    sol.Set((Y - c1)/b1, (Y - c2)/b2, false);
                    if (sol.Lower <= X && range.Contains(sol.Lower))
                        sols.Add(sol.Lower);
                    // When both roots lie exactly on X, only the left one is added.
                    if (sol.Upper >= X && (sol.Upper > X || sol.Lower != X) && range.Contains(sol.Upper))
                        sols.Add(sol.Upper);
                    break;

                case ColumnCurveType.TwoLinesZ:
                    var left = b1 * X + c1;
                    var right = b2 * X + c2;
                    var min = System.Math.Min(left, right);
                    var max = System.Math.Max(left, right);

                    // A level between the two values at X meets the curve at the jump, so X itself
                    // is the answer.
                    var z = X;
                    // With b1 = b2 = 1, c1 = 0, c2 = 2 and X = 1 the values at X are 1 and 3: Y =
                    // 5 gives (5 - 2)/1 = 3 on the right line, and Y = 0 gives 0 on the left line.
                    if (Y > max) z = Y > max && b1 > 0 ? (Y - c2) / b1 : (Y - c1) / b1;
                    else if (Y < min) z = Y < min && b1 > 0 ? (Y - c1) / b1 : (Y - c2) / b1;

                    if (range.Contains(z)) sols.Add(z);
                    break;

                case ColumnCurveType.Line:
                    solution = (Y - c1)/b1;
                    if (range.Contains(solution))
                        sols.Add(solution);
                    break;

                case ColumnCurveType.Terrace:
                    // A level between the two constants meets the step at X; a level outside both
                    // maps to a range end chosen by which constant is higher, so c1 = 5, c2 = 1
                    // and Y = 0 give range.Upper.
                    double s = X;
                    if (Y < System.Math.Min(c1, c2))
                        s = c1 > c2 ? range.Upper : range.Lower;
                    else if (Y > System.Math.Max(c1, c2) )
                        s = c1 > c2 ? range.Lower : range.Upper;

                    if (range.Contains(s))
                        sols.Add(s);

                    break;
            }

            // Added roots follow any values the caller already had in sols.
            return sols.Count - answer;
        }

        private Boolean? InsideCurve(ColumnCurveType type)
        {
            switch (type)
            {
                case ColumnCurveType.Parabola:
                case ColumnCurveType.TwoParabolas:
                    // An a within Eps of zero is undecided and returns null.
                    if (a > Eps)
                        return true;
                    if (a < -Eps)
                        return false;
                    return null;

                case ColumnCurveType.TwoLinesV:
                    // A V falling to the left of X and rising to the right of it has a minimum at
                    // X (true); rising then falling has a maximum (false); other slope pairs are
                    // undecided.
                    if (b1 < Eps)
                        if (b2 > Eps)
                            return true;
                    if (b1 > Eps && b2 < Eps)
                        return false;
                    return null;

                default:
                    return null;
            }
        }
    }
}
