/*
 * Wraps the rod, section and zone lists of a BeamReinforcementData in WPF collection views for a
 * reinforcement control, sorting each view ascending by the items' Index property. The constructor
 * also selects an initial section and copies the extreme stirrup position, and all of this happens
 * on construction. Every property setter raises a change notification so bindings refresh, and
 * XmlIgnore keeps all of this view state out of XML serialization. UnitUpDate forwards a unit
 * change to the items of the section and zone views.
 */
namespace EC2.Data.MultispanBeam.ViewModel
{
    using BraveRex.Data;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using System.Xml.Serialization;

    /// <summary>
    /// ViewModel ładowany do kontrolki <see cref="BraveRex.Controls.MultiReinforcementControl"/> jako <see cref="Control.DataContext"/>
    /// </summary>
    public class BeamReinforcementViewModel : BaseData, IUnitUpDate
    {
        /// <summary>
        /// Backing view over the data's rod list; the view filters and sorts without changing the
        /// list it wraps.
        /// </summary>
        private ListCollectionView rodList;

        /// <summary>
        /// Widok CollectionView na liście prętów w di
        /// </summary>
        [XmlIgnore]
        public ListCollectionView RodList
        {
            get { return this.rodList; }
            set
            {
                this.rodList = value;
                this.OnPropertyChanged("RodList");
            }
        }

        private ListCollectionView sectionList;

        /// <summary>
        /// Widok CollectionView na liście rodzajów prętów
        /// </summary>
        [XmlIgnore]
        public ListCollectionView SectionList
        {
            get { return this.sectionList; }

            set { this.sectionList = value; this.OnPropertyChanged("SectionList"); }
        }

        private ListCollectionView zoneList;

        /// <summary>
        /// Widok CollectionView na liście grup prętów
        /// </summary>
        [XmlIgnore]
        public ListCollectionView ZoneList
        {
            get { return this.zoneList; }
            set { this.zoneList = value; this.OnPropertyChanged("ZoneList"); }
        }

        /// <summary>
        /// Default used only until the constructor copies the value from the data object.
        /// </summary>
        private double extremeStirrupsPosition = 0.05;

        /// <summary>
        /// Promień strzemion skrajnych jako ułamek wysokości przekroju betonu
        /// </summary>
        [XmlIgnore]
        public double ExtremeStirrupsPosition
        {
            get { return this.extremeStirrupsPosition; }
            set { this.extremeStirrupsPosition = value; this.OnPropertyChanged("ExtremeStirrupsPosition"); }
        }

        /// <summary>
        /// -1 means no rod is selected; the constructor leaves it at that value.
        /// </summary>
        private int selectedRodIndex = -1;

        /// <summary>
        /// Bieżąco zaznaczony pręt w widoku prętów w danych kntrolki
        /// </summary>
        [XmlIgnore]
        public int SelectedRodIndex
        {
            get
            {
                return this.selectedRodIndex;
            }

            set
            {
                this.selectedRodIndex = value;
                this.OnPropertyChanged("SelectedRodIndex");
            }
        }

        /// <summary>
        /// Stays null when the data has no sections.
        /// </summary>
        private ReinforcementSection selectedSection;

        /// <summary>
        /// Bieżąco wybrany rodzaj przekroju zbrojenia
        /// </summary>
        [XmlIgnore]
        public ReinforcementSection SelectedSection
        {
            get
            {
                return this.selectedSection;
            }

            set
            {
                this.selectedSection = value;
                this.OnPropertyChanged("SelectedSection");
            }
        }

        /// <summary>
        /// Inicalizuje ViewModel danymi z <see cref="BeamReinforcementData"/>
        /// </summary>
        /// <param name="beamReinforcementData"></param>
        public BeamReinforcementViewModel(BeamReinforcementData beamReinforcementData)
        {
            this.RodList = new ListCollectionView(beamReinforcementData.RodList);
            this.SectionList = new ListCollectionView(beamReinforcementData.SectionList);
            this.ZoneList = new ListCollectionView(beamReinforcementData.ZoneList);

            // Each view is sorted only if it reports CanSort; existing sort descriptions are
            // cleared first so Index is the single sort key.
            if (this.RodList.CanSort == true)
            {
                this.RodList.SortDescriptions.Clear();
                this.RodList.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
            }

            if (this.SectionList.CanSort == true)
            {
                this.SectionList.SortDescriptions.Clear();
                this.SectionList.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
            }

            // Refreshes the section view so its sorted order is in place before its count is read
            // below.
            this.SectionList.Refresh();

            if (this.ZoneList.CanSort == true)
            {
                this.ZoneList.SortDescriptions.Clear();
                this.ZoneList.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
            }

            if (this.SectionList.Count > 0)
            {
                // Takes the first item of the underlying list in its stored order, which may
                // differ from the first item of the view sorted by Index.
                this.SelectedSection = beamReinforcementData.SectionList.First();
            }

            // Goes through the property setter, so bound controls are notified.
            this.ExtremeStirrupsPosition = beamReinforcementData.ExtremeStirrupsPosition;
        }

        /// <summary>
        /// Wywołuje metodę <see cref="IUnitUpDate.UnitUpDate"/>  dla wszystkich elementów kolecji
        /// </summary>
        public void UnitUpDate()
        {
            // The foreach casts each item to IUnitUpDate, so an item that does not implement it
            // throws InvalidCastException; rods are not updated here.
            foreach (IUnitUpDate item in this.SectionList)
            {
                item.UnitUpDate();
            }

            foreach (IUnitUpDate item in this.ZoneList)
            {
                item.UnitUpDate();
            }
        }
    }
}
