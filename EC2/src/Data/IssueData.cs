/*
 * Keeps one calculation issue's input bundles (reinforcement, column, design, analysis,
 * deflection, multispan beam, expertise) together with the selected calculation group and type. It
 * turns that selection into a load style that it writes to the main project's element. The bundle
 * setters swap PropertyChanged subscriptions, element links and shear-inclination registrations
 * with the main project, and OnProjectAttached and OnProjectDetached do the same registration when
 * the issue joins or leaves a project. GetIssueCalculated hashes the issue's state, and CopyData
 * carries design inputs over into the analysis or deflection bundles.
 */
using System;
using System.Collections.Generic;
using BraveRex.Data;
using EC2.Data.Core;
using System.ComponentModel;
using System.Xml.Serialization;
using BraveRex.Serialize;
using EC2.Data.MultispanBeam;
using EC2.Data.Expertise;

namespace EC2.Data
{
    public partial class IssueData : IssueBase<ProjectData, GeneralData, ElementData, IssueData>
    {
        /// <summary>
        /// Hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void Create(IssueData issue);

        /// <summary>
        /// Backing flag for IsClone. For a clone, ShouldSerializeMultispanBeam leaves the multispan
        /// beam out of XML, and the CalcGroup setter skips the side menu when no main project is
        /// attached.
        /// </summary>
        protected bool isClone = false;
        public bool IsClone
        {
            get
            {
                return isClone;
            }
            set
            {
                isClone = value;
            }
        }

        /// <summary>
        /// Set in the constructor and replaced only through the setter. The setter dereferences
        /// both the old and the new value, so it must never be given null.
        /// </summary>
        ReinforcementBundle reinforcement;
        public ReinforcementBundle Reinforcement
        {
            get
            {
                return reinforcement;
            }
            set
            {
                // The old bundle's shear inclination is removed from the project's selector list
                // before the swap, and the new one is added after it. This keeps the list
                // following the current bundle and not the one being replaced.
                ProjectData mainProject = MainProject;
                if (mainProject != null)
                    mainProject.General.Inclinations.Selectors.Remove(reinforcement.VerticalForce.Shear.Inclination);
                // Detaching the old bundle stops its later LoadType or DesignType changes from
                // recomputing this issue's load style.
                reinforcement.PropertyChanged -= OnAllCalcTypeBundleChanged;
                reinforcement.Element = null;
                reinforcement = value;
                if (mainProject != null)
                    mainProject.General.Inclinations.Selectors.Add(reinforcement.VerticalForce.Shear.Inclination);
                reinforcement.PropertyChanged += OnAllCalcTypeBundleChanged;
                reinforcement.Element = Element;
                // The new bundle may carry a different DesignType, and in the Reinforcement group
                // that decides the load style, so the style is recomputed.
                UpdateLoadStyle();
                OnPropertyChanged("Reinforcement");
            }
        }

        ColumnBundle columnReinforcement;
        public ColumnBundle ColumnReinforcement
        {
            get
            {
                return columnReinforcement;
            }

            set
            {
                // Unlike the other bundle setters, this one registers no inclination and does not
                // recompute the load style. It also clears and then restores multispanBeam's
                // element link.
                columnReinforcement.PropertyChanged -= OnAllCalcTypeBundleChanged;

                columnReinforcement.Element = null;
                multispanBeam.Element = null;

                columnReinforcement = value;

                columnReinforcement.PropertyChanged += OnAllCalcTypeBundleChanged;
                columnReinforcement.Element = this.Element;

                multispanBeam.Element = this.Element;
                OnPropertyChanged("ColumnReinforcement");
            }
        }

