using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using EC2.Calculation;
using EC2.Calculation.Expertise;
using BraveRex.Data;

namespace EC2.Data.Expertise.ViewModel
{
    public class ExpertiseResultsViewModel : BaseData, IUnitUpDate
    {
        /// <summary>
        /// Gets or sets the data
        /// </summary>
        private ExpertiseResultsData data;
        /// <summary>
        /// Variable underlying the SelectedCaseIndex property
        /// </summary>
        private int selectedExpertiseResultsIndex;
        /// <summary>
        /// Variable underlying the RodListULS property
        /// </summary>
        private ListCollectionView rodListULS;
        /// <summary>
        /// Variable underlying the RodListSLSPhaseI property
        /// </summary>
        private ListCollectionView rodListSLSPhaseI;
        /// <summary>
        /// Variable underlying the VertexListSLSPhaseI property
        /// </summary>
        private ListCollectionView vertexListSLSPhaseI;
        /// <summary>
        /// Variable underlying the RodListSLSPhaseII property
        /// </summary>
        private ListCollectionView rodListSLSPhaseII;
        /// <summary>
        /// Variable underlying the SectionCharacteristicsPhaseI property
        /// </summary>
        private SectionCharacteristics sectionCharacteristicsPhaseI;
        /// <summary>
        /// Variable underlying the SectionCharacteristicsPhaseII property
        /// </summary>
        private SectionCharacteristics sectionCharacteristicsPhaseII;
        /// <summary>
        /// Variable underlying the CompressionAreaULS property
        /// </summary>
        private List<List<Point>> compressionAreaInPhase2ULS;
        /// <summary>
        /// Variable underlying the CompressionAreaSLS property
        /// </summary>
        private List<List<Point>> compressionAreaInPhase2SLS;
        /// <summary>
        /// Variable underlying the isULS property
        /// </summary>
        private bool isULS = true;
        /// <summary>
        /// Gets or sets the maximal compression stress in SLIS ph. II
        /// </summary>
        private double maximalCompressionStress;

        /// <summary>
        /// Initializes a new instance of the ExpertiseResultsViewModel class
        /// </summary>
        /// <param name="data">The data for the view model</param>
        public ExpertiseResultsViewModel(ExpertiseResultsData data)
        {
            this.data = data;
            // The ULS display is shown by default, before any result has been selected.
            this.IsULS = true;

            // Selects the first result at once; when the data or its result list is null or empty,
            // this only clears the ULS display.
            this.SelectedCaseIndex = 0;
        }

        /// <summary>
        /// Gets the selected expertise result index 
        /// </summary>
        public int SelectedCaseIndex
        {
            get { return this.selectedExpertiseResultsIndex; }

            set
            {
                // if index is invalid or bigger than number of results, clear the results
                if (value == -1 || data == null || data.ExpertiseResults == null || data.ExpertiseResults.Count <= value)
                {
                    // The SLS views, section characteristics and maximal stress keep their
                    // previous values here, and IsULS is not changed.
                    this.RodListULS = null;
                    this.CompressionAreaULS = null;
                    // The notification is still raised after rejecting the value, so a bound
                    // selector reads back the old index.
                    this.OnPropertyChanged("SelectedCaseIndex");
                    return;
                }

                // The index is stored only after the bounds check, so the getter always returns an
                // index that was valid when it was set.
                this.selectedExpertiseResultsIndex = value;

                // A result of any other type matches neither branch; the index is still stored and
                // the previous results stay on display.
                if (data.ExpertiseResults[value] is ULSCalculationExpertiseResults)
                {
                    ULSCalculationExpertiseResults result1 = data.ExpertiseResults[value] as ULSCalculationExpertiseResults;
                    // Each selection wraps the result's rod list in a new view, so sorting or
                    // filtering applied in the grid does not carry over between cases.
                    this.RodListULS = new ListCollectionView(result1.ResultsForRods);
                    this.CompressionAreaULS = result1.CompressionArea;
                    // IsULS is set after the ULS values, so views that switch on it find the ULS
                    // data already in place.
                    this.IsULS = true;
                }

                // The two type checks are independent; a result that matched both would run both
                // branches and leave IsULS false.
                if (data.ExpertiseResults[value] is SLSCalculationExpertiseResults)
                {
                    SLSCalculationExpertiseResults result2 = data.ExpertiseResults[value] as SLSCalculationExpertiseResults;
                    this.RodListSLSPhaseI = new ListCollectionView(result2.ResultsForRodsInPhaseI);
                    this.VertexListSLSPhaseI = new ListCollectionView(result2.ResultsForVerticesInPhaseI);
                    this.RodListSLSPhaseII = new ListCollectionView(result2.ResultsForRodsInPhaseII);
                    this.CompressionAreaSLS = result2.CompressionAreaInPhaseII;
                    this.SectionCharacteristicsPhaseI = result2.SectionCharacteristicsForPhaseI;
                    this.SectionCharacteristicsPhaseII = result2.SectionCharacteristicsForPhaseII;
                    // This value is the highest concrete stress in phase II of the selected SLS
                    // result.
                    this.MaximalCompressionStress = result2.MaximumStressInConcretePHII;
                    // IsULS is set last, so views that switch on it find all the SLS data already
                    // in place.
                    this.IsULS = false;
                }

                // Raised on every valid selection, including when the same index is selected
                // again.
                this.OnPropertyChanged("SelectedCaseIndex");
            }
        }

