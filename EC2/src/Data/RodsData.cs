/*
 * Holds the reinforcement bar data of one section, split into five bar areas kept in a fixed array
 * of RodsAreaData. Each area's values are reached through a family of properties: the unsuffixed
 * name addresses area 0 and the suffixes 1 to 4 address the matching element. Setters forward to
 * the area and then raise change notices for the derived properties that read from it. One bar
 * diameter is shared by all areas. Recalculate sets the shared-corner counts from the section
 * shape and load type, PatchSharedCorners derives them from layer sums instead, and DeepCopy gives
 * each copy its own area objects.
 */
using BraveRex.Data;
using System.Xml.Serialization;

namespace EC2.Data
{
    public class RodsData : BaseData
    {
        #region Constructor

        /// <summary>
        /// Starts as null but is replaced in the constructor, so every instance built through it
        /// carries its own version object.
        /// </summary>
        public ClassVersion<RodsData> _RodsDataVersion = null;

        /// <summary>
        /// Sizes the area array in both the constructor and DeepCopy. The properties below index 0
        /// to 4 directly, so changing this count also means changing those property families.
        /// </summary>
        private const int MaxRodsAreas = 5;
        /// <summary>
        /// Single store behind both RodDiameter and RodThickness, so writing either one changes
        /// both.
        /// </summary>
        private double _rodDiameter;
        private RodsAreaData[] _rodArea;
        /// <summary>
        /// A section-wide flag rather than a per-area one; every IsRodsProblem variant ORs it in.
        /// </summary>
        private bool _isBadlyIncreased;
        private bool _useMinimumReinforcement;
        private bool _isDispatched;

        public RodsData()
        {
            _RodsDataVersion = new ClassVersion<RodsData>();

            // Every slot is filled by the loop below, so the forwarding properties never read a
            // null element. The backward order of filling has no effect on the result.
            _rodArea = new RodsAreaData[MaxRodsAreas];

            for (int i = _rodArea.Length - 1; i >= 0; i--)
                _rodArea[i] = new RodsAreaData();
        }

        #endregion

        #region Versioning

