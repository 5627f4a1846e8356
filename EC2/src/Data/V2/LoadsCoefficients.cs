using BraveRex.Data;
using BraveRex.Data.V2;
using DataCell = BraveRex.Data.V2.DataCell;

namespace EC2.Data.V2
{
    /// <summary>
    /// Classe =>  Les coefficients des charges .
    /// </summary>
    public class LoadsCoefficients : BaseData
    {
        #region Fields
        /// <summary>
        /// Each setter replaces the whole cell and raises a change notification under the
        /// property's own name, so bindings only see a new cell, not edits made inside an existing
        /// one.
        /// </summary>
        DataCell _Qk1;
        DataCell _Qd1;
        DataCell _Qk2;
        DataCell _Qd2;
        DataCell _Pk1;
        DataCell _Pd1;
        DataCell _Pk2;
        DataCell _Pd2;
        #endregion

        #region Properties
        /// <summary>
        /// Charge linéique caractéristique (poids propre des parois), N/m, ne portant pas sur le mur.
        /// </summary>
        public DataCell Qk1
        {
            get { return _Qk1; }
            // The string must match the property name exactly or bound views will not refresh.
            set { _Qk1 = value; OnPropertyChanged("Qk1"); }
        }
        /// <summary>
        /// Charge linéique de dimensionnement (poids propre des parois), N/m, ne portant pas sur le mur.
        /// </summary>
        public DataCell Qd1
        {
            get { return _Qd1; }
            set { _Qd1 = value; OnPropertyChanged("Qd1"); }
        }
        /// <summary>
        /// Charge linéique caractéristique (poids propre des parois), N/m, ne portant pas sur le mur.
        /// </summary>
        public DataCell Qk2
        {
            get { return _Qk2; }
            set { _Qk2 = value; OnPropertyChanged("Qk2"); }
        }
        /// <summary>
        /// Charge linéique de dimensionnement (poids propre des parois), N/m, ne portant pas sur le mur.
        /// </summary>
        public DataCell Qd2
        {
            get { return _Qd2; }
            set { _Qd2 = value; OnPropertyChanged("Qd2"); }
        }
        /// <summary>
        /// Charge totale (nominale) de la dalle supérieure à la section verticale A[kN/mètre de mur] portant transversalement à la section le long de mur
        /// </summary>
        public DataCell Pk1
        {
            get { return _Pk1; }
            set { _Pk1 = value; OnPropertyChanged("Pk1"); }
        }
        /// <summary>
        /// Charge totale (de calcul) de la dalle supérieure à la section verticale A,(kN/mètre de mur) portant transversalement à la section le long de mur.
        /// </summary>
        public DataCell Pd1
        {
            get { return _Pd1; }
            set { _Pd1 = value; OnPropertyChanged("Pd1"); }
        }
        /// <summary>
        /// Charge totale (nominale) de la dalle inférieure à la section verticale A[kN/mètre de mur] portant transversalement à la section le long de mur,
        /// </summary>
        public DataCell Pk2
        {
            get { return _Pk2; }
            set { _Pk2 = value; OnPropertyChanged("Pk2"); }
        }
        /// <summary>
        /// Charge totale (de calcul) de la dalle inférieure à la section verticale A,(kN/mètre de mur) portant transversalement à la section le long de mur.
        /// </summary>
        public DataCell Pd2
        {
            get { return _Pd2; }
            set { _Pd2 = value; OnPropertyChanged("Pd2"); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Crée une instance de <see cref="LoadsCoefficients" />.
        /// </summary>
        public LoadsCoefficients()
            : base()
        {
            // Every cell starts non-null with a default, so bindings and readers never meet a
            // missing cell on a new instance.
            _Qk1 = new DataCell(-20000);
            _Qd1 = new DataCell(-20000);
            // The pairs Qk1/Qk2 and Pk1/Pk2 start with opposite signs, so sign carries meaning for
            // the two sides; keep that convention when changing a default.
            _Qk2 = new DataCell(20000);
            _Qd2 = new DataCell(20000);
            // Each design value starts equal to its characteristic value, with no factor applied
            // here.
            _Pk1 = new DataCell(100000);
            _Pd1 = new DataCell(100000);
            _Pk2 = new DataCell(-100000);
            _Pd2 = new DataCell(-100000);
        }
        #endregion
    }
}
