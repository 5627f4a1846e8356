using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace BraveRex.Data
{
    /// <summary>
    /// Provides functionality for switching between different systems of units for display.
    /// </summary>
    [Serializable()]
    public class UnitsHelper : INotifyPropertyChanged
    {
        private static UnitsHelper _instance = null;
        [XmlIgnoreAttribute()]
        private static object _lock = new object();

        private UnitsHelper()
        {
            // The list order fixes the combo box order, and the default below is chosen by its
            // index, so inserting an entry ahead of index 1 changes the default.
            // ComboBoxForceType's constructor adds pound-based units; only the five below stay.
            _combo_box_force_unit.Clear();
            _combo_box_force_unit.Add(new UnitType(Constants.N, 1.0));
            _combo_box_force_unit.Add(new UnitType(Constants.kappa, 1000.0));
            // 1 kgf is 9.80665 N by the standard gravity value, and 1 tf is 1000 kgf, which is
            // 9806.65 N.
            _combo_box_force_unit.Add(new UnitType("kgf", 9.80665));
            _combo_box_force_unit.Add(new UnitType("tf", 9806.65));
            _combo_box_force_unit.Add(new UnitType(Constants.omega, 1000000.0));
            // The default is the second entry, with a factor of 1000.0, shown with 3 digits.
            _forceunit = _combo_box_force_unit[1].Name;
            _forcefactor = _combo_box_force_unit[1].Factor;
            _forcedigits = 3;
        }

        /// <summary>
        /// The instance of the UnitsHelper class.
        /// </summary>
        public static UnitsHelper Instance
        {
            get
            {
                // The lock keeps two threads asking at the same time from each building their own
                // instance.
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new UnitsHelper();
                }

                return _instance;
            }
        }
        private double _forcefactor;
        /// <summary>
        /// The value used for multiplying the data read from the sqlite 
        /// database to display them in SI.
        /// </summary>
        public double ForceFactor
        {
            get { return _forcefactor; }
            set { _forcefactor = value; }
        }
        private int _forcedigits;
        /// <summary>
        /// The value used for formatting the numbers in the DataGridView 
        /// to display them using a certain number of digits.
        /// </summary>
        public int ForceDigits
        {
            get { return _forcedigits; }
            set { _forcedigits = value; }
        }
        [XmlIgnoreAttribute()]
        private ComboBoxForceType _combo_box_force_unit = new ComboBoxForceType();
        /// <summary>
        /// The ComboBoxItem for the ForceUnit selection in the status bar.
        /// </summary>
        [XmlIgnoreAttribute()]
        public ComboBoxForceType ComboBoxForceUnit
        {
            get { return _combo_box_force_unit; }
        }
        private string _forceunit;
        /// <summary>
        /// The value to display in the ComboBox for the ForceUnits in the 
        /// status bar.
        /// </summary>
        public string ForceUnit
        {
            get { return _forceunit; }
            set
            {
                // The name must match one of the five entries exactly, since the comparison is
                // case-sensitive.
                UnitType unit = _combo_box_force_unit.FirstOrDefault(n => n.Name == value);
                if (unit == null) return;
                _forceunit = unit.Name;
                // The factor is switched together with the unit, so the values shown and the unit
                // label always agree. For example, choosing "tf" gives a factor of 9806.65.
                Instance.ForceFactor = unit.Factor;
                // Listeners are notified under the fixed name "Units_Changed", not "ForceUnit", so
                // bindings must listen for that name.
                OnPropertyChanged("Units_Changed");
            }
        }

        #region INotifyPropertyChanged interface implementation
        [NonSerializedAttribute()]
        private PropertyChangedEventHandler _prop_changed_handler;
        /// <summary>
        /// INotifyPropertyChanged interface implementation.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler _compareHandler;
                PropertyChangedEventHandler _origHandler;
                do
                {
                    _origHandler = _prop_changed_handler;
                    _compareHandler = _origHandler;
                    // Delegates are immutable, so Combine builds a new list each pass. If another
                    // thread swapped the field meanwhile, CompareExchange returns a different
                    // original and the loop retries with the fresh value, so no subscription is
                    // lost.
                    _compareHandler = (PropertyChangedEventHandler)Delegate
                                                                  .Combine(_compareHandler, value);
                } while (_origHandler != System.Threading.Interlocked
                                                    .CompareExchange(ref _prop_changed_handler,
                                                                     _compareHandler,
                                                                     _origHandler));
            }
            remove
            {
                PropertyChangedEventHandler _compareHandler;
                PropertyChangedEventHandler _origHandler;
                do
                {
                    _origHandler = _prop_changed_handler;
                    _compareHandler = _origHandler;
                    // This is the same retry loop as add. Removing a handler that was never added
                    // leaves the list unchanged.
                    _compareHandler = (PropertyChangedEventHandler)Delegate
                                                                  .Remove(_compareHandler, value);
                } while (_origHandler != System.Threading.Interlocked
                                                    .CompareExchange(ref _prop_changed_handler,
                                                                     _compareHandler,
                                                                     _origHandler));
            }
        }
        /// <summary>
        /// Raises the PropertyChanged event with the given property name as argument.
        /// </summary>
        /// <param name="propertyName">The name of the property changed.</param>
        public void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave it null.
            PropertyChangedEventHandler handler = _prop_changed_handler;
            if (handler != null && propertyName != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        /// <summary>
        /// Used to set values from a deserialized object.
        /// </summary>
        public static UnitsHelper SetValues
        {
            set
            {
                Instance.ForceDigits = value.ForceDigits;
                Instance.ForceFactor = value.ForceFactor;
                // ForceUnit is assigned last, so the factor ends up taken from the matching list
                // entry, replacing the one copied above, and the change notification fires only
                // after the digits are already in place.
                Instance.ForceUnit = value.ForceUnit;
            }
        }
    }
}
