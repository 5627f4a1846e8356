/*
 * Models a point with a horizontal coordinate X and a vertical range from Min to Max, and provides
 * ways to build, widen, interpolate and compare such points. The constructors that take two bounds
 * and the Min/Max setters keep Min no greater than Max. Both SolveTo and the X-based ApproximateTo
 * compute a blend factor and pass it to the parameter-based ApproximateTo, which blends X, Min and
 * Max linearly. Comparison looks only at X within a tolerance, so points with the same X but
 * different ranges compare equal. Setters raise property-change notifications through the base
 * class.
 */
using System;
using System.Linq;

namespace EC2.Data
{
    /// <summary>
    /// Define a value range containing the minimum and maximum value
    /// </summary>
    /// <remarks>
    /// Max and Min value can be same in case of a single value without range
    /// </remarks>
	public class MinMaxPoint : BraveRex.Data.BaseData, IComparable, IUnitUpDate
	{

        #region Internal class

        /// <summary>
        /// Selects which bound GetValue, SolveTo and SlopeTo read: Max picks the upper bound and
        /// Min the lower.
        /// </summary>
        public enum CurveType
        {
            Max,
            Min
        }

		#endregion


		#region Fields
        public BraveRex.Data.ClassVersion<MinMaxPoint> _MinMaxPointVersion;
	    private double _x;
	    private double _min;
	    private double _max;

        /// <summary>
        /// Default tolerance for CompareValues and IsEmpty, so values within 1e-05 of each other
        /// count as equal.
        /// </summary>
        public static readonly double tol = 1e-05;
        /// <summary>
        /// Format string that ToString fills with X, Min and Max as arguments 0, 1 and 2.
        /// </summary>
        private static readonly string PointFormat = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55768);
    
        #endregion
    







        #region Constructors

        public MinMaxPoint()
		{
			this._MinMaxPointVersion = new BraveRex.Data.ClassVersion<MinMaxPoint>();
		}
		
        public MinMaxPoint(double x)
			: this()
		{
			_x = x;
		}
		
        public MinMaxPoint(System.Windows.Point pnt)
			: this()
		{
			_x = pnt.X;
			_min = _max = pnt.Y;
		}
		
        public MinMaxPoint(MinMaxPoint pnt)
			: this()
		{
			_x = pnt._x;
			_min = pnt._min;
			_max = pnt._max;
		}
		
        /// <summary>
        /// Copies the range of pnt but uses the given horizontal coordinate instead of pnt's.
        /// </summary>
        public MinMaxPoint(double x, MinMaxPoint pnt)
			: this()
		{
			_x = x;
			_min = pnt._min;
			_max = pnt._max;
		}

        public MinMaxPoint(double x, double maxmin)
			: this()
        {
            _x = x;
            _min = _max = maxmin;
        }

        /// <summary>
        /// The bounds may be passed in either order and are sorted, so (2, 1, 5) gives Min 1 and
        /// Max 5.
        /// </summary>
        public MinMaxPoint(double x, double max, double min)
			: this()
        {
            _x = x;
            _min = System.Math.Min(min, max);
            _max = System.Math.Max(min, max);
        }

        #endregion


		#region Properties

        public static uint CurrentVersion
        {
            get { return 1; }
        }
		
        /// <summary>
        /// Horizontal coordinate
        /// </summary>
		public double X
		{
			get { return _x; }
			set
			{
				_x = value;
				this.OnPropertyChanged("X");
			}
		}
		
