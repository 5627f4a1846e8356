/*
 * Models a bending-moment style curve as one or two polynomial pieces split at abscissa X. The
 * left piece is a·x² + b1·x + c1 and the right piece is a·x² + b2·x + c2, and a NaN coefficient
 * marks a term that is absent. The constructors fill the coefficients, either from a BeamCase and
 * its reinforcement scheme or from three user moment values. Type classifies the shape from which
 * coefficients are NaN, and evaluation, extremum search, differentiation and root finding all
 * dispatch on it. Differentiate rewrites the coefficients in place, so Type and every later result
 * change after it runs.
 */
using System;
using System.Linq;
using BraveRex.Data;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using EC2.Data;
using System.Collections.ObjectModel;

namespace EC2.Math
{
    public class BeamCurve
    {
        /// <summary>
        /// a is shared by both pieces, while b1/c1 belong to the left piece and b2/c2 to the right.
        /// Type reads only the NaN pattern, so setting a term to 0 instead of NaN changes the
        /// curve's classification.
        /// </summary>
        public double a, b1, c1, b2, c2;
        /// <summary>
        /// X is the split abscissa. Points within epsilon of it are resolved by the
        /// DiscontinuitySide argument rather than by their position.
        /// </summary>
        public double X;
        
        #region Calculate coefficients

        /// <summary>
        /// Single tolerance for closeness to X, near-zero input moments, equal slopes and the sign
        /// of a and of the slopes.
        /// </summary>
        private const double epsilon = 1e-5;


        /// <summary>
        /// Leaves every coefficient NaN, which gives Type Unknown, and leaves X at 0. Other methods
        /// use such instances as blanks and assign the coefficients of one piece directly.
        /// </summary>
        public BeamCurve()
        {
            // NaN rather than 0 is required here, because Type treats 0 as a present term.
            double n = double.NaN;

            a = b1 = b2 = c1 = c2 = n;
        }

