using System.Collections.Generic;
using System.Windows;

using Microsoft.Research.DynamicDataDisplay.DataSources;

using BraveRex.Data;
using System.Xml.Serialization;

namespace EC2.Data
{
    /// <summary>
    /// Will contain Column Reinforcement Calculation results
    /// </summary>
    public class ColumnReinforcementDrawData : BaseData
    {
        #region variables and constructor
      
        // Bending Moment Envelope For Y and Z
        private ObservableDataSource<Point> bendingMomentEnvelopeDiagramPositiveOnY;
        /// <summary>
        /// The positive and negative envelopes for each axis are held as separate sources so each
        /// can be charted as its own series.
        /// </summary>
        private ObservableDataSource<Point> bendingMomentEnvelopeDiagramPositiveOnZ;
        private ObservableDataSource<Point> bendingMomentEnvelopeDiagramNegativeOnY;
        private ObservableDataSource<Point> bendingMomentEnvelopeDiagramNegativeOnZ;

        //BendingMomentDiagram Z & Y
        private ObservableDataSource<Point> bendingMomentDiagramOnY;
        private ObservableDataSource<Point> bendingMomentDiagramOnZ;


        // ForceMomentDiagram
        private ObservableDataSource<Point> interactionDiagramNmy;
        private ObservableDataSource<Point> interactionDiagramNmz;
        /// <summary>
        /// One data source per curve, so the combined diagram is a set of separate series rather
        /// than a single point list.
        /// </summary>
        private ObservableDataSource<Point>[] interactionDiagramNMyMz;

        //Tracking Points on Envelope
        private ObservableDataSource<Point> strengthIssueOnYDirection;
        private ObservableDataSource<Point> strengthIssueOnZDirection;
        private ObservableDataSource<Point> strengthIssueInBothDirections;


        // MainRodData
        private MainRodDataCollection mainRodDataCollection;
        private MainRodDataSelector mainRodDataSelector;

        // Graphic Step Information
        private double step;

        #endregion

        #region properties

        /// <summary>
        /// Represents the points (x,y) of the BendingMoment envelope on positive Y axis
        /// </summary>
        public ObservableDataSource<Point> BendingMomentEnvelopeDiagramPositiveOnY
        {
            // Setters store the reference and raise change notification; points added to an
            // existing source reach the chart through the source itself, not through this
            // property.
            get { return this.bendingMomentEnvelopeDiagramPositiveOnY; }
            set
            {
                this.bendingMomentEnvelopeDiagramPositiveOnY = value;
                OnPropertyChanged("BendingMomentEnvelopeDiagramPositiveOnY");
            }
        }

        /// <summary>
        /// Represents the points (x,y) of the BendingMoment envelope on positive Z axis
        /// </summary>
        public ObservableDataSource<Point> BendingMomentEnvelopeDiagramPositiveOnZ
        {
            get { return this.bendingMomentEnvelopeDiagramPositiveOnZ; }
            set
            {
                this.bendingMomentEnvelopeDiagramPositiveOnZ = value;
                OnPropertyChanged("BendingMomentEnvelopeDiagramPositiveOnZ");
            }
        }
        /// <summary>
        /// Represents the points (x,y) of the BendingMoment envelope on negative Y axis
        /// </summary>
        /// 
        public ObservableDataSource<Point> BendingMomentEnvelopeDiagramNegativeOnY
        {
            get { return this.bendingMomentEnvelopeDiagramNegativeOnY; }
            set
            {
                this.bendingMomentEnvelopeDiagramNegativeOnY = value;
                OnPropertyChanged("BendingMomentEnvelopeDiagramNegativeOnY");
            }
        }
        /// <summary>
        /// Represents the points (x,y) of the BendingMoment envelope on negative Z axis
        /// </summary>
        /// 
        public ObservableDataSource<Point> BendingMomentEnvelopeDiagramNegativeOnZ
        {
            get { return this.bendingMomentEnvelopeDiagramNegativeOnZ; }
            set
            {
                this.bendingMomentEnvelopeDiagramNegativeOnZ = value;
                OnPropertyChanged("BendingMomentEnvelopeDiagramNegativeOnZ");
            }
        }
        /// <summary>
        /// Represents the points(x,y) of the BendingMomentDiagram on Y axis
        /// </summary>
        public ObservableDataSource<Point> BendingMomentDiagramOnY
        {
            get { return this.bendingMomentDiagramOnY; }
            set
            {
                this.bendingMomentDiagramOnY = value;
                OnPropertyChanged("BendingMomentDiagramOnY"); ;
            }
        }
        /// <summary>
        /// Represents the points(x,y) of the BendingMomentDiagram on Z axis
        /// </summary>
        public ObservableDataSource<Point> BendingMomentDiagramOnZ
        {
            get { return this.bendingMomentDiagramOnZ; }
            set
            {
                this.bendingMomentDiagramOnZ = value;
                OnPropertyChanged("BendingMomentDiagramOnZ");
            }
        }

