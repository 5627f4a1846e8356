using System;
using System.Xml.Serialization;
using System.Windows;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using BraveRex.Data;
using BraveRex.Common;



namespace EC2.Data
{
    public partial class AllCalcTypeData : BaseData
    {
        /// <summary>
        /// Hook for defaults set by another part of this class; none is, so the call does nothing.
        /// </summary>
        partial void InitializeDefaults(AllCalcTypeData data);

        // Enumerators.
        public enum AnalysisType
        {
            AxialForce = 0,
            Eccentricity
        }

        public ClassVersion<AllCalcTypeData> _AllCalcTypeDataVersion;

        LoadCase currentLoadCase;
        LoadCaseList loadCaseList;
        AreaData area;
        ResultCase currentResult;
        CalculationData.CrackRestrictionParameterType crackRestrictionParameter;
        CalculationData.CrackCalculationStandardType crackCalculationStandard;

        public static uint CurrentVersion
        {
            // The version of the stored format of this class.
            get { return 1; }
        }

        #region Construction.
        public AllCalcTypeData()
        {

            _AllCalcTypeDataVersion = new ClassVersion<AllCalcTypeData>();
            // The processed case starts as a ULS case, identified with 1.
            currentLoadCase = new LoadCase(LoadCaseType.ULS, 1);
            loadCaseList = new LoadCaseList();
            area = new AreaData();
            currentResult = ResultCase.Summary;
            longTermParticipation = new DataCell(1.0);
            verifyCompressionZone = true;
            shear = new ShearData();
            bucklingY = new BucklingData();
            bucklingZ = new BucklingData();
            interactionDiagramForSection = new ObservableDataSource<Point>();
            interactionDiagramPoints = new ObservableDataSource<Point>();
            spacing = new DataCell(0.2);
            dimensionOrSpacingResult = new DataCell(0.0);
            optimizeReinforcement = true;
            capacityEffortInDirection = (DataCell)0.0;
            capacityEffortFrom_5_30_rule = (DataCell)0.0;
            capacityInDirection = (DataCell)0.0;
            showDiagramAutomatically = true;
            rodsNumber = 6;
            // Eccentricity analysis goes together with the eccentricity view being visible below.
            analysisCircularType = AnalysisType.Eccentricity;
            eccentricityVisibility = true;
            // Defaults are applied after the explicit initial values above, so InitializeDefaults
            // may override them.
            InitializeDefaults(this);
            // The shear data and this instance subscribe to static events, which keep them
            // referenced for as long as the subscriptions last.
            BraveRex.Culture.CultureChanging += shear.OnNationalAnnexChanged;
            CalculationData.CrackStandardChanging += OnCrackStandardChenging;
        }
        #endregion Construction

        #region General.
        // This section handles general properties.

        /// <summary>
        /// The case being processed by the calculations.
        /// </summary>
        public LoadCase Case
        {
            get
            {
                return currentLoadCase;
            }
            set
            {
                currentLoadCase = value;
                OnPropertyChanged("Case");
            }
        }

        /// <summary>
        /// Adds the processed case to the list of cases for the given load type.
        /// </summary>
        /// <param name="loadType">The load type.</param>
        /// <returns>The result of the addition.</returns>
        bool AddCurrentCase(LoadsType loadType)
        {
            // Adds the processed case itself, so later edits to currentLoadCase also affect the
            // stored entry.
            return LoadCases.Add(currentLoadCase, loadType, true);
        }

        /// <summary>
        /// The list of elu and els cases.
        /// </summary>
        public LoadCaseList LoadCases
        {
            get
            {
                return loadCaseList;
            }
            set
            {
                loadCaseList = value;
                OnPropertyChanged("LoadCases");
            }
        }

        /// <summary>
        /// The result case to display. Only used to display simulation results. Checking algorithms and computations are always done in the summary.
        /// </summary>
        [XmlIgnore]
        public ResultCase CurrentResult
        {
            get
            {
                return currentResult;
            }
            set
            {
                currentResult = value;
                OnPropertyChanged("CurrentResult");
                // CurrentCase and AreStrainsUseful are computed from the result case, so bound
                // views are notified of them too.
                OnPropertyChanged("CurrentCase");
                OnPropertyChanged("AreStrainsUseful");
            }
        }

        /// <summary>
        /// The current case to be displayed.
        /// </summary>
        public LoadCase CurrentCase
        {
            get
            {
                if (currentResult == ResultCase.Summary)
                    return currentLoadCase;
                // The result case is cast to an index and the first load case critical for that
                // index is shown. When no case is critical, the processed case is shown as a
                // fallback, just as for Summary.
                var resultIndex = (int)currentResult;
                foreach (var loadCase in loadCaseList.Cases.Items)
                {
                    if (loadCase.IsCriticalForAs(resultIndex))
                        return loadCase;
                }
                return currentLoadCase;

            }
        }