        /// <summary>
        /// Builds the curve from the case's loads, scaled end moments and support scheme. Example
        /// for PointSupportedSupported with P=10, Length=4, Offset=1 and MA=MC=0: b1=7.5, c1=0,
        /// b2=-2.5, c2=10. Both pieces give 7.5 at x=1, a is NaN and the slopes differ, so Type is
        /// TwoLinesV.
        /// </summary>
        public BeamCurve(BeamCase beamCase, double mfA, double mfC) //mfA, mfC Coefficienti del momento (mettere 1.0 se non servono)
        {
            // Any coefficient a scheme does not set stays NaN, and that is what gives the curve
            // its Type.
            a = b1 = b2 = c1 = c2 = double.NaN;
            X = (double)beamCase.Offset;
            // When self weight is considered, point-load schemes are promoted to their combined
            // counterparts, so the distributed load is added.
            ReinforcementScheme scheme = GetEffectiveScheme(beamCase);

            double MA = (double)beamCase.MA * mfA;
            double MC = (double)beamCase.MC * mfC;
            // dM is the slope of the straight line joining the two scaled end moments. It is added
            // to b1 and b2 so that the curve starts at MA and ends at MC.
            double dM = (MC - MA) / (double)beamCase.Length;
            // xi and eta are the load position as fractions of the length from either end. Only
            // the fixed and pinned cases use them.
            double xi = (double)beamCase.Offset / (double)beamCase.Length;
            double eta = 1.0 - xi;

            double length = (double)beamCase.Length;
            double offset = (double)beamCase.Offset;
            double P = (double)beamCase.P;
            double k, l, m, n, o, h;

            switch (scheme)
            {
                case ReinforcementScheme.PointSupportedSupported:
                    b1 = P * (1.0 - offset / length) + dM;
                    c1 = MA;
                    b2 = -P * offset / length + dM;
                    c2 = P * offset + MA;
                    break;

                case ReinforcementScheme.UniformSupportedSupported:
                    // With MA=MC=0 this gives a·x² − a·L·x, which is zero at x=0 and x=L. Example:
                    // for q=8 and L=2 the curve is −4x²+8x, peaking at 4 at x=1.
                    a = -0.5 * beamCase.QPlusQsw;
                    b1 = -a * length + dM;
                    c1 = MA;
                    break;

                case ReinforcementScheme.CombinedSupportedSupported:
                    a = -0.5 * beamCase.QPlusQsw;
                    b1 = -a * length + P * (1.0 - offset / length) + dM;
                    c1 = MA;
                    b2 = -a * length - P * offset / length + dM;
                    c2 = P * offset + MA;
                    break;

                #region Trave vincolata

                // h = a·L²/6 = −q·L²/12. Evaluating at x=L gives a·L² − a·L² + h·(mfC − mfA) +
                // mfA·h = mfC·h, so the two ends carry mfA·h and mfC·h.
                case ReinforcementScheme.UniformFixedFixed:
                    a = -0.5 * beamCase.QPlusQsw;
                    h = a * length * length / 6.0;
                    b1 = -a * length + h * (mfC - mfA) / length;
                    c1 = mfA * h;
                    break;

                case ReinforcementScheme.PointFixedFixed:
                    // l and k are the scaled moments at the left and right ends. The right piece
                    // at x=L gives −P·offset + (k − l) + P·offset + l = k.
                    l = -mfA * P * length * xi * eta * eta;
                    k = -mfC * P * length * xi * xi * eta;
                    b1 = P * (1.0 - offset / length) + (k - l) / length;
                    c1 = l;
                    b2 = -P * offset / length + (k - l) / length;
                    c2 = P * offset + l;
                    break;

                case ReinforcementScheme.CombinedFixedFixed:
                    a = -0.5 * beamCase.QPlusQsw;
                    // m and n superpose the point-load and distributed-load end moments, each
                    // scaled by its own factor. The pieces then run from m at x=0 to n at x=L.
                    m = -mfA * length * (P * xi * eta * eta - a * length / 6.0);
                    n = -mfC * length * (P * xi * xi * eta - a * length / 6.0);
                    b1 = -a * length + P * (1.0 - offset / length) + (n - m) / length;
                    c1 = m;
                    b2 = -a * length - P * offset / length + (n - m) / length;
                    c2 = P * offset + m;
                    break;

                case ReinforcementScheme.UniformSupportedPinned:
                    a = -0.5 * beamCase.QPlusQsw;
                    // c1 = −mfA·q·L²/8 at the left end. Subtracting c1/L in b1 makes the value at
                    // x=L equal to zero.
                    c1 = mfA * a * length * length / 4.0;
                    b1 = -a * length - c1 / length;
                    break;

                case ReinforcementScheme.PointSupportedPinned:
                    // Only the left end carries a moment l. The right piece at x=L gives −P·offset
                    // − l + P·offset + l = 0.
                    l = -mfA * P * length * xi * eta * (1.0 - xi / 2.0);
                    b1 = P * (1.0 - offset / length) - l / length;
                    c1 = l;
                    b2 = -P * offset / length - l / length;
                    c2 = P * offset + l;
                    break;

                case ReinforcementScheme.CombinedSupportedPinned:
                    a = -0.5 * beamCase.QPlusQsw;
                    o = -mfA * length * (P * xi * eta * (1.0 - xi / 2.0) - a * length / 4.0);
                    b1 = -a * length + P * (1.0 - offset / length) - o / length;
                    c1 = o;
                    b2 = -a * length - P * offset / length - o / length;
                    c2 = P * offset + o;
                    break;

                case ReinforcementScheme.UniformPinnedPinned:
                    a = -0.5 * beamCase.QPlusQsw;
                    // Both ends are zero, so c1 is 0 and the slope term cancels the quadratic at
                    // x=L.
                    b1 = -a * length;
                    c1 = 0;
                    break;

                case ReinforcementScheme.PointPinnedPinned:
                    b1 = P * (1.0 - offset / length);
                    c1 = 0;
                    b2 = -P * offset / length;
                    c2 = P * offset;
                    break;

                case ReinforcementScheme.CombinedPinnedPinned:
                    a = -0.5 * beamCase.QPlusQsw;
                    b1 = -a * length + P * (1.0 - offset / length);
                    c1 = 0;
                    b2 = -a * length - P * offset / length;
                    c2 = P * offset;
                    break;

                #endregion

                // Any scheme not listed, including the user-defined ones, leaves every coefficient
                // NaN, so Type reports Unknown.
                default:
                    a = double.NaN;
                    b1 = double.NaN;
                    b2 = double.NaN;
                    c1 = double.NaN;
                    c2 = double.NaN;
                    break;
            }            
        }


