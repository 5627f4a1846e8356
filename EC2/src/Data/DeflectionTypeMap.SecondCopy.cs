namespace EC2.Data
{
    public class DeflectionTypeMap : BraveRex.Data.EnumToValueMap<DeflectionType>
    {
        #region Members

        /// <summary>
        /// Přednastavené hodnoty popisků konstant
        /// </summary>
        public static DeflectionTypeMap Names;

        #endregion

        #region Methods

        /// <summary>
        /// Statický konstruktor
        /// </summary>
        static DeflectionTypeMap()
        {
            // Names is declared in this class, so reading DeflectionTypeMap.Names runs this
            // constructor first.
            Names = new DeflectionTypeMap();
        }

        #endregion
    }
}
