/*
 * Maps the EnviromentClass1 values to a list of pairs. Once the base class has built that list, it
 * attaches a filter to the list's WPF default collection view. The filter hides only the XD3
 * entry. The exception is when a culture is stored whose name does not begin with
 * "CULTURE_PREFIX"; then nothing is hidden.
 */
using System;
using System.Collections.ObjectModel;
using EC2.Data;

namespace EC2.Data
{
    /// <summary>
    /// Klasse, die die Liste der Umweltklassen bereitstellt. Normale Version 1.
    /// </summary>
    public class EnviromentClassMap1: BraveRex.Data.EnumToValueMap<CalculationData.EnviromentClass1>
	{
        private System.Globalization.CultureInfo m_Culture;

        #region Static Constructors

        static EnviromentClassMap1()
        {
            Names = new EnviromentClassMap1();
        }

        #endregion

        public EnviromentClassMap1()
        {
        }

        public EnviromentClassMap1(System.Globalization.CultureInfo culture)
            : base(culture)
        {
        }

        #region Protected Methods

        protected override void Create(ObservableCollection<EnumValuePair<CalculationData.EnviromentClass1>> strings, System.Resources.ResourceManager manager, System.Globalization.CultureInfo culture)
        {
            base.Create(strings, manager, culture);

            // Stored so that CultureFilter, which runs later for each item in the view, can pick
            // which rule applies.
            m_Culture = culture;

            // GetDefaultView returns the view shared by bindings to this same collection, so the
            // filter changes what those controls show, not the collection itself.
            System.ComponentModel.ICollectionView retVal = System.Windows.Data.CollectionViewSource.GetDefaultView(strings);
            retVal.Filter = CultureFilter;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Für die Verwendung im WPF
        /// </summary>
        public bool CultureFilter(object pair)
        {
            if (m_Culture != null)
            {
                // IndexOf gives 0 only when the name starts with the text; a name like "de-DE"
                // gives -1, so every item passes.
                if (m_Culture.Name.IndexOf("CULTURE_PREFIX") != 0)
                {
                    return true;
                }
            }
            // This rule also applies when no culture was stored.
            if (pair == null)
            {
                return false;
            }
            var retVal = pair as EnumValuePair<CalculationData.EnviromentClass1>;

            return retVal.Key != CalculationData.EnviromentClass1.XD3;
        }

        #endregion
    }
}
