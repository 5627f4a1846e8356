/*
 * Holds one beam reinforcement design: the span and its supports, load cases or hand-entered
 * envelopes, and stored results for the bending moment, vertical force and drawing designs. Its
 * setters keep the current Case and every case in BeamCases in step with the scheme and length,
 * and they pass change notifications from the result parts and the case up to the bundle's
 * listeners. Whether a stored result is current is decided by hashing. GetDataHashString builds a
 * reduced copy through the two-argument constructor, keeping only the inputs the given design type
 * depends on, and hashes it with Element. The IsBMCalculated, IsVFCalculated and IsRDCalculated
 * setters store that hash on the result part, and their getters compare it with a freshly computed
 * one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using BraveRex.Data;
using BraveRex.Serialize;
using EC2.Data.Core;
using EC2.Math;
using BraveRex;
using BraveRex.Converters;
using System.Linq;

namespace EC2.Data
{
  public class ReinforcementBundle : BaseData
  {
    #region static

    public static uint CurrentVersion { get { return 2; } }
    /// <summary>
    /// Each constructor creates a new instance of this field, so a hash copy does not take the
    /// source's version object.
    /// </summary>
    public ClassVersion<ReinforcementBundle> _ReinforcementBundleVersion;

    /// <summary>
    /// Passed to MD5Calculator with every hash in GetDataHashString, together with the design-type
    /// name from ConstStrings.
    /// </summary>
    private const string HashKey = "HASH_KEY_PLACEHOLDER";

    /// <summary>
    /// The names that keep the hashes of the three design types apart.
    /// </summary>
    private static class ConstStrings
    {
      public const string BendingMomentHash = "BendingMoment";
      public const string VerticalForceHash = "VerticalForce";
      public const string DrawHash = "Draw";
    }

    #endregion

    #region constructor

    /// <summary>
    /// Creates every part, so setters that read Case, BeamCases or VerticalForce find them set. The
    /// length starts at 6.0, and the distance and both supports start at 0.
    /// </summary>
    public ReinforcementBundle()
    {
      _ReinforcementBundleVersion = new ClassVersion<ReinforcementBundle>();
      this._DesignType = ReinforcementDesignType.BendingMoment;
      this._ReinforcementScheme = ReinforcementScheme.UniformSupportedSupported;
      this._Case = new BeamCase(LoadCaseType.ULS, 1);
      this._BeamCases = new BeamCaseList();
      this._BMPoint = new MinMaxPoint();
      this._VFPoint = new MinMaxPoint();
      // Slot 0 holds the ULS envelope and slot 1 the SLS envelope; BMCurveULS, BMCurveSLS and
      // BMCurve all index it this way.
      this._BMCurve = new MinMaxCurve[] { new MinMaxCurve(), new MinMaxCurve() };
      this._VFCurve = new MinMaxCurve();
      this._BendingMoment = new BendingMomentData();
      this._VerticalForce = new VerticalForceData();
      this._ReinforcementDraw = new ReinforcementDrawData();
      this._Length = new DataCell(6.0);
      this._Distance = new DataCell(0.0);
      this._SupportLeft = new DataCell(0.0);
      this._SupportRight = new DataCell(0.0);
      // Must come after the parts are created, because AssignEventHandlers subscribes only to
      // parts that are not null.
      AssignEventHandlers();
    }

    /// <summary>
    /// Listens to the parts that are set; their setters move the handlers when a part is replaced.
    /// </summary>
    private void AssignEventHandlers()
    {
      if (this._Case != null)
        this._Case.PropertyChanged += OnCaseChanged;
      if (this._BendingMoment != null)
        this._BendingMoment.PropertyChanged += OnBMChanged;
      if (this._VerticalForce != null)
        this._VerticalForce.PropertyChanged += OnVFChanged;
      if (this._ReinforcementDraw != null)
        this._ReinforcementDraw.PropertyChanged += OnRDChanged;
    }

    /// <summary>
    /// Builds the reduced copy that GetDataHashString hashes. Only inputs that matter to designType
    /// are taken from bundle, and the rest stay unset, so a change to an unrelated input leaves
    /// that type's hash unchanged. For example, for VerticalForce with OverrideMinimumReinforcement
    /// set, BendingMoment and the moment curves are left out, so editing the moment design does not
    /// make the shear result stale.
    /// </summary>
    public ReinforcementBundle(ReinforcementBundle bundle, ReinforcementDesignType designType)
    {
      _ReinforcementBundleVersion = new ClassVersion<ReinforcementBundle>();
      this._DesignType = ReinforcementDesignType.BendingMoment;
      this._ReinforcementScheme = ReinforcementScheme.UniformSupportedSupported;
      // Runs while no part is assigned yet, so the copy adds no handlers to the parts it then
      // takes from bundle.
      AssignEventHandlers();

      this._DesignType = designType;
      this._EnvelopeType = bundle._EnvelopeType;
      this._ReinforcementScheme = bundle._ReinforcementScheme;
      this._Length = bundle._Length;

      // The current case and the case list enter the hash only when the envelope comes from load
      // cases.
      if (this._EnvelopeType == BeamEnvelopeType.LoadCases)
      {
        this._Case = bundle._Case;
        this._BeamCases = bundle._BeamCases;
      }

      switch (designType)
      {
        case ReinforcementDesignType.BendingMoment:
          this._BendingMoment = bundle._BendingMoment;
          break;
        case ReinforcementDesignType.VerticalForce:
          // With the minimum reinforcement overridden, the shear design does not depend on the
          // moment design, so the moment design is left out.
          if (!bundle._VerticalForce.OverrideMinimumReinforcement)
            this._BendingMoment = bundle._BendingMoment;
          this._VerticalForce = bundle._VerticalForce;
          this._SupportLeft = bundle._SupportLeft;
          this._SupportRight = bundle._SupportRight;
          break;
        // The drawing depends on both designs, on its own drawing data and on the supports.
        case ReinforcementDesignType.Draw:
          this._BendingMoment = bundle._BendingMoment;
          this._VerticalForce = bundle._VerticalForce;
          this._ReinforcementDraw = bundle._ReinforcementDraw;
          this._SupportLeft = bundle._SupportLeft;
          this._SupportRight = bundle._SupportRight;
          break;
      }

      // Hand-entered curves enter the hash only for manual envelopes.
      if (this._EnvelopeType != BeamEnvelopeType.Manual)
        return;

      if (designType == ReinforcementDesignType.VerticalForce)
      {
        // Follows the same override rule as the BendingMoment branch above. BendingMoment and Draw
        // take the whole two-slot array, so both the ULS and the SLS moment curves count.
        if (!bundle._VerticalForce.OverrideMinimumReinforcement)
          this._BMCurve = bundle._BMCurve;
        this._VFCurve = bundle._VFCurve;
      }
      else
        this._BMCurve = bundle._BMCurve;
    }

    #endregion

    #region properties

    private ReinforcementDesignType _DesignType;
    [System.Xml.Serialization.XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
    public ReinforcementDesignType DesignType
    {
      get { return this._DesignType; }
      set
      {
        this._DesignType = value;
        OnPropertyChanged("DesignType");
      }
    }

    private ReinforcementDesignType _ReinforcementType = ReinforcementDesignType.BendingMoment | ReinforcementDesignType.VerticalForce;
    /// <summary>
    /// The designs that a calculation makes, as flags: BendingMoment, VerticalForce or both. Unlike
    /// DesignType, the page that is shown, this does not change with the page.
    /// </summary>
    public ReinforcementDesignType ReinforcementType
    {
      get { return this._ReinforcementType; }
      set
      {
        this._ReinforcementType = value;
        OnPropertyChanged("ReinforcementType");
      }
    }

    private BeamEnvelopeType _EnvelopeType;
    public BeamEnvelopeType EnvelopeType
    {
      get { return this._EnvelopeType; }
      set
      {
        this._EnvelopeType = value;
        OnPropertyChanged("EnvelopeType");
      }
    }

    public bool IsGeneralScheme
    {
      get { return GetIsGeneralScheme(this._ReinforcementScheme); }
    }

    /// <summary>
    /// True only for the three user-defined schemes. UniformUserDefined is both general and
    /// uniform.
    /// </summary>
    public static bool GetIsGeneralScheme(ReinforcementScheme scheme)
    {
      switch (scheme)
      {
        case ReinforcementScheme.UniformUserDefined:
        case ReinforcementScheme.PointUserDefined:
        case ReinforcementScheme.CombinedUserDefined: return true;
        default: return false;
      }
    }

    public bool IsUniformScheme
    {
      get { return GetIsUniformScheme(this._ReinforcementScheme); }
    }

    /// <summary>
    /// UniformUserDefined appears both here and in GetIsGeneralScheme, so a scheme can be uniform
    /// and general at once.
    /// </summary>
    public static bool GetIsUniformScheme(ReinforcementScheme scheme)
    {
      switch (scheme)
      {
        case ReinforcementScheme.UniformPinnedPinned:
        case ReinforcementScheme.UniformFixedFixed:
        case ReinforcementScheme.UniformSupportedPinned:
        case ReinforcementScheme.UniformSupportedSupported:
        case ReinforcementScheme.UniformUserDefined: return true;
      }

      return false;
    }

    private ReinforcementScheme _ReinforcementScheme;
    [System.Xml.Serialization.XmlIgnore]
    public ReinforcementScheme ReinforcementSchemeI
    {
      get { return this._ReinforcementScheme; }
      set
      {
        this._ReinforcementScheme = value;

        foreach (BeamCase oCase in this.BeamCases.Cases.Items)
          oCase.Scheme = this._ReinforcementScheme;

        Case.Scheme = this._ReinforcementScheme;
        OnPropertyChanged("ReinforcementSchemeI");
        OnPropertyChanged("ReinforcementScheme");
        OnPropertyChanged("AutoWidthSLS");
        OnPropertyChanged("InputWidthSLS");
        OnPropertyChanged("AutoWidthULS");
        OnPropertyChanged("InputWidthULS");
        OnPropertyChanged("SchemeIcon");
      }
    }

    /// <summary>
    /// Stores the scheme and raises the same notifications as ReinforcementSchemeI, but it does not
    /// touch Case or BeamCases.
    /// </summary>
    public ReinforcementScheme ReinforcementScheme
    {
      get { return this._ReinforcementScheme; }
      set
      {
        _ReinforcementScheme = value;
        OnPropertyChanged("ReinforcementSchemeI");
        OnPropertyChanged("ReinforcementScheme");
        OnPropertyChanged("AutoWidthSLS");
        OnPropertyChanged("InputWidthSLS");
        OnPropertyChanged("AutoWidthULS");
        OnPropertyChanged("InputWidthULS");
        OnPropertyChanged("SchemeIcon");
      }
    }

    private BeamCase _Case;
    public BeamCase Case
    {
      get { return this._Case; }
      set
      {
        // Detaches from the old case before replacing it, so the old case stops raising
        // notifications on this bundle.
        if (this._Case != null)
          this._Case.PropertyChanged -= OnCaseChanged;

        this._Case = value;

        if (this._Case != null)
          this._Case.PropertyChanged += OnCaseChanged;

        OnPropertyChanged("Case");
        OnPropertyChanged("InputWidthULS");
      }
    }

    private BeamCaseList _BeamCases;
    public BeamCaseList BeamCases
    {
      get { return this._BeamCases; }
      set
      {
        this._BeamCases = value;
        OnPropertyChanged("BeamCaseList");
      }
    }

    private MinMaxPoint _BMPoint;
    public MinMaxPoint BMPoint
    {
      get { return this._BMPoint; }
      set
      {
        this._BMPoint = value;
        OnPropertyChanged("BMPoint");
      }
    }

    private MinMaxPoint _VFPoint;
    public MinMaxPoint VFPoint
    {
      get { return this._VFPoint; }
      set
      {
        this._VFPoint = value;
        OnPropertyChanged("VFPoint");
      }
    }

    /// <summary>
    /// Always slot 0, whatever the case's load type. It raises BMCurve only when Case is ULS, since
    /// only then does BMCurve read this slot. If the array is null, the setter does nothing.
    /// </summary>
    public MinMaxCurve BMCurveULS
    {
      get { return this._BMCurve != null ? this._BMCurve[0] : null; }
      set
      {
        if (this._BMCurve == null)
          return;

        this._BMCurve[0] = value;

        if (Case.LoadType == LoadCaseType.ULS)
          OnPropertyChanged("BMCurve");

        OnPropertyChanged("BMCurveULS");
      }
    }

    /// <summary>
    /// Mirror of BMCurveULS for slot 1. BMCurve is raised only while Case.LoadType is SLS.
    /// </summary>
    public MinMaxCurve BMCurveSLS
    {
      get { return this._BMCurve != null ? this._BMCurve[1] : null; }
      set
      {
        if (this._BMCurve == null)
          return;

        this._BMCurve[1] = value;

        if (Case.LoadType == LoadCaseType.SLS)
          OnPropertyChanged("BMCurve");

        OnPropertyChanged("BMCurveSLS");
      }
    }

    private MinMaxCurve[] _BMCurve;
    [System.Xml.Serialization.XmlIgnore]
    public MinMaxCurve BMCurve
    {
      get
      {
        switch (Case.LoadType)
        {
          case LoadCaseType.ULS: return this._BMCurve != null ? this._BMCurve[0] : null;
          case LoadCaseType.SLS: return this._BMCurve != null ? this._BMCurve[1] : null;
          default: return null;
        }
      }
      set
      {
        if (this._BMCurve == null)
          this._BMCurve = new MinMaxCurve[2];

        switch (Case.LoadType)
        {
          case LoadCaseType.ULS:
            this._BMCurve[0] = value;
            OnPropertyChanged("BMCurveULS");
            break;
          case LoadCaseType.SLS:
            this._BMCurve[1] = value;
            OnPropertyChanged("BMCurveSLS");
            break;
        }

        OnPropertyChanged("BMCurve");
      }
    }

    private MinMaxCurve _VFCurve;
    public MinMaxCurve VFCurve
    {
      get { return this._VFCurve; }
      set
      {
        this._VFCurve = value;
        OnPropertyChanged("VFCurve");
      }
    }

    #region Methods

    /// <summary>
    /// For load-case envelopes, the answer depends only on whether a first ULS case exists,
    /// whatever designType is. For manual envelopes, the curves must have data within 0 to Length.
    /// Any other envelope type, or a design type not listed, gives true. For example, VerticalForce
    /// with the override set and a filled shear curve gives true even when the moment curve is
    /// empty.
    /// </summary>
    public bool HasInputDataFor(ReinforcementDesignType designType)
    {
      Interval1d iv;

      switch (this.EnvelopeType)
      {
        case BeamEnvelopeType.LoadCases:
          return !(this.BeamCases[LoadCaseType.ULS, 0] == null);
        case BeamEnvelopeType.Manual:
          iv = new Interval1d(0, (double)this.Length, true);
          switch (designType)
          {
            case ReinforcementDesignType.BendingMoment:
            case ReinforcementDesignType.Draw:
              return this.BMCurveULS != null && !this.BMCurveULS.IsEmptyInRange(iv);
            case ReinforcementDesignType.VerticalForce:
              bool vfze = this.VFCurve != null && !this.VFCurve.IsEmptyInRange(iv);
              bool bmze = this.VerticalForce.OverrideMinimumReinforcement || (this.BMCurveULS != null && !this.BMCurveULS.IsEmptyInRange(iv));
              return vfze && bmze;
          }
          return true;
      }

      return true;
    }

    /// <summary>
    /// For load cases, this checks that a first SLS case exists. For manual envelopes, it checks
    /// that the SLS moment curve has any points, not limited to the span. Any other envelope type
    /// gives false.
    /// </summary>
    public bool HasSLSLoads
    {
      get
      {
        switch (this.EnvelopeType)
        {
          case BeamEnvelopeType.LoadCases:
            if (this.BeamCases == null)
              return false;
            return !(this.BeamCases[LoadCaseType.SLS, 0] == null);
          case BeamEnvelopeType.Manual:
            // Checks the array and slot 1 before reading the points, so a missing SLS curve gives
            // false instead of throwing.
            if (this._BMCurve == null || this._BMCurve.Length < 2 || this._BMCurve[1] == null)
              return false;
            return this._BMCurve[1].Points.Items.Count > 0;
          default: return false;
        }
      }
    }

    #endregion

    #region Bundle elements

    /// <summary>
    /// Ulozeny vypocet ohyboveho momentu
    /// </summary>
    private BendingMomentData _BendingMoment;
    public BendingMomentData BendingMoment
    {
      get { return this._BendingMoment; }
      set
      {
        if (this._BendingMoment != null)
          this._BendingMoment.PropertyChanged -= OnBMChanged;

        this._BendingMoment = value;

        if (this._BendingMoment != null)
          this._BendingMoment.PropertyChanged += OnBMChanged;

        // All three calculated flags are raised because BendingMoment enters every hash: always
        // for the moment and drawing designs, and for the shear design unless the override is set.
        OnPropertyChanged("BendingMoment");
        OnPropertyChanged("IsBMCalculated");
        OnPropertyChanged("IsVFCalculated");
        OnPropertyChanged("IsRDCalculated");
      }
    }

    /// <summary>
    /// Ulozeny vypocet vyztuzeni od prenasene smykove sily
    /// </summary>
    private VerticalForceData _VerticalForce;
    public VerticalForceData VerticalForce
    {
      get { return this._VerticalForce; }
      set
      {
        if (this._VerticalForce != null)
          this._VerticalForce.PropertyChanged -= OnVFChanged;

        this._VerticalForce = value;

        if (this._VerticalForce != null)
          this._VerticalForce.PropertyChanged += OnVFChanged;

        OnPropertyChanged("VerticalForce");
        OnPropertyChanged("IsVFCalculated");
      }
    }

    /// <summary>
    /// Ulozeny vypocet vyztuzeni jako bylo vykresleno z uzivatelskych vlastnosti
    /// </summary>
    private ReinforcementDrawData _ReinforcementDraw;
    public ReinforcementDrawData ReinforcementDraw
    {
      get { return this._ReinforcementDraw; }
      set
      {
        if (this._ReinforcementDraw != null)
          this._ReinforcementDraw.PropertyChanged -= OnRDChanged;

        this._ReinforcementDraw = value;

        if (this._ReinforcementDraw != null)
          this._ReinforcementDraw.PropertyChanged += OnRDChanged;

        OnPropertyChanged("ReinforcementDraw");
      }
    }

    #endregion

    #endregion

    #region elements datacells

    private DataCell _Length;
    [System.Xml.Serialization.XmlIgnore]
    public DataCell LengthI
    {
      get { return this._Length; }
      set
      {
        double num = Units.MilliToValue(1.0);
        if ((double)value < 10.0 * num)
          return;

        // Captured before the field is overwritten, because both the section update and the zone
        // scaling need the previous length.
        double oldLength = (double)this._Length;

        if ((double)value < (double)this._SupportLeft + (double)this._SupportRight + Units.CentiToValue(1))
        {
          OnPropertyChanged("LengthI");
          return;
        }

        this._Length = value;

        foreach (BeamCase oCase in this.BeamCases.Cases.Items)
          oCase.Length = this._Length;

        Case.Length = this._Length;

        // Called after the new length is stored and pushed to the cases, with the old length
        // passed alongside.
        EC2.Math.Calculator.UpdateBendingMomentCharacteristicSections(this, oldLength);

        double length = (double)this._Length / oldLength;

        // Keeps each zone's share of the span. Zones are stretched or shrunk with the beam, not
        // cut off.
        foreach (ReinforcementZone zone in this.VerticalForce.ZoneList.Items)
          zone.Length = (DataCell)((double)zone.Length * length);

        if ((double)this._Distance > (double)this._Length)
        {
          this._Distance = this._Length;
          OnPropertyChanged("Distance");
        }

        OnPropertyChanged("LengthI");
        OnPropertyChanged("BMCurve");
        OnPropertyChanged("VFCurve");
        OnPropertyChanged("IsBMCalculated");
        OnPropertyChanged("IsVFCalculated");
        OnPropertyChanged("IsRDCalculated");
      }
    }

    /// <summary>
    /// Stores the length with no minimum, no support check, no zone scaling and no clamping of
    /// Distance. It only pushes the value to the cases. This is the serialized counterpart of the
    /// XmlIgnore LengthI.
    /// </summary>
    public DataCell Length
    {
      get { return this._Length; }
      set
      {
        this._Length = value;

        foreach (BeamCase oCase in this.BeamCases.Cases.Items)
          oCase.Length = this._Length;

        Case.Length = this._Length;

        OnPropertyChanged("LengthI");
      }
    }

    private DataCell _Distance;
    public DataCell Distance
    {
      get { return this._Distance; }
      set
      {
        // A distance below 0 or beyond Length is dropped without any notification.
        if ((double)value < 0.0)
          return;
        if ((double)value > (double)this._Length)
          return;
        this._Distance = value;
        OnPropertyChanged("Distance");
      }
    }

    private DataCell _SupportLeft;
    public DataCell SupportLeft
    {
      get { return this._SupportLeft; }
      set
      {
        // Accepted only while both supports plus 1 cm stay shorter than Length. For example, with
        // Length 6.0 and SupportRight 0.5, a new left support must be below 5.5 minus one
        // centimetre in the model unit. The property is raised whether or not the value was
        // accepted.
        if ((double)this._Length > (double)value + (double)this._SupportRight + Units.CentiToValue(1))
          this._SupportLeft = value;

        OnPropertyChanged("SupportLeft");
      }
    }

    private DataCell _SupportRight;
    public DataCell SupportRight
    {
      get { return this._SupportRight; }
      set
      {
        // Same rule as SupportLeft, with the new value in place of the right support.
        if ((double)this._Length > (double)this._SupportLeft + (double)value + Units.CentiToValue(1))
          this._SupportRight = value;

        OnPropertyChanged("SupportRight");
      }
    }

    /// <summary>
    /// Returns the associated style. Used on main-data
    /// </summary>
    public System.Windows.Style SchemeIcon
    {
      get
      {
        try
        {
          // Any failure of the lookup, such as a scheme with no entry, returns null instead of
          // throwing.
          return ReinforcementSchemesHandler.SchemeIcons[this._ReinforcementScheme];
        }
        catch
        {
          return null;
        }
      }
    }

    #endregion

    #region methods

    protected void OnBMChanged(object sender, PropertyChangedEventArgs e)
    {
      OnPropertyChanged("BendingMoment");
      OnPropertyChanged("BMCurveULS");

      // When the shear design overrides the minimum reinforcement, BMCurveSLS is not raised for a
      // moment change.
      if (this.VerticalForce.OverrideMinimumReinforcement)
        return;
      OnPropertyChanged("BMCurveSLS");
    }

    protected void OnVFChanged(object sender, PropertyChangedEventArgs e)
    {
      OnPropertyChanged("VerticalForce");
      OnPropertyChanged("VFCurve");
    }

    protected void OnRDChanged(object sender, PropertyChangedEventArgs e)
    {
      OnPropertyChanged("ReinforcementDraw");
    }

    protected void OnCaseChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only these property names are handled; changes to any other case property are not passed
      // on.
      switch (e.PropertyName)
      {
        case "Scheme":
          OnPropertyChanged("ReinforcementSchemeI");
          break;
        // BMCurve is the ULS or the SLS envelope according to the case's load type.
        case "LoadType":
          // BMCurve is the ULS or the SLS envelope according to the case's load type.
          OnPropertyChanged("BMCurve");
          break;
        case "ConsiderSelfWeight":
        case "SelfWeightGamma":
          // Copies the self-weight settings from Case into every case in BeamCases, so the whole
          // list follows the current case.
          foreach (BeamCase oCase in this.BeamCases.Cases.Items)
          {
            oCase.ConsiderSelfWeight = this.Case.ConsiderSelfWeight;
            oCase.SelfWeightGamma = this.Case.SelfWeightGamma;
          }
          break;
        default:
          return;
      }
    }

    #endregion

    #region elements

    /// <summary>
    /// Defined Element in Model
    /// </summary>
    private ElementData _Element;
    /// <summary>
    /// XmlIgnore, so it is not saved with the bundle. It enters every hash, so replacing it
    /// notifies the calculated flags.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public ElementData Element
    {
      get { return this._Element; }
      set
      {
        this._Element = value;

        OnPropertyChanged("Element");
        OnPropertyChanged("IsBMCalculated");
        OnPropertyChanged("IsVFCalculated");
      }
    }


    #endregion

    #region hashes

    /// <summary>
    /// Says, if is calculated in this scheme moment diagram.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool IsBMCalculated
    {
      // True while the hash stored on BendingMoment equals a freshly computed one. Setting true
      // stores the current hash, and setting false replaces it with string.Empty.
      get { return IsDataSynced(ReinforcementDesignType.BendingMoment, ConstStrings.BendingMomentHash); }
      set
      {
        if (value)
          this.BendingMoment.CalculatedHash = GetDataHashString(ReinforcementDesignType.BendingMoment,
              ConstStrings.BendingMomentHash);
        else
          this.BendingMoment.CalculatedHash = string.Empty;
        OnPropertyChanged("IsBMCalculated");
      }
    }

    /// <summary>
    /// Says, if is calculated in this scheme stress from the shear force.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool IsVFCalculated
    {
      // Same scheme as IsBMCalculated, using the hash stored on VerticalForce.
      get { return IsDataSynced(ReinforcementDesignType.VerticalForce, ConstStrings.VerticalForceHash); }
      set
      {
        if (value)
          VerticalForce.CalculatedHash = GetDataHashString(ReinforcementDesignType.VerticalForce, ConstStrings.VerticalForceHash);
        else
          VerticalForce.CalculatedHash = string.Empty;
        OnPropertyChanged("IsVFCalculated");
      }
    }

    /// <summary>
    /// Says, if is calculated stress from drawing properties
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool IsRDCalculated
    {
      // Same scheme as IsBMCalculated, using the hash stored on ReinforcementDraw.
      get { return IsDataSynced(ReinforcementDesignType.Draw, ConstStrings.DrawHash); }
      set
      {
        if (value)
          this.ReinforcementDraw.CalculatedHash = GetDataHashString(ReinforcementDesignType.Draw,
              ConstStrings.DrawHash);
        else
          this.ReinforcementDraw.CalculatedHash = string.Empty;
        OnPropertyChanged("IsRDCalculated");
      }
    }

    /// <summary>
    /// Processes actual synchro for desired data of this scheme.
    /// </summary>
    private bool IsDataSynced(ReinforcementDesignType rdt, string typeContentString)
    {
      // Computes a fresh hash and compares it with the hash stored on the part that matches rdt. A
      // value outside the three listed cases, such as a combination of flags, gives false.
      string actualHash = GetDataHashString(rdt, typeContentString);
      bool result = false;

      switch (rdt)
      {
        case ReinforcementDesignType.BendingMoment:
          result = actualHash == this.BendingMoment.CalculatedHash;
          break;
        case ReinforcementDesignType.VerticalForce:
          result = actualHash == this.VerticalForce.CalculatedHash;
          break;
        case ReinforcementDesignType.Draw:
          result = actualHash == this.ReinforcementDraw.CalculatedHash;
          break;
      }

      return result;
    }

    /// <summary>
    /// Returns the computed md5 hash value for actual data of this class instance.
    /// </summary>
    private string GetDataHashString(ReinforcementDesignType dataType, string typeContentString)
    {
      // Each call builds a new reduced copy, so every read of a calculated flag rebuilds the copy
      // and rehashes it.
      ReinforcementBundle dataClone = new ReinforcementBundle(this, dataType);

      object[] values = new object[] { dataClone, this.Element };
      return MD5Calculator.CalculateMD5Hash(values, HashKey, typeContentString);
    }

    #endregion
  }
}
