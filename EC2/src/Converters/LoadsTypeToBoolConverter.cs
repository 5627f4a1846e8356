namespace EC2.Converters
{
    using System;
    using EC2.Data;

    /// <summary>
    /// Converter which checks is load type flags includes required type and return boolean value Retrurn true
    /// if required load type is in LoadsType param.<see cref="EC2.Data.LoadsType"/>.
    /// </summary>
    public class LoadsTypeToBoolConverter : LoadsTypeToTConverter<bool>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadsTypeToBoolConverter"/> class.
        /// </summary>
        public LoadsTypeToBoolConverter()
        {
            // Sets every mapped value to false so only load types set true in XAML give true.
            this.SetDefaultValues();
        }

        /// <summary>
        /// Set all requierd values to false.
        /// </summary>
        private void SetDefaultValues()
        {
            // Redundant with default(bool) but keeps the starting state explicit, as in the
            // Visibility converter.
            this.AxialForcevalue = false;
            this.SimpleBendingValue = false;
            this.AFwBValue = false;
            this.AFwBBValue = false;
            this.ShearValue = false;
        }
    }
}
