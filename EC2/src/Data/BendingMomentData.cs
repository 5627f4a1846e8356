/*
 * Holds the persisted settings for a bending-moment check: option flags, two moment factors
 * limited to (0, 1], a long-term participation value and a list of reinforcement sections. Four
 * section selectors are created with the object and stay registered on whichever section list is
 * current. When the section list is replaced, the selectors and the list-change handler move from
 * the old list to the new one. Any change inside the list raises a notification with an empty
 * property name. A selection change in the table selector is copied by index into the list
 * selector.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BraveRex.Data;

namespace EC2.Data
{
  /// <summary>
  /// This is the data class for the bending moment
  /// </summary>
  public class BendingMomentData : BaseData
  {
    #region Static Properties

    /// <summary>
    /// Current version of the data class.<br/>
    /// Do not forget to increment this constant when modifying the class definition.
    /// </summary>
    public static uint CurrentVersion { get { return 1; } }
    /// <summary>
    /// Public field holding the class version object for this type, created with each instance.
    /// </summary>
    public ClassVersion<BendingMomentData> _BendingMomentDataVersion = new ClassVersion<BendingMomentData>();

    #endregion

    #region Fields

    private bool             _UseCharacterSections = true;
    private DataCell         _MomentFactorA = new DataCell(1);
    private DataCell         _MomentFactorC = new DataCell(1);
    private bool             _CheckRedistributionFactor = true;
    private DataCell         _LongTermParticipation = new DataCell(1);
    private bool             _UseCrackRestriction;
    private bool             _IncludeMinimumReinforcement = true;
    private bool             _ShiftMomentCurve = true;
    private ReinforcementSectionList _SectionList = new ReinforcementSectionList();
    private ReinforcementSectionSelector _BMListSelector = new ReinforcementSectionSelector();
    private ReinforcementSectionFilteredSelector _BMTableSelector = new ReinforcementSectionFilteredSelector();
    private ReinforcementSectionSelector _VFListSelector = new ReinforcementSectionSelector();
    private ReinforcementSectionSelector _RDListSelector = new ReinforcementSectionSelector();
    private string _CalculatedHash = string.Empty;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the BendingMomentData type using default values for properties and fields.
    /// </summary>
    public BendingMomentData()
    {
      // Default Non Persistent Instance which is used by XmlSerializer

      // Initialization
      _SectionList.Items.Add(new ReinforcementSection(0, 0, ReinforcementSection.Reason.CharEnding));
      // Three default sections are built, tagged ending, extremum and ending, so a fresh instance
      // never starts with an empty list.
      _SectionList.Items.Add(new ReinforcementSection(1, 6, ReinforcementSection.Reason.CharExtremum));
      _SectionList.Items.Add(new ReinforcementSection(2, 12, ReinforcementSection.Reason.CharEnding));
      // The selectors are field-initialised, so they already exist when they are registered here
      // and can be exposed before any list replacement.
      _SectionList.Selectors.Add(_BMListSelector);
      _SectionList.Selectors.Add(_BMTableSelector);
      _SectionList.Selectors.Add(_VFListSelector);
      _SectionList.Selectors.Add(_RDListSelector);
      // Wiring the table selector here keeps the table and list selectors in step for the life of
      // the object; the handler is never detached.
      _SectionList.ListChanged += SectionListListChanged;
      _BMTableSelector.SelectionChanged += _BMTableSelector_SelectionChanged;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Serialised under its own XML namespace, which sets this element apart from the other
    /// elements of the class.
    /// </summary>
    [XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
    public string CalculatedHash
    {
      get { return _CalculatedHash; }
      set { _CalculatedHash = value; }
    }

    public bool UseCharacterSections
    {
      get { return _UseCharacterSections; }
      set
      {
        _UseCharacterSections = value;
        OnPropertyChanged("UseCharacterSections");
      }
    }

    public DataCell MomentFactorA
    {
      get { return _MomentFactorA; }
      set
      {
        // Values outside (0, 1] are dropped silently and raise no notification: 0 or 1.2 leave the
        // old factor, while 0.85 or 1 are stored.
        if ((double)value <= 0 || (double)value > 1)
          return;
        _MomentFactorA = value;
        OnPropertyChanged("MomentFactorA");
      }
    }

    public DataCell MomentFactorC
    {
      get { return _MomentFactorC; }
      set
      {
        if ((double)value <= 0 || (double)value > 1)
          return;
        _MomentFactorC = value;
        OnPropertyChanged("MomentFactorC");
      }
    }

    public bool CheckRedistributionFactor
    {
      get { return _CheckRedistributionFactor; }
      set
      {
        _CheckRedistributionFactor = value;
        OnPropertyChanged("CheckRedistributionFactor");
      }
    }

    public DataCell LongTermParticipation
    {
      get { return _LongTermParticipation; }
      set
      {
        _LongTermParticipation = value;
        OnPropertyChanged("LongTermParticipation");
      }
    }

    public bool UseCrackRestriction
    {
      get { return _UseCrackRestriction; }
      set
      {
        _UseCrackRestriction = value;
        OnPropertyChanged("UseCrackRestriction");
      }
    }

    public bool IncludeMinimumReinforcement
    {
      get { return _IncludeMinimumReinforcement; }
      set
      {
        _IncludeMinimumReinforcement = value;
        OnPropertyChanged("IncludeMinimumReinforcement");
      }
    }

    public bool ShiftMomentCurve
    {
      get { return _ShiftMomentCurve; }
      set
      {
        _ShiftMomentCurve = value;
        OnPropertyChanged("ShiftMomentCurve");
      }
    }

    public ReinforcementSectionList SectionList
    {
      get { return _SectionList; }
      set
      {
        // Detaching from the old list first stops it from holding the shared selectors and raising
        // changes on this object after it is replaced.
        if (_SectionList != null)
        {
          _SectionList.Selectors.Remove(_BMListSelector);
          _SectionList.Selectors.Remove(_BMTableSelector);
          _SectionList.Selectors.Remove(_VFListSelector);
          _SectionList.Selectors.Remove(_RDListSelector);
          _SectionList.ListChanged -= SectionListListChanged;
        }
        _SectionList = value;
        // A null list is accepted; the selectors are then attached to no list, and RodThickness
        // reads 0 and ignores writes.
        if (_SectionList != null)
        {
          _SectionList.Selectors.Add(_BMListSelector);
          _SectionList.Selectors.Add(_BMTableSelector);
          _SectionList.Selectors.Add(_VFListSelector);
          _SectionList.Selectors.Add(_RDListSelector);
          _SectionList.ListChanged += SectionListListChanged;
        }
        OnPropertyChanged("SectionList");
      }
    }

    private void SectionListListChanged(object o, EventArgs e)
    {
      // An empty property name reports a change without naming a single property, because an edit
      // inside the list may affect several values.
      OnPropertyChanged("");
    }

    /// <summary>
    /// Not serialised itself, because the thickness is stored in each section's rods and is saved
    /// with the list.
    /// </summary>
    [XmlIgnore]
    public double RodThickness
    {
      get
      {
        if (SectionList == null || SectionList.Items.Count == 0)
          return 0;
        // Only the first section is read; this matches the others after a write through this
        // property, but not after sections are edited directly.
        return SectionList.Items[0].Area.Rods.RodThickness;
      }
      set
      {
        // With no sections the value is dropped and no notification is raised.
        if (SectionList == null || SectionList.Items.Count == 0)
          return;
        foreach (ReinforcementSection reinforcementSection in SectionList.Items)
          reinforcementSection.Area.Rods.RodThickness = value;
        OnPropertyChanged("RodThickness");
      }
    }

    public ReinforcementSectionSelector BMListSelector
    {
      get { return _BMListSelector; }
    }

    public ReinforcementSectionFilteredSelector BMTableSelector
    {
      get { return _BMTableSelector; }
    }

    public ReinforcementSectionSelector VFListSelector
    {
      get { return _VFListSelector; }
    }

    public ReinforcementSectionSelector RDListSelector
    {
      get { return _RDListSelector; }
    }

    #endregion

    #region Events

    private void _BMTableSelector_SelectionChanged(object sender, SelectionChangedEventArgs<ReinforcementSection> e)
    {
      // Only the index is carried over, so the list selector points at the same position the table
      // selector reports as its new index.
      _BMListSelector.Index = e.NewIndex;
    }

    #endregion
  }
}