        /// <summary>
        /// Hides the base class member of the same name and is static, so the version can be read
        /// without an instance.
        /// </summary>
        public new static uint CurrentVersion
        {
            get { return 1; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// A section-level flag, kept apart from the per-area IsRodsDispatched values, which are
        /// read from each RodsAreaData.
        /// </summary>
        public bool IsDispatched
        {
            get { return _isDispatched; }
            set
            {
                _isDispatched = value;
                OnPropertyChanged("IsDispatched");
            }
        }

        /// <summary>
        /// Excluded from XML; the stored value is still persisted through RodThickness, which reads
        /// the same field.
        /// </summary>
        [XmlIgnore]
        public double RodDiameter
        {
            get
            {
                // Any stored value smaller than the units converter's value for 1.0 milli unit
                // reads as 0.0. An unset or tiny diameter therefore shows as none here, while
                // RodThickness still returns the raw number.
                if (_rodDiameter < BraveRex.Converters.Units.MilliToValue(1.0))
                    return 0.0;
                return _rodDiameter;
            }

            set
            {
                // Writes the same field that RodThickness exposes, which is why the RodThickness
                // notice is raised from this setter.
                _rodDiameter = value;
                OnPropertyChanged("RodThickness");
                OnPropertyChanged("_rodDiameter");
            }
        }

        /// <summary>
        /// Returns the raw diameter without the lower cutoff that RodDiameter applies, and unlike
        /// RodDiameter it takes part in serialization.
        /// </summary>
        public double RodThickness
        {
            get { return _rodDiameter; }
            set
            {
                // Raises notices for RodDiameter and RodDiameterPlot as well, because both depend
                // on this same field.
                _rodDiameter = value;
                OnPropertyChanged("RodThickness");
                OnPropertyChanged("RodDiameter");
                OnPropertyChanged("RodDiameterPlot");
                OnPropertyChanged("_rodDiameter");
            }
        }

        /// <summary>
        /// Bar count of area 0. The setter also raises notices for RodsInstalled and RodsProvided,
        /// so bindings re-read those values from the same area.
        /// </summary>
        public int NumRods
        {
            get { return _rodArea[0].NumRods; }
            set
            {
                _rodArea[0].NumRods = value;
                OnPropertyChanged("NumRods");
                OnPropertyChanged("_rodArea[0]");
                OnPropertyChanged("RodsInstalled");
                OnPropertyChanged("RodsProvided");
            }
        }

        public int NumRods1
        {
            get { return _rodArea[1].NumRods; }
            set
            {
                _rodArea[1].NumRods = value;
                OnPropertyChanged("NumRods1");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled1");
                OnPropertyChanged("RodsProvided1");
            }
        }

        public int NumRods2
        {
            get { return _rodArea[2].NumRods; }
            set
            {
                _rodArea[2].NumRods = value;
                OnPropertyChanged("NumRods2");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled2");
                OnPropertyChanged("RodsProvided2");
            }
        }

        public int NumRods3
        {
            get { return _rodArea[3].NumRods; }
            set
            {
                _rodArea[3].NumRods = value;
                OnPropertyChanged("NumRods3");
                OnPropertyChanged("_rodArea[3]");
                OnPropertyChanged("RodsInstalled3");
                OnPropertyChanged("RodsProvided3");
            }
        }

        public int NumRods4
        {
            get { return _rodArea[4].NumRods; }
            set
            {
                _rodArea[4].NumRods = value;
                OnPropertyChanged("NumRods4");
                OnPropertyChanged("_rodArea[4]");
                OnPropertyChanged("RodsInstalled4");
                OnPropertyChanged("RodsProvided4");
            }
        }

        /// <summary>
        /// Per-layer bar counts of area 0, handed to the area as given. Besides the count-based
        /// properties, the setter refreshes IsRodsIncreased and IsRodsProblem, since a new layer
        /// layout can change both.
        /// </summary>
        public int[] RodsNumbers
        {
            get { return _rodArea[0].RodsNumbers; }
            set
            {
                _rodArea[0].RodsNumbers = value;
                OnPropertyChanged("RodsNumbers");
                OnPropertyChanged("_rodArea[0]");
                OnPropertyChanged("RodsInstalled");
                OnPropertyChanged("RodsProvided");
                OnPropertyChanged("IsRodsIncreased");
                OnPropertyChanged("IsRodsProblem");
            }
        }

        /// <summary>
        /// Same pattern as RodsNumbers, applied to area 1; the RodsNumbers2 to RodsNumbers4 blocks
        /// repeat it for areas 2 to 4.
        /// </summary>
        public int[] RodsNumbers1
        {
            get { return _rodArea[1].RodsNumbers; }

            set
            {
                _rodArea[1].RodsNumbers = value;
                OnPropertyChanged("RodsNumbers1");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled1");
                OnPropertyChanged("RodsProvided1");
                OnPropertyChanged("IsRodsIncreased1");
                OnPropertyChanged("IsRodsProblem1");
            }
        }

        public int[] RodsNumbers2
        {
            get { return _rodArea[2].RodsNumbers; }

            set
            {
                _rodArea[2].RodsNumbers = value;
                OnPropertyChanged("RodsNumbers2");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled2");
                OnPropertyChanged("RodsProvided2");
                OnPropertyChanged("IsRodsIncreased2");
                OnPropertyChanged("IsRodsProblem2");
            }
        }

        public int[] RodsNumbers3
        {
            get { return _rodArea[3].RodsNumbers; }

            set
            {
                _rodArea[3].RodsNumbers = value;
                OnPropertyChanged("RodsNumbers3");
                OnPropertyChanged("_rodArea[3]");
                OnPropertyChanged("RodsInstalled3");
                OnPropertyChanged("RodsProvided3");
                OnPropertyChanged("IsRodsIncreased3");
                OnPropertyChanged("IsRodsProblem3");
            }
        }

        public int[] RodsNumbers4
        {
            get { return _rodArea[4].RodsNumbers; }

            set
            {
                _rodArea[4].RodsNumbers = value;
                OnPropertyChanged("RodsNumbers4");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled4");
                OnPropertyChanged("RodsProvided4");
                OnPropertyChanged("IsRodsIncreased4");
                OnPropertyChanged("IsRodsProblem4");
            }
        }

        /// <summary>
        /// Number of corner bars that the layers of area 0 count twice. Recalculate and
        /// PatchSharedCorners are the code here that writes these values.
        /// </summary>
        public int SharedCorners
        {
            get { return _rodArea[0].SharedCorners; }
            set
            {
                _rodArea[0].SharedCorners = value;
                OnPropertyChanged("SharedCorners");
                OnPropertyChanged("_rodArea[0]");
                OnPropertyChanged("RodsInstalled");
                OnPropertyChanged("RodsProvided");
                OnPropertyChanged("IsRodsIncreased");
                OnPropertyChanged("IsRodsProblem");
            }
        }

        public int SharedCorners1
        {
            get { return _rodArea[1].SharedCorners; }
            set
            {
                _rodArea[1].SharedCorners = value;
                OnPropertyChanged("SharedCorners1");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled1");
                OnPropertyChanged("RodsProvided1");
                OnPropertyChanged("IsRodsIncreased1");
                OnPropertyChanged("IsRodsProblem1");
            }
        }

        public int SharedCorners2
        {
            get { return _rodArea[2].SharedCorners; }
            set
            {
                _rodArea[2].SharedCorners = value;
                OnPropertyChanged("SharedCorners2");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled2");
                OnPropertyChanged("RodsProvided2");
                OnPropertyChanged("IsRodsIncreased2");
                OnPropertyChanged("IsRodsProblem2");
            }
        }

        public int SharedCorners3
        {
            get { return _rodArea[3].SharedCorners; }
            set
            {
                _rodArea[3].SharedCorners = value;
                OnPropertyChanged("SharedCorners3");
                OnPropertyChanged("_rodArea[3]");
                OnPropertyChanged("RodsInstalled3");
                OnPropertyChanged("RodsProvided3");
                OnPropertyChanged("IsRodsIncreased3");
                OnPropertyChanged("IsRodsProblem3");
            }
        }

        public int SharedCorners4
        {
            get { return _rodArea[4].SharedCorners; }
            set
            {
                _rodArea[4].SharedCorners = value;
                OnPropertyChanged("SharedCorners4");
                OnPropertyChanged("_rodArea[1]");
                OnPropertyChanged("RodsInstalled4");
                OnPropertyChanged("RodsProvided4");
                OnPropertyChanged("IsRodsIncreased4");
                OnPropertyChanged("IsRodsProblem4");
            }
        }

        /// <summary>
        /// Read-only view of area 0's dispatched state. This class raises no change notice for it.
        /// </summary>
        public bool IsRodsDispatched
        {
            get { return _rodArea[0].IsRodsDispatched; }
        }

        public bool IsRodsDispatched1
        {
            get { return _rodArea[1].IsRodsDispatched; }
        }

        public bool IsRodsDispatched2
        {
            get { return _rodArea[2].IsRodsDispatched; }
        }

        public bool IsRodsDispatched3
        {
            get { return _rodArea[3].IsRodsDispatched; }
        }

        public bool IsRodsDispatched4
        {
            get { return _rodArea[4].IsRodsDispatched; }
        }

        /// <summary>
        /// Read-only and computed inside the area. Its notices come from the RodsNumbers and
        /// SharedCorners setters, not from here.
        /// </summary>
        public bool IsRodsIncreased
        {
            get { return _rodArea[0].IsRodsIncreased; }
        }

        public bool IsRodsIncreased1
        {
            get { return _rodArea[1].IsRodsIncreased; }
        }

        public bool IsRodsIncreased2
        {
            get { return _rodArea[2].IsRodsIncreased; }
        }

        public bool IsRodsIncreased3
        {
            get { return _rodArea[3].IsRodsIncreased; }
        }

        public bool IsRodsIncreased4
        {
            get { return _rodArea[4].IsRodsIncreased; }
        }

        /// <summary>
        /// The setter also raises IsRodsProblem, because that property ORs in this flag.
        /// </summary>
        public bool IsRodsTooDense
        {
            get { return _rodArea[0].IsTooDense; }
            set
            {
                _rodArea[0].IsTooDense = value;
                OnPropertyChanged("IsRodsTooDense");
                OnPropertyChanged("IsRodsProblem");
            }
        }

        public bool IsRodsTooDense1
        {
            get { return _rodArea[1].IsTooDense; }
            set
            {
                _rodArea[1].IsTooDense = value;
                OnPropertyChanged("IsRodsTooDense1");
                OnPropertyChanged("IsRodsProblem1");
            }
        }

        public bool IsRodsTooDense2
        {
            get { return _rodArea[2].IsTooDense; }
            set
            {
                _rodArea[2].IsTooDense = value;
                OnPropertyChanged("IsRodsTooDense2");
                OnPropertyChanged("IsRodsProblem2");
            }
        }

        public bool IsRodsTooDense3
        {
            get { return _rodArea[3].IsTooDense; }
            set
            {
                _rodArea[3].IsTooDense = value;
                OnPropertyChanged("IsRodsTooDense3");
                OnPropertyChanged("IsRodsProblem3");
            }
        }

        public bool IsRodsTooDense4
        {
            get { return _rodArea[4].IsTooDense; }
            set
            {
                _rodArea[4].IsTooDense = value;
                OnPropertyChanged("IsRodsTooDense4");
                OnPropertyChanged("IsRodsProblem4");
            }
        }

        /// <summary>
        /// Sets in every area the number of bars that stand at a corner of two faces, i.e. the bars
        /// that its layers count twice (the layer sum less the installed count).
        /// </summary>
        public void PatchSharedCorners(SectionType sectionType, LoadsType loadType)
        {
            // Visits all five areas, including those that the current load case does not use.
            foreach (RodsAreaData area in _rodArea)
            {
                int sum = 0;
                // A null layer array leaves the sum at 0, so that area's shared count becomes the
                // negative of its installed count, or 0 when nothing is installed.
                if (area.RodsNumbers != null)
                    foreach (int rods in area.RodsNumbers)
                        sum += rods;
                // Example: layers {3, 2, 3, 2} sum to 10; with 8 bars installed this gives 2
                // shared corners. The value is written straight to the area, so none of the
                // SharedCorners change notices are raised.
                area.SharedCorners = sum - area.RodsInstalled;
            }
        }

        /// <summary>
        /// Installed bar count as computed by area 0; the suffixed variants read areas 1 to 4.
        /// </summary>
        public int RodsInstalled
        {
            get { return _rodArea[0].RodsInstalled; }
        }

        public int RodsInstalled1
        {
            get { return _rodArea[1].RodsInstalled; }
        }

        public int RodsInstalled2
        {
            get { return _rodArea[2].RodsInstalled; }
        }

        public int RodsInstalled3
        {
            get { return _rodArea[3].RodsInstalled; }
        }

        public int RodsInstalled4
        {
            get { return _rodArea[4].RodsInstalled; }
        }

        /// <summary>
        /// Provided bar count as computed by area 0; the suffixed variants read areas 1 to 4.
        /// </summary>
        public int RodsProvided
        {
            get { return _rodArea[0].RodsProvided; }
        }

        public int RodsProvided1
        {
            get { return _rodArea[1].RodsProvided; }
        }

        public int RodsProvided2
        {
            get { return _rodArea[2].RodsProvided; }
        }

        public int RodsProvided3
        {
            get { return _rodArea[3].RodsProvided; }
        }

        public int RodsProvided4
        {
            get { return _rodArea[4].RodsProvided; }
        }

        /// <summary>
        /// True when the section-wide badly-increased flag, area 0's increased flag, or area 0's
        /// too-dense flag is set. The suffixed variants combine the same section flag with their
        /// own area's flags.
        /// </summary>
        public bool IsRodsProblem
        {
            get { return IsBadlyIncreased || IsRodsIncreased || IsRodsTooDense; }
        }

        public bool IsRodsProblem1
        {
            get { return IsBadlyIncreased || IsRodsIncreased1 || IsRodsTooDense1; }
        }

        public bool IsRodsProblem2
        {
            get { return IsBadlyIncreased || IsRodsIncreased2 || IsRodsTooDense2; }
        }

        public bool IsRodsProblem3
        {
            get { return IsBadlyIncreased || IsRodsIncreased3 || IsRodsTooDense3; }
        }

        public bool IsRodsProblem4
        {
            get { return IsBadlyIncreased || IsRodsIncreased4 || IsRodsTooDense4; }
        }

        /// <summary>
        /// Because this flag feeds all five problem properties, the setter raises a notice for each
        /// of them.
        /// </summary>
        public bool IsBadlyIncreased
        {
            get { return _isBadlyIncreased; }
            set
            {
                _isBadlyIncreased = value;
                OnPropertyChanged("IsBadlyIncreased");
                OnPropertyChanged("IsRodsProblem");
                OnPropertyChanged("IsRodsProblem1");
                OnPropertyChanged("IsRodsProblem2");
                OnPropertyChanged("IsRodsProblem3");
                OnPropertyChanged("IsRodsProblem4");
            }
        }

        /// <summary>
        /// True when the bar counts were raised to the minimum reinforcement (set by the bar count calculation).
        /// </summary>
        public bool UseMinimumReinforcement
        {
            get { return _useMinimumReinforcement; }
            set
            {
                _useMinimumReinforcement = value;
                OnPropertyChanged("UseMinimumReinforcement");
            }
        }

        #endregion Properties

        /// <summary>
        /// Assigns fixed shared-corner counts per area according to section shape and load type.
        /// The assignments go through the properties, so their change notices are raised.
        /// Combinations that are not listed leave every area unchanged.
        /// </summary>
        internal void Recalculate(SectionType sType, LoadsType lType)
        {
            // For circular and polygonal sections only area 0 is reset to 0, whatever the load
            // type; areas 1 to 4 keep their values.
            if (sType == SectionType.Circular || sType == SectionType.Polygonal)
            {
                SharedCorners = 0;
                return;
            }

            LoadsType loadType1 = lType;

            switch (loadType1)
            {
                // Axial force uses area 0 alone. Example: an L-shaped section gets 6 shared
                // corners there, an H-shaped section gets 12.
                case LoadsType.AxialForce:
                    switch (sType)
                    {
                        case SectionType.Rectangular:
                            SharedCorners = 4;
                            return;
                        case SectionType.LShape:
                            SharedCorners = 6;
                            return;
                        case SectionType.TShape:
                            SharedCorners = 8;
                            return;
                        case SectionType.HShape:
                            SharedCorners = 12;
                            return;
                    }
                    return;
                // Both bending cases clear areas 1 and 2 and leave areas 0, 3 and 4 as they were.
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    SharedCorners1 = 0;
                    SharedCorners2 = 0;
                    return;
                // Biaxial bending assigns counts per shape. A rectangular section sets only areas
                // 1 and 2 to 2 each; a T-shaped section sets areas 1 to 3 and leaves area 4
                // untouched.
                case LoadsType.AxialForceWithBiaxialBending:
                    switch (sType)
                    {
                        case SectionType.TShape:
                            SharedCorners1 = 0;
                            SharedCorners2 = 0;
                            SharedCorners3 = 2;
                            return;
                        case SectionType.Rectangular:
                            SharedCorners1 = 2;
                            SharedCorners2 = 2;
                            return;
                        case SectionType.LShape:
                            SharedCorners1 = 1;
                            SharedCorners2 = 1;
                            SharedCorners3 = 0;
                            SharedCorners4 = 1;
                            return;
                        case SectionType.HShape:
                            SharedCorners1 = 0;
                            SharedCorners2 = 0;
                            SharedCorners3 = 2;
                            SharedCorners4 = 2;
                            return;
                    }
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// MemberwiseClone copies the scalar fields and the references. The clone therefore still
        /// shares the version object with the source, but its area array is rebuilt below.
        /// </summary>
        public RodsData DeepCopy()
        {
            RodsData cloned = (RodsData) MemberwiseClone();
            // A new array holding each area's own DeepCopy, so that changing bar counts on the
            // copy does not reach the areas of the source.
            cloned._rodArea = new RodsAreaData[MaxRodsAreas];
            for (int i = 0; i < MaxRodsAreas; i++)
                cloned._rodArea[i] = _rodArea[i].DeepCopy();
               
            return cloned;
        }
    }
}
