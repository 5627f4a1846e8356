/*
 * Holds the settings of a column bending-moment diagram: two moment factors, a long-term
 * participation cell, several flags and a list of reinforcement sections. Each setter that stores
 * a value raises a property-changed notification whose name carries a "MomentDiagram_" prefix. The
 * constructor seeds the section list with three sections and registers four selectors and a
 * list-changed handler on it, so edits to the list surface as a SectionList change. Assigning a
 * new SectionList moves those selectors and that handler from the old list to the new one. A
 * selection change in the table selector is copied into the list selector's index.
 */
using System;
using System.Collections.Generic;
using BraveRex.Data;
using System.Xml.Serialization;

namespace EC2.Data
{
    public partial class ColumnBendingMomentData : BaseData
    {
        /// <summary>
        /// Hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void InitializeData();

        public ClassVersion<ColumnBendingMomentData> _ColumnBendingMomentData;
        #region Constructors
        public ColumnBendingMomentData()
        {
            _ColumnBendingMomentData = new ClassVersion<ColumnBendingMomentData>();

            _useCharacterSections = true;

            // Both factors start at 1.00, the largest value their setters accept.
            _momentFactorA = new DataCell(1.00);
            _momentFactorC = new DataCell(1.00);
            _checkRedistributionFactor = true;
            _longTermParticipation = new DataCell(1.00);

            _includeMinimumReinforcement = true;

            // The field is assigned directly, bypassing the SectionList setter, so the constructor
            // has to register the selectors and the list handler on the new list itself further
            // down.
            _sectionList = new ColumnReinforcementSectionList();
            BMListSelector = new ColumnReinforcementSectionSelector();
            BMTableSelector = new ColumnReinforcementSectionFilteredSelector();
            VFListSelector = new ColumnReinforcementSectionSelector();
            RDListSelector = new ColumnReinforcementSectionSelector();
            InitializeData();

            // The seeded sections get indexes 0, 1 and 2; the first and last use the CharEnding
            // reason and the middle one uses CharExtremum.
            SectionList.Items.Add(new ColumnReinforcementSection(0, 0.00, ColumnReinforcementSection.Reason.CharEnding));
            SectionList.Items.Add(new ColumnReinforcementSection(1, 1, ColumnReinforcementSection.Reason.CharExtremum));
            SectionList.Items.Add(new ColumnReinforcementSection(2, 6, ColumnReinforcementSection.Reason.CharEnding));

            SectionList.Selectors.Add(BMListSelector);
            SectionList.Selectors.Add(BMTableSelector);
            SectionList.Selectors.Add(VFListSelector);
            SectionList.Selectors.Add(RDListSelector);
            // Without this subscription, adding or removing sections would raise no
            // "MomentDiagram_SectionList" notification on this object.
            SectionList.ListChanged += new EventHandler<EventArgs>(BaseReinforcementList_ListChanged);
            // Links the table selector to the list selector: the handler below copies each new
            // table index into BMListSelector.
            BMTableSelector.SelectionChanged += new EventHandler<SelectionChangedEventArgs<ColumnReinforcementSection>>(BMTableSelector_SelectionChanged);
        }
        #endregion Constructors

        public static uint CurrentVersion { get { return 1; } }

        bool _useCharacterSections;
        public bool UseCharacterSections
        {
            get { return _useCharacterSections; }
            set
            {
                _useCharacterSections = value;
                // Listeners have to match these prefixed strings, because they differ from the
                // property names.
                OnPropertyChanged("MomentDiagram_UseCharacterSections");
            }
        }

        DataCell _momentFactorA;
        public DataCell MomentFactorA
        {
            get { return _momentFactorA; }
            set
            {
                // Values outside the range (0, 1] are dropped without notice: for 1.2 or 0.0 the
                // old cell stays and no notification is raised, while 0.5 or 1.0 is stored.
                if ((double)value > 1.0 || (double)value <= 0.0)
                    return;
                _momentFactorA = value;
                OnPropertyChanged("MomentDiagram_MomentFactorA");
            }
        }
        DataCell _momentFactorC;
        public DataCell MomentFactorC
        {
            get { return _momentFactorC; }
            set
            {
                // Same (0, 1] range check as MomentFactorA, with the two comparisons in the other
                // order.
                if ((double)value <= 0.0 || (double)value > 1.0)
                    return;
                _momentFactorC = value;
                OnPropertyChanged("MomentDiagram_MomentFactorC");
            }
        }

        bool _checkRedistributionFactor;
        public bool CheckRedistributionFactor
        {
            get { return _checkRedistributionFactor; }
            set
            {
                _checkRedistributionFactor = value;
                OnPropertyChanged("MomentDiagram_CheckRedistributionFactor");
            }
        }

