/*
 * Holds one load case: its load values, the design results computed for it (area and result data)
 * and a bitmask of the reinforcement results for which this case is critical. Both constructors
 * reset the design results and give the case an empty LoadData, so Load, Area and Result start
 * non-null. The bitmask is set one bit at a time through SetToCriticalForAs, read through
 * IsCriticalForAs and cleared as a whole by ClearDesignResults. Equality looks only at the case
 * type and the loads, not at the results.
 */
using BraveRex.Data;
using EC2.Data;

namespace EC2.Data
{
    public partial class LoadCase : BaseCase
    {
        public ClassVersion<LoadCase> _LoadCaseVersion = new ClassVersion<LoadCase>();

        private LoadData m_Loads;
        private AreaData m_Area;
        private ResultData m_Result;
        private uint m_IsAsCritical;
        /// <summary>
        /// Maps a result index to its bit: index 3 gives 8, so the mask can hold flags for indexes
        /// 0 to 4 at once.
        /// </summary>
        private static readonly uint[] s_CriticalForAsFlags;

        public static uint CurrentVersion { get { return 1; } }

        static LoadCase()
        {
            // One bit per reinforcement result (indexes 0 to 4).
            s_CriticalForAsFlags = new uint[] { 1, 2, 4, 8, 16 };
        }

        public LoadCase()
        {
            ClearDesignResults();
            m_Loads = new LoadData();
        }

        public LoadCase(LoadCaseType type, uint index = 1)
            : base(type, index)
        {
            ClearDesignResults();
            m_Loads = new LoadData();
        }

        public LoadData Load
        {
            get => m_Loads;
            set { m_Loads = value; OnPropertyChanged("Load"); }
        }
        public AreaData Area { get => m_Area; set { m_Area = value; OnPropertyChanged("Area"); } }
        public ResultData Result { get => m_Result; set { m_Result = value; OnPropertyChanged("Result"); } }

        public uint IsAsCritical
        {
            get => m_IsAsCritical;
            set { m_IsAsCritical = value; }
        }

        /// <summary>
        /// A negative index asks whether any bit is set. For example, with a mask of 5, index 2
        /// gives 5 &amp; 4 = 4 (true) and index 1 gives 0 (false).
        /// </summary>
        public bool IsCriticalForAs(int index = -1)
        {
            if (index > 4)
                return false;
            if (index < 0)
                return m_IsAsCritical != 0;
            return (m_IsAsCritical & s_CriticalForAsFlags[index]) != 0;
        }

        /// <summary>
        /// This only adds bits. Clearing happens through ClearDesignResults or the IsAsCritical
        /// setter.
        /// </summary>
        public bool SetToCriticalForAs(int index)
        {
            if (index < 0 || index > 4)
                return false;
            m_IsAsCritical |= s_CriticalForAsFlags[index];
            return true;
        }

        public override bool IsEmpty => m_Loads == null || m_Loads.IsEmpty;

        /// <summary>
        /// The other case's own type is passed as the type to match, so the two cases must have the
        /// same LoadType.
        /// </summary>
        public override bool IsEqualTo(BaseCase other) => IsEqualTo(other, other.LoadType);
        public override bool IsEqualTo(BaseCase other, LoadCaseType caseType)
        {
            if (!(other is LoadCase otherCase))
                return false;
            if (m_LoadType != caseType) return false;
            return Load.IsEqualTo(otherCase.Load);
        }
        public void UpdateResults(LoadCase loadCase)
        {
            // Assigns through the properties, so change notifications are raised.
            // ClearDesignResults writes the fields directly and raises none.
            Area = DeepCloner.XMLClone(loadCase.Area);
            Result = DeepCloner.XMLClone(loadCase.Result);
        }
        public void ClearDesignResults()
        {
            m_Area = new AreaData();
            m_Result = new ResultData();
            m_IsAsCritical = 0;
        }
    }
}
