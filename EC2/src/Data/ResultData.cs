/*
 * Holds a set of result values, each in its own DataCell, together with two BucklingResult
 * objects, two over-reinforcement flags and two text fields, all exposed through get/set
 * properties. The constructor creates every DataCell and BucklingResult up front, so those getters
 * return an object from the start rather than null. Most setters store the new value and then call
 * OnPropertyChanged with the property's own name, so code listening by name re-reads it; the Mc,
 * Mk and StressInAs setters store the value without any such call. UnitUpDate sends change calls
 * again for the four moment properties without altering their values.
 */
using BraveRex.Data;

namespace EC2.Data;

public partial class ResultData : BaseData, IUnitUpDate
{
    /// <summary>
    /// Hook for another part of this class; none implements it, so the call does nothing.
    /// </summary>
    partial void CompleteInitialization(ResultData data);

    /// <summary>
    /// The getter returns the stored reference itself, so a caller holding it sees the same
    /// DataCell this object holds until a setter swaps in another one. Like the three properties
    /// after it, the setter only stores the value and calls nothing else.
    /// </summary>
    public DataCell McPositive
    {
        get
        {
            return this._mcPositive;
        }
        set
        {
            this._mcPositive = value;
        }
    }

    public DataCell McNegative
    {
        get
        {
            return this._mcNegative;
        }
        set
        {
            this._mcNegative = value;
        }
    }

    public DataCell MkPositive
    {
        get
        {
            return this._mkPositive;
        }
        set
        {
            this._mkPositive = value;
        }
    }

    public DataCell MkNegative
    {
        get
        {
            return this._mkNegative;
        }
        set
        {
            this._mkNegative = value;
        }
    }

    /// <summary>
    /// These four stress properties follow the same pattern as the Mc and Mk ones: the setter
    /// replaces the cell without calling OnPropertyChanged, so a replacement made here is not
    /// announced by name.
    /// </summary>
    public DataCell StressInAs1Positive
    {
        get
        {
            return this._stressInAs1Positive;
        }
        set
        {
            this._stressInAs1Positive = value;
        }
    }

    public DataCell StressInAs2Positive
    {
        get
        {
            return this._stressInAs2Positive;
        }
        set
        {
            this._stressInAs2Positive = value;
        }
    }

    public DataCell StressInAs1Negative
    {
        get
        {
            return this._stressInAs1Negative;
        }
        set
        {
            this._stressInAs1Negative = value;
        }
    }

    public DataCell StressInAs2Negative
    {
        get
        {
            return this._stressInAs2Negative;
        }
        set
        {
            this._stressInAs2Negative = value;
        }
    }

    /// <summary>
    /// From here on, setters call OnPropertyChanged with a string literal equal to the property
    /// name, so renaming a property means changing its literal too, or the call will name a
    /// property that no longer exists.
    /// </summary>
    public DataCell Ro
    {
        get
        {
            return this._ro;
        }
        set
        {
            this._ro = value;
            this.OnPropertyChanged("Ro");
        }
    }

    /// <summary>
    /// The compression-zone heights that follow (Min, Max, PhaseTwo) each have their own field and
    /// notify only under their own names, so setting one does not announce the others.
    /// </summary>
    public DataCell CompressionZoneHeight
    {
        get
        {
            return this._compressionZoneHeight;
        }
        set
        {
            this._compressionZoneHeight = value;
            this.OnPropertyChanged("CompressionZoneHeight");
        }
    }

    public DataCell CompressionZoneHeightMin
    {
        get
        {
            return this._compressionZoneHeightMin;
        }
        set
        {
            this._compressionZoneHeightMin = value;
            this.OnPropertyChanged("CompressionZoneHeightMin");
        }
    }

    public DataCell CompressionZoneHeightMax
    {
        get
        {
            return this._compressionZoneHeightMax;
        }
        set
        {
            this._compressionZoneHeightMax = value;
            this.OnPropertyChanged("CompressionZoneHeightMax");
        }
    }

    public DataCell CompressionZoneHeightPhaseTwo
    {
        get
        {
            return this._compressionZoneHeightPhaseTwo;
        }
        set
        {
            this._compressionZoneHeightPhaseTwo = value;
            this.OnPropertyChanged("CompressionZoneHeightPhaseTwo");
        }
    }

    public DataCell StrainsInConcrete
    {
        get
        {
            return this._strainsInConcrete;
        }
        set
        {
            this._strainsInConcrete = value;
            this.OnPropertyChanged("StrainsInConcrete");
        }
    }

