using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using BraveRex.Common;

namespace BraveRex.Data.Personalization
{
    public class PersonalizationData : UnitBase
    {
        private const string ExcludedItemKey = "ExcludedItem";
        private const string PositionSeparator = ". ";

        private static TypeNames.Resolver _typeResolver = new TypeNames.Resolver();

        private bool _headerOnEachPage;
        private bool _footerOnEachPage;
        private bool _isChanged;
        private bool _isDataChange;
        private string _hlText;
        private string _hmText;
        private string _hrText;
        private string _flText;
        private string _fmText;
        private string _frText;

        // Items must be a SerializableSortedList, as normal SortedLists are not serializable
        private SerializableSortedList<string, PersonalizationItem> _items = new SerializableSortedList<string, PersonalizationItem>();
        public SerializableSortedList<string, PersonalizationItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                // Events are moved only when a different list is assigned, so setting the same
                // instance again does not subscribe its items twice. The old list is read before
                // it is replaced, so _items must not be null here.
                if (_items != value)
                {
                    foreach (PersonalizationItem item in _items.Values)
                    {
                        item.ItemChanged -= item_ItemChanged;
                    }

                    foreach (PersonalizationItem item in value.Values)
                    {
                        item.ItemChanged += item_ItemChanged;
                    }
                }