        /// <summary>
        /// Min values
        /// </summary>
        public double Min
        {
            get { return _min; }
            set
            {
                // A new Min above the current Max swaps roles: the old Max becomes Min and the
                // value becomes Max, so [1, 3] with Min set to 5 becomes [3, 5], and both
                // properties are notified.
                if (value > _max)
                {
                    _min = _max;
                    _max = value;
                    this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55616));
                    this.OnPropertyChanged("Min");
                    this.OnPropertyChanged("Max");
                }
                else
                {
                    _min = value;
                    this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55654));
                    this.OnPropertyChanged("Min");
                }
            }
        }
        
        /// <summary>
        /// Max value
        /// </summary>
        public double Max
        {
            get { return _max; }
            set
            {
                // Mirror of the Min setter: [1, 3] with Max set to 0 becomes [0, 1].
                if (value < _min)
                {
                    _max = _min;
                    _min = value;
                    this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55682));
                    this.OnPropertyChanged("Max");
                    this.OnPropertyChanged("Min");
                }
                else
                {
                    _max = value;
                    this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55720));
                    this.OnPropertyChanged("Max");
                }
            }
        }

        public bool IsEmpty
        {
            // True only when both bounds lie strictly within tol of zero, e.g. [-1e-6, 1e-6].
            get { return _max < tol && _min > -tol; }
        }

		#endregion


		#region Methods

        public double GetValue(CurveType curveType)
        {
            return curveType == CurveType.Max ? _max : _min;
        }

        /// <summary>
        /// Returns a new point at the same X whose range covers both this range and the given
        /// bounds, leaving this instance unchanged.
        /// </summary>
        public MinMaxPoint Expanded(double max, double min)
        {
            return new MinMaxPoint(_x, System.Math.Max(max, _max), System.Math.Min(min, _min));
        }

        public MinMaxPoint ApproximateTo(double newX, MinMaxPoint other)
        {
            if (other is null) return null;
            // k is the fraction of the way from this X to the other X, e.g. this X 0, other X 10
            // and newX 4 give k 0.4; when both X values match within tol the midpoint 0.5 is used
            // instead of dividing by about zero.
            var k = CompareTo(other) == 0 ? 0.5 : (newX - _x) / (other._x - _x);
            return ApproximateTo(other, k);
        }

        public MinMaxPoint SolveTo(double newY, MinMaxPoint other, CurveType curveType)
        {
            double min, max;
            if (other is null)
            {
                return null;
            }
            else
            {
                min = this.GetValue(curveType);
                max = other.GetValue(curveType);
            }
            // k places newY between the selected bounds, e.g. bounds 2 and 6 with newY 3 give k
            // 0.25; bounds equal within tol fall back to 0.5, avoiding a zero divisor.
            double k = CompareValues(min, max) != 0 ? (newY - min) / (max - min) : 0.5;
            return ApproximateTo(other, k);
        }

        public MinMaxPoint ApproximateTo(MinMaxPoint other, double param = 0.5)
        {
            if (other is null) return null;
            double y1, y2, x;
            // Each coordinate is blended on its own: param 0 reproduces this point, 1 reproduces
            // other, and values outside 0 to 1 extrapolate, with the constructor reordering y2 and
            // y1 if they end up inverted.
            y2 = _max + param * (other._max - _max);
            y1 = _min + param * (other._min - _min);
            x = _x + param * (other._x - _x);
            return new MinMaxPoint(x, y2, y1);
        }

        public double SlopeTo(MinMaxPoint nextPoint, CurveType curveType)
        {
            double y1 = this.GetValue(curveType);
            double y2 = nextPoint.GetValue(curveType);
            // Change in the selected bound per unit of X, e.g. from X 0 with bound 2 to X 4 with
            // bound 10 gives 2.
            return (y2 - y1) / (nextPoint._x - _x);
        }
		#endregion


        #region Implements IComparable

        public int CompareTo(object other)
        {
            return CompareTo(other, tol);
        }

        public int CompareTo(object other, double tolerance)
        {
            double otherValue = default;
            // Accepts a MinMaxPoint (its X) or a boxed double; any other object, null included, is
            // compared against 0.
            if (other is MinMaxPoint)
            {
                otherValue = ((MinMaxPoint)other)._x;
            }
            else if (other is double)
            {
                otherValue = (double)other;
            }
            else
            {
                otherValue = 0.0d;
            }
            return CompareValues(_x, otherValue, tolerance);
        }

        public static int CompareValues(double val1, double val2, double tolerance = double.NaN)
        {
            // A NaN or negative tolerance falls back to tol, which is what the NaN default
            // argument relies on.
            if (double.IsNaN(tolerance) || tolerance < 0d) tolerance = tol;
            // Values compare equal when they differ by at most the tolerance, e.g. 1.000001 and
            // 1.0 give 0 with tol.
            if (val1 < val2 - tolerance)
                return -1;
            else if (val1 > val2 + tolerance)
                return 1;
            else
                return 0;
        }
        #endregion


        #region Override object methods

        public override string ToString() => string.Format(PointFormat, _x, _min, _max);

        #endregion


        #region IUnitUpDate Members

        public void UnitUpDate()
		{
			// Raises two property-change notifications without changing any field.
			this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55748));
			this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55758));
		}
		#endregion
	}
}