        double concreteEquivalent;
        /// <summary>
        /// Equivalence entre acier et béton pour le serviçabilité. 
        /// </summary>
        public double ConcreteEquivalent
        {
            get
            {
                return concreteEquivalent;
            }
            set
            {
                concreteEquivalent = value;
                OnPropertyChanged("ConcreteEquivalent");
            }
        }

        DataCell longTermParticipation;
        /// <summary>
        /// Serviceability, creep coefficient.
        /// </summary>
        public DataCell LongTermParticipation
        {
            get
            {
                return longTermParticipation;
            }
            set
            {
                // The long term participation is clamped to the range 0 to 1, for example 1.4 is
                // stored as 1.0 and -0.2 as 0.0.
                if ((double)value < 0)
                    value = (DataCell)0.0;
                else if ((double)value > 1)
                    value = (DataCell)1.0;

                longTermParticipation = value;
                OnPropertyChanged("LongTermParticipation");
            }
        }

        bool useCrackRestriction;
        /// <summary>
        /// Use the restriction of width and diameter rule.
        /// </summary>
        public bool UseCrackRestriction
        {
            get
            {
                return useCrackRestriction;
            }
            set
            {
                useCrackRestriction = value;
                OnPropertyChanged("UseCrackRestriction");
                // The crack restriction parameter is notified as well, so views that depend on the
                // flag refresh it.
                OnPropertyChanged("CrackRestrictionParameter");
            }
        }

        DataCell spacing;
        /// <summary>
        /// The rods spacing will be calculated between 2 given values.
        /// </summary>
        public DataCell Spacing
        {
            get
            {
                return spacing;
            }
            set
            {
                spacing = value;
                OnPropertyChanged("Spacing");
            }
        }

        double minimalReinforcementArea;
        /// <summary>
        /// The minimal reinforcement area to use to adapt the reinforcement.
        /// </summary>
        public double MinimalReinforcementArea
        {
            get
            {
                return minimalReinforcementArea;
            }
            set
            {
                minimalReinforcementArea = value;
                OnPropertyChanged("MinimalReinforcementArea");
            }
        }

        double maximalReinforcementArea;
        /// <summary>
        /// The maximal reinforcement area to use to adapt the reinforcement.
        /// </summary>
        public double MaximalReinforcementArea
        {
            get
            {
                return maximalReinforcementArea;
            }
            set
            {
                maximalReinforcementArea = value;
                OnPropertyChanged("MaximalReinforcementArea");
            }
        }

        DataCell dimensionOrSpacingResult;
        /// <summary>
        /// The result ratio of the dimension or spacing.
        /// </summary>
        public DataCell DimensionOrSpacingResult
        {
            get
            {
                return dimensionOrSpacingResult;
            }
            set
            {
                dimensionOrSpacingResult = value;
                OnPropertyChanged("DimensionOrSpacingResult");
            }
        }

        public CalculationData.CrackRestrictionParameterType CrackRestrictionParameter
        {
            get => crackRestrictionParameter;
            set
            {
                // An unchanged value raises no notification.
                if (crackRestrictionParameter == value) return;
                crackRestrictionParameter = value;
                OnPropertyChanged("CrackRestrictionParameter");
            }
        }

        bool verifyCompressionZone;
        /// <summary>
        /// If true, check for compression area, must be a compressed area or all reinforcements will be in tension.
        /// </summary>
        public bool VerifyCompressionZone
        {
            get
            {
                return verifyCompressionZone;
            }
            set
            {
                verifyCompressionZone = value;
                OnPropertyChanged("VerifyCompressionZone");
            }
        }

        bool includeMinimumReinforcement;
        /// <summary>
        /// If true, minimum reinforcement, calculated by code will be added to area.
        /// </summary>
        public bool IncludeMinimumReinforcement
        {
            get
            {
                return includeMinimumReinforcement;
            }
            set
            {
                includeMinimumReinforcement = value;
                OnPropertyChanged("IncludeMinimumReinforcement");
            }
        }

        bool useSymmetricalReinforcement;
        /// <summary>
        /// If True, use symétrical.
        /// </summary>
        public bool UseSymmetricalReinforcement
        {
            get
            {
                return useSymmetricalReinforcement;
            }
            set
            {
                useSymmetricalReinforcement = value;
                OnPropertyChanged("UseSymmetricalReinforcement");
            }
        }

        ShearData shear;
        /// <summary>
        /// Value and inclination of the shear force.
        /// </summary>
        public ShearData Shear
        {
            get
            {
                return shear;
            }
            set
            {
                if (shear != null)
                {
                    // The old instance is unsubscribed from culture changes first, so a replaced
                    // ShearData no longer receives national annex notifications and is not kept
                    // alive by the static event.
                    BraveRex.Culture.CultureChanging -= shear.OnNationalAnnexChanged;
                    if (value != null && value.Inclination != null)
                        value.Inclination.AttachTo(shear.Inclination, false);
                }
                shear = value;
                if (shear != null)
                    BraveRex.Culture.CultureChanging += shear.OnNationalAnnexChanged;

                OnPropertyChanged("Shear");
            }
        }

