/*
 * Holds the editing state for a multispan beam. It wraps the loads, cases, spans and supports of a
 * BeamDesignData in ListCollectionView objects for binding, tracks the selected load, case and
 * span both by index and by row, and keeps the input values for a new load. Assigning
 * BeamDesignData stores the data, rebuilds the four views with the load filter reapplied, and
 * picks the first span and case when no index is selected. RefreshLoadsVisibility sets each load's
 * IsVisible flag, and FilterLoadsByCase reads that flag whenever the Loads view refreshes. The
 * Static and Reinforcement parts are rebuilt from their own data objects and are passed on by
 * UnitUpDate.
 */
namespace EC2.Data.MultispanBeam {
    using EC2.Data.Core;
    using BraveRex.Data;
    using EC2.Data.MultispanBeam.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    
    public class BeamViewModel : BaseData, IUnitUpDate {
        private BeamReinforcementViewModel _Reinforcement;
        
        private BeamStaticViewModel _Static;
        
        private BeamParametersViewModel _Parameters;
        
        private ListCollectionView _Loads;
        
        private ListCollectionView _Cases;
        
        private ListCollectionView _Spans;
        
        private ListCollectionView _Supports;
        
        /// <summary>
        /// Ids of the cases whose loads RefreshLoadsVisibility marks visible. The property exposes
        /// only a getter, so callers change the set's contents rather than replace it.
        /// </summary>
        private HashSet<int> _selectedCasesId;
        
        private BeamDesignData _BeamDesignData;
        
        private EC2.Data.Core.MultispanBeamDesignType _DesignType;
        
        /// <summary>
        /// An index of -1 means nothing is selected. The constructor starts all three indices at
        /// -1, and TransferInputDataToViewModel tests for that value before picking a first span or
        /// case.
        /// </summary>
        private int _SelectedLoadIndex;
        
        private EC2.Data.MultispanBeam.Database.Rows.LoadRow _SelectedLoadRow;
        
        private int _SelectedCaseIndex;
        
        private EC2.Data.MultispanBeam.Database.Rows.CaseRow _SelectedCaseRow;
        
        private int _SelectedSpanIndex;
        
        private EC2.Data.MultispanBeam.Database.Rows.BarRow _SelectedSpanRow;
        
        /// <summary>
        /// When true, the Loads view gets FilterLoadsByCase as its filter, both when the view is
        /// replaced and when this flag is switched on.
        /// </summary>
        private bool _IsFilteringLoadsBySelectedLoadCase;

        private bool _AreColorizedCases;

        private int _NumberOfSpans;
        
        private double _DefaultSpanLength;
        
        private double _DefaultSupportWidth;
        
        private EC2.Data.MultispanBeam.Database.Rows.LoadType _SelectedLoadType;
        
        private bool _AddCopyToAll;
        
        private bool _AddCopyToSelected;
        
        /// <summary>
        /// Magnitudes for the next load to add. Each setter keeps them in its own range and ignores
        /// NaN. The constructor starts them at 30000, 20000, 35000 and 15000, while A1 and A2 stay
        /// at zero.
        /// </summary>
        private double _P;
        
        private double _Q;
        
        private double _Q2;
        
        private double _M;
        
        private double _A1;
        
        private double _A2;
        
