/*
 * Holds the input state of a column design as a bindable, serializable object: geometry, supports,
 * buckling factors, reinforcement scheme, load cases, force and moment data, and the min/max
 * result curves. Setters reject out-of-range input and raise property-change notifications, and
 * several of them push the new value into every ColumnCase in the case list and into the current
 * case. Whether results are current is tracked with MD5 hashes: a reduced copy built by the clone
 * constructor is hashed together with the element data, stored, and later compared with a freshly
 * computed hash. Change events from the moment data, the force data and the current case feed back
 * into these checks through the handler methods.
 */
using System;
using System.Xml.Serialization;
using BraveRex.Converters;
using System.Xml;
using System.Runtime.CompilerServices;
using BraveRex.Serialize;
using BraveRex.Data;
using System.Windows;
using System.ComponentModel;
using EC2.Data.Core;
using EC2.Math;
using EC2.Data.Column;

namespace EC2.Data
{
    /// <summary>
    /// Class that binds data for CB
    /// </summary>
    [Serializable]
    public class ColumnBundle : BaseData
    {
        #region Private members

        /// <summary>
        /// Hash stored when the bundle is marked calculated; Refresh compares a new hash against
        /// it.
        /// </summary>
        private string _calculatedHash = string.Empty;
        /// <summary>
        /// Cached result of the last Refresh; the IsCalculated getter returns this value without
        /// recomputing it.
        /// </summary>
        private bool _isCalculated;
        public ClassVersion<ColumnBundle> _ColumnReinforcementBundle = new ClassVersion<ColumnBundle>();
        /// <summary>
        /// Min/max point data for bending moments; the default constructor creates it, while the
        /// clone constructor leaves it null.
        /// </summary>
        private MinMaxPoint _BMpoint;
        private MinMaxPoint _VFpoint;
        private Core.ColumnDesignType _ColumnDesignType = Core.ColumnDesignType.InternalForces;
        /// <summary>
        /// Area data starts as a new instance, including in clones, because it has a field
        /// initializer.
        /// </summary>
        private AreaData _areaData = new AreaData();
        /// <summary>
        /// Element data that CalculateLoadsHash hashes together with the reduced bundle copy, so
        /// changing it affects both calculated flags.
        /// </summary>
        private ElementData _ControlElementData = null;
        /// <summary>
        /// Scheme shared by ReinforcementSchemeI and ColumnScheme; it starts as the uniform
        /// supported-supported scheme.
        /// </summary>
        private ReinforcementScheme _columnScheme = ReinforcementScheme.UniformSupportedSupported;

        /// <summary>
        /// These field initializers apply in the clone constructor; the default constructor
        /// replaces length, distance and supports with its own values.
        /// </summary>
        private DataCell _ColumnGeometryLength = 6d;
        private ColumnBendingMomentData _ColumnMoments;
        private ColumnCase _Case;
        private ColumnCaseList _ColumnCases;

        private DataCell _Distance = 2d;
        private VerticalForceData _ColumnNormalForce;
        private ColumnReinforcementDrawData _ColumnReinforcementDraw;
        /// <summary>
        /// Buckling factors multiply GeomLength in LengthIonY and LengthIonZ; a factor of 1 leaves
        /// the geometric length unchanged.
        /// </summary>
        private DataCell _ManualBucklingOnY = 1d;
        private DataCell _ManualBucklingOnZ = 1d;
        private DataCell _SupportLeft = 1d;
        private DataCell _SupportRight = 1d;
        private bool _ManualBucklingY;
        private bool _ManualBucklingZ;
        private bool _UseSymmetricalReinforcement = true;
        private bool _BucklingInZDirection;
        private SchemeSelector _BucklingCoefficentChooseOnY = SchemeSelector.SchemOne;
        private SchemeSelector _BucklingCoefficentChooseOnZ = SchemeSelector.SchemOne;
        private bool _IsOverReinforced;
        /// <summary>
        /// Two moment curves: index 0 is used for ULS cases and index 1 for SLS cases, as the
        /// BMCurve properties read them.
        /// </summary>
        private MinMaxCurve[] _minMaxM;
        /// <summary>
        /// Single vertical-force curve; unlike the moment curves it does not depend on the load
        /// type of the current case.
        /// </summary>
        private MinMaxCurve _minMaxV;