        /// <summary>
        /// Fits the curve through MA at x=0, MB and MC at x=length from user moments, then applies
        /// the moment factors. This constructor does not consult the self-weight setting.
        /// </summary>
        public BeamCurve(ReinforcementScheme scheme, double length, double offset, double MA, double MB, double MC, double mfA, double mfC) //mfA, mfC Coefficienti del momento (mettere 1.0 se non servono)
        {
            a = b1 = b2 = c1 = c2 = double.NaN;
            X = offset;

            // When all three moments are within epsilon of zero, the coefficients stay NaN and
            // Type is Unknown. Schemes other than the two below end the same way.
            if (System.Math.Abs(MA) < epsilon && System.Math.Abs(MB) < epsilon && System.Math.Abs(MC) < epsilon)       //è come fossero tutti uguali a zero
                return;

            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                    // Parabola through (0,MA), (L/2,MB) and (L,MC). Example: MA=0, MB=1, MC=0, L=2
                    // gives a=−1 and b1=2, i.e. −x²+2x, which is 1 at x=1.
                    a = (2 * MC - 4 * MB + 2 * MA) / (length * length);
                    b1 = (-1 * MC + 4 * MB - 3 * MA) / length;
                    c1 = MA;
                    // Rewriting b1 and c1 but keeping a turns the end values into mfA·MA and
                    // mfA·MC, since a·L² + a·L²·(mfA−1) = mfA·a·L². With mfA=1 the curve is
                    // unchanged.
                    b1 = a * length * (mfA - 1) + mfA * b1;
                    c1 = mfA * c1;
                    break;

                case ReinforcementScheme.PointUserDefined:
                    // Two lines meeting at (offset, MB). c2 is chosen so that the right line
                    // reaches MC at x=length, because MB + b2·(length − offset) = MC.
                    b1 = (MB - MA) / offset;
                    c1 = MA;
                    b2 = (MC - MB) / (length - offset);
                    c2 = MB - b2 * offset;
                    // These lines shift each line vertically so its end value becomes mfA·MA and
                    // mfC·MC. The slopes are untouched.
                    c1 = c1 + (mfA - 1) * MA;
                    c2 = c2 + (mfC - 1) * MC;
                    break;
            }
        }

        /// <summary>
        /// Maps a point-load scheme to its combined scheme when self weight is on. Every other
        /// scheme, and every scheme when self weight is off, is returned unchanged.
        /// </summary>
        private ReinforcementScheme GetEffectiveScheme(BeamCase beamCase)
        {
            if (!beamCase.ConsiderSelfWeight)
                return beamCase.Scheme;

            switch (beamCase.Scheme)
            {
                case ReinforcementScheme.PointUserDefined:
                    return ReinforcementScheme.CombinedUserDefined;

                case ReinforcementScheme.PointSupportedSupported:
                    return ReinforcementScheme.CombinedSupportedSupported;

                case ReinforcementScheme.PointFixedFixed:
                    return ReinforcementScheme.CombinedFixedFixed;

                case ReinforcementScheme.PointSupportedPinned:
                    return ReinforcementScheme.CombinedSupportedPinned;

                case ReinforcementScheme.PointPinnedPinned:
                    return ReinforcementScheme.CombinedPinnedPinned;

                default:
                    return beamCase.Scheme;
            }
        }
        #endregion  //Calculate coefficients
        #region Heads & conclusions
        /// <summary>
        /// Classifica il tipo della parabola, in base ai coefficienti
        /// </summary>
        public BeamCurveType Type                   
        {
            // A full parabola has a, b1 and c1 set. With b2 and c2 also set it is two parabolas
            // sharing a. With a NaN it is one or two lines, or a step when only c1 and c2 exist.
            // Any other NaN pattern gives Unknown.
            get
            {
                bool A = double.IsNaN(a), B1 = double.IsNaN(b1), B2 = double.IsNaN(b2), C1 = double.IsNaN(c1), C2 = double.IsNaN(c2);

                if (!A && !B1 && !C1) //parabola
                {
                    if (B2 && C2) return BeamCurveType.Parabola;
                    if (!B2 && !C2) return BeamCurveType.TwoParabolas;
                }

                if (A)    //retta o spezzate
                {
                    if (!B1 && !C1)
                    {
                        if (!B2 && !C2)
                        {
                            // Slopes equal within epsilon mean parallel pieces, which may differ
                            // by a jump at X (Z). Differing slopes give a kink (V).
                            if (System.Math.Abs(b1 - b2) < epsilon) return BeamCurveType.TwoLinesZ;
                            else return BeamCurveType.TwoLinesV;
                        }

                        if (B2 && C2) return BeamCurveType.Line;
                    }

                    // Only constants on each side remain, giving a step curve whose value jumps
                    // from c1 to c2 at X.
                    if (B1 && !C1 && B2 && !C2) return BeamCurveType.Terrace;
                }

                return BeamCurveType.Unknown;
            }
        }

