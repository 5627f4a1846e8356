/*
 * Describes one limit state: a load case type with its force and area data. Each setter raises
 * PropertyChanged with the property name.
 */
using System.Xml.Serialization;
using BraveRex.Data;

namespace EC2.Data.V2
{
    public class LimitState : BaseData
    {
        private LoadCaseType _type;
        private LoadData _loadForce;
        private AreaData _lsArea;

        /// <summary>
        /// Both constructors create empty force and area objects, so Force and Area never start
        /// null. This constructor leaves Type at its enum default.
        /// </summary>
        public LimitState()
        {
            _loadForce = new LoadData();
            _lsArea = new AreaData();
        }

        /// <summary>
        /// Used when the load case type is known at creation. It does not raise PropertyChanged.
        /// </summary>
        public LimitState(LoadCaseType type)
        {
            _loadForce = new LoadData();
            _lsArea = new AreaData();
            _type = type;
        }


        public LoadCaseType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        public LoadData Force
        {
            get { return _loadForce; }
            set
            {
                _loadForce = value;
                OnPropertyChanged("Force");
            }
        }

        public AreaData Area
        {
            get { return _lsArea; }
            set
            {
                _lsArea = value;
                OnPropertyChanged("Area");
            }
        }
    }
}