                _items = value;
            }
        }

        /// <summary>
        /// Sorts the personalization items
        /// </summary>
        /// <returns>The sorted personalization items</returns>
        /// <remarks>The return value is a PersonalizationList and not the SortedList found in the Items property, as
        /// the list must not contain instance options in the value meaning that PersonalizationData also must be passed
        /// to the report class to be able to edit the View properties to user options and not the original.</remarks>
        public PersonalizationList GetData()
        {
            PersonalizationList list = new PersonalizationList();
            foreach (KeyValuePair<string, PersonalizationItem> kvp in Items)
            {
                // Items with no placement, or stored under the reserved excluded key, are left out
                // of the report list.
                if (kvp.Value.Placement != Location.None && kvp.Key != ExcludedItemKey)
                {
                    KeyValuePair<string, PersonalizationItem> newKVP = new KeyValuePair<string, PersonalizationItem>(kvp.Key, kvp.Value);
                    // Keyed by OverallPosition, so it is that value that orders the returned list.
                    list.Add(kvp.Value.OverallPosition, newKVP);
                }
            }
            return list;
        }

        // Indexer that takes a string as its parameter and returns the PersonalizationItem from Items
        public PersonalizationItem this[string name]
        {
            get
            {
                PersonalizationItem item;

                // add the item if it doesn't already exist
                if (_items.ContainsKey(name) == false)
                {
                    item = new PersonalizationItem(_typeResolver.ResolveType(name));
                    item.ItemChanged += new EventHandler<ItemChangedEventArgs>(item_ItemChanged);
                    _items.Add(name, item);
                }

                return _items[name];
            }
            set
            {
                PersonalizationItem item;

                if (_items.ContainsKey(name) == true)
                {
                    item = _items[name];
                    // Handlers are swapped only for a new instance; assigning the same item again
                    // would otherwise add a second subscription.
                    if (item != value)
                    {
                        item.ItemChanged -= new EventHandler<ItemChangedEventArgs>(item_ItemChanged);
                        value.ItemChanged += new EventHandler<ItemChangedEventArgs>(item_ItemChanged);
                    }

                    _items[name] = value;
                }
                else
                {
                    value.ItemChanged += new EventHandler<ItemChangedEventArgs>(item_ItemChanged);
                    _items.Add(name, value);
                }

                // Raised on every set, even when the same item is stored again.
                OnPropertyChanged("Items");
            }
        }

        public bool HeaderOnEachPage
        {
            get
            {
                return _headerOnEachPage;
            }
            set
            {
                _headerOnEachPage = value;
                OnPropertyChanged("HeaderOnEachPage");
            }
        }

        public bool FooterOnEachPage
        {
            get
            {
                return _footerOnEachPage;
            }
            set
            {
                _footerOnEachPage = value;
                OnPropertyChanged("FooterOnEachPage");
            }
        }

        /// <summary>
        /// Only kept in memory; it is not written to or read from the XML.
        /// </summary>
        [XmlIgnore]
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            set
            {
                _isChanged = value;
                OnPropertyChanged("IsChanged");
            }
        }

        // Gets called when an item inside the Items sorted list changes.
        private void item_ItemChanged(object sender, ItemChangedEventArgs e)
        {
            PersonalizationItem item;

            // Set while this handler reorders items, so changes it causes itself are ignored.
            if (_isDataChange == true)
            {
                return;
            }

            item = sender as PersonalizationItem;
            if (item == null)
            {
                return;
            }

            // Setting this flag before reordering makes the LocalPosition writes below, which can
            // raise ItemChanged on other items, return early at the check above instead of
            // reordering again.
            _isDataChange = true;

            if (e.IsPositionChanged == true)
            {
                // Closing the gap in the old area must come before opening one in the new area;
                // each step reads LocalPosition values that the other step changes.
                Recalculate(item, e.OldPlacement, e.OldAlign, e.OldPosition);
                RecalculateOthers(item, e.NewPlacement, e.NewAlign, e.NewPosition);
                RefreshTexts();
            }

            // changing isChanged results in a refreshed header and footer preview
            IsChanged = true;

            _isDataChange = false;
        }

        /// <summary>
        /// Recalculates the positions of the other items after an item has been moved away
        /// </summary>
        /// <param name="item">The item that has been changed</param>
        /// <param name="oldLocation">The old location of the item</param>
        /// <param name="oldAlign">The old alignment of the item</param>
        /// <param name="oldPosition">The old local position of the item</param>
        private void Recalculate(PersonalizationItem item, Location oldLocation, Alignment oldAlign, int oldPosition)
        {
            // Recalculate the position of other items that are belonging 
            // to the same placement (located in the same header or footer) and alignment (left, middle, right)
            foreach (PersonalizationItem inst in _items.Values)
            {
                if (inst == item)
                {
                    continue;
                }
                // Item from the other location does not need to be handled, skip.
                if (inst.Placement != oldLocation)
                {
                    continue;
                }

                // Only items after the old slot in the same area move down, so with positions 0,
                // 1, 2 and the item at 1 removed, 2 becomes 1 and 0 keeps its place.
                if (inst.LocalPosition > oldPosition && inst.Align == oldAlign)
                {
                    inst.LocalPosition = inst.LocalPosition - 1;
                }
            }
        }

        /// <summary>
        /// Moves an item based on placement and alignment.
        /// </summary>
        /// <param name="item">Item to move</param>
        /// <param name="newLocation">The new location of the item</param>
        /// <param name="newAlign">The new alignment of the item</param>
        /// <param name="newPosition">The new local position of the item</param>
        private void RecalculateOthers(PersonalizationItem item, Location newLocation, Alignment newAlign, int newPosition)
        {
            int localLast = -1;

            foreach (PersonalizationItem msg in _items.Values)
            {
                if (msg == item)
                {
                    continue;
                }
                // Skip item with other placement
                if (msg.Placement != newLocation)
                {
                    continue;
                }
                if (msg.Align != newAlign)
                {
                    continue;
                }

                // Items at or above the requested position shift up by one to make room; items
                // below it stay in place and only give the highest taken slot.
                if (msg.LocalPosition < newPosition)
                {
                    if (msg.LocalPosition > localLast)
                    {
                        localLast = msg.LocalPosition;
                    }
                }
                else
                {
                    msg.LocalPosition = msg.LocalPosition + 1;
                }
            }

            // The moved item lands right after the highest position left below newPosition, so it
            // is placed with no gap. If newPosition is 5 but the area only holds positions 0 and
            // 1, the item gets 2, not 5.
            item.LocalPosition = localLast + 1;
        }

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Gets the personalization data and makes it into a textual representation
        /// </summary>
        [XmlIgnore]
        public string HLText
        {
            get
            {
                return _hlText;
            }
            set
            {
                _hlText = value;
                OnPropertyChanged("HLText");
            }
        }
        [XmlIgnore]
        public string HMText
        {
            get
            {
                return _hmText;
            }
            set
            {
                _hmText = value;
                OnPropertyChanged("HMText");
            }
        }
        [XmlIgnore]
        public string HRText
        {
            get
            {
                return _hrText;
            }
            set
            {
                _hrText = value;
                OnPropertyChanged("HRText");
            }
        }
        [XmlIgnore]
        public string FLText
        {
            get
            {
                return _flText;
            }
            set
            {
                _flText = value;
                OnPropertyChanged("FLText");
            }
        }
        [XmlIgnore]
        public string FMText
        {
            get
            {
                return _fmText;
            }
            set
            {
                _fmText = value;
                OnPropertyChanged("FMText");
            }
        }
        [XmlIgnore]
        public string FRText
        {
            get
            {
                return _frText;
            }
            set
            {
                _frText = value;
                OnPropertyChanged("FRText");
            }
        }

        /// <summary>
        /// Refreshes the texts showing the current personalization items
        /// </summary>
        public void RefreshTexts()
        {
            HLText = getAreaHLText(Location.Header, Alignment.Left);
            HMText = getAreaHLText(Location.Header, Alignment.Middle);
            HRText = getAreaHLText(Location.Header, Alignment.Right);
            FLText = getAreaHLText(Location.Footer, Alignment.Left);
            FMText = getAreaHLText(Location.Footer, Alignment.Middle);
            FRText = getAreaHLText(Location.Footer, Alignment.Right);
        }

        /// <summary>
        /// Gets the personalization items placed in a specific area and makes it into a textual representation
        /// </summary>
        /// <param name="location">The location (header or footer) to get the texts from</param>
        /// <param name="alignment">The alignment (left, middle or right) to get the texts from</param>
        /// <returns>The personalization items in their textual representation</returns>
        private string getAreaHLText(Location location, Alignment alignment)
        {
            StringBuilder sb;
            SortedList<int, string> positionedParameterTexts;

            sb = new StringBuilder();

            // A temporary list containing the items sorted by their local position
            positionedParameterTexts = new SortedList<int, string>();
            foreach (KeyValuePair<string, PersonalizationItem> kvp in Items)
            {
                if (kvp.Value.Placement == location && kvp.Value.Align == alignment)
                {
                    // SortedList.Add throws ArgumentException if two items in the same area share
                    // a LocalPosition, so the reordering in Recalculate and RecalculateOthers must
                    // keep positions within an area distinct.
                    positionedParameterTexts.Add(kvp.Value.LocalPosition, TypeNames.Resolver.GetShortName(kvp.Key));
                }
            }

            // Lists the area's items from highest local position down to zero, so the number
            // printed is the list index, not the stored LocalPosition. With positions 0, 1 and 2
            // the preview reads "2. C", "1. B", "0. A", each on its own line, with no newline
            // after the last.
            for (int i = positionedParameterTexts.Count - 1; i >= 0; i--)
            {
                sb.Append(i.ToString());
                sb.Append(PositionSeparator);
                sb.Append(positionedParameterTexts.Values[i]);

                if (i > 0)
                {
                    sb.Append(Environment.NewLine);
                }
            }
            return sb.ToString();
        }
    }
}