        DataCell _longTermParticipation;
        public DataCell LongTermParticipation
        {
            get
            {
                return _longTermParticipation;
            }
            set
            {
                // No range check here, unlike the two moment factors; any cell is stored and
                // announced.
                _longTermParticipation = value;
                OnPropertyChanged("MomentDiagram_LongTermParticipation");
            }
        }

        /// <summary>
        /// The constructor does not set this flag, UseCrackRestriction or ShiftMomentCurve, so all
        /// three start as false.
        /// </summary>
        bool _geometricalImperfection;
        public bool GeometricalImperfection
        {
            get { return _geometricalImperfection; }
            set
            {
                _geometricalImperfection = value;
                OnPropertyChanged("MomentDiagram_GeometricalImperfection");
            }
        }

        bool _useCrackRestriction;
        public bool UseCrackRestriction
        {
            get { return _useCrackRestriction; }
            set
            {
                _useCrackRestriction = value;
                OnPropertyChanged("MomentDiagram_UseCrackRestriction");
            }
        }

        bool _includeMinimumReinforcement;
        public bool IncludeMinimumReinforcement
        {
            get { return _includeMinimumReinforcement; }
            set
            {
                _includeMinimumReinforcement = value;
                OnPropertyChanged("MomentDiagram_IncludeMinimumReinforcement");
            }
        }

        bool _shiftMomentCurve;
        public bool ShiftMomentCurve
        {
            get { return _shiftMomentCurve; }
            set
            {
                _shiftMomentCurve = value;
                OnPropertyChanged("MomentDiagram_ShiftMomentCurve");
            }
        }


        ColumnReinforcementSectionList _sectionList;
        public ColumnReinforcementSectionList SectionList
        {
            get { return _sectionList; }
            set
            {
                // Detaches the selectors and the handler from the old list first, so that list
                // stops notifying this object; a null old or new list skips the matching step.
                if (_sectionList != null)
                {
                    _sectionList.Selectors.Remove(BMListSelector);
                    _sectionList.Selectors.Remove(BMTableSelector);
                    _sectionList.Selectors.Remove(VFListSelector);
                    _sectionList.Selectors.Remove(RDListSelector);
                    // Removing a freshly created delegate works because delegates compare equal
                    // when their target and method match.
                    _sectionList.ListChanged -= new EventHandler<EventArgs>(BaseReinforcementList_ListChanged);
                }
                _sectionList = value;
                if (_sectionList != null)
                {
                    _sectionList.Selectors.Add(BMListSelector);
                    _sectionList.Selectors.Add(BMTableSelector);
                    _sectionList.Selectors.Add(VFListSelector);
                    _sectionList.Selectors.Add(RDListSelector);
                    _sectionList.ListChanged += new EventHandler<EventArgs>(BaseReinforcementList_ListChanged);
                }
                // Raised on every assignment, including null.
                OnPropertyChanged("MomentDiagram_SectionList");
            }
        }
        /// <summary>
        /// Created once in the constructor; the private setters keep the same selector objects, and
        /// the SectionList setter moves them from list to list.
        /// </summary>
        public ColumnReinforcementSectionSelector BMListSelector
        {
            get;
            private set;
        }
        public ColumnReinforcementSectionFilteredSelector BMTableSelector
        {
            get;
            private set;
        }
        public ColumnReinforcementSectionSelector VFListSelector { get; private set; }
        public ColumnReinforcementSectionSelector RDListSelector { get; private set; }
        /// <summary>
        /// Not serialized, because the value is stored inside each section's rods rather than on
        /// this object.
        /// </summary>
        [XmlIgnore]
        public double RodThickness
        {
            get
            {
                // Reads only the first section and returns 0 when there is no list or the list is
                // empty.
                if (SectionList == null || SectionList.Items.Count == 0)
                    return 0;
                return SectionList.Items[0].Area.Rods.RodThickness;
            }
            set
            {
                if (SectionList == null)
                    return;
                if (SectionList.Items.Count == 0)
                    return;
                // Writes the value to every section so they all share one thickness; a null or
                // empty list returns early, with no write and no notification.
                foreach (ColumnReinforcementSection item in SectionList.Items)
                {
                    item.Area.Rods.RodThickness = value;
                }
                OnPropertyChanged("MomentDiagram_RodsValid");
            }
        }

        void BaseReinforcementList_ListChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("MomentDiagram_SectionList");
        }

        void BMTableSelector_SelectionChanged(object sender, SelectionChangedEventArgs<ColumnReinforcementSection> e)
        {
            // Copies NewIndex so the list selector follows the row chosen in the table.
            BMListSelector.Index = e.NewIndex;
        }
    }
}
