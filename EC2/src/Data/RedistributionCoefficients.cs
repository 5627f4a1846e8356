/*
 * Holds six coefficient cells, K1 through K6, as a bindable data object. Each property hands out
 * its backing cell and, on set, swaps in a new cell and raises a change notification with the
 * property name. The constructors write the fields directly, so they do not go through the setters
 * that raise those notifications.
 */
using System.Xml.Serialization;

using BraveRex.Data;

namespace EC2.Data
{
    public class RedistributionCoefficients : BaseData
    {
        #region Properties

        public DataCell K1
        {
            get { return m_k1; }
            // The notified name is a string literal, so renaming the property means changing it
            // here too.
            set { m_k1 = value; OnPropertyChanged("K1"); }
        }
        private DataCell m_k1;

        public DataCell K2
        {
            get { return m_k2; }
            set { m_k2 = value; OnPropertyChanged("K2"); }
        }
        private DataCell m_k2;

        public DataCell K3
        {
            get { return m_k3; }
            set { m_k3 = value; OnPropertyChanged("K3"); }
        }
        private DataCell m_k3;

        public DataCell K4
        {
            get { return m_k4; }
            set { m_k4 = value; OnPropertyChanged("K4"); }
        }
        private DataCell m_k4;

        public DataCell K5
        {
            get { return m_k5; }
            set { m_k5 = value; OnPropertyChanged("K5"); }
        }
        private DataCell m_k5;


        public DataCell K6
        {
            get { return m_k6; }
            set { m_k6 = value; OnPropertyChanged("K6"); }
        }
        private DataCell m_k6;

        #endregion

        #region Constructors

        public RedistributionCoefficients()
        {
            m_k1 = new DataCell();
            m_k2 = new DataCell();
            m_k3 = new DataCell();
            m_k4 = new DataCell();
            m_k5 = new DataCell();
            m_k6 = new DataCell();
        }

        /// <summary>
        /// The k1 and k3 factors of the redistribution limit of an annex.
        /// </summary>
        public RedistributionCoefficients(double k1, double k3)
            : this()
        {
            // Chaining to this() first leaves K2, K4, K5 and K6 as empty cells, and only K1 and K3
            // are replaced with cells built from the arguments.
            m_k1 = new DataCell(k1);
            m_k3 = new DataCell(k3);
        }

        #endregion
    }
}