        /// <summary>
        /// Gets a collection view over the lists of rods
        /// </summary>
        public ListCollectionView RodListULS
        {
            get
            {
                return this.rodListULS;
            }

            // Only the class or a derived class sets this; the view changes it by selecting a
            // case.
            protected set
            {
                this.rodListULS = value;
                this.OnPropertyChanged("RodListULS");
            }
        }

        /// <summary>
        /// Gets a collection view over the lists of rods for SLS phase I
        /// </summary>
        public ListCollectionView RodListSLSPhaseI
        {
            get { return this.rodListSLSPhaseI; }

            protected set
            {
                this.rodListSLSPhaseI = value;
                this.OnPropertyChanged("RodListSLSPhaseI");
            }
        }

        /// <summary>
        /// Gets a collection view over the values of analyzed vertex coordinates in SLS phase I
        /// </summary>
        public ListCollectionView VertexListSLSPhaseI
        {
            get { return this.vertexListSLSPhaseI; }

            protected set
            {
                this.vertexListSLSPhaseI = value;
                this.OnPropertyChanged("VertexListSLSPhaseI");
            }
        }

        /// <summary>
        /// Gets a collection view over the lists of rods for SLS phase II
        /// </summary>
        public ListCollectionView RodListSLSPhaseII
        {
            get { return this.rodListSLSPhaseII; }

            protected set
            {
                this.rodListSLSPhaseII = value;
                this.OnPropertyChanged("RodListSLSPhaseII");
            }
        }

        /// <summary>
        /// Gets or sets the section characteristics for SLS phase I
        /// </summary>
        public SectionCharacteristics SectionCharacteristicsPhaseI
        {
            get { return this.sectionCharacteristicsPhaseI; }
            set
            {
                this.sectionCharacteristicsPhaseI = value;
                this.OnPropertyChanged("SectionCharacteristicsPhaseI");
            }
        }

        /// <summary>
        /// Gets or sets the section characteristics for SLS phase II
        /// </summary>
        public SectionCharacteristics SectionCharacteristicsPhaseII
        {
            get { return this.sectionCharacteristicsPhaseII; }
            set
            {
                this.sectionCharacteristicsPhaseII = value;
                this.OnPropertyChanged("SectionCharacteristicsPhaseII");
            }
        }

        /// <summary>
        /// Gets or sets the compression area for ULS
        /// </summary>
        public List<List<Point>> CompressionAreaULS
        {
            get
            {
                return this.compressionAreaInPhase2ULS;
            }

            // Each inner list holds one polygon of the compression zone.
            protected set
            {
                this.compressionAreaInPhase2ULS = value;
                this.OnPropertyChanged("CompressionAreaULS");
            }
        }

        /// <summary>
        /// Gets or sets the compression area for SLS phase II
        /// </summary>
        public List<List<Point>> CompressionAreaSLS
        {
            get { return this.compressionAreaInPhase2SLS; }
            protected set
            {
                this.compressionAreaInPhase2SLS = value;
                this.OnPropertyChanged("CompressionAreaSLS");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this is an ULS calculation
        /// </summary>
        public bool IsULS
        {
            get { return this.isULS; }

            set
            {
                this.isULS = value;
                this.OnPropertyChanged("IsULS");
            }
        }

        /// <summary>
        /// Gets or sets maximal compression stress
        /// </summary>
        public double MaximalCompressionStress
        {
            get { return this.maximalCompressionStress; }
            set
            {
                this.maximalCompressionStress = value;
                this.OnPropertyChanged("MaximalCompressionStress");
            }
        }


        /// <summary>
        /// Update units
        /// </summary>
        public void UnitUpDate()
        {
        }
    }
}
