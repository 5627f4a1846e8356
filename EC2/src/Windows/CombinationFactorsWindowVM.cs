/*
 * Exposes one coefficients table from the shared GeneralData to a WPF binding, picked by the
 * TableType selector. Setting TableType raises change notices for both TableType and Table, so a
 * view bound to Table reads it again through the switch. Table stores nothing of its own; each
 * read returns the GeneralData member matching the current type.
 */
using System.Windows;
using System.Windows.Documents;
using EC2.Data;
using System.ComponentModel;
using BraveRex.Kombinator.Tables;

namespace EC2.Windows
{
    public class CombinationFactorsWindowVM : INotifyPropertyChanged
    {
        private CoefficientsTableType _tableType;
        public CoefficientsTableType TableType
        {
            get { return _tableType; }
            set
            {
                _tableType = value;
                OnPropertyChanged("TableType");
                // Table is computed with no backing field, so without this notice bound views
                // would keep showing the table for the previous type.
                OnPropertyChanged("Table");
            }
        }

        /// <summary>
        /// Set once by the constructor and read on every Table get; if it is null, any matched case
        /// throws a NullReferenceException.
        /// </summary>
        private GeneralData _principalData;

        public CombinationFactorsWindowVM(GeneralData principalData)
        {
            _principalData = principalData;
        }

        public CoefficientsTable Table
        {
            get
            {
                switch (TableType)
                {
                    //ULS
                    case (CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient):
                        return _principalData.ULSConcreteEurocode2PersistentOrTransient;
                    case (CoefficientsTableType.ULSConcreteEurocode2Accidental):
                        return _principalData.ULSConcreteEurocode2Accidental;
                    case (CoefficientsTableType.ULSConcreteEurocode2SeismicLoading):
                        return _principalData.ULSConcreteEurocode2SeismicLoading;

                    //SLS
                    case (CoefficientsTableType.SLSCrackingConcreteEurocode2QuasiPermanent):
                        return _principalData.SLSCrackingConcreteEurocode2QuasiPermanent;

                    case (CoefficientsTableType.SLSDeflectionConcreteEurocode2Characteristic):
                        return _principalData.SLSDeflectionConcreteEurocode2Characteristic;
                    case (CoefficientsTableType.SLSDeflectionConcreteEurocode2Frequent):
                        return _principalData.SLSDeflectionConcreteEurocode2Frequent;
                    case (CoefficientsTableType.SLSDeflectionConcreteEurocode2QuasiPermanent):
                        return _principalData.SLSDeflectionConcreteEurocode2QuasiPermanent;

                    // Any enum value not listed above yields null, so a bound view shows no table.
                    default:
                        return null;
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