        bool useBuckling;
        /// <summary>
        /// If true, buckling is taken into account.
        /// </summary>
        public bool UseBuckling
        {
            get
            {
                return useBuckling;
            }
            set
            {
                useBuckling = value;
                OnPropertyChanged("UseBuckling");
            }
        }

        BucklingData bucklingY;
        /// <summary>
        ///Buckling calculation  for y axis.
        /// </summary>
        public BucklingData BucklingY
        {
            get
            {
                return bucklingY;
            }
            set
            {
                bucklingY = value;
                OnPropertyChanged("BucklingY");
            }
        }

        BucklingData bucklingZ;
        /// <summary>
        ///Buckling calculation  for z axis.
        /// </summary>
        public BucklingData BucklingZ
        {
            get
            {
                return bucklingZ;
            }
            set
            {
                bucklingZ = value;
                OnPropertyChanged("BucklingZ");
            }
        }

        bool useSLSLoads;
        /// <summary>
        /// If True, use service life situation.
        /// </summary>
        public bool UseSLSLoads
        {
            get
            {
                return useSLSLoads;
            }
            set
            {
                useSLSLoads = value;
                // IsSLSUsed and AreStrainsUseful are derived from this flag, so they are notified
                // as well.
                OnPropertyChanged("UseSLSLoads");
                OnPropertyChanged("IsSLSUsed");
                OnPropertyChanged("AreStrainsUseful");
            }
        }

        /// <summary>
        /// If true, striains are useful for some calculations.
        /// </summary>
        public bool AreStrainsUseful
        {
            get
            {
                // Strains matter when serviceability loads are used or when a result case other
                // than Summary is displayed.
                return useSLSLoads
                       || CurrentResult != ResultCase.Summary
                    ;
            }
        }

        /// <summary>
        /// If True, use service life situation.
        /// </summary>
        public bool IsSLSUsed { get => useSLSLoads; }

        bool optimizeReinforcement;
        /// <summary>
        /// If true, the reinforcement is optimized.
        /// </summary>
        public bool OptimizeReinforcement
        {
            get => optimizeReinforcement;
            // No change notification is raised, so bound views do not refresh when this is set
            // from code.
            set => optimizeReinforcement = value;
        }
        #endregion General.


        #region Load type changing algorithm.
        /// <summary>
        /// This methods is used to change the type of the loads to adapt the verifications to the new load type.
        /// </summary>
        /// <param name="loadType">The new load type.</param>
        public void SetLoadType(LoadsType loadType)
        {

            currentLoadCase.Load.Type = loadType;
            // Every stored case takes the same load type as the processed case, so all checks work
            // on one load type.
            foreach (var loadCase in loadCaseList.Cases.Items)
            {
                loadCase.Load.Type = loadType;
            }
        }
        #endregion Load type changing algorithm.

        #region Crack restriction parameter changing algorithm.
        /// <summary>
        /// This methods is used to change the restriction rule for cracking between 7.3.3 and 7.3.4 given below.
        /// </summary>
        /// <param name="sender">The calculation data holding the new crack calculation standard.</param>
        public void OnCrackStandardChenging(CalculationData sender)
        {
            // Only these load types, including the default value, react to a change of crack
            // standard.
            if (Case.Load.Type == default(LoadsType)
                || Case.Load.Type == LoadsType.SimpleBending
                || Case.Load.Type == LoadsType.AxialForceWithBending
                || Case.Load.Type == LoadsType.AxialForceWithBiaxialBending)
            {
                // A null sender or an unchanged standard leaves the restriction settings
                // untouched.
                if (sender == null)
                    return;
                if (sender.CrackCalculationStandard == crackCalculationStandard)
                    return;
                crackCalculationStandard = sender.CrackCalculationStandard;
                // A new crack standard resets the rule to 7.3.4 and switches the restriction off.
                // The setter of UseCrackRestriction already raises both notifications, so they are
                // raised again here.
                CrackRestrictionParameter = CalculationData.CrackRestrictionParameterType.p_7_3_4;
                UseCrackRestriction = false;
                OnPropertyChanged("UseCrackRestriction");
                OnPropertyChanged("CrackRestrictionParameter");
                return;
            }
            // For any other load type this instance unsubscribes itself from the static crack
            // standard event, so later standard changes are ignored until it is subscribed again.
            CalculationData.CrackStandardChanging -= OnCrackStandardChenging;
        }
        #endregion Crack restriction parameter changing algorithm.
        #region Eccentricity diagram interaction algorithm

