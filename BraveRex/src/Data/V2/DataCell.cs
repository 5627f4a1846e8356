using System;
using BraveRex.Common;

namespace BraveRex.Data.V2
{
    /// <summary>
    /// Contains a numeric base type token.
    /// The object keeps track of its null state and its error status.
    /// </summary>
    [Serializable]
    public partial class DataCell : BaseData
    {        
        /// <summary>
        /// Creates a null token.
        /// </summary>
        public DataCell()
        {
            m_isNull = true;
        }

        public DataCell(double value)
        {
            Value = value;
        }

        /// <summary>
        /// Gets or sets the numeric double value of this token.
        /// </summary>
        public double Value
        {
            get
            {
                if (m_isNull)
                {
                    throw new ENullValueException();
                }
                return m_value;
            }
            set
            {
                // Assigning any value clears the null state and resets the error status to eOk, so
                // a later IsValid is true until ErrorStatus is set again.
                m_value = value;
                m_isNull = false;
                m_errorStatus = BraveRex.Data.ErrorStatus.eOk;
                // Only "CommandLine" is raised here; listeners bound to Value or ErrorStatus are
                // not notified when the value is written.
                this.OnPropertyChanged("CommandLine");
            }
        }
        
        /// <summary>
        /// Indicates whether the token is valid.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsValid
        {
            get
            {
                return !m_isNull
                    && m_errorStatus == Data.ErrorStatus.eOk;
            }
        }

        /// <summary>
        /// Get and set the ErrorStatus.
        /// </summary>
        public ErrorStatus ErrorStatus
        {
            get
            {
                return m_errorStatus;
            }
            set
            {
                m_errorStatus = value;
				this.OnPropertyChanged("ErrorStatus");
            }
        }

        /// <summary>
        /// Casts the token type to a double value.
        /// <returns>double value</returns>
    	/// </summary>
        public static implicit operator double(DataCell op)
        {
            // Reads the field directly, so a null cell converts without throwing and yields
            // whatever value was last stored (0 if none was ever set), unlike Value.
            return op.m_value;
        }
    
        /// <summary>
        /// Casts a double value to DataCell.
        /// <returns>DataCell object</returns>
        /// </summary>
        public static implicit operator DataCell(double d)
        {
            return new DataCell(d);
        }

        public static implicit operator DataCell(string s)
        {          
            return new DataCell(Convert.ToDouble(s));
        }

        public DataCell FromString(string s)
        {          
            return new DataCell(Convert.ToDouble(s));
        } 

        /// <summary>
        /// Formates the object to string type.
        /// <returns>formated object as string</returns>
    	/// </summary> 
        public override string ToString()
        {
            return this.m_value.ToString();
        }

        /// <summary>
        /// Compares the object with an other instance of DataCell.
        /// <returns>true, if both instance are equal</returns>
        /// </summary>
        public override bool Equals(object obj)
        {
            var token = obj as DataCell;
            // Compares values only, ignoring null and error state; NaN never equals NaN here.
            return (token != null) && (this.m_value == token.m_value);
        }


        /// <summary>
        /// Returns the hashcode of this instance.
        /// <returns>hashcode</returns>
    	/// </summary>
        public override int GetHashCode()
        {
            // Hashes the same field Equals compares, so equal cells get equal hash codes.
            return this.m_value.GetHashCode();
        }

        ///////////////////////////////////////////////////////
        // Memberverwaltung

        private double m_value;
        private bool m_isNull;
        private ErrorStatus m_errorStatus;
    }

}