    /// <summary>
    /// Shares the field _strainsInSteel with StrainsInSteel1, so a value set through either
    /// property is read back through both.
    /// </summary>
    public DataCell StrainsInSteel
    {
        get
        {
            return this._strainsInSteel;
        }
        set
        {
            this._strainsInSteel = value;
            // Only "StrainsInSteel" is announced here, even though StrainsInSteel1 now returns the
            // same new cell.
            this.OnPropertyChanged("StrainsInSteel");
        }
    }

    /// <summary>
    /// Reads and writes the same field as StrainsInSteel rather than a field of its own. The second
    /// steel strain is kept separately in StrainsInSteel2.
    /// </summary>
    public DataCell StrainsInSteel1
    {
        get
        {
            return this._strainsInSteel;
        }
        set
        {
            this._strainsInSteel = value;
            // Announces only "StrainsInSteel1", not "StrainsInSteel", although both now return the
            // new cell.
            this.OnPropertyChanged("StrainsInSteel1");
        }
    }

    public DataCell StrainsInSteel2
    {
        get
        {
            return this._strainsInSteel2;
        }
        set
        {
            this._strainsInSteel2 = value;
            this.OnPropertyChanged("StrainsInSteel2");
        }
    }

    /// <summary>
    /// StressInSteelPhase2, StressInSteel1Phase2 and StressInSteel2Phase2 each have a separate
    /// field, unlike the strain pair above.
    /// </summary>
    public DataCell StressInSteelPhase2
    {
        get
        {
            return this._stressInSteelPhase2;
        }
        set
        {
            this._stressInSteelPhase2 = value;
            this.OnPropertyChanged("StressInSteelPhase2");
        }
    }

    public DataCell StressInSteel1Phase2
    {
        get
        {
            return this._stressInSteel1Phase2;
        }
        set
        {
            this._stressInSteel1Phase2 = value;
            this.OnPropertyChanged("StressInSteel1Phase2");
        }
    }

    public DataCell StressInSteel2Phase2
    {
        get
        {
            return this._stressInSteel2Phase2;
        }
        set
        {
            this._stressInSteel2Phase2 = value;
            this.OnPropertyChanged("StressInSteel2Phase2");
        }
    }

    public DataCell StressInConcretePhase2
    {
        get
        {
            return this._stressInConcretePhase2;
        }
        set
        {
            this._stressInConcretePhase2 = value;
            this.OnPropertyChanged("StressInConcretePhase2");
        }
    }

    public DataCell StressInConcrete
    {
        get
        {
            return this._stressInConcrete;
        }
        set
        {
            this._stressInConcrete = value;
            this.OnPropertyChanged("StressInConcrete");
        }
    }

    public DataCell MaxCracksWidth
    {
        get
        {
            return this._maxCracksWidth;
        }
        set
        {
            this._maxCracksWidth = value;
            this.OnPropertyChanged("MaxCracksWidth");
        }
    }

    /// <summary>
    /// Counterpart of MaxCracksWidth, with its own field and its own cell created in the
    /// constructor.
    /// </summary>
    public DataCell MaxCracksWidthNegative
    {
        get
        {
            return this._maxCracksWidthNegative;
        }
        set
        {
            this._maxCracksWidthNegative = value;
            this.OnPropertyChanged("MaxCracksWidthNegative");
        }
    }

    public DataCell DimensionOrSpacingResult
    {
        get
        {
            return this._dimensionOrSpacingResult;
        }
        set
        {
            this._dimensionOrSpacingResult = value;
            this.OnPropertyChanged("DimensionOrSpacingResult");
        }
    }

    public DataCell MaximumTension
    {
        get
        {
            return this._maximumTension;
        }
        set
        {
            this._maximumTension = value;
            this.OnPropertyChanged("MaximumTension");
        }
    }

    /// <summary>
    /// MaximumMoment, MinimumMoment and their _z counterparts are the only properties that
    /// UnitUpDate announces again.
    /// </summary>
    public DataCell MaximumMoment
    {
        get
        {
            return this._maximumMoment;
        }
        set
        {
            this._maximumMoment = value;
            this.OnPropertyChanged("MaximumMoment");
        }
    }

    public DataCell MinimumMoment
    {
        get
        {
            return this._minimumMoment;
        }
        set
        {
            this._minimumMoment = value;
            this.OnPropertyChanged("MinimumMoment");
        }
    }