        /// <summary>
        /// Represents points (x,y) of the AxialForce-BendingMoment Diagram on Y direction
        /// </summary>
        public ObservableDataSource<Point> InteractionDiagramNMy
        {
            // The field name uses "Nmy" while the property and notification use "NMy"; the
            // notification string must match the property name for bindings to update.
            get { return this.interactionDiagramNmy; }
            set
            {
                this.interactionDiagramNmy = value;
                OnPropertyChanged("InteractionDiagramNMy");
            }
        }
        /// <summary>
        /// Represents points (x,y) of the AxialForce-BendingMoment Diagram on Z direction
        /// </summary>
        public ObservableDataSource<Point> InteractionDiagramNMz
        {
            get { return this.interactionDiagramNmz; }
            set
            {
                this.interactionDiagramNmz = value;
                OnPropertyChanged("InteractionDiagramNMz");
            }
        }
        /// <summary>
        /// Represents points (x,y) of the AxialForce-BendingMoment Diagram on Y and Z direction
        /// </summary>
        public ObservableDataSource<Point>[] InteractionDiagramNMyMz
        {
            get { return this.interactionDiagramNMyMz; }
            set
            {
                this.interactionDiagramNMyMz = value;
                OnPropertyChanged("InteractionDiagramNMyMz");
            }
        }

        /// <summary>
        /// Represents points (x,y) on which task will be tracked on Y direction on BendingMomentEnvelopeDiagramOnY
        /// </summary>
        public ObservableDataSource<Point> StrenghtIssueOnYDirection
        {
            // The property name is spelled "Strenght"; the notification string repeats that
            // spelling, so renaming one requires renaming the other and any bindings.
            get { return this.strengthIssueOnYDirection; }
            set
            {
                this.strengthIssueOnYDirection = value;
                OnPropertyChanged("StrenghtIssueOnYDirection");
            }
        }
        /// <summary>
        /// Represents points (x,y) on which task will be tracked on Z direction on BendingMomentEnvelopeDiagramOnZ
        /// </summary>
        public ObservableDataSource<Point> StrenghtIssueOnZDirection
        {
            get { return this.strengthIssueOnZDirection; }
            set
            {
                this.strengthIssueOnZDirection = value;
                OnPropertyChanged("StrenghtIssueOnZDirection");
            }
        }
        /// <summary>
        /// Represents points (x,y) on which task will be tracked in both Y and Z direction
        /// </summary>
        public ObservableDataSource<Point> StrenghtIssueInBothDirection
        {
            get { return this.strengthIssueInBothDirections; }
            set
            {
                this.strengthIssueInBothDirections = value;
                OnPropertyChanged("StrenghtIssueInBothDirection");
            }
        }

        /// <summary>
        /// Main Rod Data Collection
        /// </summary>
        public MainRodDataCollection MainRodDataCollection
        {
            get { return this.mainRodDataCollection; }
            set
            {
                // The selector is detached from the old collection before the swap so it never
                // stays registered with a collection this object no longer holds.
                if (this.mainRodDataCollection != null)
                {
                    this.mainRodDataCollection.Selectors.Remove(this.mainRodDataSelector);
                }

                this.mainRodDataCollection = value;

                // Assigning null leaves the selector unregistered; assigning a collection
                // registers the current selector, even when that selector is still null.
                if (this.mainRodDataCollection != null)
                {
                    this.mainRodDataCollection.Selectors.Add(this.mainRodDataSelector);
                }

                OnPropertyChanged("MainRodDataCollection");
            }
        }

        /// <summary>
        /// Main Rod Data Selector with it's filter.
        /// </summary>
        public MainRodDataSelector MainRodDataSelector
        {
            get { return this.mainRodDataSelector; }
            set
            {
                // A null selector is ignored without notification, so once a selector is set the
                // property can never be cleared back to null.
                if (value == null)
                {
                    return;
                }

                // The old selector is removed and the new one added so the collection holds
                // exactly one selector from this object at a time.
                if (this.mainRodDataCollection != null)
                {
                    this.mainRodDataCollection.Selectors.Remove(this.mainRodDataSelector);
                }

                this.mainRodDataSelector = value;

                if (this.mainRodDataCollection != null)
                {
                    this.mainRodDataCollection.Selectors.Add(this.mainRodDataSelector);
                }

                OnPropertyChanged("MainRodDataSelector");
            }
        }

        /// <summary>
        /// Main Rod Data Step in drawing
        /// </summary>
        public double Step
        {
            get { return this.step; }
            set
            {
                // Written as a negated comparison so NaN is also rejected, since every comparison
                // with NaN is false.
                if (!(value >= 0.01))
                {
                    // A rejected value still raises the notification so a bound editor rereads the
                    // kept value and drops the invalid input.
                    OnPropertyChanged("Step");
                    return;
                }
                // Valid steps lie in [0.01, 1]; for example 0.5 is stored, while 0 or 1.5 leave
                // the previous step unchanged.
                if (value > 1)
                {
                    OnPropertyChanged("Step");
                    return;
                }
                this.step = value;
                OnPropertyChanged("Step");
            }
        }
        #endregion

        /// <summary>
        /// The namespace value marks this element so it is left out when the hash is computed,
        /// since the hash cannot include itself.
        /// </summary>
        [XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
        public string CalculatedHash
        {
            get;
            set;
        }

    } // CLASS


} // namespace