        /// <summary>
        /// Indica se il tipo di curva ha una discontinuita nel punto di calcolo dei coefficienti,
        /// ovvero se non corrisponde al punto e va limite da sinistra o limite da destra
        /// </summary>
        /// <param name="type">Tipo di curva, vedere <see cref="BeamCurveType"/></param>
        /// <returns>Vero se la funzione ha discontinuita nel punto, altrimenti flase</returns>
        public static bool? HasBreak(BeamCurveType type)
        {
            // Two-piece types report true because their value at X depends on the side. Unknown
            // reports null, which callers treat as failure.
            switch (type)
            {
                case BeamCurveType.Parabola:
                case BeamCurveType.Line:
                    return false;
                case BeamCurveType.TwoParabolas:
                case BeamCurveType.TwoLinesV:
                case BeamCurveType.TwoLinesZ:
                case BeamCurveType.Terrace:
                    return true;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Derivata della curva
        /// </summary>
        public bool Differentiate()
        {
            // Coefficients shift down one degree in place, and c1 is read from b1 before b1 is
            // overwritten. After this, Parabola becomes Line. TwoParabolas gets equal slopes 2a
            // and therefore reads back as TwoLinesZ. Both line pairs become Terrace. Line becomes
            // a constant Line with b1=0. Terrace and Unknown return false and are left unchanged.
            switch (Type)
            {
                case BeamCurveType.Parabola:
                    c1 = b1;
                    b1 = 2.0 * a;
                    a = double.NaN;
                    break;

                case BeamCurveType.TwoParabolas:
                    c1 = b1;
                    c2 = b2;
                    b1 = b2 = 2.0 * a;
                    a = double.NaN;
                    break;

                case BeamCurveType.TwoLinesV:
                case BeamCurveType.TwoLinesZ:
                    c1 = b1;
                    c2 = b2;
                    a = b1 = b2 = double.NaN;
                    break;

                case BeamCurveType.Line:
                    c1 = b1;
                    a = b2 = double.NaN;
                    b1 = 0;
                    break;

                default:
                    return false;
            }

            return true;
        }

        #endregion  //Heads & conclusions

        #region Values calculation

        /// <summary>
        /// Same as the overload below, with no limit on where the evaluation points may fall.
        /// </summary>
        public Interval1d CalculateExtendedMinMax(double x, double ext = 0.0)
        {
            return CalculateExtendedMinMax(x, Interval1d.MakeInfinite(), ext);
        }

        /// <summary>
        /// Returns the value range, always widened to include zero, that the curve takes over x ±
        /// ext. The extremum value is used when x lies within ext of it. Example: y=x², x=2,
        /// ext=0.5 gives ip=(0,0), d1=y(2.5)=6.25, d0=y(1.5)=2.25, and the result is [0, 6.25].
        /// </summary>
        public Interval1d CalculateExtendedMinMax(double x, Interval1d range, double ext = 0.0)
        {
            // A zero ext, or any type with no convexity (Line, TwoLinesZ, Terrace, flat a), falls
            // back to the single left-side value at x paired with 0.
            if (ext < epsilon)
                return new Interval1d(CalculateValue(x, DiscontinuitySide.Left), 0, true);

            BeamCurveType type = Type;
            bool? convex = IsApprenticeship(type);
            if (!convex.HasValue)
                return new Interval1d(CalculateValue(x, DiscontinuitySide.Left), 0, true);

            double d0 = 0.0;
            double d1 = 0.0;

            switch (type)
            {
                case BeamCurveType.Parabola:
                case BeamCurveType.TwoLinesV:
                    {
                        System.Windows.Point ip = CalculateExtremum(range);
                        Interval1d extRange = new Interval1d(ip.X - ext, ip.X + ext, true);
                        // add points away from the extremum. x+add is then the farther sample,
                        // giving d1, and x−add the nearer one, giving d0, unless the extremum
                        // itself lies within ext.
                        double add = ext * System.Math.Sign(x - ip.X);

                        d1 = CalculateValue(type, range.ToRange(x + add), DiscontinuitySide.Left);
                        d0 = extRange.Contains(x) ? ip.Y : CalculateValue(type, x - add, DiscontinuitySide.Left);
                    }
                    break;

                case BeamCurveType.TwoParabolas:
                    {
                        // Each piece is rebuilt as a standalone parabola, so its vertex can be
                        // found without the split at X.
                        BeamCurve fun1 = new BeamCurve();
                        fun1.a = a;
                        fun1.b1 = b1; fun1.c1 = c1;

                        BeamCurve fun2 = new BeamCurve();
                        fun2.a = a;
                        fun2.b1 = b2; fun2.c1 = c2;

                        Interval1d leftRange = new Interval1d(double.NegativeInfinity, X, true);
                        Interval1d rightRange = new Interval1d(X, double.PositiveInfinity, true);

                        System.Windows.Point pm = fun1.CalculateExtremum(Interval1d.MakeInfinite());
                        // r1 is the left vertex combined with leftRange by the Interval1d *
                        // operator. When it is not null, it is widened by ext, so an x near that
                        // vertex takes the vertex value. r2 does the same on the right.
                        Interval1d r1 = new Interval1d(pm.X) * leftRange;
                        if (!r1.IsNull)
                            r1.Enlarge(ext);

                        System.Windows.Point pM = fun2.CalculateExtremum(Interval1d.MakeInfinite());
                        Interval1d r2 = new Interval1d(pM.X) * rightRange;
                        if (!r2.IsNull)
                            r2.Enlarge(ext);

                        double add = ext * System.Math.Sign(x - (x < X ? pm.X : pM.X));

                        Interval1d rX = new Interval1d(X);
                        // The sign of each piece's slope at X is compared. A difference of 2 means
                        // the slopes have opposite signs, so X is itself a local extremum and also
                        // gets an ext-wide zone.
                        if (System.Math.Abs(System.Math.Sign(2 * a * X + b1) - System.Math.Sign(2 * a * X + b2)) > 1.5)
                            rX.Enlarge(ext);

                        double L = range.ToRange(x + add);
                        double l = range.ToRange(x - add);

                        if (r1.IsNull || r2.IsNull || !rX.Contains(x))
                            d1 = CalculateValue(type, L, DiscontinuitySide.Left);
                        else
                            d1 = CalculateValue(type, X, DiscontinuitySide.Left);

                        bool leftRight = r1.Contains(x);
                        bool rightLeft = r2.Contains(x);
                        // When x falls in both vertex zones, the nearer vertex wins.
                        if (leftRight && rightLeft)
                        {
                            leftRight = System.Math.Abs(x - pm.X) < System.Math.Abs(x - pM.X);
                            rightLeft = !leftRight;
                        }

                        if (leftRight)
                            d0 = pm.Y;
                        else if (rightLeft)
                            d0 = pM.Y;
                        else if (r1.IsNull && r2.IsNull && rX.Contains(x))
                            d0 = CalculateValue(type, X, DiscontinuitySide.Left);
                        else
                            d0 = CalculateValue(type, l, DiscontinuitySide.Left);
                    }
                    break;
            }

            // convex means the extremum is a minimum, so d0 is the low end and d1 the high end.
            // Otherwise the roles swap.
            return new Interval1d(System.Math.Min(convex.Value ? d0 : d1, 0), System.Math.Max(convex.Value ? d1 : d0, 0), true);
        }

        public double CalculateValue(double x, DiscontinuitySide side = DiscontinuitySide.Left)
        {
            return CalculateValue(Type, x, side);
        }

        /// <summary>
        /// The side is taken from the position of x, and only within epsilon of X does the argument
        /// decide. Example: X=1 and x=1.000001 use side, while x=1.1 always uses the right piece.
        /// </summary>
        private double CalculateValue(BeamCurveType type, double x, DiscontinuitySide side = DiscontinuitySide.Left)
        {
            double value;
            bool left;

            if (x < X - epsilon) left = true;
            else if (x > X + epsilon) left = false;
            else left = side == DiscontinuitySide.Left;

            switch (type)
            {
                case BeamCurveType.Parabola:
                    value = a * x * x + b1 * x + c1;
                    break;

                case BeamCurveType.TwoParabolas:
                    value = left ? a * x * x + b1 * x + c1 : a * x * x + b2 * x + c2;
                    break;

                case BeamCurveType.TwoLinesV:
                case BeamCurveType.TwoLinesZ:
                    value = left ? b1 * x + c1 : b2 * x + c2;
                    break;

                case BeamCurveType.Line:
                    value = b1 * x + c1;
                    break;

                case BeamCurveType.Terrace:
                    value = left ? c1 : c2;
                    break;

                default: value = double.NaN; break;
            }

            return value;
        }

        /// <summary>
        /// Accumulates both one-sided values at x, so at a break the interval spans the jump.
        /// </summary>
        public Interval1d CalculateMinMax(double x)
        {
            Interval1d interval = new Interval1d();
            var curveType = Type;
            interval += CalculateValue(curveType, x, DiscontinuitySide.Left);
            interval += CalculateValue(curveType, x, DiscontinuitySide.Right);
            return interval;
        }
        
        //Ritorna gli estremi minimo e massimo (y) della curva all’interno del range di definizione (x)
        public Interval1d CalculateMinMax(Interval1d range)
        {
            Interval1d interval = new Interval1d();
            var curveType = Type;

            interval += CalculateValue(curveType, range.Lower, DiscontinuitySide.Right);
            interval += CalculateValue(curveType, range.Upper, DiscontinuitySide.Left);

            MinMaxCurve ext = new MinMaxCurve();                    //Punti estremi
            if (CalculateAllExtremums(range, ext))                  //Calcolo gli eventuali estremi
            {
                foreach (MinMaxPoint p in ext.Points.Items)
                {
                    interval += p.Max;
                    interval += p.Min;
                }
            }

            return interval;
        }

        #endregion

        #region Chart values
        /// <summary>
        /// Calcola i valori della parabola su un certo intervallo di precisione passate
        /// </summary>
        /// <param name="range">Intervallo della curva di cui calcolare i valori</param>
        /// <param name="step">Passo di campionamento</param>
        /// <param name="points">Lista di punti della curva risultante</param>
        /// <returns>Falso se ci sono stati problemi, vero altrimenti</returns>
        public bool CalculateValues(Interval1d range, double step, ObservableCollection<Point> points)
        {
            BeamCurveType type;
            double top;
            bool xAdded;

            // Fails when the range is absent, empty or shorter than one step, or when the type is
            // Unknown. Points may still have been added by an earlier call, since the list is only
            // appended to.
            if (range == null || range.IsNull || range.Length < step)
                return false;

            type = Type;

            bool? hasDiscontinuity = HasBreak(type);
            if (!hasDiscontinuity.HasValue)
                return false;

            // The extra epsilon lets accumulated floating-point steps still reach range.Upper. A
            // sample that overshoots is clamped to Upper.
            top = range.Upper + epsilon;

            if (!hasDiscontinuity.Value)
            {
                for (double x = range.Lower; x < top; x += step)
                {
                    double X = (x > range.Upper) ? range.Upper : x;
                    double y = CalculateValue(x);
                    points.Add(new System.Windows.Point(X, y));
                }

                return true;
            }

            xAdded = false;
            for (double x = range.Lower; x < top; x += step)
            {
                double X = (x > range.Upper) ? range.Upper : x;
                // On the first sample at or past X, both one-sided values are added at X so the
                // chart draws the jump vertically. A sample landing on X within epsilon is then
                // skipped to avoid a duplicate. Example: range [0,2], step 1, X=1 yields (0,y0),
                // (1,left), (1,right), (2,y2).
                if (!xAdded && X > this.X - epsilon)
                {
                    double left = CalculateValue(this.X, DiscontinuitySide.Left);
                    double right = CalculateValue(this.X, DiscontinuitySide.Right);

                    points.Add(new System.Windows.Point(this.X, left));
                    points.Add(new System.Windows.Point(this.X, right));
                    xAdded = true;

                    if (X < this.X + epsilon) continue;
                }
                double y = CalculateValue(X);
                points.Add(new System.Windows.Point(X, y));
            }

            return true;
        }

        /// <summary>
        /// Returns a NaN point for a missing or empty range, or for a type without a defined
        /// extremum. Parabola returns its vertex −b1/(2a) regardless of range.
        /// </summary>
        public Point CalculateExtremum(Interval1d range)
        {
            Point v = new Point(double.NaN, double.NaN);
            if (range == null || range.IsNull)
                return v;

            switch (Type)
            {
                case BeamCurveType.TwoParabolas:
                    bool isFirst, isSecond;
                    double X1, X2, Y1, Y2;
                    X1 = -0.5 * b1 / a;
                    X2 = -0.5 * b2 / a;
                    Y1 = c1 - 0.25 * b1 * b1 / a;
                    Y2 = c2 - 0.25 * b2 * b2 / a;
                    // A vertex counts only on its own side of X, and only on the range bound
                    // facing away from X. If neither qualifies, the left-piece value at X is
                    // returned.
                    isFirst = X1 >= range.Lower && X1 < X;
                    isSecond = X2 <= range.Upper && X2 > X;
                    if (!isFirst && !isSecond)
                    {
                        v.X = X;
                        v.Y = a * X * X + b1 * X + c1;
                        break;
                    }
                    if (isFirst && isSecond)
                        isFirst = System.Math.Sign(a) * Y1 < System.Math.Sign(a) * Y2;
                    v.X = isFirst ? X1 : X2;
                    v.Y = isFirst ? Y1 : Y2;
                    break;

                case BeamCurveType.TwoLinesV:
                    v.X = X;
                    v.Y = b1 * X + c1;
                    break;

                case BeamCurveType.Parabola:
                    v.X = -0.5 * b1 / a;
                    v.Y = c1 - 0.25 * b1 * b1 / a;
                    break;
            }
            
            return v;
        }

        /// <summary>
        /// Appends candidate extremum points to extremums and returns false, without touching it,
        /// for types that have none. For two parabolas, the left value at X is always added,
        /// followed by each vertex lying on its own side.
        /// </summary>
        public bool CalculateAllExtremums(Interval1d range, MinMaxCurve extremums)
        {
            if (range == null || range.IsNull)
                return false;

            switch (Type)
            {
                case BeamCurveType.Parabola:
                case BeamCurveType.TwoLinesV:
                    extremums.InsertOrReplace(new MinMaxPoint(CalculateExtremum(range)));
                    return true;

                case BeamCurveType.TwoParabolas:
                    double pm = -0.5 * b1 / a;              //Coordinata X dell'eventuale minimo o massimo presente
                    double pM = -0.5 * b2 / a;

                    extremums.InsertOrReplace(new MinMaxPoint(X, a * X * X + b1 * X + c1));

                    if (pm >= range.Lower && pm < X)
                        extremums.InsertOrReplace(new MinMaxPoint(pm, a * pm * pm + b1 * pm + c1));

                    if (pM <= range.Upper && pM > X)
                        extremums.InsertOrReplace(new MinMaxPoint(pM, a * pM * pM + b2 * pM + c2));

                    return true;

                default:
                    return false;
            }
        }

        #endregion

        #region Solve 

        public Collection<double> CalculateSolutions(double Y, Interval1d range)
        {
            Collection<double> sols = new Collection<double>();
            CalculateSolutions(Y, range, sols);
            return sols;            
        }

        /// <summary>
        /// Appends the x values where the curve equals Y inside range to sols and returns how many
        /// were added, so the caller can pass a list that already holds values.
        /// </summary>
        public int CalculateSolutions(double Y, Interval1d range, Collection<double> sols)
        {
            Interval1d r = new Interval1d();
            BeamCurveType type = Type;
            int preCount = sols.Count;

            switch (type)
            {
                case BeamCurveType.Parabola:
                    double delta;
                    delta = b1 * b1 - 4 * a * (c1 - Y);
                    if (delta >= 0)
                    {
                        double sqrtDelta = System.Math.Sqrt(delta);
                        // Quadratic formula. When delta is 0 both ends of r coincide, and the
                        // IsEmpty check on r governs whether the second one is also added.
                        r.Set((-b1 - sqrtDelta) / (2 * a), (-b1 + sqrtDelta) / (2 * a), true);
                        if (range.Contains(r.Lower))
                            sols.Add(r.Lower);

                        if (!r.IsEmpty && range.Contains(r.Upper))
                            sols.Add(r.Upper);
                    }

                    break;

                case BeamCurveType.TwoParabolas:
                    BeamCurve comp1, comp2;
                    comp1 = new BeamCurve { a = a, b1 = b1, c1 = c1 };
                    comp2 = new BeamCurve { a = a, b1 = b2, c1 = c2 };

                    Collection<double> sols1, sols2;
                    // Each piece is solved only on its own side of X. A right-side root within
                    // epsilon of the last stored value is dropped, so a root at X found from both
                    // sides is counted once.
                    sols1 = comp1.CalculateSolutions(Y, new Interval1d(range.Lower, X, true));
                    sols2 = comp2.CalculateSolutions(Y, new Interval1d(X, range.Upper, true));

                    foreach (double v in sols1)
                        sols.Add(v);

                    foreach (double v in sols2)
                        if (sols.Count == 0 || System.Math.Abs(v - sols[sols.Count - 1]) >= epsilon)
                            sols.Add(v);

                    break;

                case BeamCurveType.TwoLinesV:
                    // Each line's root is kept only on its own side of X. A root exactly at X from
                    // the right line is skipped when the left line already produced X.
                    r.Set((Y - c1) / b1, (Y - c2) / b2, false);
                    if (r.Lower <= X && range.Contains(r.Lower))
                        sols.Add(r.Lower);

                    if (r.Upper >= X && (r.Upper > X || r.Lower != X) && range.Contains(r.Upper))
                        sols.Add(r.Upper);
                    break;

                case BeamCurveType.TwoLinesZ:
                    double yA = b1 * X + c1;
                    double yB = b2 * X + c2;

                    double yMn, yMx;
                    yMn = System.Math.Min(yA, yB);
                    yMx = System.Math.Max(yA, yB);

                    // The pieces are parallel with a jump at X. A Y between the two values at X is
                    // met at X itself. Above or below both, Y is solved on the piece that reaches
                    // it, using b1 as the common slope. Example: b1=1, c1=0, c2=2, X=1 gives
                    // values 1 and 3, so Y=2 maps to 1, Y=5 to 3 and Y=0 to 0.
                    double rv = X;
                    if (Y > yMx)
                        rv = (Y - (b1 > 0 ? c2 : c1)) / b1;
                    else if (Y < yMn)
                        rv = (Y - (b1 > 0 ? c1 : c2)) / b1;

                    if(range.Contains(rv))
                        sols.Add(rv);

                    break;

                case BeamCurveType.Line:
                    double rl = (Y - c1) / b1;
                    if (range.Contains(rl))
                        sols.Add(rl);
                    break;

                case BeamCurveType.Terrace:
                    {
                        // A Y between the two step levels is placed at X. A Y beyond both is
                        // placed at the range end on the side whose level is closer to it, e.g.
                        // below both with c1>c2 gives range.Upper.
                        double rVal = X;
                        if (Y < System.Math.Min(c1, c2))
                            rVal = c1 > c2 ? range.Upper : range.Lower;
                        else if (Y > System.Math.Max(c1, c2))
                            rVal = c1 > c2 ? range.Lower : range.Upper;

                        if (range.Contains(rVal))
                            sols.Add(rVal);
                    }
                    break;

                default:
                    break;
            }

            return sols.Count - preCount;
        }
        #endregion

        #region Tests
        /// <summary>
        /// Tells whether the curve's extremum is a minimum (true) or a maximum (false). A parabola
        /// answers from the sign of a, and a V answers from falling-then-rising versus
        /// rising-then-falling slopes. Near-zero a and other shapes return null, which makes
        /// CalculateExtendedMinMax fall back to a single value.
        /// </summary>
        private bool? IsApprenticeship(BeamCurveType b)
        {
            switch (b)
            {
                case BeamCurveType.Parabola:
                case BeamCurveType.TwoParabolas:
                    if (a > epsilon) return true;
                    if (a < -epsilon) return false;
                    return null;
                case BeamCurveType.TwoLinesV:
                    if (b1 < epsilon && b2 > epsilon)
                        return true;
                    if (b1 > epsilon && b2 < epsilon)
                        return false;
                    break;
            }

            return null;
        }
        #endregion

    }
}
