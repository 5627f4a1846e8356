/*
 * Holds one load case's type, extended type, nature and user name, and raises a change
 * notification for each setter that actually changes a value. Every such change also notifies
 * ExtendedName, because that label is computed from these fields and stores nothing. GetLoads
 * gathers the loads whose CaseId matches this row's Id.
 */
using BraveRex.Data;
using BraveRex.Kombinator.Interfaces;
using EC2.Data.MultispanBeam.Database.Rows.Base;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EC2.Data.MultispanBeam.Database.Rows
{
    public sealed class CaseRow : StructureDatabaseRow, ILoadCase
    {

        #region Fields

        private LoadCaseType _caseType;
        private LoadCaseExType _caseExType;
        private LoadCaseNature _caseNature;
        private string _userName;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Case type
        /// </summary>
        public LoadCaseType CaseType {
            get { return _caseType; }
            set {
                if (value != _caseType) {
                    _caseType = value;

                    // Also notifies ExtendedName because CaseType feeds its design-case branch.
                    OnPropertyChanged("CaseType");
                    OnPropertyChanged("ExtendedName");
                }
            }
        }

        /// <summary>
        /// User name of case
        /// </summary>
        public string UserName {
            get { return _userName; }
            set {
                if (value != _userName) {
                    _userName = value;

                    // The user name is the suffix after the dash in ExtendedName, so listeners
                    // bound to it must refresh too.
                    OnPropertyChanged("UserName");
                    OnPropertyChanged("ExtendedName");
                }
            }
        }

        /// <summary>
        /// Get child loads of this case
        /// </summary>
        /// <returns></returns>
        public IEnumerable<LoadRow> GetLoads()
        {
            // ToList returns a snapshot, so loads added or removed later are not reflected in an
            // already returned list.
            return db.LoadTable.Items.Where(
                a => a.CaseId == Id).ToList();
        }

        /// <summary>
        /// Case nature
        /// </summary>
        public LoadCaseNature CaseNature {
            get { return _caseNature; }
            set {
                if (value != _caseNature) {
                    _caseNature = value;

                    OnPropertyChanged("CaseNature");
                    OnPropertyChanged("ExtendedName");
                }
            }
        }

        /// <summary>
        /// Case extended type
        /// </summary>
        public LoadCaseExType CaseExType {
            get { return _caseExType; }
            set {
                if (value != _caseExType) {
                    _caseExType = value;

                    OnPropertyChanged("CaseExType");
                    OnPropertyChanged("ExtendedName");
                }
            }
        }

        /// <summary>
        /// Get loadcases export format
        /// </summary>
        [XmlIgnore]
        public string ExtendedName
        {
            get
            {
                string nature;

                // The empty value is always replaced by one of the two branches below.
                nature = string.Empty;

                // Design cases are labelled by their type name; every other extended type is
                // labelled by its nature name.
                if (CaseExType != LoadCaseExType.DesignCase)
                    nature = LoadCaseNatureMap.Names[this.CaseNature];
                else
                    nature = LoadCaseTypeMap.Names[this.CaseType];
                    
                // With a label of X and user name A this gives X-A; a null user name formats as
                // empty, giving X-.
                return string.Format("{0}-{1}", nature, this.UserName);
            }
        }

        #endregion Properties
    }
}