        /// <summary>
        /// Namespace placed on XmlElement attributes of ColumnDesignType and CalculatedHash, and
        /// passed to the MD5 calculator with each hash request.
        /// </summary>
        private const string HASH = "IgnoreElementOnHashCalculation";
        [NonSerialized]
        static readonly string UNREAL = "unrealreactive";
        [NonSerialized]
        static readonly string UNREALNO = "unrealNo";
        [NonSerialized]
        static readonly string UNREALYES = "unrealYes";
        [NonSerialized]
        static readonly string BUNDLE = "Bundle";
        /// <summary>
        /// Command set created only by the default constructor; the clone constructor leaves it
        /// null.
        /// </summary>
        private ColumnCommands _commands;
        #endregion
        #region Data model

        public static uint CurrentVersion => 0x2;

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnBundle()
        {
            // Every owned object is created before any handler is attached, so the subscriptions
            // below always have a non-null target.
            _commands = new ColumnCommands();

            // The starting current case is ULS, so BMCurve initially reads and writes index 0 of
            // the moment curves.
            _Case = new ColumnCase(LoadCaseType.ULS, 1);
            _ColumnCases = new ColumnCaseList();

            _ColumnMoments = new ColumnBendingMomentData();
            _ColumnNormalForce = new VerticalForceData();
            _ColumnReinforcementDraw = new ColumnReinforcementDrawData();

            // Replaces the field initializers: length 6, distance 3.5 and supports of 0.2 each.
            // With these values the support guard holds, since 6 is larger than 0.2 + 0.2 plus the
            // margin.
            _ColumnGeometryLength = new DataCell(6d);
            _Distance = new DataCell(3.5d);
            _SupportLeft = new DataCell(0.2);
            _SupportRight = new DataCell(0.2);

            _BMpoint = new MinMaxPoint();
            _VFpoint = new MinMaxPoint();

            // Both moment slots are filled, so BMCurveULS and BMCurveSLS return objects rather
            // than null on a new bundle.
            _minMaxM = new MinMaxCurve[] { new MinMaxCurve(), new MinMaxCurve() };
            _minMaxV = new MinMaxCurve();

            // Moment and draw data changes call OnHashChanged, which refreshes IsCalculated; force
            // changes only re-notify IsVFCalculated; case changes are routed by property name.
            _ColumnMoments.PropertyChanged += OnHashChanged;
            _ColumnReinforcementDraw.PropertyChanged += OnHashChanged;
            _ColumnNormalForce.PropertyChanged += OnVFChanged;
            _Case.PropertyChanged += OnCaseChanged;
        }

        /// <summary>
        /// Clone constructor
        /// </summary>
        public ColumnBundle(ColumnBundle bundle, Core.ColumnDesignType designType)
        {
            // Builds the reduced copy that CalculateLoadsHash hashes. It takes the scheme, cases,
            // Y buckling factor, normal force and supports from the source. Moment data is taken
            // only when the source's force data does not override minimum reinforcement, so in
            // that mode the moments stay null and do not affect the hash. Fields not assigned here
            // keep their initializers or stay null, and no change handlers are attached.
            _ColumnDesignType = designType;

            _columnScheme = bundle._columnScheme;

            _Case = bundle._Case;
            _ColumnCases = bundle._ColumnCases;

            _ManualBucklingOnY = bundle._ManualBucklingOnY;

            if (!bundle._ColumnNormalForce.OverrideMinimumReinforcement)
            {
                _ColumnMoments = bundle._ColumnMoments;
            }

            _ColumnNormalForce = bundle._ColumnNormalForce;

            _SupportLeft = bundle._SupportLeft;
            _SupportRight = bundle._SupportRight;
        }
        #endregion
        /// <summary>
        /// Tagged with the HASH namespace, like CalculatedHash.
        /// </summary>
        [XmlElement(Namespace = HASH)]
        public ColumnDesignType ColumnDesignType
        {
            // Setter only stores the value and notifies; it does not refresh any hash flag.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _ColumnDesignType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ColumnDesignType = value;
                OnPropertyChanged(nameof(ColumnDesignType));
            }
        }

