using System.Collections.ObjectModel;
using EC2.Data;

namespace EC2.Data
{
    /// <summary>
    /// Klasse, die die Liste der Materialen der Umweltklassen bereitstellt. V1.
    /// </summary>
    public class EnviromentClassMaterial: BraveRex.Data.EnumToValueMap<CalculationData.EnviromentClass1>
	{
        private static string Pair;

        #region Static Constructors

        static EnviromentClassMaterial()
        {
            // The key is set before the instance is created.
            Pair = "MATERIAL_KEY";
            Names = new EnviromentClassMaterial();
        }

        #endregion

        public EnviromentClassMaterial()
            : this(null)
        {
        }

        public EnviromentClassMaterial(System.Globalization.CultureInfo culture)
            : base(culture)
        {
            // The base map keeps its one list under the culture's name; this map reads it under Pair.
            m_Strings[Pair] = System.Linq.Enumerable.First(m_Strings.Values);
        }

        #region Properties

        /// <summary>
        /// Strings returns the collection stored under the Pair key.
        /// </summary>
        public override ObservableCollection<EnumValuePair<CalculationData.EnviromentClass1>> Strings => m_Strings[Pair];

        #endregion
    }
}