    public DataCell MaximumMoment_z
    {
        get
        {
            return this._maximumMomentZ;
        }
        set
        {
            this._maximumMomentZ = value;
            this.OnPropertyChanged("MaximumMoment_z");
        }
    }

    public DataCell MinimumMoment_z
    {
        get
        {
            return this._minimumMomentZ;
        }
        set
        {
            this._minimumMomentZ = value;
            this.OnPropertyChanged("MinimumMoment_z");
        }
    }

    public DataCell MomentOfInertia
    {
        get
        {
            return this._momentOfInertia;
        }
        set
        {
            this._momentOfInertia = value;
            this.OnPropertyChanged("MomentOfInertia");
        }
    }

    /// <summary>
    /// Combined flag that reads true when either of the two separate flags is true. Writing it sets
    /// both flags at once.
    /// </summary>
    public bool IsOverReinforced
    {
        get
        {
            // The first flag is read from its field and the second through the IsOverReinforced2
            // property, which returns its field unchanged. For example, with the first false and
            // the second true, the result is true.
            return this._isOverReinforced1 || this.IsOverReinforced2;
        }
        // Assigning false clears both flags, so the combined value reads false afterwards.
        // Assigning true makes both flags and the combined value true.
        set
        {
            this._isOverReinforced1 = value;
            this._isOverReinforced2 = value;
            // All three names are announced because each of the three properties can now read
            // differently.
            this.OnPropertyChanged("IsOverReinforced1");
            this.OnPropertyChanged("IsOverReinforced2");
            this.OnPropertyChanged("IsOverReinforced");
        }
    }

    /// <summary>
    /// Setting one flag alone may change the combined IsOverReinforced value, so that name is
    /// announced as well as this one. For example, setting this to true while the second flag is
    /// false turns the combined value from false to true.
    /// </summary>
    public bool IsOverReinforced1
    {
        get
        {
            return this._isOverReinforced1;
        }
        set
        {
            this._isOverReinforced1 = value;
            this.OnPropertyChanged("IsOverReinforced1");
            this.OnPropertyChanged("IsOverReinforced");
        }
    }

    /// <summary>
    /// Mirror of IsOverReinforced1 for the second flag, with the same two announcements.
    /// </summary>
    public bool IsOverReinforced2
    {
        get
        {
            return this._isOverReinforced2;
        }
        set
        {
            this._isOverReinforced2 = value;
            this.OnPropertyChanged("IsOverReinforced2");
            this.OnPropertyChanged("IsOverReinforced");
        }
    }

    public DataCell Lbd_tens
    {
        get
        {
            return this._lbdTens;
        }
        set
        {
            this._lbdTens = value;
            this.OnPropertyChanged("Lbd_tens");
        }
    }

    public DataCell Lbd_comp
    {
        get
        {
            return this._lbdComp;
        }
        set
        {
            this._lbdComp = value;
            this.OnPropertyChanged("Lbd_comp");
        }
    }

    /// <summary>
    /// BucklingY and BucklingZ hold BucklingResult objects rather than DataCells, and the
    /// constructor creates one of each.
    /// </summary>
    public BucklingResult BucklingY
    {
        get
        {
            return this._bucklingY;
        }
        set
        {
            this._bucklingY = value;
            this.OnPropertyChanged("BucklingY");
        }
    }

    public BucklingResult BucklingZ
    {
        get
        {
            return this._bucklingZ;
        }
        set
        {
            this._bucklingZ = value;
            this.OnPropertyChanged("BucklingZ");
        }
    }

    /// <summary>
    /// Sends change calls for the four moment properties without altering any value, so code
    /// reading them by name re-reads them. No other property is announced here, including
    /// MomentOfInertia and the Mc and Mk cells.
    /// </summary>
    public void UnitUpDate()
    {
        this.OnPropertyChanged("MaximumMoment");
        this.OnPropertyChanged("MinimumMoment");
        this.OnPropertyChanged("MaximumMoment_z");
        this.OnPropertyChanged("MinimumMoment_z");
    }

    /// <summary>
    /// Text results that the constructor does not set, so each reads null until a setter assigns a
    /// string.
    /// </summary>
    public string CrackedOrNotPositive
    {
        get
        {
            return this._crackedOrNotPositive;
        }
        set
        {
            this._crackedOrNotPositive = value;
            this.OnPropertyChanged("CrackedOrNotPositive");
        }
    }

    public string CrackedOrNotNegative
    {
        get
        {
            return this._crackedOrNotNegative;
        }
        set
        {
            this._crackedOrNotNegative = value;
            this.OnPropertyChanged("CrackedOrNotNegative");
        }
    }