        /// <summary>
        /// Shows wheter value for buckling coefficient in Y direction manual or it automaticaly calculated
        /// </summary>
        public Boolean IsManualBucklingY
        {
            get
            {
                return _ManualBucklingY;
            }
            set
            {
                // Stores the flag and notifies; the buckling factors themselves are changed
                // through BucklingCoefficientChooseOnY or ManualBucklingOnY.
                _ManualBucklingY = value;
                OnPropertyChanged(nameof(IsManualBucklingY));
            }
        }

        /// <summary>
        /// Shows wheter value for buckling coefficient in Z direction manual or it automaticaly calculated
        /// </summary>
        public Boolean IsManualBucklingZ
        {
            get
            {
                return _ManualBucklingZ;
            }
            set
            {
                _ManualBucklingZ = value;
                OnPropertyChanged(nameof(IsManualBucklingZ));
            }
        }

        /// <summary>
        /// Plain flag with change notification; the code shown does not read it.
        /// </summary>
        public Boolean UseSymmetricalReinforcement
        {
            get
            {
                return _UseSymmetricalReinforcement;
            }
            set
            {
                _UseSymmetricalReinforcement = value;
                OnPropertyChanged(nameof(UseSymmetricalReinforcement));
            }
        }

        /// <summary>
        /// Returns true if active scheme is any general scheme
        /// If Scheme is General => This man that user shoses wich poins shold impose reinforcement
        /// </summary>        
        public bool IsGeneralScheme => ColumnBundle.GetIsGeneralScheme(ReinforcementSchemeI);
                                  
        /// <summary>
        /// Returns true if parameter reinforcement scheme is general returns false if parameter scheme is not general scheme
        /// </summary>
        /// <param name="scheme">Scheme that should be tested</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsGeneralScheme(ReinforcementScheme scheme)
        {
            // Only the three user-defined schemes count as general. UniformUserDefined is
            // therefore both general and uniform, so IsGeneralScheme and IsUniformScheme can both
            // be true at once.
            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                case ReinforcementScheme.PointUserDefined:
                case ReinforcementScheme.CombinedUserDefined:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if active scheme is any uniform scheme
        /// </summary>
        public bool IsUniformScheme => GetIsUniformScheme(ReinforcementSchemeI);

        /// <summary>
        /// Returns true if parameter reinforcement scheme is uniform returns false if parameter scheme is not uniform scheme
        /// </summary>
        /// <param name="scheme">Scheme that should be tested</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsUniformScheme(ReinforcementScheme scheme)
        {
            // The five uniform schemes return true; any other value, including PointUserDefined
            // and CombinedUserDefined, returns false.
            switch (scheme)
            {
                case ReinforcementScheme.UniformUserDefined:
                case ReinforcementScheme.UniformSupportedSupported:
                case ReinforcementScheme.UniformFixedFixed:
                case ReinforcementScheme.UniformPinnedPinned:
                case ReinforcementScheme.UniformSupportedPinned:
                        return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets or Sets scheme that belongs to this bundle
        /// </summary>
        [XmlIgnore]
        public ReinforcementScheme ReinforcementSchemeI
        {
            // Marked XmlIgnore, so serialization goes through ColumnScheme, which restores the
            // scheme without touching the cases.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _columnScheme;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // change active scheme
                _columnScheme = value;
                // change scheme for all cases
                foreach (ColumnCase item in _ColumnCases.Cases.Items)
                {
                    // Every case in the list and the current case take the new scheme. The current
                    // case is set separately because it is not necessarily one of the list's
                    // items.
                    item.Scheme = _columnScheme;
                }
                _Case.Scheme = _columnScheme;
                OnPropertyChanged(nameof(ReinforcementSchemeI));
                OnPropertyChanged(nameof(IsGeneralScheme));
                OnPropertyChanged(nameof(IsUniformScheme));
                OnPropertyChanged(nameof(SchemeIcon));
                // IsVFCalculated is re-notified because the scheme is part of the data that is
                // hashed.
                OnPropertyChanged(nameof(IsVFCalculated));
            }
        }

        /// <summary>
        /// Name of the current active scheme
        /// </summary>
        public ReinforcementScheme ColumnScheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _columnScheme;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike ReinforcementSchemeI, this setter stores the scheme without copying it
                // into the cases, while raising the same derived notifications.
                _columnScheme = value;
                OnPropertyChanged(nameof(ReinforcementSchemeI));
                OnPropertyChanged(nameof(IsGeneralScheme));
                OnPropertyChanged(nameof(IsUniformScheme));
                OnPropertyChanged(nameof(SchemeIcon));
                OnPropertyChanged(nameof(IsVFCalculated));
            }
        }
        
