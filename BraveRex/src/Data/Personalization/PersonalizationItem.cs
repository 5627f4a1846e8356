/*
 * Holds one personalization entry: a single value that may be a string, a date or a byte array,
 * together with where it is shown (placement, alignment and local position). Every setter except
 * the one for IsDefault returns early when the value is unchanged, and every setter except the one
 * for Item raises PropertyChanged through the base class; all setters raise ItemChanged. Text,
 * Date and Bitmap are typed read/write views over the one stored value, and they return an empty
 * or today's value when the stored type does not match. These views are marked XmlIgnore, so XML
 * serialization writes the value only through Item.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using BraveRex.Controls.Viewers;

namespace BraveRex.Data.Personalization {
    public class PersonalizationItem : BaseData {
        private Location _placement;
        private Alignment _align;
        private int _localPosition;
        private bool _isDefault;
        /// <summary>
        /// The only storage for the value, and ItemType reports its runtime type.
        /// </summary>
        private object _item;
        public event EventHandler<ItemChangedEventArgs> ItemChanged;

        public PersonalizationItem() {
        }

        /// <summary>
        /// A new item holds the empty value of its type; a date item is the default (today).
        /// </summary>
        public PersonalizationItem(Type itemType) {
            // Any type other than DateTime or byte[] falls through to an empty string, so ItemType
            // then reports string.
            if (itemType == typeof(DateTime)) {
                _item = DateTime.Today;
                _isDefault = true;
            }
            else if (itemType == typeof(byte[]))
                _item = new byte[0];
            else
                _item = string.Empty;
        }

        public Location Placement {
            get { return _placement; }
            set {
                if (_placement == value)
                    return;
                // The old placement is kept so that ItemChanged listeners get the old and new
                // values, followed by alignment and local position.
                var d = _placement;
                _placement = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(d, _placement, _align, _localPosition));
                OnPropertyChanged("Placement");
            }
        }

        public Alignment Align {
            get { return _align; }
            set {
                if (_align == value)
                    return;
                // Here the event arguments are the old and new alignment, then placement and local
                // position.
                var d = _align;
                _align = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(d, _align, _placement, _localPosition));
                OnPropertyChanged("Align");
            }
        }

        [XmlIgnore]
        public int OverallPosition {
            // Subtraction binds tighter than the bitwise OR, so this is (65535 - LocalPosition)
            // with the enum values ORed in; for example, LocalPosition 5 gives 65530 before the
            // OR, so a higher local position yields a lower base.
            get { return ushort.MaxValue - _localPosition | (int)_placement | (int)_align; }
        }

        public int LocalPosition {
            get { return _localPosition; }
            set {
                // Negative and unchanged values are ignored and raise no event; both operands are
                // always evaluated.
                if (value < 0 | _localPosition == value)
                    return;
                var d = _localPosition;
                _localPosition = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(d, _localPosition, _placement, _align));
                OnPropertyChanged("LocalPosition");
            }
        }

        public void IncrementPosition() {
            // Goes through the setter, so it raises the same events as a direct assignment.
            LocalPosition++;
        }

        public bool IsDefault {
            get { return _isDefault; }
            set {
                // There is no equality check, so every assignment raises both events, and
                // ItemChanged carries the current item as its first argument.
                _isDefault = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(_item, _placement, _align, _localPosition));
                OnPropertyChanged("IsDefault");
                // The Date getter depends on _isDefault, so its binding is refreshed as well.
                if (ItemType == typeof(DateTime))
                    OnPropertyChanged("Date");
            }
        }

        public object Item {
            get { return _item; }
            set {
                // Only ItemChanged is raised here, with no PropertyChanged for Item.
                _item = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(_item, _placement, _align, _localPosition));
            }
        }

        [XmlIgnore]
        public string Text {
            get {
                // A null item or an item of any other type reads as an empty string.
                return _item == null
                    ? string.Empty
                    : typeof(string) != _item.GetType()
                          ? string.Empty
                          : (string)_item;
            }
            set {
                _item = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(_item, _placement, _align, _localPosition));
                OnPropertyChanged("Item");
                OnPropertyChanged("Text");
            }
        }

        [XmlIgnore]
        public DateTime Date {
            get {
                // Returns today when the item is null, is not a DateTime, or while IsDefault is
                // true; the Date setter does not clear IsDefault, so a stored date is returned
                // only once IsDefault is set to false.
                return _item == null
                           ? DateTime.Today
                           : !(typeof(DateTime) == _item.GetType()) || _isDefault
                                 ? DateTime.Today
                                 : (DateTime)_item;
            }
            set {
                _item = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(_item, _placement, _align, _localPosition));
                OnPropertyChanged("Item");
                OnPropertyChanged("Date");
            }
        }

        [XmlIgnore]
        public byte[] Bitmap {
            get {
                // Each fallback call allocates a new empty array, so no two callers receive the
                // same instance.
                return _item == null
                    ? new byte[0]
                    : (typeof(byte[]) != _item.GetType() ? new byte[0] : (byte[])_item);
            }
            set {
                _item = value;
                if (ItemChanged != null)
                    ItemChanged(this, new ItemChangedEventArgs(_item, _placement, _align, _localPosition));
                OnPropertyChanged("Item");
                OnPropertyChanged("Bitmap");
            }
        }

        [XmlIgnore]
        public Type ItemType {
            // Null when no value is stored, for example after the parameterless constructor.
            get { return _item == null ? null : _item.GetType(); }
        }
    }
}
