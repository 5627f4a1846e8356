/*
 * Holds the K1 and K3 coefficient cells, with setters that swap the cell and raise a change
 * notification. The value constructor creates fresh cells, then writes each value and auto flag
 * through the getters.
 */
using System.Xml.Serialization;
using BraveRex.Data;

namespace EC2.Data
{
    public class StressCoefficients : BaseData
    {
        #region Properties

        public DataCell K1
        {
            get { return m_k1; }
            set { m_k1 = value; OnPropertyChanged("K1"); }
        }
        private DataCell m_k1;

        public DataCell K3
        {
            get { return m_k3; }
            set { m_k3 = value; OnPropertyChanged("K3"); }
        }
        private DataCell m_k3;

        #endregion

        #region Constructors

        public StressCoefficients()
        {
            m_k1 = new DataCell();
            m_k3 = new DataCell();
        }

        /// <summary>
        /// Does not chain to this(), so each field must be created before its getter is used to
        /// write Value. With the defaults, new StressCoefficients(0.8, 0.4) leaves both IsAuto
        /// flags false.
        /// </summary>
        public StressCoefficients(double k1, double k3, bool isK1Auto = false, bool isK3Auto = false)
        {
            m_k1 = new DataCell();

            K1.Value = k1;
            OnPropertyChanged("K1");
            K1.IsAuto = isK1Auto;
            m_k3 = new DataCell();
            K3.Value = k3;
            OnPropertyChanged("K3");
            K3.IsAuto = isK3Auto;
        }

        #endregion

    }
}