        AllCalcTypeBundle design;
        public AllCalcTypeBundle Design
        {
            get
            {
                return design;
            }
            set
            {
                // The same swap order as Reinforcement: unregister the old design bundle's shear
                // inclination, swap the bundle and its subscription, then register the new one.
                ProjectData mainProject = MainProject;
                if (mainProject != null)
                    mainProject.General.Inclinations.Selectors.Remove(design.ShearAndTorsion.Shear.Inclination);

                design.PropertyChanged -= OnAllCalcTypeBundleChanged;

                design = value;

                if (mainProject != null)
                    mainProject.General.Inclinations.Selectors.Add(design.ShearAndTorsion.Shear.Inclination);

                design.PropertyChanged += OnAllCalcTypeBundleChanged;
                UpdateLoadStyle();
                OnPropertyChanged("Design");
            }
        }

        AllCalcTypeBundle analysis;
        public AllCalcTypeBundle Analysis
        {
            get
            {
                return analysis;
            }
            set
            {
                // The analysis bundle follows the same swap pattern as Design, so the project's
                // selector list holds this issue's current analysis inclination.
                ProjectData mainProject = MainProject;
                if (mainProject != null)
                    mainProject.General.Inclinations.Selectors.Remove(analysis.ShearAndTorsion.Shear.Inclination);

                analysis.PropertyChanged -= OnAllCalcTypeBundleChanged;

                analysis = value;

                if (mainProject != null)
                    mainProject.General.Inclinations.Selectors.Add(analysis.ShearAndTorsion.Shear.Inclination);

                analysis.PropertyChanged += OnAllCalcTypeBundleChanged;
                UpdateLoadStyle();
                OnPropertyChanged("Analysis");
            }
        }

        DeflectionBundle deflection;
        public DeflectionBundle Deflection
        {
            get
            {
                return deflection;
            }
            set
            {
                // No subscription or inclination handling here. Only replacing the whole bundle
                // triggers UpdateLoadStyle, which matters when the Section group has Deflection
                // selected.
                deflection = value;
                UpdateLoadStyle();
                OnPropertyChanged("Deflection");
            }
        }

        MultispanBeamBundle multispanBeam;
        public MultispanBeamBundle MultispanBeam
        {
            get
            {
                return multispanBeam;
            }
            set
            {
                // The new bundle's Element is not set here. It gets the element link in
                // OnProjectAttached or in the ColumnReinforcement setter.
                multispanBeam = value;
                OnPropertyChanged("MultispanBeam");
            }
        }

        ExpertiseBundle expertise;
        public ExpertiseBundle Expertise
        {
            get
            {
                return expertise;
            }
            set
            {
                expertise = value;
                OnPropertyChanged("Expertise");
            }
        }

        /// <summary>
        /// XmlSerializer calls this ShouldSerialize method to decide whether to write
        /// MultispanBeam, so clones are serialized without it.
        /// </summary>
        public bool ShouldSerializeMultispanBeam()
        {
            return !IsClone;
        }

        /// <summary>
        /// Reinforcement ratio limit ρ that the axial-force analysis hands from the issue to its element
        /// (Calculator.BeamStirrupZones); a calculation value, not stored.
        /// </summary>
        [XmlIgnore]
        public DataCell PMRoas { get; set; }

        /// <summary>
        /// Starts at the enum's default value; the constructor does not set it.
        /// </summary>
        private CalculationType calcType;
        public CalculationType CalcType
        {
            get
            {
                return calcType;
            }
            set
            {
                // Returning early on an unchanged value skips the load-style recomputation and the
                // three notifications. Current and CurrentRods are notified because both are read
                // from calcType.
                if (calcType == value)
                    return;

                calcType = value;

                UpdateLoadStyle();

                OnPropertyChanged("CalcType");
                OnPropertyChanged("Current");
                OnPropertyChanged("CurrentRods");
            }
        }

