using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// La classe ShearCoefficients représente les coefficients continus de la vérification à l'effort tranchant
    /// </summary>
    public class ShearCoefficients : BaseData
    {
        /// <summary>
        /// The field names differ from the property names (_CRd_c for CRdc, _Ctg_Fi_min for
        /// CtgFiMin). Notifications must use the property names.
        /// </summary>
        private DataCell _K;
        private DataCell _K1;
        private DataCell _CRd_c;
        private DataCell _Vmin;
        private DataCell _Ctg_Fi_min;
        private DataCell _Ctg_Fi_max;

        #region Propriétés
        /// <summary>
        /// Obtient ou définit le coefficient K
        /// </summary>
        public DataCell K
        {
            get { return _K; }
            // The setter does not compare values, so reassigning the same cell still raises a
            // notification.
            set { _K = value;OnPropertyChanged("K"); }
        }
        /// <summary>
        /// Obtient ou définit le coefficient K1
        /// </summary>
        public DataCell K1
        {
            get { return _K1; }
            set { _K1 = value;OnPropertyChanged("K1"); }
        }
        /// <summary>
        /// Obtient ou définit le coefficient CRd,c
        /// </summary>
        public DataCell CRdc
        {
            get { return _CRd_c; }
            // The notification uses the property name "CRdc", not the field name _CRd_c. Bindings
            // refresh only if this string matches the public property.
            set { _CRd_c = value;OnPropertyChanged("CRdc"); }
        }
        /// <summary>
        /// Obtient ou définit le coefficient vmin
        /// </summary>
        public DataCell Vmin
        {
            get { return _Vmin; }
            set { _Vmin = value;OnPropertyChanged("Vmin"); }
        }
        /// <summary>
        /// Obtient ou définit le Ctg fi minimal
        /// </summary>
        public DataCell CtgFiMin
        {
            get { return _Ctg_Fi_min; }
            // The notified name "CtgFiMin" must stay identical to the property name for bindings
            // to refresh.
            set { _Ctg_Fi_min = value;OnPropertyChanged("CtgFiMin"); }
        }
        /// <summary>
        /// Obtient ou définit le Ctg fi maximal
        /// </summary>
        public DataCell CtgFiMax
        {
            get { return _Ctg_Fi_max; }
            // The notified name "CtgFiMax" must stay identical to the property name for bindings
            // to refresh.
            set { _Ctg_Fi_max = value;OnPropertyChanged("CtgFiMax"); }
        }
        #endregion

        #region Constructeurs
        /// <summary>
        /// Initialise une nouvelle instance de la classe ShearCoefficients
        /// </summary>
        public ShearCoefficients()
        {
            // Every cell is created up front, so bindings to members such as K or CtgFiMax never
            // start from a null cell.
            _K = new DataCell();
            _K1 = new DataCell();
            _CRd_c = new DataCell();
            _Vmin = new DataCell();
            _Ctg_Fi_min = new DataCell();
            _Ctg_Fi_max = new DataCell();
        }

        /// <summary>
        /// CRd,c and the limits of the strut inclination (cot θ) of an annex.
        /// </summary>
        public ShearCoefficients(double cRdc, double ctgFiMin, double ctgFiMax)
            : this()
        {
            _CRd_c = new DataCell(cRdc);
            _Ctg_Fi_min = new DataCell(ctgFiMin);
            _Ctg_Fi_max = new DataCell(ctgFiMax);
        }
    #endregion
    }
}