        /// <summary>
        /// XmlSerializer skips the views, sub view models and data objects marked like this one.
        /// Only the plain settings without the attribute, such as DesignType, the indices and the
        /// magnitudes, are written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BeamReinforcementViewModel Reinforcement {
            get {
                return this._Reinforcement;
            }
            protected set {
                this._Reinforcement = value;
                this.OnPropertyChanged("Reinforcement");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BeamStaticViewModel Static {
            get {
                return this._Static;
            }
            protected set {
                this._Static = value;
                this.OnPropertyChanged("Static");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BeamParametersViewModel Parameters {
            get {
                return this._Parameters;
            }
            protected set {
                this._Parameters = value;
                this.OnPropertyChanged("Parameters");
            }
        }
        
        /// <summary>
        /// The data of the bundle; setting one rebuilds the view model part that shows it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BeamDesignData BeamDesignData {
            get {
                return this._BeamDesignData;
            }
            set {
                // The setter stores nothing itself. It goes through the BeamDesignData overload of
                // LoadDataChange, which also rebuilds the collection views.
                this.LoadDataChange(value);
            }
        }
        
        /// <summary>
        /// The write-only data properties choose the LoadDataChange overload by the static type of
        /// the value, so each one replaces only its own sub view model.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BeamParametersData BeamParametersData {
            set {
                this.LoadDataChange(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BeamStaticData BeamStaticData {
            set {
                this.LoadDataChange(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BeamReinforcementData BeamReinforcementData {
            set {
                this.LoadDataChange(value);
            }
        }
        
        /// <summary>
        /// Builds a fresh reinforcement view model. Only if its section list has no sort yet does
        /// this sort the list by EditIndex ascending, so a sort already set up by
        /// BeamReinforcementViewModel is left as it is.
        /// </summary>
        internal void LoadDataChange(BeamReinforcementData newData) {
            this.Reinforcement = new BeamReinforcementViewModel(newData);
            if ((this.Reinforcement.SectionList.SortDescriptions.Count != 0)) {
                return;
            }
            this.Reinforcement.SectionList.SortDescriptions.Clear();
            this.Reinforcement.SectionList.SortDescriptions.Add(new System.ComponentModel.SortDescription("EditIndex", System.ComponentModel.ListSortDirection.Ascending));
            this.Reinforcement.SectionList.Refresh();
        }
        
        internal void LoadDataChange(BeamStaticData newData) {
            this.Static = new BeamStaticViewModel(newData);
        }
        
        internal void LoadDataChange(BeamDesignData newData) {
            this.BeamDesignDataChange(newData);
        }
        
        /// <summary>
        /// Assigns the field directly, so unlike the Static and Reinforcement overloads, this one
        /// raises no Parameters change.
        /// </summary>
        internal void LoadDataChange(BeamParametersData newData) {
            this._Parameters = new BeamParametersViewModel(newData);
        }
        
        public BeamViewModel() : 
                this(true) {
        }
        
        /// <summary>
        /// Sets the selection indices to -1, one span, a default span length of 1 and a support
        /// width of 0.5, and concentrated force as the load type.
        /// </summary>
        public BeamViewModel(bool create) {
            this._selectedCasesId = new HashSet<int>();
            this._SelectedLoadIndex = -1;
            this._SelectedCaseIndex = -1;
            this._SelectedSpanIndex = -1;
            this._NumberOfSpans = 1;
            this._DefaultSpanLength = 1D;
            this._DefaultSupportWidth = 0.5D;
            this._SelectedLoadType = EC2.Data.MultispanBeam.Database.Rows.LoadType.ConcentratedForce;
            this._P = 30000D;
            this._Q = 20000D;
            this._Q2 = 35000D;
            this._M = 15000D;
            // _BeamDesignData is still null at this point, so this call builds no views. The views
            // appear once BeamDesignData is assigned.
            this.TransferInputDataToViewModel();
            // The field starts false, so this setter passes its equality check and records true.
            // Loads is still null here, so the filter is attached later by the Loads setter.
            this.IsFilteringLoadsBySelectedLoadCase = true;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ListCollectionView Loads {
            get {
                return this._Loads;
            }
            // Each new view starts without the filter. Attaching it here keeps the flag and the
            // view in step every time TransferInputDataToViewModel swaps the views.
            set {
                this._Loads = value;
                if (this._IsFilteringLoadsBySelectedLoadCase) {
                    this._Loads.Filter = new System.Predicate<object>(this.FilterLoadsByCase);
                }
                this.OnPropertyChanged("Loads");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ListCollectionView Cases {
            get {
                return this._Cases;
            }
            set {
                this._Cases = value;
                this.OnPropertyChanged("Cases");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ListCollectionView Spans {
            get {
                return this._Spans;
            }
            set {
                this._Spans = value;
                this.OnPropertyChanged("Spans");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ListCollectionView Supports {
            get {
                return this._Supports;
            }
            set {
                this._Supports = value;
                this.OnPropertyChanged("Supports");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public HashSet<int> SelectedCasesId {
            get {
                return this._selectedCasesId;
            }
        }
        
        /// <summary>
        /// Recomputes IsVisible on every load and then refreshes the view. With the filter on, this
        /// decides which rows the Loads view lists. Nothing happens while Loads is null.
        /// </summary>
        public void RefreshLoadsVisibility() {
            if ((this.Loads != null)) {
                if ((this.DesignType == EC2.Data.Core.MultispanBeamDesignType.Loads)) {
                    // In Loads design mode, a load is visible only when its CaseId is in
                    // SelectedCasesId. For example, with SelectedCasesId holding {2}, loads of
                    // case 2 show and loads of case 3 hide. Every load is also deselected.
                    foreach (var load in this._BeamDesignData.Loads) {
                        load.IsVisible = this.SelectedCasesId.Contains(load.CaseId);
                        load.IsSelected = false;
                    }
                }
                else {
                    // In any other design type, every load is hidden, and IsSelected is left
                    // untouched.
                    foreach (var load in this._BeamDesignData.Loads) {
                        load.IsVisible = false;
                    }
                }
                // Refresh makes the view run FilterLoadsByCase again against the new flags.
                this.Loads.Refresh();
            }
        }
        
        internal void BeamDesignDataChange(BeamDesignData beamDesignData) {
            this._BeamDesignData = beamDesignData;
            this.TransferInputDataToViewModel();
        }
        
        /// <summary>
        /// Replaces all four views from the current data, going through the property setters so
        /// that bindings are notified and Loads gets its filter. Nothing happens while no data is
        /// set.
        /// </summary>
        protected void TransferInputDataToViewModel() {
            if ((this._BeamDesignData != null)) {
                // Each view wraps the data's own list, so edits through a view change the
                // BeamDesignData lists themselves.
                this.Loads = new ListCollectionView(this._BeamDesignData.Loads);
                this.Cases = new ListCollectionView(this._BeamDesignData.Cases);
                this.Spans = new ListCollectionView(this._BeamDesignData.Spans);
                this.Supports = new ListCollectionView(this._BeamDesignData.Supports);
                if ((this._BeamDesignData.Spans.Count > 0)) {
                    // Picks the first span or case by id only while the matching index is -1. An
                    // index set earlier by a bound list keeps the earlier choice. An empty list
                    // leaves the selection unchanged.
                    if ((this.SelectedSpanIndex == -1)) {
                        this.SelectedSpanId = System.Linq.Enumerable.First(this._BeamDesignData.Spans).Id;
                    }
                }
                if ((this._BeamDesignData.Cases.Count > 0)) {
                    if ((this.SelectedCaseIndex == -1)) {
                        this.SelectedCaseId = System.Linq.Enumerable.First(this._BeamDesignData.Cases).Id;
                    }
                }
            }
        }
        
        public EC2.Data.Core.MultispanBeamDesignType DesignType {
            get {
                return this._DesignType;
            }
            set {
                if ((this._DesignType != value)) {
                    this._DesignType = value;
                    this.OnPropertyChanged("DesignType");
                }
            }
        }
        
        /// <summary>
        /// Derived from the selections and the copy options. With no case selected (-1) it is
        /// false. With a case selected, it is true when a span is selected or AddCopyToAll is on.
        /// For example, case index 0, span index -1 and AddCopyToAll true give true.
        /// AddCopyToSelected alone does not enable it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsAddLoadButtonEnabled {
            get {
                if ((this.SelectedCaseIndex <= -1)) {
                    return false;
                }
                if ((this.SelectedSpanIndex > -1)) {
                    return true;
                }
                if (this.AddCopyToAll) {
                    return true;
                }
                return false;
            }
        }
        
        public int SelectedLoadIndex {
            get {
                return this._SelectedLoadIndex;
            }
            set {
                if ((this._SelectedLoadIndex != value)) {
                    this._SelectedLoadIndex = value;
                    this.OnPropertyChanged("SelectedLoadIndex");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public EC2.Data.MultispanBeam.Database.Rows.LoadRow SelectedLoadRow {
            get {
                return this._SelectedLoadRow;
            }
            set {
                // Compares by reference, so the same row assigned again raises no change.
                if ((this._SelectedLoadRow != value)) {
                    this._SelectedLoadRow = value;
                    this.OnPropertyChanged("SelectedLoadRow");
                    this.OnPropertyChanged("SelectedLoadId");
                }
            }
        }
        
        /// <summary>
        /// Reads through the selected row, giving -1 when no row is selected. The setter resolves
        /// the id back to a row.
        /// </summary>
        public int SelectedLoadId {
            get {
                if ((this._SelectedLoadRow != null)) {
                    return this.SelectedLoadRow.Id;
                }
                return -1;
            }
            set {
                // An id equal to the current row's id is a no-op. Otherwise the row comes from the
                // Select method of the data's load list. Without data, the assignment is dropped.
                if ((this._SelectedLoadRow != null)) {
                    if ((this.SelectedLoadRow.Id == value)) {
                        return;
                    }
                }
                if ((this._BeamDesignData != null)) {
                    this.SelectedLoadRow = this._BeamDesignData.Loads.Select(value);
                }
            }
        }
        
        public int SelectedCaseIndex {
            get {
                return this._SelectedCaseIndex;
            }
            set {
                if ((this._SelectedCaseIndex != value)) {
                    this._SelectedCaseIndex = value;
                    this.OnPropertyChanged("SelectedCaseIndex");
                    // IsAddLoadButtonEnabled depends on this index, so bound controls re-read it
                    // here.
                    this.OnPropertyChanged("IsAddLoadButtonEnabled");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public EC2.Data.MultispanBeam.Database.Rows.CaseRow SelectedCaseRow {
            get {
                return this._SelectedCaseRow;
            }
            set {
                if ((this._SelectedCaseRow != value)) {
                    this._SelectedCaseRow = value;
                    this.OnPropertyChanged("SelectedCaseRow");
                    this.OnPropertyChanged("SelectedCaseId");
                }
            }
        }
        
        public int SelectedCaseId {
            get {
                if ((this._SelectedCaseRow != null)) {
                    return this.SelectedCaseRow.Id;
                }
                return -1;
            }
            set {
                if ((this._SelectedCaseRow != null)) {
                    if ((this._SelectedCaseRow.Id == value)) {
                        return;
                    }
                }
                if ((this._BeamDesignData != null)) {
                    // Resolves the case row through the data's case list, the same way
                    // SelectedLoadId does for loads.
                    this.SelectedCaseRow = this._BeamDesignData.Cases.Select(value);
                }
            }
        }
        
        public int SelectedSpanIndex {
            get {
                return this._SelectedSpanIndex;
            }
            set {
                if ((this._SelectedSpanIndex != value)) {
                    this._SelectedSpanIndex = value;
                    this.OnPropertyChanged("SelectedSpanIndex");
                    // Span selection also feeds IsAddLoadButtonEnabled.
                    this.OnPropertyChanged("IsAddLoadButtonEnabled");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public EC2.Data.MultispanBeam.Database.Rows.BarRow SelectedSpanRow {
            get {
                return this._SelectedSpanRow;
            }
            set {
                if ((this._SelectedSpanRow != value)) {
                    this._SelectedSpanRow = value;
                    this.OnPropertyChanged("SelectedSpanRow");
                    this.OnPropertyChanged("SelectedSpanId");
                }
            }
        }
        
        public int SelectedSpanId {
            get {
                if ((this._SelectedSpanRow != null)) {
                    return this.SelectedSpanRow.Id;
                }
                return -1;
            }
            set {
                if ((this._SelectedSpanRow != null)) {
                    if ((this.SelectedSpanRow.Id == value)) {
                        return;
                    }
                }
                if ((this._BeamDesignData != null)) {
                    // Resolves the span row through the data's span list, the same way
                    // SelectedLoadId does for loads.
                    this.SelectedSpanRow = this._BeamDesignData.Spans.Select(value);
                }
            }
        }
        
        /// <summary>
        /// Switching the flag attaches or removes the filter on the current Loads view. Removing it
        /// lists every load regardless of IsVisible.
        /// </summary>
        public bool IsFilteringLoadsBySelectedLoadCase {
            get {
                return this._IsFilteringLoadsBySelectedLoadCase;
            }
            set {
                if ((this._IsFilteringLoadsBySelectedLoadCase == value)) {
                    return;
                }
                this._IsFilteringLoadsBySelectedLoadCase = value;
                if ((this.Loads != null)) {
                    if ((this._IsFilteringLoadsBySelectedLoadCase == true)) {
                        this.Loads.Filter = new System.Predicate<object>(this.FilterLoadsByCase);
                    }
                    else {
                        this.Loads.Filter = null;
                    }
                }
                this.OnPropertyChanged("IsFilteringLoadsBySelectedLoadCase");
            }
        }

        public bool AreColorizedCases {
            get {
                return this._AreColorizedCases;
            }
            set {
                if (this._AreColorizedCases == value) { return; }
                this._AreColorizedCases = value;
                this.OnPropertyChanged("AreColorizedCases");
            }
        }
        
        /// <summary>
        /// Predicate for the Loads view. A load stays listed only while its IsVisible flag is set,
        /// so the list depends on whoever set those flags, such as RefreshLoadsVisibility.
        /// </summary>
        public bool FilterLoadsByCase(object oLoad) {
            var load = oLoad as EC2.Data.MultispanBeam.Database.Rows.LoadRow;
            return load.IsVisible;
        }
        
        public int NumberOfSpans {
            get {
                return this._NumberOfSpans;
            }
            set {
                if ((this._NumberOfSpans != value)) {
                    this._NumberOfSpans = value;
                }
                // The change is raised even when the value is unchanged, so bindings always
                // re-read it after an assignment.
                this.OnPropertyChanged("NumberOfSpans");
            }
        }
        
        public double DefaultSpanLength {
            get {
                return this._DefaultSpanLength;
            }
            set {
                // A NaN input keeps the old value, yet the change is still raised, so a bound
                // field shows the kept value again. DefaultSupportWidth works the same way.
                if (!(double.IsNaN(value) || this._DefaultSpanLength == value)) {
                    this._DefaultSpanLength = value;
                }
                this.OnPropertyChanged("DefaultSpanLength");
            }
        }
        
        public double DefaultSupportWidth {
            get {
                return this._DefaultSupportWidth;
            }
            set {
                if (!(double.IsNaN(value) || this._DefaultSupportWidth == value)) {
                    this._DefaultSupportWidth = value;
                }
                this.OnPropertyChanged("DefaultSupportWidth");
            }
        }
        
        public EC2.Data.MultispanBeam.Database.Rows.LoadType SelectedLoadType {
            get {
                return this._SelectedLoadType;
            }
            set {
                if ((this._SelectedLoadType != value)) {
                    this._SelectedLoadType = value;
                    this.OnPropertyChanged("SelectedLoadType");
                }
            }
        }
        
        public bool AddCopyToAll {
            get {
                return this._AddCopyToAll;
            }
            set {
                // The two copy options exclude each other. Turning this one on sets
                // AddCopyToSelected to false, and that setter does not call back here, because it
                // only acts when set to true.
                this._AddCopyToAll = value;
                if ((this.AddCopyToAll == true)) {
                    this.AddCopyToSelected = false;
                }
                this.OnPropertyChanged("AddCopyToAll");
                this.OnPropertyChanged("IsAddLoadButtonEnabled");
            }
        }
        
        public bool AddCopyToSelected {
            get {
                return this._AddCopyToSelected;
            }
            set {
                this._AddCopyToSelected = value;
                // Turning this on clears AddCopyToAll. That setter then sees its own value false
                // and stops, so the calls end after one step.
                if ((this.AddCopyToSelected != false)) {
                    this.AddCopyToAll = false;
                }
                this.OnPropertyChanged("AddCopyToSelected");
                this.OnPropertyChanged("IsAddLoadButtonEnabled");
            }
        }
        
        public double P {
            get {
                return this._P;
            }
            set {
                if (!double.IsNaN(value)) {
                    if ((this._P != value)) {
                        // P accepts only strictly positive values. Zero, negative or NaN input
                        // keeps the old value, but the change is still raised so the display
                        // reverts.
                        if ((value > 0d)) {
                            this._P = value;
                        }
                    }
                }
                this.OnPropertyChanged("P");
            }
        }
        
        public double Q {
            get {
                return this._Q;
            }
            set {
                if (!(double.IsNaN(value) || this._Q == value)) {
                    // Q may be zero only while Q2 is non-zero, and negatives are rejected. For
                    // example, from Q=20000 and Q2=35000, setting Q=0 is kept, but then setting
                    // Q2=0 is refused because Q is already zero.
                    if ((value > 0d) || (value >= 0d && this._Q2 != 0d)) {
                        this._Q = value;
                    }
                }
                this.OnPropertyChanged("Q");
            }
        }
        
        public double Q2 {
            get {
                return this._Q2;
            }
            set {
                if (!(double.IsNaN(value) || this._Q2 == value)) {
                    // Mirror of the Q rule: the two intensities cannot both be zero.
                    if ((value > 0d) || (value >= 0d && this._Q != 0d)) {
                        this._Q2 = value;
                    }
                }
                this.OnPropertyChanged("Q2");
            }
        }
        
        public double M {
            get {
                return this._M;
            }
            set {
                if (!(double.IsNaN(value) || this._M == value)) {
                    // M accepts any non-zero value, negative ones included. Zero and NaN leave it
                    // unchanged.
                    if ((value != 0)) {
                        this._M = value;
                    }
                }
                this.OnPropertyChanged("M");
            }
        }
        
        public double A1 {
            get {
                return this._A1;
            }
            set {
                if (!double.IsNaN(value)) {
                    if ((this._A1 != value)) {
                        // A1 accepts zero and positive values. Negative input is ignored, with the
                        // change still raised.
                        if ((value >= 0d)) {
                            this._A1 = value;
                        }
                    }
                }
                this.OnPropertyChanged("A1");
            }
        }
        
        public double A2 {
            get {
                return this._A2;
            }
            set {
                // A2 accepts any value except NaN, with no range check.
                if (!(double.IsNaN(value) || this._A2 == value)) {
                    this._A2 = value;
                }
                this.OnPropertyChanged("A2");
            }
        }

        /// <summary>
        /// Raises P, Q, Q2 and M again so their bindings re-read them after a unit change, then
        /// passes the call on to the Static and Reinforcement view models when they exist.
        /// </summary>
        public void UnitUpDate() {
            this.OnPropertyChanged("P");
            this.OnPropertyChanged("Q");
            this.OnPropertyChanged("Q2");
            this.OnPropertyChanged("M");
            if ((this.Static != null)) {
                this.Static.UnitUpDate();
            }
            if ((this.Reinforcement != null)) {
                this.Reinforcement.UnitUpDate();
            }
        }

    }
}
