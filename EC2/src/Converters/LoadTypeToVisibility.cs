namespace EC2.Converters
{
    using System.Windows;

    /// <summary>
    /// Converter which check is required visibility is visible.
    /// </summary>
    public class LoadTypeToVisibility : LoadsTypeToTConverter<Visibility>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadTypeToVisibility"/> class.
        /// </summary>
        public LoadTypeToVisibility()
        {
            // Every load type starts as Collapsed, so XAML needs to set only the types that should
            // be shown.
            this.SetDefaultValues();
        }

        /// <summary>
        /// Gets or sets visibility value when axial force load type is visible.
        /// </summary>
        public Visibility AxialForceVisibility
        {
            // These properties use the same fields as the base properties, giving Visibility-typed
            // names for XAML while Convert reads the base fields.
            get { return this.axialForcevalue; }
            set { this.axialForcevalue = value; }
        }

        /// <summary>
        /// Gets or sets visibility value when simple bending load type is visible.
        /// </summary>
        public Visibility SimpleBendingVisibility
        {
            get { return this.simpleBendingValue; }
            set { this.simpleBendingValue = value; }
        }

        /// <summary>
        /// Gets or sets visibility value when axial force with bending load type is visible.
        /// </summary>
        public Visibility AFwBVisibility
        {
            get { return this.aFwBValue; }
            set { this.aFwBValue = value; }
        }

        /// <summary>
        /// Gets or sets visibility value when axial force with biaxial bending load type is visible.
        /// </summary>
        public Visibility AFwBBVisibility
        {
            get { return this.aFwBBValue; }
            set { this.aFwBBValue = value; }
        }

        /// <summary>
        /// Gets or sets visibility value when shear with torsion load type is visible.
        /// </summary>
        public Visibility ShearVisibility
        {
            get { return this.shearValue; }
            set { this.shearValue = value; }
        }

        /// <summary>
        /// Create default value set all requierd values to Collapsed.
        /// </summary>
        private void SetDefaultValues()
        {
            // Without this the fields would hold default(Visibility), which is Visible, so unset
            // load types would show.
            this.AxialForceVisibility = Visibility.Collapsed;
            this.SimpleBendingVisibility = Visibility.Collapsed;
            this.AFwBVisibility = Visibility.Collapsed;
            this.AFwBBVisibility = Visibility.Collapsed;
            this.ShearVisibility = Visibility.Collapsed;
        }
    }
}
