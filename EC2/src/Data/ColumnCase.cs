using System;
using System.Linq;
using System.Windows;
using System.Runtime.CompilerServices;

namespace EC2.Data
{
    /// <summary>
    /// Class with the loads and reinforcement scheme needed for a given column design case informations
    /// </summary>
    public partial class ColumnCase : BaseCase, IUnitUpDate
    {
        /// <summary>
        /// Class version that handles the version saving (binary serialization)
        /// </summary>
        public BraveRex.Data.ClassVersion<ColumnCase> _ColumnCaseVersion;

        private ReinforcementScheme _Scheme;
        private BraveRex.Data.DataCell _Length;
        private BraveRex.Data.DataCell _Offset;
        private BraveRex.Data.DataCell _Q;
        private BraveRex.Data.DataCell _P;
        private BraveRex.Data.DataCell _Ma;
        private BraveRex.Data.DataCell _Mc;
        private BraveRex.Data.DataCell _AxialForceN;
        private BraveRex.Data.DataCell _Offset_z;
        private BraveRex.Data.DataCell _Q_z;
        private BraveRex.Data.DataCell _P_z;
        private BraveRex.Data.DataCell _Ma_z;
        private BraveRex.Data.DataCell _Mc_z;
        private bool _ConsiderSelfWeight;
        private double _SectionArea;
        private double _ConcreteSelfWeight;
        private double _GeomLength;
        private double _SelfWeightGamma;
        private static ColumnCase _EmptyULSCase;
        private static ColumnCase _EmptySLSCase;
        private static double _MINVALUE;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ColumnCase()
        {
            // The shared empty instances are created once per process; the same instances are
            // returned on every call, so changes made to one are seen by all callers.
            _EmptyULSCase = new ColumnCase(LoadCaseType.ULS, 1);
            _EmptySLSCase = new ColumnCase(LoadCaseType.SLS, 1);
            _MINVALUE = BraveRex.Converters.Units.MilliToValue(1);
        }

        public ColumnCase()
        {
            Initialize();
        }

        public ColumnCase(LoadCaseType type, uint index)
            : base(type, index)
        {
            Initialize();
        }

        /// <summary>
        /// A copy of the given case under another load type and index.
        /// </summary>
        public ColumnCase(LoadCaseType type, ColumnCase source, uint index)
            : base(type, index)
        {
            _ColumnCaseVersion = new BraveRex.Data.ClassVersion<ColumnCase>();
            _Scheme = source._Scheme;
            _Length = (BraveRex.Data.DataCell)(double)source._Length;
            _Offset = (BraveRex.Data.DataCell)(double)source._Offset;
            _Q = (BraveRex.Data.DataCell)(double)source._Q;
            _P = (BraveRex.Data.DataCell)(double)source._P;
            _Ma = (BraveRex.Data.DataCell)(double)source._Ma;
            _Mc = (BraveRex.Data.DataCell)(double)source._Mc;
            _AxialForceN = (BraveRex.Data.DataCell)(double)source._AxialForceN;
            _Offset_z = (BraveRex.Data.DataCell)(double)source._Offset_z;
            _Q_z = (BraveRex.Data.DataCell)(double)source._Q_z;
            _P_z = (BraveRex.Data.DataCell)(double)source._P_z;
            _Ma_z = (BraveRex.Data.DataCell)(double)source._Ma_z;
            _Mc_z = (BraveRex.Data.DataCell)(double)source._Mc_z;
            _ConsiderSelfWeight = source._ConsiderSelfWeight;
            _SectionArea = source._SectionArea;
            _ConcreteSelfWeight = source._ConcreteSelfWeight;
            _GeomLength = source._GeomLength;
            _SelfWeightGamma = source._SelfWeightGamma;
        }

