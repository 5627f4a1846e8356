/*
 * Holds the editable state of a section-design window on top of an ExpertiseDesignData object.
 * Three ListCollectionView properties wrap the data's vertices, loads and rods, and many input
 * properties hold values for new vertices, rods and loads, shape-library sections and rod
 * generators. Most setters follow one pattern: a NaN or out-of-range value is refused and the old
 * value kept, and PropertyChanged is raised either way so bound controls re-read what was kept.
 * The constructor wires the views to the data's collections and writes defaults straight into the
 * backing fields, so it must run before any other member is used. CalculateModelSize copies the
 * vertex bounds into the four Model properties, and UnitUpDate re-announces the three views and
 * forwards the call to every load.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;


using EC2.Data.Expertise;
using BraveRex.Kombinator;
using System.Xml.Serialization;
using EC2.Math;



namespace EC2.Data.Expertise.ViewModel
{
    /// <summary>
    /// This is the main class which manage the state of the ExpertiseDesignWindow
    /// </summary>
    public class ExpertiseDesignViewModel : BraveRex.Data.BaseData,IUnitUpDate
    {
        /// <summary>
        /// Defines the method used when settings the position of a rod:
        /// 1: using the spacing between the previous rod and the new rod
        /// 2: using the number of rod between the first rod and the corner rod
        /// </summary>
        public enum RodGeneratorDispalcementType
        {
            Spacing,
            /// <summary>
            /// EqualDivision is the mode the constructor picks for both the segment and the cover
            /// generator.
            /// </summary>
            EqualDivision
        }

        /// <summary>
        /// Data stored in XML
        /// </summary>
        protected ExpertiseDesignData data;


        /// <summary>
        /// Backing field for the view built over data.Vertices in the constructor; nothing else in
        /// this class assigns it.
        /// </summary>
        ListCollectionView mGeometry;
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from trying to write a ListCollectionView; the vertex list
        /// itself is held by data, and the constructor rebuilds the view from it.
        /// </summary>
        [XmlIgnore]
        public System.Windows.Data.ListCollectionView Geometry //Not xml
        {
            get { return this.mGeometry; }
            // Raising PropertyChanged after a new view is assigned makes bound controls switch to
            // that view instead of keeping a reference to the old one.
            set { this.mGeometry = value; OnPropertyChanged("Geometry"); }
        }

        /// <summary>
        /// View over data.Loads. UnitUpDate walks this view and casts each item to IUnitUpDate, so
        /// every load placed in data.Loads has to implement that interface.
        /// </summary>
        ListCollectionView mLoads;
        [XmlIgnore]
        public System.Windows.Data.ListCollectionView Loads //Not XML
        {
            get { return this.mLoads; }
            // Like the other two views, it is assigned once by the constructor and re-announced by
            // UnitUpDate.
            set { this.mLoads = value; OnPropertyChanged("Loads"); }
        }


        /// <summary>
        /// Built over data.Rods in the constructor. SelectedRodIndex is a separate integer, and no
        /// code here ties it to this view's current position.
        /// </summary>
        ListCollectionView mRods;
        [XmlIgnore]
        public System.Windows.Data.ListCollectionView Rods  //Not XML. Synchronized with Data.Rods
        {
            get { return this.mRods; }
            set { this.mRods = value; OnPropertyChanged("Rods"); }
        }

        /// <summary>
        /// X input for the next vertex. The constructor does not set it, so it starts at the C#
        /// default of 0, while most other inputs get explicit defaults.
        /// </summary>
        double mNewVertexXCoord;
        /// <summary>
        /// Used for adding a new Vertex.
        /// </summary>
        public double NewVertexXCoord
        {
            get { return this.mNewVertexXCoord; }
            set 
            { 
                // Without this test, NaN would be stored as is. On refusal the setter still raises
                // PropertyChanged, so a bound control re-reads the getter and shows the kept value
                // instead of the refused text.
                if (double.IsNaN(value))
                { OnPropertyChanged("NewVertexXCoord"); return; }
                this.mNewVertexXCoord = value; 
                OnPropertyChanged("NewVertexXCoord"); 
            }
        }

        /// <summary>
        /// Y input for the next vertex, checked only for NaN. Any other double, negative or zero,
        /// is stored, and like the X input it starts at 0.
        /// </summary>
        double mNewVertexYCoord;
        /// <summary>
        /// Used for adding a new Vertex.
        /// </summary>
        public double NewVertexYCoord
        {
            get { return this.mNewVertexYCoord; }
            set 
            {
                if (double.IsNaN(value))
                { OnPropertyChanged("NewVertexYCoord"); return; }
                this.mNewVertexYCoord = value; 
                OnPropertyChanged("NewVertexYCoord"); 
            }
        }

        /// <summary>
        /// The constructor sets this to -1, meaning no vertex is selected. The setter stores any
        /// integer without comparing it to the Geometry count, so code that indexes with it has to
        /// check the range itself.
        /// </summary>
        int mSelectedVertexIndex;
        /// <summary>
        /// Used for selecting a vertex.
        /// </summary>
        public int SelectedVertexIndex
        {
            get { return this.mSelectedVertexIndex; }
            set 
            {
                this.mSelectedVertexIndex = value;
                OnPropertyChanged("SelectedVertexIndex"); 
            }
        }
 
        /// <summary>
        /// Diameter for the next rod, seeded with 14E-3 by the constructor.
        /// </summary>
        double mNewRodDiameter;
        /// <summary>
        /// Used for adding a new rod.
        /// </summary>
        public double NewRodDiameter
        {
            get { return this.mNewRodDiameter; }
            set
            {
                if (double.IsNaN(value)) { OnPropertyChanged("NewRodDiameter"); return; }
                // Diameters below 0.004 are refused: 0.0035 leaves the stored value unchanged,
                // while 0.004 is accepted. There is no upper limit.
                if (value < 0.004)
                { OnPropertyChanged("NewRodDiameter"); return; }
                this.mNewRodDiameter = value; 
                OnPropertyChanged("NewRodDiameter"); 
            }
        }

        /// <summary>
        /// X input for the next rod. Like the vertex inputs, only NaN is refused and the value
        /// starts at 0 because the constructor leaves it alone.
        /// </summary>
        double mNewRodXCoord;
		/// <summary>
		/// Used for adding a new rod.
		/// </summary>
		public double NewRodXCoord
        {
            get { return this.mNewRodXCoord; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("NewRodXCoord"); return; }
                this.mNewRodXCoord = value; 
                OnPropertyChanged("NewRodXCoord"); 
            }
        }

        /// <summary>
        /// Y input for the next rod, with the same NaN-only check and the same starting value of 0
        /// as its X partner.
        /// </summary>
        double mNewRodYCoord;
		/// <summary>
		/// Used for adding a new rod.
		/// </summary>
		public double NewRodYCoord
        {
            get { return this.mNewRodYCoord; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("NewRodYCoord"); return; }
                this.mNewRodYCoord = value; 
                OnPropertyChanged("NewRodYCoord"); 
            }
        }

        /// <summary>
        /// -1 from the constructor means no rod is selected. Like the vertex index, the setter
        /// stores it without a range check.
        /// </summary>
        int mSelectedRodIndex;
        /// <summary>
        /// Used for selecting rods.
        /// </summary>
        public int SelectedRodIndex
        { 
            get { return this.mSelectedRodIndex; } 
            set 
            {
                this.mSelectedRodIndex = value;
                OnPropertyChanged("SelectedRodIndex");
            }
        }

        /// <summary>
        /// Load case for the next load, LoadCaseType.SLS by default. The setter has no check, so
        /// any value of the enum, including one cast from an integer, is stored.
        /// </summary>
        LoadCaseType mNewLoadCaseType;
        /// <summary>
        /// Used for adding a new load
        /// </summary>
        public LoadCaseType NewLoadCaseType
        {
            get { return this.mNewLoadCaseType; }
            set 
            {
                this.mNewLoadCaseType = value; 
                OnPropertyChanged("NewLoadCaseType"); 
            }
        }

        /// <summary>
        /// NewLoadMy starts at 10000.0. Only NaN is refused, so zero and negative values are stored
        /// unchanged.
        /// </summary>
        double mNewLoadMy;
        /// <summary>
        /// Used for adding a new load
        /// </summary>
        public double NewLoadMy
        {
            get { return this.mNewLoadMy; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("NewLoadMy"); return; }
                this.mNewLoadMy = value; 
                OnPropertyChanged("NewLoadMy"); 
            }
        }

        /// <summary>
        /// NewLoadMz starts at 20000.0 and follows the same NaN-only rule as NewLoadMy.
        /// </summary>
        double mNewLoadMz;
        /// <summary>
        /// Used for adding a new load
        /// </summary>
        public double NewLoadMz
        {
            get { return this.mNewLoadMz; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("NewLoadMz"); return; }
                this.mNewLoadMz = value;
                OnPropertyChanged("NewLoadMz");
            }
        }

        /// <summary>
        /// NewLoadN starts at 30000.0. It has no sign or size limit, only the NaN test.
        /// </summary>
        double mNewLoadN;
        /// <summary>
        /// Used for adding a new load
        /// </summary>
        public double NewLoadN
        {
            get { return this.mNewLoadN; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("NewLoadN"); return; }
                this.mNewLoadN = value;
                OnPropertyChanged("NewLoadN");
            }
        }

        /// <summary>
        /// -1 when no load is selected. UnitUpDate neither reads nor resets it.
        /// </summary>
        int mSelectedLoadIndex;
        /// <summary>
        /// Used for selecting loads
        /// </summary>
        public int SelectedLoadIndex
        {
            get { return this.mSelectedLoadIndex; }
            set 
            {
                this.mSelectedLoadIndex = value; 
                OnPropertyChanged("SelectedLoadIndex"); 
            }
        }

        /// <summary>
        /// Snap spacing, 0.05 by default, which lies inside the range the setter allows.
        /// </summary>
        double mGridlineEvery;
        /// <summary>
        /// Used to set the spacing of the snap-to-grid lines.
        /// </summary>
        public double GridlineEvery
        {
            get { return this.mGridlineEvery; }
            set 
            {
                // Only values in [0.01, 0.50] are stored, so 0.6 or 0.005 keep the previous
                // spacing. NaN fails both comparisons, so it is refused without an explicit IsNaN
                // test, and PropertyChanged fires in every case.
                if (value <= 0.50d && value >= 0.01d)
                {
                    this.mGridlineEvery = value;
                }
                OnPropertyChanged("GridlineEvery"); 
            }
        }

        /// <summary>
        /// On by default. The setter only stores the flag and raises PropertyChanged.
        /// </summary>
        bool mSnapToGrid;
        /// <summary>
        /// Enables/disable the snap-to-grid function.
        /// </summary>
        public bool SnapToGrid
        {
            get { return this.mSnapToGrid; }
            set 
            { 
                this.mSnapToGrid = value;
                OnPropertyChanged("SnapToGrid"); 
            }
        }

        /// <summary>
        /// Rectangular H input, 0.7 by default.
        /// </summary>
        double mSectionDefinitionRectangularH;
        /// <summary>
        /// Used to define a general rectangular beam shape in the shape library.
        /// </summary>
        public double SectionDefinitionRectangularH
        {
            get { return this.mSectionDefinitionRectangularH; }
            set 
            {
                // NaN is tested first because every comparison with NaN is false. Without this
                // line, a NaN would pass both range checks below and be stored.
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionRectangularH"); return; }
                // The accepted range is [0.05, 5], bounds included: 0.05 and 5 are stored, while
                // 0.049 and 5.01 are refused. The same bounds apply to every section dimension
                // that follows.
                if (value < 0.05d) 
                { 
                    OnPropertyChanged("SectionDefinitionRectangularH"); 
                    return; 
                }
                if (value > 5d) 
                { 
                    OnPropertyChanged("SectionDefinitionRectangularH"); 
                    return; 
                }
                this.mSectionDefinitionRectangularH = value; 
                OnPropertyChanged("SectionDefinitionRectangularH"); 
            }
        }

        /// <summary>
        /// Rectangular B input, 0.7 by default, with the same NaN test and [0.05, 5] bounds as H.
        /// </summary>
        double mSectionDefinitionRectangularB;
        /// <summary>
        /// Used to define a general rectangular beam shape in the shape library.
        /// </summary>
        public double SectionDefinitionRectangularB
        {
            get { return this.mSectionDefinitionRectangularB; }
            set 
            { 
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionRectangularB"); return; }
                if (value < 0.05d) 
                { 
                    OnPropertyChanged("SectionDefinitionRectangularB");
                    return; 
                }
                if (value > 5d) 
                { 
                    OnPropertyChanged("SectionDefinitionRectangularB"); 
                    return; 
                }
                this.mSectionDefinitionRectangularB = value; 
                OnPropertyChanged("SectionDefinitionRectangularB"); 
            }
        }

        /// <summary>
        /// Integer count limited to 1 through 49, with 1 as the default. An int cannot be NaN, so
        /// only the two bound tests are needed.
        /// </summary>
        int mSectionDefinitionRectangularN;
        /// <summary>
        /// Used to define a general rectangular beam shape in the shape library.
        /// </summary>
        public int SectionDefinitionRectangularN
        {
            get { return this.mSectionDefinitionRectangularN; }
            set 
            {
                if (value < 1)
                { OnPropertyChanged("SectionDefinitionRectangularN"); return; }
                if (value > 49)
                { OnPropertyChanged("SectionDefinitionRectangularN"); return; }
                this.mSectionDefinitionRectangularN = value; 
                OnPropertyChanged("SectionDefinitionRectangularN"); 
            }
        }

        /// <summary>
        /// Same 1 to 49 range as the N input, written as one inclusive test instead of two early
        /// returns. The outcome is identical: 0 and 50 are refused, 1 and 49 are kept.
        /// </summary>
        int mSectionDefinitionRectangularM;
        /// <summary>
        /// Used to define a general rectangular beam shape in the shape library.
        /// </summary>
        public int SectionDefinitionRectangularM
        {
            get { return this.mSectionDefinitionRectangularM; }
            set
            {
                if ((value >= 1) && (value <= 49))
                { this.mSectionDefinitionRectangularM = value; }
                OnPropertyChanged("SectionDefinitionRectangularM");
            }
        }

        /// <summary>
        /// L-shape inputs all share the [0.05, 5] range, but each is checked alone. No code here
        /// compares Hf with H or Bf with B.
        /// </summary>
        double mSectionDefinitionLShapeH;
        /// <summary>
        /// Used to define a L-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionLShapeH
        {
            get { return this.mSectionDefinitionLShapeH; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionLShapeH"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionLShapeH"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionLShapeH"); return; }
                this.mSectionDefinitionLShapeH = value; 
                OnPropertyChanged("SectionDefinitionLShapeH"); 
            }
        }

        /// <summary>
        /// Defaults to 0.2, below the 0.7 default of SectionDefinitionLShapeH. Because the setters
        /// check values one at a time, Hf can still be set above H.
        /// </summary>
        double mSectionDefinitionLShapeHf;
        /// <summary>
        /// Used to define a L-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionLShapeHf
        {
            get { return this.mSectionDefinitionLShapeHf; }
            set
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionLShapeHf"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionLShapeHf"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionLShapeHf"); return; }
                this.mSectionDefinitionLShapeHf = value; 
                OnPropertyChanged("SectionDefinitionLShapeHf"); 
            }
        }

        /// <summary>
        /// Defaults to 0.3, narrower than the 0.7 default of SectionDefinitionLShapeBf.
        /// </summary>
        double mSectionDefinitionLShapeB;
        /// <summary>
        /// Used to define a L-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionLShapeB
        {
            get { return this.mSectionDefinitionLShapeB; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionLShapeB"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionLShapeB"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionLShapeB"); return; }
                this.mSectionDefinitionLShapeB = value; 
                OnPropertyChanged("SectionDefinitionLShapeB"); 
            }
        }

        /// <summary>
        /// Defaults to 0.7. Any value from 0.05 to 5 is kept whatever B holds.
        /// </summary>
        double mSectionDefinitionLShapeBf;
        /// <summary>
        /// Used to define a L-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionLShapeBf
        {
            get { return this.mSectionDefinitionLShapeBf; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionLShapeBf"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionLShapeBf"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionLShapeBf"); return; }
                this.mSectionDefinitionLShapeBf = value; 
                OnPropertyChanged("SectionDefinitionLShapeBf"); 
            }
        }
        
        /// <summary>
        /// T-shape defaults are H 0.7, Hf 0.2, B 0.3, Bf 0.7 and Bw 0.3. Each is held to [0.05, 5]
        /// on its own.
        /// </summary>
        double mSectionDefinitionTShapeH;
        /// <summary>
        /// Used to define a T-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionTShapeH
        {
            get { return this.mSectionDefinitionTShapeH; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTShapeH"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTShapeH"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTShapeH"); return; }
                this.mSectionDefinitionTShapeH = value; 
                OnPropertyChanged("SectionDefinitionTShapeH"); 
            }
        }

        /// <summary>
        /// Hf defaults to 0.2. Like the other T-shape inputs, it is not compared with H.
        /// </summary>
        double mSectionDefinitionTShapeHf;
        /// <summary>
        /// Used to define a T-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionTShapeHf
        {
            get { return this.mSectionDefinitionTShapeHf; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTShapeHf"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTShapeHf"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTShapeHf"); return; }
                this.mSectionDefinitionTShapeHf = value; 
                OnPropertyChanged("SectionDefinitionTShapeHf"); 
            }
        }

        /// <summary>
        /// B defaults to 0.3, the same value the constructor gives Bw.
        /// </summary>
        double mSectionDefinitionTShapeB;
        /// <summary>
        /// Used to define a T-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionTShapeB
        {
            get { return this.mSectionDefinitionTShapeB; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTShapeB"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTShapeB"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTShapeB"); return; }
                this.mSectionDefinitionTShapeB = value; 
                OnPropertyChanged("SectionDefinitionTShapeB"); 
            }
        }

        /// <summary>
        /// Bf defaults to 0.7, matching the default of H.
        /// </summary>
        double mSectionDefinitionTShapeBf;
        /// <summary>
        /// Used to define a T-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionTShapeBf
        {
            get { return this.mSectionDefinitionTShapeBf; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTShapeBf"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTShapeBf"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTShapeBf"); return; }
                this.mSectionDefinitionTShapeBf = value; 
                OnPropertyChanged("SectionDefinitionTShapeBf"); 
            }
        }

        /// <summary>
        /// Bw has the same NaN test and [0.05, 5] bounds as the other four T-shape inputs and no
        /// cross-check against B or Bf.
        /// </summary>
        double mSectionDefinitionTShapeBw;
        /// <summary>
        /// Used to define a T-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionTShapeBw
        {
            get { return this.mSectionDefinitionTShapeBw; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTShapeBw"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTShapeBw"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTShapeBw"); return; }
                this.mSectionDefinitionTShapeBw = value;
                OnPropertyChanged("SectionDefinitionTShapeBw");
            }
        }

        /// <summary>
        /// H-shape defaults are H 0.7, Hf 0.2, Hfp 0.2, B 0.3, Bf 0.7 and Bfp 0.4, all inside
        /// [0.05, 5].
        /// </summary>
        double mSectionDefinitionHShapeH;
        /// <summary>
        /// Used to define a H-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionHShapeH
        {
            get { return this.mSectionDefinitionHShapeH; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionHShapeH"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionHShapeH"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionHShapeH"); return; }
                this.mSectionDefinitionHShapeH = value; 
                OnPropertyChanged("SectionDefinitionHShapeH"); 
            }
        }


        double mSectionDefinitionHShapeHf;
        /// <summary>
        /// Used to define a H-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionHShapeHf
        {
            get { return this.mSectionDefinitionHShapeHf; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionHShapeHf"); return; }
                // These bounds are written without the d suffix. The int literals 0.05 and 5 are
                // converted to double for the comparison, so the test matches the other dimensions
                // exactly.
                if (value < 0.05) { OnPropertyChanged("SectionDefinitionHShapeHf"); return; }
                if (value > 5) { OnPropertyChanged("SectionDefinitionHShapeHf"); return; }
                this.mSectionDefinitionHShapeHf = value; 
                OnPropertyChanged("SectionDefinitionHShapeHf"); 
            }
        }

        /// <summary>
        /// Hfp defaults to 0.2, the same as Hf, and follows the common range rule.
        /// </summary>
        double mSectionDefinitionHShapeHfp;
        /// <summary>
        /// Used to define a H-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionHShapeHfp
        {
            get { return this.mSectionDefinitionHShapeHfp; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionHShapeHfp"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionHShapeHfp"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionHShapeHfp"); return; }
                this.mSectionDefinitionHShapeHfp = value; 
                OnPropertyChanged("SectionDefinitionHShapeHfp"); 
            }
        }

        /// <summary>
        /// B defaults to 0.3. A refused value leaves the previous B in place rather than clamping
        /// it to a bound.
        /// </summary>
        double mSectionDefinitionHShapeB;
        /// <summary>
        /// Used to define a H-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionHShapeB
        {
            get { return this.mSectionDefinitionHShapeB; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionHShapeB"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionHShapeB"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionHShapeB"); return; }
                this.mSectionDefinitionHShapeB = value; 
                OnPropertyChanged("SectionDefinitionHShapeB"); 
            }
        }

        /// <summary>
        /// Bf defaults to 0.7 and is checked independently of Bfp.
        /// </summary>
        double mSectionDefinitionHShapeBf;
        /// <summary>
        /// Used to define a H-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionHShapeBf
        {
            get { return this.mSectionDefinitionHShapeBf; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionHShapeBf"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionHShapeBf"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionHShapeBf"); return; }
                this.mSectionDefinitionHShapeBf = value; 
                OnPropertyChanged("SectionDefinitionHShapeBf"); 
            }
        }

        /// <summary>
        /// Bfp defaults to 0.4, between the B and Bf defaults, though no code here requires that
        /// order.
        /// </summary>
        double mSectionDefinitionHShapeBfp;
        /// <summary>
        /// Used to define a H-shape beam shape in the shape library
        /// </summary>
        public double SectionDefinitionHShapeBfp
        {
            get { return this.mSectionDefinitionHShapeBfp; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionHShapeBfp"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionHShapeBfp"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionHShapeBfp"); return; }
                this.mSectionDefinitionHShapeBfp = value; 
                OnPropertyChanged("SectionDefinitionHShapeBfp"); 
            }
        }

        /// <summary>
        /// Trapeze defaults are H 0.7, B 0.3 and Bf 0.7.
        /// </summary>
        double mSectionDefinitionTrapezeH;
        /// <summary>
        /// Used to define a trapeze-shape beam in the shape library.
        /// </summary>
        public double SectionDefinitionTrapezeH
        {
            get { return this.mSectionDefinitionTrapezeH; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTrapezeH"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTrapezeH"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTrapezeH"); return; }
                this.mSectionDefinitionTrapezeH = value; 
                OnPropertyChanged("SectionDefinitionTrapezeH"); 
            }
        }

        /// <summary>
        /// B for the trapeze, 0.3 by default, with the usual NaN test and [0.05, 5] bounds.
        /// </summary>
        double mSectionDefinitionTrapezeB;
        /// <summary>
        /// Used to define a trapeze-shape beam in the shape library.
        /// </summary>
        public double SectionDefinitionTrapezeB
        {
            get { return this.mSectionDefinitionTrapezeB; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTrapezeB"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTrapezeB"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTrapezeB"); return; }
                this.mSectionDefinitionTrapezeB = value; 
                OnPropertyChanged("SectionDefinitionTrapezeB"); 
            }
        }

        /// <summary>
        /// Bf for the trapeze, 0.7 by default. It may be set smaller than B, since the two are not
        /// compared.
        /// </summary>
        double mSectionDefinitionTrapezeBf;
        /// <summary>
        /// Used to define a trapeze-shape beam in the shape library.
        /// </summary>
        public double SectionDefinitionTrapezeBf
        {
            get { return this.mSectionDefinitionTrapezeBf; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionTrapezeBf"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionTrapezeBf"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionTrapezeBf"); return; }
                this.mSectionDefinitionTrapezeBf = value; 
                OnPropertyChanged("SectionDefinitionTrapezeBf"); 
            }
        }

        /// <summary>
        /// Polygonal D defaults to 0.7 and uses the common [0.05, 5] range.
        /// </summary>
        double mSectionDefinitionPolygonalD;
        /// <summary>
        /// Used to define a polygonal-shape beam in the shape library.
        /// </summary>
        public double SectionDefinitionPolygonalD
        {
            get { return this.mSectionDefinitionPolygonalD; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionPolygonalD"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionPolygonalD"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionPolygonalD"); return; }
                this.mSectionDefinitionPolygonalD = value; 
                OnPropertyChanged("SectionDefinitionPolygonalD"); 
            }
        }

        /// <summary>
        /// Count held between 3 and 69, bounds included, with 16 as the default. Setting 2 or 70
        /// keeps the old count and still raises PropertyChanged.
        /// </summary>
        int mSectionDefinitionPolygonalN;
        /// <summary>
        /// Used to define a polygonal-shape beam in the shape library.
        /// </summary>
        public int SectionDefinitionPolygonalN
        {
            get { return this.mSectionDefinitionPolygonalN; }
            set 
            {
                if ((value>=3) && (value<=69))
                { this.mSectionDefinitionPolygonalN = value; }
                OnPropertyChanged("SectionDefinitionPolygonalN");
            }
        }

        /// <summary>
        /// Ellipse D1 defaults to 1.1 and D2 to 0.6. Both use [0.05, 5], and nothing here requires
        /// D1 to be the larger of the two.
        /// </summary>
        double mSectionDefinitionEllipseD1;
        /// <summary>
        /// Used to define a ellipse-shape beam in the shape library
        /// </summary>
        public double SectionDefinitionEllipseD1
        {
            get { return this.mSectionDefinitionEllipseD1; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionEllipseD1"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionEllipseD1"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionEllipseD1"); return; }
                this.mSectionDefinitionEllipseD1 = value; 
                OnPropertyChanged("SectionDefinitionEllipseD1"); 
            }
        }

        /// <summary>
        /// D2 is checked on its own, so it may exceed D1.
        /// </summary>
        double mSectionDefinitionEllipseD2;
        /// <summary>
        /// Used to define a ellipse-shape beam in the shape library
        /// </summary>
        public double SectionDefinitionEllipseD2
        {
            get { return this.mSectionDefinitionEllipseD2; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinitionEllipseD2"); return; }
                if (value < 0.05d) { OnPropertyChanged("SectionDefinitionEllipseD2"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinitionEllipseD2"); return; }
                this.mSectionDefinitionEllipseD2 = value; 
                OnPropertyChanged("SectionDefinitionEllipseD2"); 
            }
        }

        /// <summary>
        /// Ellipse count shares the 3 to 69 range and the default of 16 with the polygonal count.
        /// </summary>
        int mSectionDefinitionEllipseN;
        /// <summary>
        /// Used to define a ellipse-shape beam in the shape library
        /// </summary>
        public int SectionDefinitionEllipseN
        {
            get { return this.mSectionDefinitionEllipseN; }
            set 
            {
                if ((value >= 3) && (value <= 69))
                { this.mSectionDefinitionEllipseN = value; }
                OnPropertyChanged("SectionDefinitionEllipseN");
            }
        }

        /// <summary>
        /// Unlike the dimensions, these point coordinates accept negatives down to -5, so a point
        /// may lie left of or below the origin. The upper bound stays at 5.
        /// </summary>
        double mSectionDefinition3pointsP1X;
        /// <summary>
        /// Used to define a 3 points defined section in the shape library
        /// </summary>
        public double SectionDefinition3pointsP1X
        {
            get { return this.mSectionDefinition3pointsP1X; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinition3pointsP1X"); return; }
                if (value < -5d) { OnPropertyChanged("SectionDefinition3pointsP1X"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinition3pointsP1X"); return; }
                this.mSectionDefinition3pointsP1X = value; 
                OnPropertyChanged("SectionDefinition3pointsP1X"); 
            }
        }

        /// <summary>
        /// The constructor does not set this, so P1 starts at (0.02, 0).
        /// </summary>
        double mSectionDefinition3pointsP1Y;
        /// <summary>
        /// Used to define a 3 points defined section in the shape library
        /// </summary>
        public double SectionDefinition3pointsP1Y
        {
            get { return this.mSectionDefinition3pointsP1Y; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinition3pointsP1Y"); return; }
                if (value < -5d) { OnPropertyChanged("SectionDefinition3pointsP1Y"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinition3pointsP1Y"); return; }
                this.mSectionDefinition3pointsP1Y = value; 
                OnPropertyChanged("SectionDefinition3pointsP1Y"); 
            }
        }

        /// <summary>
        /// P2 defaults to (0.2, 0.5). Both of its coordinates use the [-5, 5] range.
        /// </summary>
        double mSectionDefinition3pointsP2X;
        /// <summary>
        /// Used to define a 3 points defined section in the shape library
        /// </summary>
        public double SectionDefinition3pointsP2X
        {
            get { return this.mSectionDefinition3pointsP2X; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinition3pointsP2X"); return; }
                if (value < -5d) { OnPropertyChanged("SectionDefinition3pointsP2X"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinition3pointsP2X"); return; }
                this.mSectionDefinition3pointsP2X = value; 
                OnPropertyChanged("SectionDefinition3pointsP2X"); 
            }
        }

        double mSectionDefinition3pointsP2Y;
        /// <summary>
        /// Used to define a 3 points defined section in the shape library
        /// </summary>
        public double SectionDefinition3pointsP2Y
        {
            get { return this.mSectionDefinition3pointsP2Y; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinition3pointsP2Y"); return; }
                if (value < -5d) { OnPropertyChanged("SectionDefinition3pointsP2Y"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinition3pointsP2Y"); return; }
                this.mSectionDefinition3pointsP2Y = value; 
                OnPropertyChanged("SectionDefinition3pointsP2Y"); 
            }
        }

        /// <summary>
        /// P3 defaults to (0.7, 0.3). Nothing here checks that the three points are distinct or not
        /// collinear.
        /// </summary>
        double mSectionDefinition3pointsP3X;
        /// <summary>
        /// Used to define a 3 points defined section in the shape library
        /// </summary>
        public double SectionDefinition3pointsP3X
        {
            get { return this.mSectionDefinition3pointsP3X; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinition3pointsP3X"); return; }
                if (value < -5d) { OnPropertyChanged("SectionDefinition3pointsP3X"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinition3pointsP3X"); return; }
                this.mSectionDefinition3pointsP3X = value; 
                OnPropertyChanged("SectionDefinition3pointsP3X"); 
            }
        }

        double mSectionDefinition3pointsP3Y;
        /// <summary>
        /// Used to define a 3 points defined section in the shape library
        /// </summary>
        public double SectionDefinition3pointsP3Y
        {
            get { return this.mSectionDefinition3pointsP3Y; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("SectionDefinition3pointsP3Y"); return; }
                if (value < -5d) { OnPropertyChanged("SectionDefinition3pointsP3Y"); return; }
                if (value > 5d) { OnPropertyChanged("SectionDefinition3pointsP3Y"); return; }
                this.mSectionDefinition3pointsP3Y = value; 
                OnPropertyChanged("SectionDefinition3pointsP3Y"); 
            }
        }

        /// <summary>
        /// Count limited to 3 through 69, default 12. Refused values keep the old count.
        /// </summary>
        int mSectionDefinition3pointsN;
        /// <summary>
        /// Used to define a 3 points defined section in the shape library
        /// </summary>
        public int SectionDefinition3pointsN
        {
            get { return this.mSectionDefinition3pointsN; }
            set 
            {
                if ((value>=3) && (value<=69))
                {
                    this.mSectionDefinition3pointsN = value; 
                }
                OnPropertyChanged("SectionDefinition3pointsN");
            }
        }

        /// <summary>
        /// Corner rod diameter, 14E-3 by default. It has the same 0.004 floor and no ceiling, like
        /// the other rod diameters.
        /// </summary>
        double mRodGeneratorCornerRodDiameter;
        /// <summary>
        /// Used to generate rectangular arrays of rods
        /// </summary>
        public double RodGeneratorCornerRodDiameter
        {
            get { return this.mRodGeneratorCornerRodDiameter; }
            set 
            {
                if (double.IsNaN(value))
                { OnPropertyChanged("RodGeneratorCornerRodDiameter"); return; }
                if (value < 0.004d) 
                { 
                    OnPropertyChanged("RodGeneratorCornerRodDiameter"); 
                    return; 
                }
                this.mRodGeneratorCornerRodDiameter = value; 
                OnPropertyChanged("RodGeneratorCornerRodDiameter"); 
            }
        }

        /// <summary>
        /// Segment rod diameter, 15E-3 by default, with the 0.004 floor.
        /// </summary>
        double mRodGeneratorSegmentRodDiameter;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public double RodGeneratorSegmentRodDiameter
        {
            get { return this.mRodGeneratorSegmentRodDiameter; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorSegmentRodDiameter"); return; }
                if (value < 0.004d) 
                { 
                    OnPropertyChanged("RodGeneratorSegmentRodDiameter"); 
                    return; 
                }
                this.mRodGeneratorSegmentRodDiameter = value; 
                OnPropertyChanged("RodGeneratorSegmentRodDiameter"); 
            }
        }

        /// <summary>
        /// Segment end points default to (0.2, 0.4) and (0.6, 0.4), a horizontal segment 0.4 long.
        /// Each coordinate must lie in [-5, 5].
        /// </summary>
        double mRodGeneratorSegmentP1X;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public double RodGeneratorSegmentP1X
        {
            get { return this.mRodGeneratorSegmentP1X; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorSegmentP1X"); return; }
                if (value < -5d) { OnPropertyChanged("RodGeneratorSegmentP1X"); return; }
                if (value > 5d) { OnPropertyChanged("RodGeneratorSegmentP1X"); return; }
                this.mRodGeneratorSegmentP1X = value; 
                OnPropertyChanged("RodGeneratorSegmentP1X"); 
            }
        }

        double mRodGeneratorSegmentP1Y;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public double RodGeneratorSegmentP1Y
        {
            get { return this.mRodGeneratorSegmentP1Y; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorSegmentP1Y"); return; }
                if (value < -5d) { OnPropertyChanged("RodGeneratorSegmentP1Y"); return; }
                if (value > 5d) { OnPropertyChanged("RodGeneratorSegmentP1Y"); return; }
                this.mRodGeneratorSegmentP1Y = value; 
                OnPropertyChanged("RodGeneratorSegmentP1Y"); 
            }
        }

        /// <summary>
        /// No check keeps P2 apart from P1, so both ends may be set to the same point.
        /// </summary>
        double mRodGeneratorSegmentP2X;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public double RodGeneratorSegmentP2X
        {
            get { return this.mRodGeneratorSegmentP2X; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorSegmentP2X"); return; }
                if (value < -5d) { OnPropertyChanged("RodGeneratorSegmentP2X"); return; }
                if (value > 5d) { OnPropertyChanged("RodGeneratorSegmentP2X"); return; }
                this.mRodGeneratorSegmentP2X = value; 
                OnPropertyChanged("RodGeneratorSegmentP2X"); 
            }
        }

        double mRodGeneratorSegmentP2Y;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public double RodGeneratorSegmentP2Y
        {
            get { return this.mRodGeneratorSegmentP2Y; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorSegmentP2Y"); return; }
                if (value < -5d) { OnPropertyChanged("RodGeneratorSegmentP2Y"); return; }
                if (value > 5d) { OnPropertyChanged("RodGeneratorSegmentP2Y"); return; }
                this.mRodGeneratorSegmentP2Y = value; 
                OnPropertyChanged("RodGeneratorSegmentP2Y"); 
            }
        }

        /// <summary>
        /// Spacing must be at least 0.03, so 0.029 is refused and 0.03 is kept. The default is 0.1,
        /// and there is no upper limit.
        /// </summary>
        double mRodGeneratorSegmentRodsSpacing;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public double RodGeneratorSegmentRodsSpacing
        {
            get { return this.mRodGeneratorSegmentRodsSpacing; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorSegmentRodsSpacing"); return; }
                if (value < 0.03d) 
                { 
                    OnPropertyChanged("RodGeneratorSegmentRodsSpacing"); 
                    return; 
                }
                this.mRodGeneratorSegmentRodsSpacing = value; 
                OnPropertyChanged("RodGeneratorSegmentRodsSpacing"); 
            }
        }

        /// <summary>
        /// At least one rod is required, so 0 and negative counts are refused. There is no upper
        /// bound, and the default is 12.
        /// </summary>
        int mRodGeneratorSegmentNumberOfRods;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public int RodGeneratorSegmentNumberOfRods
        {
            get { return this.mRodGeneratorSegmentNumberOfRods; }
            set 
            {
                if (value < 1)
                {
                    OnPropertyChanged("RodGeneratorSegmentNumberOfRods"); return;
                }
                this.mRodGeneratorSegmentNumberOfRods = value; 
                OnPropertyChanged("RodGeneratorSegmentNumberOfRods"); 
            }
        }

        /// <summary>
        /// Chooses between Spacing and EqualDivision for the segment generator. The setter stores
        /// any value without a check.
        /// </summary>
        ExpertiseDesignViewModel.RodGeneratorDispalcementType mRodGeneratorSegmentType;
        /// <summary>
        /// Used to generate array of rods in a segment
        /// </summary>
        public ExpertiseDesignViewModel.RodGeneratorDispalcementType RodGeneratorSegmentType
        {
            get { return this.mRodGeneratorSegmentType; }
            set { this.mRodGeneratorSegmentType = value; OnPropertyChanged("RodGeneratorSegmentType"); }
        }

        /// <summary>
        /// Mode for the cover generator, set separately from the segment mode although both default
        /// to EqualDivision.
        /// </summary>
        ExpertiseDesignViewModel.RodGeneratorDispalcementType mRodGeneratorCoverType;
        /// <summary>
        /// Used to generate cover of rods
        /// </summary>
        public ExpertiseDesignViewModel.RodGeneratorDispalcementType RodGeneratorCoverType
        {
            get { return this.mRodGeneratorCoverType; }
            set { this.mRodGeneratorCoverType = value; OnPropertyChanged("RodGeneratorCoverType"); }
        }

        /// <summary>
        /// Cover rod diameter, 16E-3 by default, with the same 0.004 floor as the other diameters.
        /// </summary>
        double mRodGeneratorCoverRodDiameter;
        /// <summary>
        /// Used to generate cover of rods
        /// </summary>
        public double RodGeneratorCoverRodDiameter
        {
            get { return this.mRodGeneratorCoverRodDiameter; }
            set 
            {
                if (double.IsNaN(value))
                { OnPropertyChanged("RodGeneratorCoverRodDiameter"); return; }
                if (value < 0.004d) 
                { 
                    OnPropertyChanged("RodGeneratorCoverRodDiameter"); 
                    return; 
                }
                this.mRodGeneratorCoverRodDiameter = value; 
                OnPropertyChanged("RodGeneratorCoverRodDiameter"); 
            }
        }

        /// <summary>
        /// Same 0.03 minimum and 0.1 default as the segment spacing.
        /// </summary>
        double mRodGeneratorCoverRodsSpacing;
        /// <summary>
        /// Used to generate cover of rods
        /// </summary>
        public double RodGeneratorCoverRodsSpacing
        {
            get { return this.mRodGeneratorCoverRodsSpacing; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorCoverRodsSpacing"); return; }
                if (value < 0.03d) 
                { 
                    OnPropertyChanged("RodGeneratorCoverRodsSpacing"); 
                    return; 
                }
                this.mRodGeneratorCoverRodsSpacing = value; 
                OnPropertyChanged("RodGeneratorCoverRodsSpacing"); 
            }
        }

        /// <summary>
        /// Count of at least 1, default 12, mirroring the segment count.
        /// </summary>
        int mRodGeneratorCoverNumberOfRods;
        /// <summary>
        /// Used to generate cover of rods
        /// </summary>
        public int RodGeneratorCoverNumberOfRods
        {
            get { return this.mRodGeneratorCoverNumberOfRods; }
            set 
            {
                if (value < 1) 
                { 
                    OnPropertyChanged("RodGeneratorCoverNumberOfRods"); 
                    return; 
                }
                this.mRodGeneratorCoverNumberOfRods = value; 
                OnPropertyChanged("RodGeneratorCoverNumberOfRods"); 
            }
        }

        /// <summary>
        /// The lower bound is 0 with 0 included, so 0 is kept and -0.01 is refused. The constructor
        /// does not set this value, so it starts at 0.
        /// </summary>
        double mRodGeneratorCoverD;
        /// <summary>
        /// Used to generate cover of rods
        /// </summary>
        public double RodGeneratorCoverD
        {
            get { return this.mRodGeneratorCoverD; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorCoverD"); return; }
                if (value < 0d) { OnPropertyChanged("RodGeneratorCoverD"); return; }
                this.mRodGeneratorCoverD = value; 
                OnPropertyChanged("RodGeneratorCoverD"); 
            }
        }

        /// <summary>
        /// Grid rod diameter, 14E-3 by default, with the 0.004 floor.
        /// </summary>
        double mRodGeneratorGridRodDiameter;
        /// <summary>
        /// Used to generate a grid of rods
        /// </summary>
        public double RodGeneratorGridRodDiameter
        {
            get { return this.mRodGeneratorGridRodDiameter; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorGridRodDiameter"); return; }
                if (value < 0.004d) 
                { 
                    OnPropertyChanged("RodGeneratorGridRodDiameter"); 
                    return; 
                }
                this.mRodGeneratorGridRodDiameter = value; 
                OnPropertyChanged("RodGeneratorGridRodDiameter"); 
            }
        }

        /// <summary>
        /// Minimum of 0.04, so 0.039 is refused. The default is 0.1.
        /// </summary>
        double mRodGeneratorGridSV;
        /// <summary>
        /// Used to generate a grid of rods
        /// </summary>
        public double RodGeneratorGridSV
        {
            get { return this.mRodGeneratorGridSV; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorGridSV"); return; }
                if (value < 0.04d) { OnPropertyChanged("RodGeneratorGridSV"); return; }
                this.mRodGeneratorGridSV = value; 
                OnPropertyChanged("RodGeneratorGridSV"); 
            }
        }

        /// <summary>
        /// Same 0.04 minimum and 0.1 default as RodGeneratorGridSV.
        /// </summary>
        double mRodGeneratorGridSH;
        /// <summary>
        /// Used to generate a grid of rods
        /// </summary>
        public double RodGeneratorGridSH
        {
            get { return this.mRodGeneratorGridSH; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorGridSH"); return; }
                if (value < 0.04d) { OnPropertyChanged("RodGeneratorGridSH"); return; }
                this.mRodGeneratorGridSH = value; 
                OnPropertyChanged("RodGeneratorGridSH"); 
            }
        }

        /// <summary>
        /// Only NaN is refused, so negative offsets are kept. The constructor leaves this at 0.
        /// </summary>
        double mRodGeneratorGridDX;
        /// <summary>
        /// Used to generate a grid of rods
        /// </summary>
        public double RodGeneratorGridDX
        {
            get { return this.mRodGeneratorGridDX; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorGridDX"); return; }
                this.mRodGeneratorGridDX = value;
                OnPropertyChanged("RodGeneratorGridDX"); 
            }
        }

        /// <summary>
        /// Same NaN-only rule as RodGeneratorGridDX, and it also starts at 0.
        /// </summary>
        double mRodGeneratorGridDY;
        /// <summary>
        /// Used to generate a grid of rods
        /// </summary>
        public double RodGeneratorGridDY
        {
            get { return this.mRodGeneratorGridDY; }
            set 
            {
                if (double.IsNaN(value)) { OnPropertyChanged("RodGeneratorGridDY"); return; }
                this.mRodGeneratorGridDY = value; 
                OnPropertyChanged("RodGeneratorGridDY"); 
            }
        }

        /// <summary>
        /// Written by CalculateModelSize from the first corner point. The setter has no check, so
        /// any value, NaN included, is stored and announced.
        /// </summary>
        double mModelX;
        /// <summary>
        /// Used by the view to center the drawing
        /// </summary>
        public double ModelX
        {
            get { return this.mModelX; }
            set 
            { 
                this.mModelX = value;
                OnPropertyChanged("ModelX");
            }
        }

        /// <summary>
        /// Y counterpart of ModelX, also filled by CalculateModelSize and stored unchecked.
        /// </summary>
        double mModelY;
        /// <summary>
        /// Used by the view to center the drawing
        /// </summary>
        public double ModelY
        {
            get { return this.mModelY; }
            set 
            {
                this.mModelY = value; 
                OnPropertyChanged("ModelY"); 
            }
        }

        /// <summary>
        /// CalculateModelSize sets this to the X distance between the two corners. The setter takes
        /// negative values too.
        /// </summary>
        double mModelWidth;
        /// <summary>
        /// Used by the view to center the drawing
        /// </summary>
        public double ModelWidth
        {
            get { return this.mModelWidth; }
            set 
            {
                this.mModelWidth = value; 
                OnPropertyChanged("ModelWidth"); 
            }
        }

        /// <summary>
        /// CalculateModelSize sets this to the Y distance between the two corners.
        /// </summary>
        double mModelHeight;
        /// <summary>
        /// Used by the view to center the drawing
        /// </summary>
        public double ModelHeight
        {
            get { return this.mModelHeight; }
            set 
            {
                this.mModelHeight = value; 
                OnPropertyChanged("ModelHeight"); 
            }
        }

        /// <summary>
        /// Calculate the size required to fit all vertices
        /// </summary>
        public void CalculateModelSize()
        {
            // data.VerticesDiagonal supplies two points through out parameters. The first becomes
            // the model origin, and the distance to the second becomes its size.
            Point p1,p2;
            data.VerticesDiagonal(out p1,out p2);
            // Each of the four assignments raises its own PropertyChanged, so a bound view sees
            // four updates: X and Y first, then width and height.
            this.ModelX = p1.X;
            this.ModelY = p1.Y;
            // For corners (0, 0) and (0.7, 0.5), this sets ModelX 0, ModelY 0, ModelWidth 0.7 and
            // ModelHeight 0.5. The size comes out negative if p2 lies left of or below p1.
            this.ModelWidth = p2.X-p1.X;
            this.ModelHeight =p2.Y-p1.Y;
        }

        /// <summary>
        /// Raise the PropertyChanged event on all Logical Lists
        /// </summary>
        public void UnitUpDate()
        {
            // Re-announcing the three view properties makes bound controls re-read them and
            // refresh their shown values without building new views.
            OnPropertyChanged("Geometry");
            OnPropertyChanged("Rods");
            OnPropertyChanged("Loads");
            
            // Only loads receive the forwarded call; vertices and rods rely on the notifications
            // above alone. The foreach cast throws InvalidCastException at the first load that
            // does not implement IUnitUpDate.
            foreach (IUnitUpDate node in this.Loads)
            {
                node.UnitUpDate();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExpertiseDesignViewModel(ExpertiseDesignData data)
        {
            // data has to be stored before the views are built, since each view is created from
            // one of its collections. A null data throws NullReferenceException at data.Vertices.
            this.data = data;

            // The views are assigned through their setters, which raise PropertyChanged. Every
            // default after this goes straight into a backing field without notification.
            Geometry = new System.Windows.Data.ListCollectionView(data.Vertices);
            Loads = new System.Windows.Data.ListCollectionView(data.Loads);
            Rods = new System.Windows.Data.ListCollectionView(data.Rods);


            // -1 marks "no selection" in all three lists.
            this.mSelectedVertexIndex = -1;
            this.mSelectedRodIndex = -1;
            this.mSelectedLoadIndex = -1;

            // Because defaults are written to the backing fields, the setter ranges are not
            // applied here. Each chosen value still lies inside its setter's range, e.g. 0.05
            // within [0.01, 0.50].
            this.mGridlineEvery = 0.05;
            this.mSnapToGrid = true;



            // 14E-3 is 0.014, above the 0.004 floor.
            this.mNewRodDiameter = 14E-3;

            // New-load defaults: an SLS case with My 10000.0, Mz 20000.0 and N 30000.0.
            this.mNewLoadCaseType = LoadCaseType.SLS;
            this.mNewLoadMy = 10000.0;
            this.mNewLoadMz = 20000.0;
            this.mNewLoadN = 30000.0;

            // A 0.7 by 0.7 rectangle, with both counts at their minimum of 1.
            this.mSectionDefinitionRectangularB = 0.7;
            this.mSectionDefinitionRectangularH = 0.7;
            this.mSectionDefinitionRectangularN = 1;
            this.mSectionDefinitionRectangularM = 1;


            this.mSectionDefinitionLShapeB = 0.3;
            this.mSectionDefinitionLShapeH = 0.7;
            this.mSectionDefinitionLShapeBf = 0.7;
            this.mSectionDefinitionLShapeHf = 0.2;

            this.mSectionDefinitionTShapeB = 0.3;
            this.mSectionDefinitionTShapeH = 0.7;
            this.mSectionDefinitionTShapeBf = 0.7;
            this.mSectionDefinitionTShapeBw = 0.3;
            this.mSectionDefinitionTShapeHf = 0.2;



            this.mSectionDefinitionHShapeB = 0.3;
            this.mSectionDefinitionHShapeH = 0.7;
            this.mSectionDefinitionHShapeBf = 0.7;
            this.mSectionDefinitionHShapeBfp = 0.4;
            this.mSectionDefinitionHShapeHf = 0.2;
            this.mSectionDefinitionHShapeHfp = 0.2;

            this.mSectionDefinitionTrapezeB = 0.3;
            this.mSectionDefinitionTrapezeBf = 0.7;
            this.mSectionDefinitionTrapezeH = 0.7;

            this.mSectionDefinitionPolygonalD = 0.7;
            this.mSectionDefinitionPolygonalN = 16;

            this.mSectionDefinitionEllipseD1 = 1.1;
            this.mSectionDefinitionEllipseD2 = 0.6;
            this.mSectionDefinitionEllipseN = 16;

            // P1Y is not set and stays 0, so the default points are (0.02, 0), (0.2, 0.5) and
            // (0.7, 0.3).
            this.mSectionDefinition3pointsP1X = 0.02;
            this.mSectionDefinition3pointsP2X = 0.2;
            this.mSectionDefinition3pointsP2Y = 0.5;
            this.mSectionDefinition3pointsP3X = 0.7;
            this.mSectionDefinition3pointsP3Y = 0.3;
            this.mSectionDefinition3pointsN = 12;


            // Rod generator defaults. Segment and cover both get a 0.1 spacing and 12 rods, so
            // switching between Spacing and EqualDivision still finds a valid value for either
            // mode.
            this.mRodGeneratorCornerRodDiameter = 14E-3;
            this.mRodGeneratorSegmentRodDiameter = 15E-3;
            this.mRodGeneratorSegmentP1X = 0.2;
            this.mRodGeneratorSegmentP1Y = 0.4;
            this.mRodGeneratorSegmentP2X = 0.6;
            this.mRodGeneratorSegmentP2Y = 0.4;
            this.mRodGeneratorSegmentRodsSpacing = 0.1;
            this.mRodGeneratorSegmentNumberOfRods = 12;
            // Both generators start in EqualDivision mode.
            this.mRodGeneratorSegmentType = ExpertiseDesignViewModel.RodGeneratorDispalcementType.EqualDivision;
            this.mRodGeneratorCoverType = ExpertiseDesignViewModel.RodGeneratorDispalcementType.EqualDivision;
            this.mRodGeneratorCoverRodDiameter = 16E-3;
            this.mRodGeneratorCoverRodsSpacing = 0.1;
            this.mRodGeneratorCoverNumberOfRods = 12;
            // RodGeneratorGridDX, RodGeneratorGridDY and RodGeneratorCoverD are not set here and
            // start at 0.
            this.mRodGeneratorGridRodDiameter = 14E-3;
            this.mRodGeneratorGridSV = 0.1;
            this.mRodGeneratorGridSH = 0.1;
        }
    }
}
