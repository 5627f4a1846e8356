/*
 * Holds a project's data: its general settings, its current issue and its elements, and it runs
 * the calculation. The constructor and the General setter keep the current GeneralData subscribed
 * to Culture.CultureChanging. Assigning a section design issue reads Element.ShapeData, so Element
 * must be set before such an issue is assigned. GetDefaultIssueDescription builds its text from
 * the current issue's calculation group, and RenameElement keeps the names of stored elements in
 * line with edits.
 */
using System.Xml.Serialization;
using EC2.Data.Core;
using EC2.Data.Expertise;
using EC2.Data.MultispanBeam;
using EC2.Math;
using BraveRex;
using BraveRex.Data;

namespace EC2.Data
{
    public class ProjectData : ProjectBase<ProjectData, GeneralData, ElementData, IssueData>
    {
        /// <summary>
        /// Appended directly between the calculation type name and the load or scheme name in
        /// section descriptions, with no separator added around it.
        /// </summary>
        private static readonly string NoWarningsAndErrors = "No warning or errors found.";
        protected bool isClone;

        /// <summary>
        /// Sign if the element is a clone
        /// </summary>
        [XmlIgnore]
        public bool IsClone
        {
            get { return isClone; }
            set { isClone = value; }
        }

        /// <summary>
        /// The governing load case (and its ULS case) that the last section design chose.
        /// </summary>
        [XmlIgnore]
        public LoadCase GoverningCase { get; set; }

        [XmlIgnore]
        public LoadCase GoverningUlsCase { get; set; }

        /// <summary>
        /// Backing field for IsDemoVersionExpertise; unlike IsClone, changes to it raise
        /// PropertyChanged.
        /// </summary>
        private bool _isDemoVersionExpertise;
      
        [XmlIgnore]
        public bool IsDemoVersionExpertise
        {
            get { return _isDemoVersionExpertise; }
            set
            {
                _isDemoVersionExpertise = value;
                OnPropertyChanged("IsDemoVersionExpertise");
            }
        }

        /// <summary>
        /// Subscribes whatever General holds at construction; later replacements move the
        /// subscription through the General setter.
        /// </summary>
        public ProjectData()
        {
            Culture.CultureChanging += General.OnCultureChanging;
        }


        /// <summary>
        /// Builds the description from the issue's calculation group. Beam, column, multispan beam
        /// and expertise issues ask their group object for a name from the design type. A
        /// calculation group not handled by the switch gets only the trailing whitespace.
        /// </summary>
        public override string GetDefaultIssueDescription()
        {
            var description = new System.Text.StringBuilder();

            switch (Issue.CalcGroup)
            {
                case CalculationGroup.Reinforcement:
                    {
                        var group = new CalculationGroupBeam();
                        description.Append(group.IssueName(Issue.Reinforcement.DesignType));
                        break;
                    }
                case CalculationGroup.Column:
                    {
                        var group = new CalculationGroupColumn();
                        description.Append(group.IssueName(Issue.ColumnReinforcement.ColumnDesignType));
                        break;
                    }
                case CalculationGroup.MultispanBeam:
                    {
                        var group = new CalculationGroupMultispanBeam();
                        description.Append(group.IssueName(Issue.MultispanBeam.ViewModel.DesignType));
                        break;
                    }
                case CalculationGroup.Section:
                    {
                        CalculationType type = Issue.CalcType;
                        // Deflection issues end with the deflection scheme name; every other
                        // section type ends with the current load's type name.
                        if (type == CalculationType.Deflection)
                        {
                            description.Append(CalculationTypeMap.Names[Issue.CalcType]);
                            description.Append(NoWarningsAndErrors);
                            description.Append(DeflectionTypeMap.Names[Issue.Deflection.SchemeType]);
                        }
                        else
                        {
                            description.Append(CalculationTypeMap.Names[Issue.CalcType]);
                            description.Append(NoWarningsAndErrors);
                            description.Append(LoadsTypeMap.Names[Issue.Current.LoadType]);
                        }
                        break;
                    }
                case CalculationGroup.Expertise:
                    {
                        var group = new CalculationGroupExpertise();
                        description.Append(group.IssueName(Issue.Expertise.ViewModel.DesignType));
                        break;
                    }
            }
            // Added in every case, so the result is never empty.
            description.Append(BraveRex.Workspace.WhiteSpace);
            return description.ToString();
        }

        /// <summary>
        /// Sets the application's IsCalculating flag while Calculator runs, then clears it. The
        /// result is stored in IsCalculated and also returned, and warnings comes from Calculator.
        /// </summary>
        public override bool Calculate(out int warnings)
        {
            ((App)App.Current).IsCalculating = true;
            IsCalculated = Calculator.Calculate(this, out warnings);
            ((App)App.Current).IsCalculating = false;
            return IsCalculated;
        }

        /// <summary>
        /// The edited element is renamed through its binding; the stored copy the project's issues
        /// point at takes the new name too (SectionDataForm calls this).
        /// </summary>
        public void RenameElement(string oldName, string newName)
        {
            // Every stored element named oldName is renamed, so duplicates all change; if none
            // match, nothing changes.
            foreach (ElementData stored in Elements)
            {
                if (stored.Name == oldName)
                    stored.Name = newName;
            }
        }

        public override IssueData Issue
        {
            get
            {
                return base.Issue;
            }
            set
            {
                base.Issue = value;
                // Only section design issues are patched, using the current element's section
                // type, so the design matches the shape right after assignment.
                if (value.CalcGroup == CalculationGroup.Section
                    && value.CalcType == CalculationType.Design)
                {
                    value.Design.PatchSharedCorners(Element.ShapeData.SectionType);
                }
            }
        }

        public override GeneralData General
        {
            get
            {
                return base.General;
            }
            set
            {
                // The old General is unhooked first so that it stops receiving culture events. The
                // null checks allow General to be cleared or set from null.
                if (base.General != null)
                {
                    Culture.CultureChanging -= base.General.OnCultureChanging;
                }
                base.General = value;
                if (base.General != null)
                {
                    Culture.CultureChanging += base.General.OnCultureChanging;
                }
            }
        }
    }
}
