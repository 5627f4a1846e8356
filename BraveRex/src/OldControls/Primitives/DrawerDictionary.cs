using System;
using System.Collections;
using System.Collections.Generic;
using BraveRex.Collections.Specialized;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// The drawers of a DiagrammaticView by key; raises DrawersChanged when a drawer is added,
    /// replaced or removed.
    /// </summary>
    public class DrawerDictionary : Dictionary<object, Drawer>
    {
        /// <summary>
        /// The members below hide the Dictionary ones with new, so they raise this event only when
        /// called through a DrawerDictionary reference; calls through Dictionary&lt;object,
        /// Drawer&gt; or IDictionary bypass them silently.
        /// </summary>
        public event EventHandler<NotifyDictionaryChangedEventArgs> DrawersChanged;

        public new Drawer this[object key]
        {
            get { return base[key]; }
            set
            {
                Drawer old;
                if (TryGetValue(key, out old))
                {
                    base[key] = value;
                    // New and old items each travel as a one-entry Hashtable keyed by the same
                    // key.
                    OnDrawersChanged(new NotifyDictionaryChangedEventArgs(NotifyDictionaryChangedAction.Replace, new Hashtable { { key, value } }, new Hashtable { { key, old } }));
                }
                else
                {
                    // An unknown key raises Add, not Replace.
                    Add(key, value);
                }
            }
        }

        public new void Add(object key, Drawer value)
        {
            // base.Add throws on a duplicate key before the event, so a failed add raises nothing.
            base.Add(key, value);
            OnDrawersChanged(new NotifyDictionaryChangedEventArgs(NotifyDictionaryChangedAction.Add, new Hashtable { { key, value } }));
        }

        public new bool Remove(object key)
        {
            Drawer old;
            // A missing key returns false and raises no event.
            if (!TryGetValue(key, out old))
                return false;
            base.Remove(key);
            OnDrawersChanged(new NotifyDictionaryChangedEventArgs(NotifyDictionaryChangedAction.Remove, new Hashtable { { key, old } }));
            return true;
        }

        public new void Clear()
        {
            base.Clear();
            // Reset carries no items, so listeners must re-read the whole dictionary; it is raised
            // even when the dictionary was already empty.
            OnDrawersChanged(new NotifyDictionaryChangedEventArgs(NotifyDictionaryChangedAction.Reset));
        }

        protected virtual void OnDrawersChanged(NotifyDictionaryChangedEventArgs e)
        {
            DrawersChanged?.Invoke(this, e);
        }
    }
}
