/*
 * Groups the design, parameter and result view models of an expertise and controls which design
 * rows are visible. The three view models are built only through the internal SetData overloads,
 * each wrapping its data object and raising a property change notification. Design, Results and
 * Parameters are excluded from XML serialization, while DesignType is not. Setting DesignType
 * hides every rod and vertex row, then shows rods for the Rods and Results types or vertices for
 * Geometry. The results overload calls Design.CalculateModelSize, so the design must be set first.
 * UnitUpDate passes unit changes on to Design and Results when they exist.
 */
namespace EC2.Data.Expertise
{
    using EC2.Data;
    using EC2.Data.Core;
    using EC2.Data.Expertise.Database.Rows;
    using EC2.Data.Expertise.ViewModel;
    using BraveRex.Data;
    using System.Xml.Serialization;

    public class ExpertiseViewModel : BaseData, IUnitUpDate
    {
        private ExpertiseDesignViewModel design;

        private ExpertiseParametersViewModel parameters;

        private ExpertiseResultsViewModel results;

        private ExpertiseDesignType designType;

        [XmlIgnore]
        public ExpertiseDesignViewModel Design { get => this.design; protected set { this.design = value; this.OnPropertyChanged("Design"); } }

        [XmlIgnore]
        public ExpertiseResultsViewModel Results { get => this.results; protected set { this.results = value; this.OnPropertyChanged("Results"); } }

        [XmlIgnore]
        public ExpertiseParametersViewModel Parameters { get => this.parameters; protected set { this.parameters = value; this.OnPropertyChanged("Parameters"); } }

        public ExpertiseDesignType DesignType
        {
            get => this.designType;
            set
            {
                // Notification fires only on an actual change, but visibility is refreshed on
                // every set, so assigning the same type again still reapplies it.
                if (value != this.designType)
                {
                    this.designType = value;
                    this.OnPropertyChanged("DesignType");
                }
                this.RefreshRodsAndVerticesVisibility();
            }
        }

        public void RefreshRodsAndVerticesVisibility()
        {
            if (this.Design == null)
            {
                return;
            }
            // Hiding all rows first stops rows from the previous type staying visible; a
            // DesignType not handled by the switch leaves everything hidden.
            foreach (RodRow rodRow in this.Design.Rods)
            {
                rodRow.IsVisible = false;
            }
            foreach (VertexRow vertexRow in this.Design.Geometry)
            {
                vertexRow.IsVisible = false;
            }
            switch (this.DesignType)
            {
                case ExpertiseDesignType.Rods:
                case ExpertiseDesignType.Results:
                    foreach (RodRow rodRow in this.Design.Rods)
                    {
                        rodRow.IsVisible = true;
                    }
                    break;
                case ExpertiseDesignType.Geometry:
                    foreach (VertexRow vertexRow in this.Design.Geometry)
                    {
                        vertexRow.IsVisible = true;
                    }
                    break;
            }
        }

        internal void SetData(ExpertiseDesignData data)
        {
            this.Design = new ExpertiseDesignViewModel(data);
        }

        internal void SetData(ExpertiseParametersData data)
        {
            this.Parameters = new ExpertiseParametersViewModel(data);
        }

        internal void SetData(ExpertiseResultsData data)
        {
            this.Results = new ExpertiseResultsViewModel(data);
            // Design must already be set, since a null Design here throws NullReferenceException.
            this.Design.CalculateModelSize();
        }

        public void UnitUpDate()
        {
            // Either view model may still be null if its SetData overload has not run yet.
            if (this.Design != null)
            {
                this.Design.UnitUpDate();
            }
            if (this.Results != null)
            {
                this.Results.UnitUpDate();
            }
        }
    }
}
