/*
 * Groups values under keys in a SortedList, so Keys and enumeration follow the key comparer's
 * order. Each key owns one live List that Add and the indexer return, and callers may change it in
 * place.
 */
using System;
using System.Collections.Generic;

namespace BraveRex.Reporting
{
    public class MultiMap<K, V> : IEnumerable<List<V>>
    {
        SortedList<K, List<V>> _map = new SortedList<K, List<V>>();
        public List<V> Add(K key, V value)
        {
            // Appends to the existing list, so the returned list is shared with the map and with
            // earlier callers.
            List<V> list;
            if (_map.TryGetValue(key, out list))
            {
                list.Add(value);
            }
            else
            {
                list = new List<V> { value };
                _map[key] = list;
            }
            return list;
        }
        public List<V> Add(K key, List<V> values)
        {
            List<V> list;
            if (_map.TryGetValue(key, out list))
            {
                list.AddRange(values);
            }
            else
            {
                // Copies values for a new key; when the key exists, AddRange appends instead.
                list = new List<V>(values);
                _map[key] = list;
            }
            return list;
        }
        public IEnumerable<K> Keys
        {
            get
            {
                return _map.Keys;
            }
        }
        public List<V> this[K key]
        {
            get
            {
                List<V> list;
                // Reading a missing key stores an empty list, so HasKey returns true afterwards.
                if (!_map.TryGetValue(key, out list))
                {
                    list = new List<V>();
                    _map[key] = list;
                }
                return list;
            }
        }
        public IEnumerator<List<V>> GetEnumerator()
        {
            IList<K> keys = _map.Keys;
            // Yields each key's list in sorted key order; reading a missing key through the
            // indexer during this loop changes the map and ends enumeration with an exception.
            foreach (K key in keys)
            {
                yield return _map[key];
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public void Clear()
        {
            IList<K> keys = _map.Keys;
            // Empties each list before dropping it, so lists callers still hold become empty too.
            foreach (K key in keys)
            {
                _map[key].Clear();
            }
            _map.Clear();
        }
        public Boolean HasKey(K key)
        {
            List<V> list;
            if (_map.TryGetValue(key, out list))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