        /// <summary>
        /// Load case that is currently processed
        /// </summary>
        public ColumnCase Case
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Case;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Moves the OnCaseChanged subscription from the old case to the new one, so only
                // the current case drives BMCurve and self-weight syncing. A null value is allowed
                // and leaves nothing subscribed.
                if (_Case != null)
                {
                    _Case.PropertyChanged -= OnCaseChanged;
                }
                _Case = value;
                if (_Case != null)
                {
                    _Case.PropertyChanged += OnCaseChanged;
                }
                OnPropertyChanged(nameof(Case));
            }
        }

        /// <summary>
        /// All load cases that are processed
        /// </summary>
        public ColumnCaseList ColumnCases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ColumnCases;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Stores the list as given; unlike Case, no change handler is attached to it.
                _ColumnCases = value;
                OnPropertyChanged(nameof(ColumnCases));
            }
        }                    

        public MinMaxPoint BMPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _BMpoint;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _BMpoint = value;
                OnPropertyChanged(nameof(BMPoint));
            }
        }

        public MinMaxPoint VFPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _VFpoint;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _VFpoint = value;
                OnPropertyChanged(nameof(VFPoint));
            }
        }

        public MinMaxCurve BMCurveULS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null if the curve array was never created; otherwise slot 0, whatever
                // the current load type is.
                if (_minMaxM == null)
                {
                    return null;
                }
                return _minMaxM[0];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // When the array is null the assignment is dropped without any notification; only
                // the BMCurve setter creates the array.
                if (_minMaxM == null)
                {
                    return;
                }
                _minMaxM[0] = value;
                // BMCurve is re-notified only when it currently resolves to the ULS slot.
                if (_Case.LoadType == LoadCaseType.ULS)
                {
                    OnPropertyChanged(nameof(BMCurve));
                }
                OnPropertyChanged(nameof(BMCurveULS));
            }            
        }

        public MinMaxCurve BMCurveSLS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_minMaxM == null)
                {
                    return null;
                }
                return _minMaxM[1];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_minMaxM == null)
                {
                    return;
                }
                _minMaxM[1] = value;
                // Mirrors BMCurveULS for slot 1, re-notifying BMCurve only when the current case
                // is SLS.
                if (_Case.LoadType == LoadCaseType.SLS)
                {
                    OnPropertyChanged(nameof(BMCurve));
                }
                OnPropertyChanged(nameof(BMCurveSLS));
            }
        }

        /// <summary>
        /// Shortcut property returning minmax curve with respect to type of actual case (LoadType property in Case property)
        /// </summary>
        [XmlIgnore]
        public MinMaxCurve BMCurve
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Selects the slot from the current case's load type: ULS gives slot 0 and SLS
                // gives slot 1. Any other load type, or a missing array, gives null. The current
                // case must not be null here.
                switch (_Case.LoadType)
                {
                    case LoadCaseType.ULS:
                        if (_minMaxM != null)
                        {
                            return _minMaxM[0];
                        }
                        return null;

                    case LoadCaseType.SLS:
                        if (_minMaxM != null)
                        {
                            return _minMaxM[1];
                        }
                        return null;
                }
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Creates a two-slot array with null entries if none exists, so the assignment
                // below has somewhere to go.
                if (_minMaxM == null)
                {
                    _minMaxM = new MinMaxCurve[2];
                }

                // Stores into the slot matching the current load type and notifies that slot's own
                // property. For any other load type nothing is stored, but BMCurve is still
                // notified.
                switch (_Case.LoadType)
                {
                    case LoadCaseType.ULS:
                        _minMaxM[0] = value;
                        OnPropertyChanged(nameof(BMCurveULS));
                        break;

                    case LoadCaseType.SLS:
                        _minMaxM[1] = value;
                        OnPropertyChanged(nameof(BMCurveSLS));
                        break;
                }

                OnPropertyChanged(nameof(BMCurve));
            }
        }

        public MinMaxCurve VFCurve
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _minMaxV;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _minMaxV = value;
                OnPropertyChanged(nameof(VFCurve));
            }
            
        }
 
        /// <summary>
        /// Shows weather there are data generated for selected designType
        /// </summary>
        /// <param name="designType">Column design type</param>
        /// <returns>returns true if there are inpu data, false if there are no input data</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasInputDataFor(Core.ColumnDesignType designType)
        {
            // True when the case list has a first ULS case, looked up with the list's load-type
            // and index indexer.
            return (_ColumnCases[LoadCaseType.ULS, 0] != null);
        }

        /// <summary>
        /// If true then SLS come alogn with ULS, if false then there is no data in SLS
        /// </summary>
        public bool HasSLSLoads
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Guards against a null list; true only when the list has a first SLS case.
                return _ColumnCases != null && _ColumnCases[LoadCaseType.SLS, 0] != null;
            }
        }
 
        public ColumnBendingMomentData ColumnBendingMoment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ColumnMoments;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Moves the OnHashChanged subscription to the new moment data, so later edits to
                // it still refresh IsCalculated.
                if (_ColumnMoments != null)
                {
                    _ColumnMoments.PropertyChanged -= OnHashChanged;
                }
                _ColumnMoments = value;
                if (_ColumnMoments != null)
                {
                    _ColumnMoments.PropertyChanged += OnHashChanged;
                }
                OnPropertyChanged(nameof(ColumnBendingMoment));
                // Moment data is part of the hashed copy, so IsVFCalculated is re-notified.
                OnPropertyChanged(nameof(IsVFCalculated));
            }
        }

        public VerticalForceData ColumnVerticalForce
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ColumnNormalForce; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Moves OnVFChanged to the new force data; its hash also stores the vertical-force
                // result through CalculatedHash.
                if (_ColumnNormalForce != null)
                {
                    _ColumnNormalForce.PropertyChanged -= OnVFChanged;
                }
                _ColumnNormalForce = value;
                if (_ColumnNormalForce != null)
                {
                    _ColumnNormalForce.PropertyChanged += OnVFChanged;
                }
                OnPropertyChanged(nameof(ColumnVerticalForce));
                OnPropertyChanged(nameof(IsVFCalculated));
            }
        }

        public ColumnReinforcementDrawData ColumnReinforcementDraw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ColumnReinforcementDraw; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Detaches OnRDChanged from the old draw data and attaches it to the new one
                // before notifying.
                if (_ColumnReinforcementDraw != null)
                {
                    _ColumnReinforcementDraw.PropertyChanged -= OnRDChanged;
                }
                _ColumnReinforcementDraw = value;
                if (_ColumnReinforcementDraw != null)
                {
                    _ColumnReinforcementDraw.PropertyChanged += OnRDChanged;
                }
                OnPropertyChanged(nameof(ColumnReinforcementDraw));
            }
        }

        /// <summary>
        /// Set to true if column is over reinforced
        /// </summary>
        [XmlIgnore]
        public bool IsOverReinforced
        {
            // Ignored by XML serialization, so a loaded bundle starts with the field's default of
            // false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _IsOverReinforced;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _IsOverReinforced = value;
                OnPropertyChanged(nameof(IsOverReinforced));
            }
        }

        public SchemeSelector BucklingCoefficientChooseOnY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _BucklingCoefficentChooseOnY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Maps the selector to a factor through the ManualBucklingOnY setter: SchemOne
                // gives 1, SchemTwo 2, SchemThree 0.7 and SchemFour 0.5. SchemFive and unknown
                // values fall through to default and give 1. For example, length 6 with SchemThree
                // gives LengthIonY = 4.2.
                _BucklingCoefficentChooseOnY = value;
                switch (value)
                {
                    case SchemeSelector.SchemOne:
                    default:
                        ManualBucklingOnY = 1d;
                        break;
                    case SchemeSelector.SchemTwo:
                        ManualBucklingOnY = 2d;
                        break;
                    case SchemeSelector.SchemThree:
                        ManualBucklingOnY = 0.7;
                        break;
                    case SchemeSelector.SchemFour:
                        ManualBucklingOnY = 0.5;
                        break;
                }
                OnPropertyChanged(nameof(LengthIonY));
                OnPropertyChanged(nameof(BucklingCoefficientChooseOnY));
            }
        }

        public SchemeSelector BucklingCoefficientChooseOnZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _BucklingCoefficentChooseOnZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same mapping as the Y selector, applied to the Z factor, so SchemFour with
                // length 6 gives LengthIonZ = 3.
                _BucklingCoefficentChooseOnZ = value;
                switch (value)
                {
                    case SchemeSelector.SchemOne:
                    default:
                        ManualBucklingOnZ = 1d;
                        break;

                    case SchemeSelector.SchemTwo:
                        ManualBucklingOnZ = 2d;
                        break;

                    case SchemeSelector.SchemThree:
                        ManualBucklingOnZ = 0.7d;
                        break;

                    case SchemeSelector.SchemFour:
                        ManualBucklingOnZ = 0.5d;
                        break;
                }
                OnPropertyChanged(nameof(LengthIonZ));
                OnPropertyChanged(nameof(BucklingCoefficientChooseOnZ));
            }
        }

        public DataCell ManualBucklingOnY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ManualBucklingOnY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A NaN value keeps the old factor, but both notifications still fire, so
                // listeners re-read the value that was kept.
                if (!double.IsNaN((double)value))
                {
                    _ManualBucklingOnY = value;
                }
                OnPropertyChanged(nameof(ManualBucklingOnY));
                OnPropertyChanged(nameof(LengthIonY));
            }
        }

        public DataCell ManualBucklingOnZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ManualBucklingOnZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // As for Y: NaN is ignored and notifications are raised in every case.
                if (!double.IsNaN((double)value))
                {
                    _ManualBucklingOnZ = value;
                }
                OnPropertyChanged(nameof(ManualBucklingOnZ));
                OnPropertyChanged(nameof(LengthIonZ));
            }
        }

        public double GeomLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double)_ColumnGeometryLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Accepts lengths from 0.05 up to, but not including, 27. For example, 27 and NaN
                // are rejected while 26.99 is accepted. An accepted length is copied into every
                // listed case and the current case. Notifications are raised even when the value
                // is rejected.
                if (!double.IsNaN(value) && value >= 0.05 && value < 27d)
                {
                    _ColumnGeometryLength = value;
                    foreach (ColumnCase item in this.ColumnCases.Cases.Items)
                    {
                        item.Length = this._ColumnGeometryLength;
                    }
                    _Case.Length = _ColumnGeometryLength;
                }
                OnPropertyChanged(nameof(GeomLength));
                OnPropertyChanged(nameof(ColumnCases));
                OnPropertyChanged(nameof(LengthIonY));
                OnPropertyChanged(nameof(LengthIonZ));
            }
        }

        [XmlIgnore]
        public DataCell LengthIonY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                    // Effective buckling length is computed on each read as length times factor,
                    // for example 6 × 2 = 12 with SchemTwo. It is never stored.
                    return (double)GeomLength * (double)ManualBucklingOnY;
            }
        }

        [XmlIgnore]
        public DataCell LengthIonZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
               // Same product for the Z direction; XmlIgnore keeps it out of serialization because
               // it can always be recomputed.
               return (double)GeomLength * (double)ManualBucklingOnZ;
            }
        }

        public DataCell Distance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Distance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // NaN is ignored but still notified. A negative value, or one beyond the current
                // length, returns early with no notification. With length 6, a value of 6 is
                // stored but 6.1 is not.
                if (!double.IsNaN((double)value))
                {
                    if ((double)value < 0)
                    {
                        return;
                    }
                    if ((double)value > (double)GeomLength)
                    {
                        return;
                    }
                    _Distance = value;
                }

                OnPropertyChanged(nameof(Distance));
            }
        }

        public DataCell SupportLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SupportLeft;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The guard uses the new value together with the other current support. The new value is
                // accepted only while the length exceeds the sum of both supports plus 1 cm. For
                // example, with a length of 6 and supports of 0.2 each, 6 is greater than 0.41, so
                // the value is accepted.
                if ((double)GeomLength > (double)value + (double)_SupportRight + BraveRex.Converters.Units.CentiToValue(1))
                {
                    _SupportLeft = value;
                }
                OnPropertyChanged(nameof(SupportLeft));
            }
        }

        public DataCell SupportRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SupportRight;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same guard as SupportLeft with the roles reversed. With length 6 and a left
                // support of 0.2, a right support of 5.8 is rejected, because the two supports
                // alone already reach 6 before the margin is added.
                if ((double)GeomLength > (double)_SupportLeft + (double)value + BraveRex.Converters.Units.CentiToValue(1))
                {
                    _SupportRight = value;
                }
                OnPropertyChanged(nameof(SupportRight));
            }
        }
        
        public bool BucklingInZDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _BucklingInZDirection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Plain flag with notification; the code shown does not read it when computing
                // lengths.
                _BucklingInZDirection = value;
                OnPropertyChanged(nameof(BucklingInZDirection));
            }
        }

        [XmlIgnore]
        public System.Windows.Style SchemeIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    // Looks up the style for the current scheme; any exception, such as a missing
                    // key, yields null instead of propagating.
                    return ReinforcementSchemesHandler.SchemeIcons[_columnScheme];
                }
                catch { return null; }
            }
        }
          

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnHashChanged(object sender, PropertyChangedEventArgs e)
        {
            // Recomputes the IsCalculated flag first. IsVFCalculated is re-notified only when
            // minimum reinforcement is not overridden, because only then is moment data part of
            // the hashed copy.
            Refresh();
            if (!_ColumnNormalForce.OverrideMinimumReinforcement)
            {
                OnPropertyChanged(nameof(IsVFCalculated));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnVFChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any force-data change only re-notifies IsVFCalculated; its getter does the hash
            // comparison when it is read.
            OnPropertyChanged(nameof(IsVFCalculated));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnRDChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnCaseChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null property name is ignored. A LoadType change only re-notifies BMCurve, because
            // that property switches between the ULS and SLS slots.
            var str = e.PropertyName;
            if (str == null)
            {
                return;
            }
            if (str == nameof(ColumnCase.LoadType))
            {
                OnPropertyChanged(nameof(BMCurve));
                return;
            }
            if (str == nameof(ColumnCase.SelfWeightGamma) || str == nameof(ColumnCase.ConsiderSelfWeight))
            {
                // Self-weight settings edited on the current case are copied, both values
                // together, into every case in the list, so all cases agree whichever of the two
                // changed.
                foreach (ColumnCase item in this._ColumnCases.Cases.Items)
                {
                    item.ConsiderSelfWeight = _Case.ConsiderSelfWeight;
                    item.SelfWeightGamma = _Case.SelfWeightGamma;
                }
            }
        }

        [XmlIgnore]
        public ElementData Element
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ControlElementData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Element data is the second input of the hash, so IsVFCalculated is re-notified;
                // no notification is raised for Element itself.
                _ControlElementData = value;
                OnPropertyChanged(nameof(IsVFCalculated));
            }
        }

        /// <summary>
        /// Since column is not desinged each time it is shown, we compute designToken that would indicate if data changed
        /// </summary>
        [XmlElement(Namespace = HASH)]
        public string CalculatedHash
        {
            // Tagged with the HASH namespace; the IsCalculated setter writes it and
            // CalculateBundleHash reads it for LoadsForColumn.
            get => _calculatedHash;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _calculatedHash = value;
        }

        /// <summary>
        /// Indicates if column is calculated
        /// </summary>
        [XmlIgnore]
        public bool IsCalculated
        {
            // Returns the flag cached by Refresh. The setter does not update that flag: it stores
            // a fresh hash, tagged UNREALNO, on true and clears the hash on false, and the flag
            // changes only on the next Refresh.
            get => _isCalculated;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value)
                {
                    CalculatedHash = CalculateLoadsHash(UNREALNO);
                }
                else
                {
                    CalculatedHash = string.Empty;
                }
            }
        }

        /// <summary>
        /// Indicates if VF is actually calculated
        /// </summary>
        [XmlIgnore]
        public bool IsVFCalculated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Computed on each read: the current hash, tagged UNREALYES, is compared with the
                // hash stored on the vertical-force data.
                return CalculateBundleHash(Core.ColumnDesignType.InternalForces, UNREALYES);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Writes the stored side of that comparison onto the force data: a hash tagged
                // BUNDLE on true, or an empty string on false. It then notifies.
                if (value)
                {
                    ColumnVerticalForce.CalculatedHash = CalculateLoadsHash(BUNDLE);
                }
                else
                {
                    ColumnVerticalForce.CalculatedHash = string.Empty;
                }
                OnPropertyChanged(nameof(IsVFCalculated));
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CalculateBundleHash(Core.ColumnDesignType designType, string propertyForHashList)
        {
            // Hashes the current state once, then compares it with the stored hash for the given
            // design type. LoadsForColumn uses the bundle's own CalculatedHash and InternalForces
            // uses the force data's. Any other type returns false.
            var crcCalculated = CalculateLoadsHash(propertyForHashList);
            switch (designType)
            {
                case Core.ColumnDesignType.LoadsForColumn:
                    return crcCalculated == CalculatedHash;
                case Core.ColumnDesignType.InternalForces:
                    return crcCalculated == ColumnVerticalForce.CalculatedHash;
                default:
                    return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CalculateLoadsHash(string propertyForHashList)
        {
            // A fresh reduced copy is built on each call, so the hash covers only the fields the
            // clone constructor takes. The element data, which may be null, is hashed alongside it
            // as the second array entry.
            var columnBundleForLoads = new ColumnBundle(this, Core.ColumnDesignType.LoadsForColumn);
            var objArray = new object[2];
            objArray[0] = columnBundleForLoads;
            objArray[1] = _ControlElementData;
            return MD5Calculator.CalculateMD5Hash(objArray, HASH, propertyForHashList);
        }

        /// <summary>
        /// Refreshes hash
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Refresh()
        {
            // Caches the comparison result used by the IsCalculated getter, tagged UNREAL, and
            // notifies listeners. OnHashChanged calls this method.
            _isCalculated = CalculateBundleHash(Core.ColumnDesignType.LoadsForColumn, UNREAL);
            OnPropertyChanged(nameof(IsCalculated));
        }

        public AreaData Area
        {
            // Plain pass-through with notification; area data is not part of the hashed copy.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _areaData;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _areaData = value;
                OnPropertyChanged(nameof(Area));
            }
        }

        /// <summary>
        /// Gets property exposing all available commands
        /// </summary>
        public ColumnCommands Commands => _commands;

        /// <summary>
        /// Selector values start at 1. In both selector setters, SchemFive has no case of its own
        /// and takes the default factor of 1.
        /// </summary>
        public enum SchemeSelector : int
        {
            SchemOne = 1,
            SchemTwo = 2,
            SchemThree = 3,
            SchemFour = 4,
            SchemFive = 5,
        }
    }
}