        CalculationGroup calcGroup;
        public CalculationGroup CalcGroup
        {
            get
            {
                return calcGroup;
            }
            set
            {
                // The early return means an unchanged group does not reset AFWithBending or show
                // the side menu again.
                if (calcGroup == value)
                    return;

                calcGroup = value;
                // Each actual group change puts the design bundle's AFWithBending data back to the
                // AxialForceWithBending load type.
                Design.AFWithBending.SetLoadType(LoadsType.AxialForceWithBending);

                // The side menu follows the group only outside clones. With a project attached,
                // the project's clone flag decides; otherwise this issue's own flag does.
                if (MainProject != null)
                {
                    if (!MainProject.IsClone)
                        App.SideMenuShowGroup(value);
                }
                else if (!isClone)
                    App.SideMenuShowGroup(value);

                // If the element's section type shares no bit with the new group's mask, it is
                // replaced by an allowed type. UserDefined is checked second, so it wins when both
                // are allowed. For example, switching to Expertise (mask UserDefined) with a
                // Rectangular element gives a zero overlap, and the element becomes UserDefined.
                // With a zero mask no branch applies and the type stays.
                if (Element != null && (Element.Type & CurrentSectionTypeMask) == 0)
                {
                    if ((CurrentSectionTypeMask & SectionType.Rectangular) != 0)
                        Element.Type = SectionType.Rectangular;
                    if ((CurrentSectionTypeMask & SectionType.UserDefined) != 0)
                        Element.Type = SectionType.UserDefined;
                }

                UpdateLoadStyle();
                OnPropertyChanged("CurrentSectionTypeMask");
                OnPropertyChanged("CalcGroup");
                OnPropertyChanged("Current");
            }
        }

