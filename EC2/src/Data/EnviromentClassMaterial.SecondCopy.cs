namespace EC2.Data
{
    /// <summary>
    /// Načítá konstanty pro převod mezi enum a jejich jmény ve formulářích.
    /// </summary>
    /// <remarks>Načítá se z jazykových souborů resource do proměnné Strings třídy.</remarks>
    public class EnviromentClassMaterial : BraveRex.Data.EnumToValueMap<CalculationData.EnviromentClass1>
    {
        /// <summary>
        /// Pole s popisky
        /// </summary>
        public override System.Collections.ObjectModel.ObservableCollection<BraveRex.Data.EnumToValueMap<CalculationData.EnviromentClass1>.EnumValuePair<CalculationData.EnviromentClass1>> Strings
        {
            // The label list is looked up by BraveRex.AssemblyInfo.ComponentName, so what is shown
            // depends on that name.
            get { return m_Strings[BraveRex.AssemblyInfo.ComponentName]; }
        }

        /// <summary>
        /// Pole s předdefinovanými hodnotami
        /// </summary>
        public static EnviromentClassMaterial Names;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        static EnviromentClassMaterial()
        {
            // Names is declared here, so reading it runs this constructor first.
            Names = new EnviromentClassMaterial();
        }
    }
}