        private void Initialize()
        {
            _ColumnCaseVersion = new BraveRex.Data.ClassVersion<ColumnCase>();
            _Length = new BraveRex.Data.DataCell(0.0);
            _Offset = new BraveRex.Data.DataCell(0.0);
            _Q = new BraveRex.Data.DataCell(0.0);
            _P = new BraveRex.Data.DataCell(0.0);
            _Ma = new BraveRex.Data.DataCell(0.0);
            _Mc = new BraveRex.Data.DataCell(0.0);
            _AxialForceN = new BraveRex.Data.DataCell(0.0);
            _Offset_z = new BraveRex.Data.DataCell(0.0);
            _Q_z = new BraveRex.Data.DataCell(0.0);
            _P_z = new BraveRex.Data.DataCell(0.0);
            _Ma_z = new BraveRex.Data.DataCell(0.0);
            _Mc_z = new BraveRex.Data.DataCell(0.0);
            _SelfWeightGamma = 1.0;
        }

        /// <summary>
        /// Current version for a ColumnCase object
        /// </summary>
        public static uint CurrentVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Version number for binary serialization of this class; saved data is tagged with
                // it.
                return 1;
            }
        }

        /// <summary>
        /// Gets the empty case (ULS type case) that is only null
        /// </summary>
        public static ColumnCase EmptyCase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _EmptyULSCase;
            }
        }

        /// <summary>
        /// Gets the empty ULS case that is only null
        /// </summary>
        public static ColumnCase EmptyULSCase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _EmptyULSCase;
            }
        }
        /// <summary>
        /// Gets the empty SLS case that is only null
        /// </summary>
        public static ColumnCase EmptySLSCase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _EmptySLSCase;
            }
        }
        /// <summary>
        /// Reinforcement scheme of the case
        /// </summary>
        public ReinforcementScheme Scheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Scheme;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._Scheme = value;
                //Update all influencial values
                base.OnPropertyChanged("Scheme");
                base.OnPropertyChanged("SchemeIcon");
                base.OnPropertyChanged("IsGeneralScheme");
                base.OnPropertyChanged("IsUniformScheme");
                base.OnPropertyChanged("IsPointLoadScheme");
                base.OnPropertyChanged("IsCombinedScheme");
                base.OnPropertyChanged("UseMomentsScheme");
            }
        }
        /// <summary>
        /// Gets the icon of the scheme
        /// </summary>
        public Style SchemeIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Any failure looking up the scheme, such as a scheme with no icon entry, yields
                // no icon instead of an exception in the view.
                try
                {
                    return ReinforcementSchemesHandler.SchemeIcons[_Scheme];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Tells if the reinforcement scheme is a general one (ex: full supported supported)
        /// </summary>
        public bool IsGeneralScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetIsGeneralScheme(_Scheme);
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme is a uniform load one (ex: uniform supported supported)
        /// </summary>
        public bool IsUniformScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetIsUniformScheme(_Scheme);
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme is a point load one (ex: point load supported pinned)
        /// </summary>
        public bool IsPointLoadScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetIsPointLoadScheme(_Scheme);
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme is a combined one (ex: combined supported supported)
        /// </summary>
        public bool IsCombinedScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetIsCombinedScheme(_Scheme);
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme has moments (ex: point supported supported)
        /// </summary>
        public bool UseMomentsScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetUseMomentsScheme(_Scheme);
            }
        }
        /// <summary>
        /// Gets the support scheme from the current reinforcement scheme.
        /// </summary>
        public SupportScheme SupportScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetSupportScheme(_Scheme);
            }
        }
        /// <summary>
        /// Gets the support scheme from the current reinforcement scheme used for bearing checks closest to the row.
        /// </summary>
        public SupportScheme SupportSchemeRow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetSupportSchemeRow(_Scheme);
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme is a general one (ex: full supported supported)
        /// </summary>
        /// <param name="scheme">The reid forcementScheme to check</param>
        /// <returns>
        /// Returns true if scheme is general one (ex: full supported supported)
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsGeneralScheme(ReinforcementScheme scheme)
        {
            // Only the user-defined variants are general; each also counts as uniform, point or
            // combined below.
            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                case ReinforcementScheme.PointUserDefined:
                case ReinforcementScheme.CombinedUserDefined:
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme is a uniform load one (ex: uniform supported supported)
        /// </summary>
        /// <param name="scheme">The reid forcementScheme to check</param>
        /// <returns>
        /// Returns true if scheme is uniform load one (ex: uniform supported supported)
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsUniformScheme(ReinforcementScheme scheme)
        {
            switch (scheme)
            {
                case ReinforcementScheme.UniformFixedFixed:
                case ReinforcementScheme.UniformSupportedPinned:
                case ReinforcementScheme.UniformPinnedPinned:
                case ReinforcementScheme.UniformSupportedSupported:
                case ReinforcementScheme.UniformUserDefined:
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme is a point load one (ex: point load supported pinned)
        /// </summary>
        /// <param name="scheme">The reid forcementScheme to check</param>
        /// <returns>
        /// Returns true if scheme is point load one (ex: point load supported pinned)
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsPointLoadScheme(ReinforcementScheme scheme)
        {
            ReinforcementScheme type = scheme;
            switch (type)
            {
                case ReinforcementScheme.PointFixedFixed:
                case ReinforcementScheme.PointPinnedPinned:
                case ReinforcementScheme.PointSupportedPinned:
                case ReinforcementScheme.PointSupportedSupported:
                case ReinforcementScheme.PointUserDefined:
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme is a combined one (ex: combined supported supported)
        /// </summary>
        /// <param name="scheme">The reid forcementScheme to check</param>
        /// <returns>
        /// Returns true if scheme is combined one (ex: combined supported supported)
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsCombinedScheme(ReinforcementScheme scheme)
        {
            switch (scheme)
            {
                case ReinforcementScheme.CombinedFixedFixed:
                case ReinforcementScheme.CombinedSupportedPinned:
                case ReinforcementScheme.CombinedPinnedPinned:
                case ReinforcementScheme.CombinedSupportedSupported:
                case ReinforcementScheme.CombinedUserDefined:
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Tells if the reinforcement scheme has moments (ex: point supported supported)
        /// </summary>
        /// <param name="scheme">The reid forcementScheme to check</param>
        /// <returns>
        /// Returns true if scheme is a point load supported supported, uniform supported supported or combined supported supported type
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetUseMomentsScheme(ReinforcementScheme scheme)
        {
            // Only supported-supported ends take end moments, whatever the load type.
            switch (scheme)
            {
                case ReinforcementScheme.UniformSupportedSupported:
                case ReinforcementScheme.PointSupportedSupported:
                case ReinforcementScheme.CombinedSupportedSupported:
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Gets the support scheme from the current reinforcement scheme.
        /// </summary>
        /// <param name="scheme">The reid forcementScheme to check</param>
        /// <returns>
        /// Returns the support scheme from the given reinforcement scheme
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SupportScheme GetSupportScheme(ReinforcementScheme scheme)
        {
            switch (scheme)
            {
                case ReinforcementScheme.UniformPinnedPinned:
                case ReinforcementScheme.PointPinnedPinned:
                case ReinforcementScheme.CombinedPinnedPinned:
                    {
                        return SupportScheme.PinnedPinned;
                    }
                case ReinforcementScheme.UniformFixedFixed:
                case ReinforcementScheme.PointFixedFixed:
                case ReinforcementScheme.CombinedFixedFixed:
                    {
                        return SupportScheme.FixedFixed;
                    }
                case ReinforcementScheme.UniformSupportedPinned:
                case ReinforcementScheme.PointSupportedPinned:
                case ReinforcementScheme.CombinedSupportedPinned:
                    {
                        return SupportScheme.SupportedPinned;
                    }
                case ReinforcementScheme.UniformSupportedSupported:
                case ReinforcementScheme.PointSupportedSupported:
                case ReinforcementScheme.CombinedSupportedSupported:
                    {
                        return SupportScheme.SupportedSupported;
                    }
                // User-defined schemes, and any scheme not listed above, fall back to
                // SupportedSupported, so GetSupportSchemeRow maps them to PinnedPinned.
                default:
                    return SupportScheme.SupportedSupported;
            }
        }
        /// <summary>
        /// Gets the support scheme from the current reinforcement scheme used for bearing checks close to the row.
        /// </summary>
        /// <param name="scheme">The reid forcementScheme to check</param>
        /// <returns>
        /// Returns the support scheme from the given reinforcement scheme
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SupportScheme GetSupportSchemeRow(ReinforcementScheme scheme)
        {
            // A supported-supported end is treated as pinned-pinned for bearing checks; every
            // other support scheme is returned unchanged. Example: CombinedSupportedSupported
            // gives PinnedPinned here but SupportedSupported from GetSupportScheme.
            var sup = GetSupportScheme(scheme);
            return sup == SupportScheme.SupportedSupported
                ? SupportScheme.PinnedPinned
                : sup;
        }
        /// <summary>
        /// Length of compression
        /// </summary>
        public BraveRex.Data.DataCell Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Length;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The offset is rescaled before _Length changes, because the Offset setter checks
                // the new value against the current _Length. Example: offset 3, length 4, new
                // length 2 gives offset 3 * 2 / 4 = 1.5, which passes the check against the old
                // length 4. An offset still below the new length is kept as it is.
                if ((double)_Offset >= (double)value)
                    Offset = (BraveRex.Data.DataCell)((double)(Offset) * ((double)(value) / (double)(_Length)));
                _Length = value;
                base.OnPropertyChanged("Length");
            }
        }

        /// <summary>
        /// /// Distance between supports which is the total buckling length
        /// </summary>
        public BraveRex.Data.DataCell GeomLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (BraveRex.Data.DataCell)_GeomLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same rescaling as Length, but the ratio uses the stored geometric length while
                // the Offset setter still checks against _Length, not _GeomLength.
                if ((double)_Offset >= (double)value)
                    Offset = (BraveRex.Data.DataCell)((double)(Offset) * ((double)(value) / _GeomLength));
                _GeomLength = (double)value;
                base.OnPropertyChanged("GeomLength");
            }
        }
        /// <summary>
        /// Gets or sets the axial projected normal force
        /// </summary>
        public BraveRex.Data.DataCell AxialForceN
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _AxialForceN;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only strictly negative values are stored; zero and positive input keep the
                // previous force, and the notification still refreshes the view.
                if ((double)value < 0)
                    _AxialForceN = value;

                base.OnPropertyChanged("AxialForceN");
            }
        }
        /// <summary>
        /// Geometric imperfections: out of straightness 
        /// </summary>
        public BraveRex.Data.DataCell Offset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Offset;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The offset applies only to point and combined load schemes, which have a load
                // position along the column.
                switch (this._Scheme)
                {
                    case ReinforcementScheme.PointUserDefined:
                    case ReinforcementScheme.CombinedUserDefined:
                    case ReinforcementScheme.PointSupportedSupported:
                    case ReinforcementScheme.CombinedSupportedSupported:
                    case ReinforcementScheme.PointFixedFixed:
                    case ReinforcementScheme.CombinedFixedFixed:
                    case ReinforcementScheme.PointSupportedPinned:
                    case ReinforcementScheme.CombinedSupportedPinned:
                    case ReinforcementScheme.PointPinnedPinned:
                    case ReinforcementScheme.CombinedPinnedPinned:
                        // The accepted range is open and widened by one millimetre (in internal
                        // units) on each side, so 0 and exactly Length pass despite rounding.
                        // Values outside it, and any value under uniform or general-only schemes,
                        // leave the stored offset unchanged.
                        if ((double)value > -_MINVALUE && (double)value < (double)this._Length + _MINVALUE)
                            _Offset = value;
                        break;
                }

                // Raised even when the value was rejected, so a bound view reads the stored value
                // back and drops the rejected input.
                base.OnPropertyChanged("Offset");
            }
        }
        /// <summary>
        /// /// Geometric imperfections: out of straightness 
        /// </summary>
        public BraveRex.Data.DataCell Offset_z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Offset_z;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                switch (this._Scheme)
                {
                    case ReinforcementScheme.PointUserDefined:
                    case ReinforcementScheme.CombinedUserDefined:
                    case ReinforcementScheme.PointSupportedSupported:
                    case ReinforcementScheme.CombinedSupportedSupported:
                    case ReinforcementScheme.PointFixedFixed:
                    case ReinforcementScheme.CombinedFixedFixed:
                    case ReinforcementScheme.PointSupportedPinned:
                    case ReinforcementScheme.CombinedSupportedPinned:
                    case ReinforcementScheme.PointPinnedPinned:
                    case ReinforcementScheme.CombinedPinnedPinned:
                        // Checked against the same _Length as Offset; there is no separate length
                        // along z.
                        if ((double)value > -_MINVALUE && (double)value < (double)this._Length + _MINVALUE)
                            _Offset_z = value;
                        break;
                }
                base.OnPropertyChanged("Offset_z");
            }
        }

        /// <summary>
        /// Meridian web shear force
        /// </summary>
        public BraveRex.Data.DataCell Q
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Q;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // NaN and negative shear are rejected; the old value stays and the view is
                // refreshed to show it.
                if (!double.IsNaN((double)value) && (double)value >= 0)
                    _Q = value;

                base.OnPropertyChanged("Q");
            }
        }
        /// <summary>
        /// Meridian web shear force near zz
        /// </summary>
        public BraveRex.Data.DataCell Q_z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Q_z;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same rule as Q: NaN or negative input keeps the previous value.
                if (!double.IsNaN((double)value) && (double)value >= 0)
                    _Q_z = value;

                base.OnPropertyChanged("Q_z");
            }
        }
        /// <summary>
        /// Meridian axial force
        /// </summary>
        public BraveRex.Data.DataCell P
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._P;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // NaN keeps the previous value; any sign is allowed, unlike Q.
                if (!double.IsNaN((double)value))
                    this._P = value;
                base.OnPropertyChanged("P");
            }
        }
        /// <summary>
        /// Meridian axial force near zz
        /// </summary>
        public BraveRex.Data.DataCell P_z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._P_z;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!double.IsNaN((double)value))
                    this._P_z = value;
                base.OnPropertyChanged("P_z");
            }
        }
        /// <summary>
        /// Meridian bending moment around y
        /// </summary>
        public BraveRex.Data.DataCell Ma
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Ma;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // NaN keeps the previous value; negative moments are allowed.
                if (!double.IsNaN((double)value))
                    this._Ma = value;
                base.OnPropertyChanged("Ma");
            }
        }
        /// <summary>
        /// Meridian bending moment around z
        /// </summary>
        public BraveRex.Data.DataCell Ma_z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Ma_z;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!double.IsNaN((double)value))
                    this._Ma_z = value;
                base.OnPropertyChanged("Ma_z");
            }
        }
        /// <summary>
        /// Lateral-torsional buckling bending moment around y
        /// </summary>
        public BraveRex.Data.DataCell Mc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Mc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!double.IsNaN((double)value))
                    _Mc = value;

                base.OnPropertyChanged("Mc");
            }
        }
        /// <summary>
        /// Lateral-torsional buckling bending moment around z
        /// </summary>
        public BraveRex.Data.DataCell Mc_z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Mc_z;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!double.IsNaN((double)value))
                    _Mc_z = value;

                base.OnPropertyChanged("Mc_z");
            }
        }

        /// <summary>
        /// If true then total loads on the column include the self-weight
        /// </summary>
        public bool ConsiderSelfWeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._ConsiderSelfWeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ConsiderSelfWeight = value;
                base.OnPropertyChanged("ConsiderSelfWeight");
            }
        }
        /// <summary>
        /// Cross-Section area of the column
        /// </summary>
        public double SectionArea
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._SectionArea;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._SectionArea = value;
                base.OnPropertyChanged("SectionArea");
                // Qsw and QPlusQsw are derived from this value, so views bound to them are
                // refreshed as well.
                base.OnPropertyChanged("Qsw");
                base.OnPropertyChanged("QPlusQsw");
            }
        }
        /// <summary>
        /// Concrete self weight per unit volume
        /// </summary>
        public double ConcreteSelfWeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._ConcreteSelfWeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ConcreteSelfWeight = value;
                base.OnPropertyChanged("ConcreteSelfWeight");
                // Qsw and QPlusQsw depend on this value and are refreshed with it.
                base.OnPropertyChanged("Qsw");
                base.OnPropertyChanged("QPlusQsw");
            }
        }
        /// <summary>
        /// The self weight loading gamma
        /// </summary>
        public double SelfWeightGamma
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._SelfWeightGamma;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Zero and negative factors are ignored, so Qsw never uses a non-positive factor
                // set through this property.
                if (value > 0)
                    this._SelfWeightGamma = value;
                base.OnPropertyChanged("SelfWeightGamma");
                // Raised even when a non-positive value was rejected, so derived views stay
                // consistent with the stored factor.
                base.OnPropertyChanged("Qsw");
                base.OnPropertyChanged("QPlusQsw");
            }
        }
        /// <summary>
        /// The self weight force on the column
        /// </summary>
        public double Qsw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With self-weight off, QPlusQsw equals Q alone.
                if (!ConsiderSelfWeight)
                    return 0;
                // Weight per volume times area times factor gives a force per unit length.
                // Example: 25 * 0.09 * 1.35 = 3.0375.
                return _ConcreteSelfWeight * _SectionArea * _SelfWeightGamma;
            }
        }
        /// <summary>
        /// The force Q plus the self weight force
        /// </summary>
        public double QPlusQsw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return (double)Q + this.Qsw; }
        }
        /// <summary>
        /// Sets the unit values regarding the imperial/metric system
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnitUpDate()
        {
            // Values are not converted here; stored values stay in internal units and only the
            // displayed formatting is refreshed for the new unit system.
            this.OnPropertyChanged("Q");
            this.OnPropertyChanged("P");
            this.OnPropertyChanged("Ma");
            this.OnPropertyChanged("Mc");
            this.OnPropertyChanged("Q_z");
            this.OnPropertyChanged("P_z");
            this.OnPropertyChanged("Ma_z");
            this.OnPropertyChanged("Mc_z");
            this.OnPropertyChanged("AxialForceN");
            this.OnPropertyChanged("QPlusQsw");
        }

        /// <summary>
        /// Tells if arbitrary data can be efficiently null for the current reinforcement scheme
        /// </summary>
        public override bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only the y-direction moments and forces are checked; the z components,
                // AxialForceN and the offsets do not count, so a case with only z loads reports
                // empty.
                return (double)(_Ma) == 0 &&
                       (double)(_Mc) == 0 &&
                       (double)(_Q) == 0 &&
                       (double)(_P) == 0;
            }
        }
        /// <summary>
        /// Tells if the data necessary for the current <see cref="Scheme"/> is defined in the current case
        /// </summary>
        public bool IsValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                switch (_Scheme)
                {
                    // This scheme also counts the z components, so it is valid with z loads alone,
                    // whereas other schemes fall back to IsEmpty.
                    case ReinforcementScheme.CombinedSupportedSupported:
                        return (double)(_Q) != 0
                            || (double)(_P) != 0
                            || (double)(_Ma) != 0
                            || (double)(_Mc) != 0
                            || (double)(_Q_z) != 0
                            || (double)(_P_z) != 0
                            || (double)(_Ma_z) != 0
                            || (double)(_Mc_z) != 0;
                    default:
                        return !IsEmpty;
                }
            }
        }

        /// <summary>
        /// Tells if the column case has loads regarding only load data (without comparing ids)
        /// </summary>
        /// <param name="other">The class to compare to</param>
        /// <returns>
        /// Returns true if <paramref name="other"/> properties/field match this load data properties/field
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsEqualTo(BaseCase other)
        {
            // The load type is taken from other, so the comparison fails when this case has a
            // different load type.
            return IsEqualTo(other, other.LoadType);
        }

        /// <summary>
        /// Tells if the column case has loads regarding only load data (without comparing ids)
        /// </summary>
        /// <param name="other">The class to compare to</param>
        /// <param name="caseType">Type of the case to test (ULS or SLS), for a specific scheme</param>
        /// <returns>
        /// Returns true if <paramref name="other"/> properties/field match this load data properties/field
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsEqualTo(BaseCase other, LoadCaseType caseType)
        {
            ColumnCase c = other as ColumnCase;
            if (c == null)
                return false;
            // The type tested is this case's own type against caseType; the other case's type is
            // not compared here.
            if (m_LoadType != caseType)
                return false;
            if (_Scheme != c._Scheme)
                return false;

            // Offsets are compared within one millimetre in internal units, while forces and
            // moments use an absolute tolerance of 1 in their internal units.
            double offsetTolerance = BraveRex.Converters.Units.MilliToValue(1);
            // Only the fields used by the scheme are compared; others may differ and the cases
            // still count as equal.
            switch (_Scheme)
            {
                case ReinforcementScheme.UniformSupportedSupported:
                    if (System.Math.Abs((double)(_Q) - (double)(c._Q)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_Ma) - (double)(c._Ma)) > 1)
                        return false;
                    return !(System.Math.Abs((double)(_Mc) - (double)(c._Mc)) > 1);

                case ReinforcementScheme.UniformFixedFixed:
                case ReinforcementScheme.UniformSupportedPinned:
                case ReinforcementScheme.UniformPinnedPinned:
                    return !(System.Math.Abs((double)(_Q) - (double)(c._Q)) > 1);

                //Check pinned ends
                case ReinforcementScheme.PointSupportedSupported:
                    if (System.Math.Abs((double)(_Offset) - (double)(c._Offset)) > offsetTolerance)
                        return false;
                    if (System.Math.Abs((double)(_P) - (double)(c._P)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_Ma) - (double)(c._Ma)) > 1)
                        return false;
                    return !(System.Math.Abs((double)(_Mc) - (double)(c._Mc)) > 1);

                case ReinforcementScheme.PointFixedFixed:
                case ReinforcementScheme.PointSupportedPinned:
                case ReinforcementScheme.PointPinnedPinned:
                    if (System.Math.Abs((double)(_Offset) - (double)(c._Offset)) > offsetTolerance)
                        return false;
                    return !(System.Math.Abs((double)(_P) - (double)(c._P)) > 1);

                case ReinforcementScheme.CombinedSupportedSupported:
                    if (System.Math.Abs((double)(_Offset) - (double)(c._Offset)) > offsetTolerance)
                        return false;
                    if (System.Math.Abs((double)(_Q) - (double)(c._Q)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_P) - (double)(c._P)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_Ma) - (double)(c._Ma)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_Mc) - (double)(c._Mc)) > 1)
                        return false;
                    // AxialForceN is compared only for this scheme.
                    if (System.Math.Abs((double)(_AxialForceN) - (double)(c._AxialForceN)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_Offset_z) - (double)(c._Offset_z)) > offsetTolerance)
                        return false;
                    if (System.Math.Abs((double)(_Q_z) - (double)(c._Q_z)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_P_z) - (double)(c._P_z)) > 1)
                        return false;
                    if (System.Math.Abs((double)(_Ma_z) - (double)(c._Ma_z)) > 1)
                        return false;
                    return !(System.Math.Abs((double)(_Mc_z) - (double)(c._Mc_z)) > 1);

                case ReinforcementScheme.CombinedFixedFixed:
                case ReinforcementScheme.CombinedSupportedPinned:
                case ReinforcementScheme.CombinedPinnedPinned:
                    if (System.Math.Abs((double)(_Offset) - (double)(c._Offset)) > offsetTolerance)
                        return false;
                    if (System.Math.Abs((double)(_Q) - (double)(c._Q)) > 1)
                        return false;
                    return !(System.Math.Abs((double)(_P) - (double)(c._P)) > 1);

                // User-defined schemes never compare equal, not even to themselves.
                default:
                    return false;
            }
        }
    }
}