        [XmlIgnore]
        public SectionType CurrentSectionTypeMask
        {
            get
            {
                // Maps each group to the section shapes it accepts as a bit mask. Column, for
                // instance, accepts rectangular, circular and polygonal, but not L, T or H shapes.
                // The second switch handles the remaining groups, and any group that is not listed
                // yields 0.
                switch (CalcGroup)
                {
                    case CalculationGroup.Section:
                        return SectionType.Rectangular | SectionType.LShape | SectionType.TShape | SectionType.HShape | SectionType.Circular | SectionType.Polygonal;
                    case CalculationGroup.Reinforcement:
                        return SectionType.Rectangular | SectionType.LShape | SectionType.TShape | SectionType.HShape;
                    case CalculationGroup.Column:
                        return SectionType.Rectangular | SectionType.Circular | SectionType.Polygonal;
                }
                switch (CalcGroup)
                {
                    case CalculationGroup.MultispanBeam:
                        return SectionType.Rectangular | SectionType.LShape | SectionType.TShape | SectionType.HShape;

                    case CalculationGroup.Expertise:
                        return SectionType.UserDefined;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Every bundle is created here because the property setters dereference the previous
        /// value. calcGroup is set through its field, so construction does not show the side menu,
        /// recompute the load style or raise notifications. The partial Create hook runs last, when
        /// all bundles exist.
        /// </summary>
        public IssueData()
        {
            reinforcement = new ReinforcementBundle();
            columnReinforcement = new ColumnBundle();
            design = new AllCalcTypeBundle();
            analysis = new AllCalcTypeBundle();
            deflection = new DeflectionBundle();
            multispanBeam = new MultispanBeamBundle();
            expertise = new ExpertiseBundle();

            calcGroup = CalculationGroup.Section;
            Create(this);
        }

        [XmlIgnore]
        public RodsData CurrentRods
        {
            get
            {
                // Returns the rod data of the current case area for the three calculation types it
                // knows. Any other calcType gives null.
                switch (calcType)
                {
                    case CalculationType.Design: return design.Current.Case.Area.Rods;
                    case CalculationType.Analysis: return analysis.Current.Case.Area.Rods;
                    case CalculationType.Deflection: return deflection.Current.Case.Area.Rods;
                }
                return null;
            }
        }

        [XmlIgnore]
        public AllCalcTypeBase Current
        {
            get
            {
                // Resolves through the indexer with the currently selected calculation type.
                return this[CalcType];
            }
        }

        [XmlIgnore]
        public AllCalcTypeBase this[CalculationType calcType]
        {
            get
            {
                // Design and Analysis return AllCalcTypeBundle instances and Deflection returns
                // the DeflectionBundle. Other types give null.
                switch (calcType)
                {
                    case CalculationType.Design: return Design;
                    case CalculationType.Analysis: return Analysis;
                    case CalculationType.Deflection: return Deflection;
                }
                return null;
            }
            set
            {
                // Assignments go through the property setters, so subscriptions and inclinations
                // are updated. A value of the wrong bundle type, or an unlisted type, is ignored
                // without error.
                switch (calcType)
                {
                    case CalculationType.Deflection:
                        if (value is DeflectionBundle)
                            Deflection = value as DeflectionBundle;
                        break;
                    case CalculationType.Design:
                        if (value is AllCalcTypeBundle)
                            Design = value as AllCalcTypeBundle;
                        break;
                    case CalculationType.Analysis:
                        if (value is AllCalcTypeBundle)
                            Analysis = value as AllCalcTypeBundle;
                        break;
                }
            }
        }

        /// <summary>
        /// Works out the load style from the calculation group, writes it to the main project's
        /// element when a project is attached, and returns it. Groups that are not listed keep
        /// AxialForce.
        /// </summary>
        protected LoadsType UpdateLoadStyle()
        {
            LoadsType lt = LoadsType.AxialForce;
            AllCalcTypeBase current = Current;
            switch (calcGroup)
            {
                case CalculationGroup.Section:
                    // With Deflection selected in the Section group, the current bundle's LoadType
                    // is forced to SimpleBending before it is read, so that pair always yields
                    // SimpleBending.
                    if (calcType == CalculationType.Deflection && current != null)
                        current.LoadType = LoadsType.SimpleBending;
                    if (current == null)
                        lt = LoadsType.AxialForce;
                    else
                        lt = current.LoadType;
                    break;
                // Reinforcement designed for vertical force maps to ShearAndTorsion. Any other
                // DesignType maps to SimpleBending.
                case CalculationGroup.Reinforcement:
                    if (Reinforcement.DesignType == ReinforcementDesignType.VerticalForce)
                        lt = LoadsType.ShearAndTorsion;
                    else
                        lt = LoadsType.SimpleBending;
                    break;
                case CalculationGroup.Column:
                    lt = LoadsType.AxialForceWithBiaxialBending;
                    break;
                case CalculationGroup.MultispanBeam:
                    lt = LoadsType.SimpleBending;
                    break;
                case CalculationGroup.Expertise:
                    lt = LoadsType.AxialForceWithBiaxialBending;
                    break;
            }
            ProjectData mainProject = MainProject;
            if (mainProject != null)
            {
                mainProject.Element.LoadStyle = lt;
            }
            return lt;
        }

        /// <summary>
        /// Attached to the bundles that the setters subscribe to. Only LoadType and DesignType
        /// changes can alter the load style, so other property names are ignored.
        /// </summary>
        protected void OnAllCalcTypeBundleChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LoadType")
            {
                UpdateLoadStyle();
            }
            else if (e.PropertyName == "DesignType")
            {
                UpdateLoadStyle();
            }
        }

        public override BraveRex.Reporting.StringReplacer CreateReplacer()
        {
            return EC2.CalculationNote.Generator.CreateReplacer(this);
        }

        /// <summary>
        /// Uses MainProject, not the argument, to find the project whose selector list gets the
        /// three shear inclinations removed. It then clears the element link on the four bundles
        /// that carry one.
        /// </summary>
        protected override void OnProjectDetached(CommonData value)
        {
            ProjectData mainProject = MainProject;
            if (mainProject == null)
                return;

            mainProject.General.Inclinations.Selectors.Remove(design.ShearAndTorsion.Shear.Inclination);
            mainProject.General.Inclinations.Selectors.Remove(analysis.ShearAndTorsion.Shear.Inclination);
            mainProject.General.Inclinations.Selectors.Remove(reinforcement.VerticalForce.Shear.Inclination);

            reinforcement.Element = null;
            columnReinforcement.Element = null;
            multispanBeam.Element = null;
            expertise.Element = null;
        }

        /// <summary>
        /// Mirrors OnProjectDetached. It registers the same three inclinations with the attached
        /// project and links the bundles to this issue's Element.
        /// </summary>
        protected override void OnProjectAttached(CommonData value)
        {
            ProjectData mainProject = value as ProjectData;
            if (mainProject == null)
                return;

            mainProject.General.Inclinations.Selectors.Add(design.ShearAndTorsion.Shear.Inclination);
            mainProject.General.Inclinations.Selectors.Add(analysis.ShearAndTorsion.Shear.Inclination);
            mainProject.General.Inclinations.Selectors.Add(reinforcement.VerticalForce.Shear.Inclination);

            // Only when this issue is the project's main Issue, the reinforcement's bending rod
            // thickness is taken from the element's selected main bar thickness.
            if (object.ReferenceEquals(this, mainProject.Issue))
                Reinforcement.BendingMoment.RodThickness = (double)mainProject.Element.MainBarsThickness.SelectedClone;

            reinforcement.Element = Element;
            multispanBeam.Element = Element;
            columnReinforcement.Element = Element;
            expertise.Element = Element;
        }

        /// <summary>
        /// The hash input is the group, the type, every bundle and the element. The multispan beam
        /// and expertise bundles contribute only their DesignData and ParametersData, and "EC2" and
        /// the action are passed with the array.
        /// </summary>
        protected override string GetIssueCalculated(IssueBase<ProjectData, GeneralData, ElementData, IssueData> issue, ElementBase<ProjectData, GeneralData, ElementData, IssueData> element, string action)
        {
            IssueData data = issue as IssueData;
            object[] reps = new object[] 
            {
                  data.calcGroup,
                  data.calcType,
                  data.reinforcement,
                  data.design,
                  data.analysis,
                  data.deflection,
                  data.columnReinforcement,
                  data.multispanBeam.DesignData,
                  data.multispanBeam.ParametersData,
                  data.expertise.DesignData,
                  data.expertise.ParametersData,
                  element
            };
            return MD5Calculator.CalculateMD5Hash(reps, "EC2", action);
        }

        /// <summary>
        /// Copies only from the Design calculation; any other current type returns false without
        /// changes. The branch is chosen by the design bundle's load type: SimpleBending,
        /// ShearAndTorsion, or every other load type through the load-type indexers.
        /// </summary>
        public bool CopyData(CalculationType toCalcType)
        {
            if (calcType != CalculationType.Design)
                return false;

            AllCalcTypeData baseAll;
            AllCalcTypeData toAll;

            LoadsType load = design.LoadType;

            // For SimpleBending, Analysis receives As1, As2 and the crack-restriction flag.
            // Deflection receives one governing moment and the areas, and any other target returns
            // false.
            if (load == LoadsType.SimpleBending)
            {
                baseAll = design.SimpleBending;
                switch (toCalcType)
                {
                    case CalculationType.Analysis:
                        toAll = analysis.SimpleBending;
                        toAll.Case.Area.As1 = baseAll.Case.Area.As1;
                        toAll.Case.Area.As2 = baseAll.Case.Area.As2;
                        toAll.UseCrackRestriction = baseAll.UseCrackRestriction;
                        analysis.LoadType = LoadsType.SimpleBending;
                        return true;
                    case CalculationType.Deflection:
                        double momentMax = 0.0;
                        // Keeps the SLS case moment with the largest magnitude, sign included.
                        // Mmax is used unless its magnitude is at most 1e-7, in which case Mmin is
                        // used. For example, SLS cases (Mmax 0, Mmin -50) and (Mmax 30) give -50
                        // and 30, so momentMax is -50. Non-SLS cases are skipped, and with no SLS
                        // case the result stays 0.
                        foreach (LoadCase loadCase in baseAll.LoadCases.Cases.Items)
                        {
                            if (loadCase.LoadType != LoadCaseType.SLS)
                                continue;

                            double moment;
                            if (System.Math.Abs((double)loadCase.Load.Mmax) > 1e-7)
                                moment = (double)loadCase.Load.Mmax;
                            else
                                moment = (double)loadCase.Load.Mmin;

                            if (System.Math.Abs(moment) > System.Math.Abs(momentMax))
                                momentMax = moment;
                        }

                        // Every DeflectionType entry receives the same moment as Mmax, along with
                        // the design's As1 and As2.
                        foreach (DeflectionType deflectionType in Enum.GetValues(typeof(DeflectionType)))
                        {
                            DeflectionData deflectionData = deflection[deflectionType];
                            deflectionData.Case.Load.Mmax = (DataCell)momentMax;
                            deflectionData.Case.Area.As1 = baseAll.Case.Area.As1;
                            deflectionData.Case.Area.As2 = baseAll.Case.Area.As2;
                        }
                        return true;
                    default:
                        return false;
                }
            }

            // toCalcType is not checked in this branch, so ShearAndTorsion data always goes to the
            // analysis bundle. That includes axial force, stirrup area, number of arms,
            // inclination, cot θ and spacing.
            if (load == LoadsType.ShearAndTorsion)
            {
                baseAll = design.ShearAndTorsion;
                toAll = analysis.ShearAndTorsion;

                toAll.Case.Load.N = baseAll.Case.Load.N;
                toAll.Case.Area.As = baseAll.Case.Area.As;
                toAll.Shear.NumberOfArms = baseAll.Shear.NumberOfArms;
                toAll.Shear.Inclination = baseAll.Shear.Inclination;
                toAll.Shear.CtgTheta = baseAll.Shear.CtgTheta;
                toAll.Shear.Spacing = baseAll.Shear.Spacing;

                analysis.LoadType = LoadsType.ShearAndTorsion;
                return true;
            }

            // For the remaining load types, the design and analysis entries for that load type are
            // paired. All reinforcement areas are copied.
            baseAll = design[load];
            toAll = analysis[load];

            toAll.Case.Area.As = baseAll.Case.Area.As;
            toAll.Case.Area.As1 = baseAll.Case.Area.As1;
            toAll.Case.Area.As2 = baseAll.Case.Area.As2;
            toAll.Case.Area.As3 = baseAll.Case.Area.As3;
            toAll.Case.Area.As4 = baseAll.Case.Area.As4;
            // A NaN eccentricity is not copied; the analysis gets a fresh DataCell for it instead.
            toAll.Case.Area.Eccentricity = (double.IsNaN((double)baseAll.Case.Area.Eccentricity) ? new DataCell() : baseAll.Case.Area.Eccentricity);
            toAll.Case.Area.EccentricityY = (double.IsNaN((double)baseAll.Case.Area.EccentricityY) ? new DataCell() : baseAll.Case.Area.EccentricityY);
            toAll.Case.Area.EccentricityZ = (Double.IsNaN((double)baseAll.Case.Area.EccentricityZ) ? new DataCell() : baseAll.Case.Area.EccentricityZ);

            toAll.UseCrackRestriction = baseAll.UseCrackRestriction;
            toAll.UseBuckling = baseAll.UseBuckling;
            // The buckling data goes through DeepCloner.XMLClone, while the other values are
            // assigned directly.
            toAll.BucklingY = DeepCloner.XMLClone<BucklingData>(baseAll.BucklingY);
            toAll.BucklingZ = DeepCloner.XMLClone<BucklingData>(baseAll.BucklingZ);

            // The analysis load type is set to match the design, so it shows the data that was
            // just copied.
            analysis.LoadType = design.LoadType;
            return true;
        }
    }
}