        DataCell capacityEffortInDirection;
        /// <summary>
        /// ECCENTRICITY_CAPACITY_EFFORT_IN_RODS_DIRECTION
        /// </summary>
        public DataCell CapacityEffortInDirection
        {
            get
            {
                return capacityEffortInDirection;
            }
            set
            {
                capacityEffortInDirection = value;
                OnPropertyChanged("CapacityEffortInDirection");
            }
        }

        DataCell capacityEffortFrom_5_30_rule;
        /// <summary>
        /// ECCENTRICITY_CAPACITY_EFFORT_FROM_5_30_RULE
        /// </summary>
        public DataCell CapacityEffortFrom_5_30_rule
        {
            get
            {
                return capacityEffortFrom_5_30_rule;
            }
            set
            {
                capacityEffortFrom_5_30_rule = value;
                OnPropertyChanged("CapacityEffortFrom_5_30_rule");
            }
        }

        bool checkForSpecificEccentricity;
        /// <summary>
        /// Check for specific eccentricity.
        /// </summary>
        public bool CheckForSpecificEccentricity
        {
            get
            {
                return checkForSpecificEccentricity;
            }
            set
            {
                // Toggling this option always zeroes both eccentricities of the processed case,
                // whatever the new value is. Case is notified because its area data changed.
                Case.Area.EccentricityY.Value = 0.0;
                Case.Area.EccentricityZ.Value = 0.0;

                checkForSpecificEccentricity = value;
                OnPropertyChanged("Case");
                OnPropertyChanged("CheckForSpecificEccentricity");
            }
        }

        DataCell capacityInDirection;
        /// <summary>
        /// Capacity in zy direction
        /// </summary>
        public DataCell CapacityInDirection
        {
            get
            {
                return capacityInDirection;
            }
            set
            {
                capacityInDirection = value;
                OnPropertyChanged("CapacityInDirection");
            }
        }

        ObservableDataSource<Point> interactionDiagramForSection;
        /// <summary>
        /// The points map of the interaction diagram for the considered section.
        /// </summary>
        public ObservableDataSource<Point> InteractionDiagramForSection
        {
            get
            {
                return interactionDiagramForSection;
            }
            set
            {
                interactionDiagramForSection = value;
                OnPropertyChanged("InteractionDiagramForSection");
            }
        }

        ObservableDataSource<Point> interactionDiagramPoints;
        /// <summary>
        /// The points map of the interaction diagram for the considered section.
        /// </summary>
        public ObservableDataSource<Point> InteractionDiagramPoints
        {
            get
            {
                return interactionDiagramPoints;
            }
            set
            {
                // No change notification is raised here, so a replaced source is not picked up by
                // existing bindings.
                interactionDiagramPoints = value;
            }
        }

        bool showDiagramAutomatically;
        /// <summary>
        /// Gets and sets the possibility to show the diagram automatically.
        /// </summary>
        public bool ShowDiagramAutomatically
        {
            get
            {
                return showDiagramAutomatically;
            }
            set
            {
                // No change notification is raised for this setting.
                showDiagramAutomatically = value;
            }
        }

        int rodsNumber;
        /// <summary>
        /// Rods number.
        /// </summary>
        public int RodsNumber
        {
            get
            {
                return rodsNumber;
            }
            set
            {
                rodsNumber = value;
                OnPropertyChanged(nameof(RodsNumber));
            }
        }


        AnalysisType analysisCircularType;
        public AnalysisType AnalysisCircularType
        {
            get => analysisCircularType;
            set
            {
                analysisCircularType = value;
                OnPropertyChanged(nameof(AnalysisCircularType));
            }
        }

        #endregion Eccentricity diagram interaction algorithm

        #region Interface änderungen


        bool axialForceVisibility,
            eccentricityVisibility;

        /// <summary>
        /// effort_visibility
        /// </summary>
        public bool EccentricityVisibility
        {
            get
            {
                return eccentricityVisibility
                       ;
            }
            set
            {
                bool visible;
                // The two visibilities are always opposite. Setting this one also switches the
                // crack restriction off.
                eccentricityVisibility = visible = value; axialForceVisibility = !visible;
                UseCrackRestriction = false;
                OnPropertyChanged("AxialForceVisibility");
                OnPropertyChanged("EccentricityVisibility");
            }
        }
        public bool AxialForceVisibility
        {
            get
            {
                return axialForceVisibility;
            }
            set
            {
                bool visible;
                // Unlike EccentricityVisibility, this setter leaves the crack restriction
                // unchanged.
                axialForceVisibility = visible = value; eccentricityVisibility = !visible;
                OnPropertyChanged("AxialForceVisibility");
                OnPropertyChanged("EccentricityVisibility");
            }
        }
        #endregion  
    }
}
