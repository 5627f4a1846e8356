/*
 * Holds three DataCell values whose setters store the new cell, then pass the property's name to
 * the inherited OnPropertyChanged.
 */
using BraveRex.Data;

namespace EC2.Data
{
    public class BucklingResult : BaseData
    {
        /// <summary>
        /// Fields start as fresh cells, so getters return non-null until null is assigned.
        /// </summary>
        private DataCell _Ei = new DataCell();
        private DataCell _E2 = new DataCell();
        private DataCell _Etot = new DataCell();

        public DataCell Ei
        {
            get { return this._Ei; }
            set
            {
                // No equality check, so reassigning the same cell still notifies.
                this._Ei = value;
                this.OnPropertyChanged("Ei");
            }
        }

        public DataCell E2
        {
            get { return this._E2; }
            set
            {
                this._E2 = value;
                this.OnPropertyChanged("E2");
            }
        }

        public DataCell Etot
        {
            get { return this._Etot; }
            set
            {
                this._Etot = value;
                this.OnPropertyChanged("Etot");
            }
        }

        public BucklingResult()
        {
        }
    }
}