    /// <summary>
    /// Gives every DataCell field its own new instance. StrainsInSteel and StrainsInSteel1 still
    /// return one cell because they share a field. The bool flags start false and the two text
    /// fields start null.
    /// </summary>
    public ResultData()
    {
        this._ro = new DataCell();
        this._compressionZoneHeight = new DataCell();
        this._compressionZoneHeightMin = new DataCell();
        this._compressionZoneHeightMax = new DataCell();
        this._compressionZoneHeightPhaseTwo = new DataCell();
        this._strainsInConcrete = new DataCell();
        this._strainsInSteel = new DataCell();
        this._strainsInSteel2 = new DataCell();
        this._stressInSteelPhase2 = new DataCell();
        this._stressInSteel1Phase2 = new DataCell();
        this._stressInSteel2Phase2 = new DataCell();
        this._stressInConcretePhase2 = new DataCell();
        this._stressInConcrete = new DataCell();
        this._maxCracksWidth = new DataCell();
        this._dimensionOrSpacingResult = new DataCell();
        this._maximumTension = new DataCell();
        this._maximumMoment = new DataCell();
        this._minimumMoment = new DataCell();
        this._maximumMomentZ = new DataCell();
        this._minimumMomentZ = new DataCell();
        this._momentOfInertia = new DataCell();
        this._lbdTens = new DataCell();
        this._lbdComp = new DataCell();
        // The two buckling results are created alongside the cells, so BucklingY and BucklingZ are
        // also non-null until replaced.
        this._bucklingY = new BucklingResult();
        this._bucklingZ = new BucklingResult();
        this._mcPositive = new DataCell();
        this._mcNegative = new DataCell();
        this._mkPositive = new DataCell();
        this._mkNegative = new DataCell();
        this._stressInAs1Positive = new DataCell();
        this._stressInAs2Positive = new DataCell();
        this._stressInAs1Negative = new DataCell();
        this._stressInAs2Negative = new DataCell();
        this._maxCracksWidthNegative = new DataCell();
        // Called last, once every cell and buckling result has been assigned.
        CompleteInitialization(this);
    }

    private DataCell _ro;

    private DataCell _compressionZoneHeight;

    private DataCell _compressionZoneHeightMin;

    private DataCell _compressionZoneHeightMax;

    private DataCell _compressionZoneHeightPhaseTwo;

    private DataCell _strainsInConcrete;

    /// <summary>
    /// Backing field for both StrainsInSteel and StrainsInSteel1.
    /// </summary>
    private DataCell _strainsInSteel;

    private DataCell _strainsInSteel2;

    private DataCell _stressInSteelPhase2;

    private DataCell _stressInSteel1Phase2;

    private DataCell _stressInSteel2Phase2;

    private DataCell _stressInConcretePhase2;

    private DataCell _stressInConcrete;

    private DataCell _maxCracksWidth;

    private DataCell _dimensionOrSpacingResult;

    private DataCell _maximumTension;

    private DataCell _maximumMoment;

    private DataCell _minimumMoment;

    private DataCell _maximumMomentZ;

    private DataCell _minimumMomentZ;

    private DataCell _momentOfInertia;

    private DataCell _lbdTens;

    private DataCell _lbdComp;

    /// <summary>
    /// Written by IsOverReinforced1 and by the combined IsOverReinforced setter, and read directly
    /// by both getters.
    /// </summary>
    private bool _isOverReinforced1;

    /// <summary>
    /// Written by IsOverReinforced2 and by the combined setter. The combined getter reads it
    /// through the IsOverReinforced2 property.
    /// </summary>
    private bool _isOverReinforced2;

    private BucklingResult _bucklingY;

    private BucklingResult _bucklingZ;

    private DataCell _mcPositive;

    private DataCell _mcNegative;

    private DataCell _mkPositive;

    private DataCell _mkNegative;

    private DataCell _stressInAs1Positive;

    private DataCell _stressInAs2Positive;

    private DataCell _stressInAs1Negative;

    private DataCell _stressInAs2Negative;

    private DataCell _maxCracksWidthNegative;

    /// <summary>
    /// Has no initializer and is not set by the constructor, so it stays null until
    /// CrackedOrNotPositive is assigned. The same holds for _crackedOrNotNegative below.
    /// </summary>
    private string _crackedOrNotPositive;

    private string _crackedOrNotNegative;
}
