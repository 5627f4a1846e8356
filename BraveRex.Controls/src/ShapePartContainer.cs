namespace BraveRex.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.Contracts;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;
    using BraveRex.Controls.Primitives;
    /// <summary>
    /// 图形部分数组.
    /// </summary>
    public class ShapePartContainer<T> : IList, IList<T>, IShapePartContainer<T>
        where T : class, IShapePart
    {
        /// <summary>
        /// 可视元素.
        /// </summary>
        private readonly ContainerVisual _container;
        /// <summary>
        /// 可视元素集合.
        /// </summary>
        private readonly VisualCollection _visuals;
        /// <summary>
        /// 图形部分数组.
        /// </summary>
        private readonly List<T> _list;
        /// <summary>
        /// 名称对应的字典.
        /// </summary>
        private readonly Dictionary<string, T> _nameDict;
        /// <summary>
        /// 可视元素对应的字典.
        /// </summary>
        private readonly Dictionary<Visual, T> _visualDict;


        /// <summary>
        /// Creates an empty container whose visual holds the parts' visuals.
        /// </summary>
        public ShapePartContainer()
        {
            _container = new ContainerVisual();
            _visuals = _container.Children;
            _list = new List<T>();
            _nameDict = new Dictionary<string, T>();
            _visualDict = new Dictionary<Visual, T>();
        }

        #region IShapePartContainer<T> 成员
        /// <summary>
        /// 图形部分组合的可视元素.
        /// </summary>
        ContainerVisual IShapePartContainer<T>.Container { [MethodImpl(MethodImplOptions.NoInlining)]get { return _container; } }
        #endregion

        /// <summary>
        /// Gets the 图形部分组合的可视元素.
        /// </summary>
        internal ContainerVisual Container { [MethodImpl(MethodImplOptions.NoInlining)]get { return _container; } }

        #region IList<T> 成员
        /// <summary>
        /// 将某一项添加到 IList 中。
        /// </summary>
        /// <param name="item">要添加到 IList 的对象。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(T item)
        {
            // The visual collection, the list and the two lookups must stay in step. Each step
            // below must run in this order, because the visual is attached first and a later
            // failure leaves it attached.
            Visual visual = item.Visual;
            _visuals.Add(visual);
            // The name lookup keeps the first part added under a name. Line 374 then overwrites it
            // with the newest part, so the lookup always ends holding the latest part of that
            // name.
            if (!_nameDict.ContainsKey(item.Name))
            {
                _nameDict.Add(item.Name, item);
            }
            // This throws if the same visual is already registered. At that point the visual was
            // already added on line 368.
            _visualDict.Add(item.Visual, item);
            _nameDict[item.Name] = item;
            _visualDict[item.Visual] = item;
            _list.Add(item);
        }

        /// <summary>
        /// 从集合中移除所有项。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // The copied array is never read afterwards. Only the Clear calls change any state.
            VisualCollection visuals = _visuals;
            int count = visuals.Count;
            Visual[] visualArray = new Visual[count];
            // When the container is empty, nothing is cleared.
            if (0 < count)
            {
                for (int i = 0; i < count; i++)
                {
                    visualArray[i] = visuals[i];
                }
                visuals.Clear();
                _nameDict.Clear();
                _visualDict.Clear();
                _list.Clear();
            }
        }

        /// <summary>
        /// 确定 IList 是否包含特定值。
        /// </summary>
        /// <param name="item">要在 IList 中找到的对象。</param>
        /// <returns>如果在 IList 中找到 value，则为 true；否则为 false。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(T item)
        {
            // Search is linear over the list, so it costs O(n) per call, unlike the by-name and
            // by-visual lookups.
            return _list.Contains(item);
        }

        /// <summary>
        /// 从特定的 System.Array 索引处开始，将 System.Collections.ICollection 的元素复制到一个 System.Array 中。
        /// </summary>
        /// <param name="array">作为从 System.Collections.ICollection 复制的元素的目标的一维 System.Array。System.Array 必须具有从零开始的索引。</param>
        /// <param name="index">array 中从零开始的索引，从此索引处开始进行复制。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(Array array, int index)
        {
            ((ICollection)_list).CopyTo(array, index);
        }

        /// <summary>
        /// 将集合中的元素复制到数组中
        /// </summary>
        /// <param name="array">数组</param>
        /// <param name="arrayIndex">数组下标</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// 包含在 ICollection 中的元素数。
        /// </summary>
        public virtual int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _list.Count;
            }
        }

        /// <summary>
        /// 是否只读.
        /// </summary>
        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 确定 IList 实例中特定项的索引。
        /// </summary>
        /// <param name="item">要在 IList 中定位的对象。</param>
        /// <returns>如果在列表中找到，则为 T 的索引；否则为 -1。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        /// <summary>
        /// 向图形部分集合中数组中第个 index 位置插入一个图形部分.
        /// </summary>
        /// <param name="index">图形部分数组的索引</param>
        /// <param name="item">图形部分数组中要插入的图形部分</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, T item)
        {
            Visual visual = item.Visual;
            // Index positions in the visual collection mirror the list, so the same index is used
            // in both.
            _visuals.Insert(index, visual);
            // Like Add, a duplicate name makes the lookup hold the newest part of that name.
            _nameDict[item.Name] = item;
            _visualDict.Add(visual, item);
            _list.Insert(index, item);
        }

        /// <summary>
        /// 从集合中移除指定的图形部分.
        /// </summary>
        /// <param name="item">要移除的图形部分</param>
        /// <returns>是否成功移除图形部分</returns>
        /// <summary>
        /// Drops the name lookup of item only when it holds this item, not another part of that name.
        /// </summary>
        private void RemoveName(T item)
        {
            T named;
            if (_nameDict.TryGetValue(item.Name, out named) && ReferenceEquals(named, item))
                _nameDict.Remove(item.Name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(T item)
        {
            // Visual and lookup entries are removed even when item is not in the list. The lookup
            // for its name is only dropped when it holds this item.
            Visual visual = item.Visual;
            _visuals.Remove(visual);
            RemoveName(item);
            _visualDict.Remove(visual);
            bool flag = _list.Remove(item);
            return flag;
            
        }

        /// <summary>
        /// 从集合的指定索引处移除图形部分.
        /// </summary>
        /// <param name="index">想要移除的元素的索引。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            // The visual is removed before the list entry is read. An out-of-range index therefore
            // throws at this first step, before any state changes.
            _visuals.RemoveAt(index);
            T item = _list[index];
            Visual visual = item.Visual;
            RemoveName(item);
            _visualDict.Remove(visual);
            _list.RemoveAt(index);
            
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.ICollection 的访问是否同步（线程安全）。
        /// </summary>
        public virtual bool IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This reports true only if both the visual collection and the list report
                // synchronized access.
                return _visuals.IsSynchronized && ((ICollection)_list).IsSynchronized;
            }
        }

        /// <summary>
        /// 获取一个对象，该对象可用于同步 System.Collections.ICollection 的访问。
        /// </summary>
        public virtual object SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public T this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _list[index]; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                T item = _list[index];
                // Assigning a part equal to the current one is a no-op. The current part must be
                // non-null, because Equals is called on it.
                if (item.Equals(value))
                    return;

                // The old entries are removed first, so a replacement that reuses the old name or
                // visual does not collide in the lookups.
                RemoveName(item);
                _visualDict.Remove(item.Visual);
                // An occupied visual slot must be emptied before it takes another visual.
                _visuals[index] = null;
                _visuals[index] = value.Visual;
                // If another part at a different index already uses the new name, the lookup now
                // holds the new part. The visual has already been swapped by this point.
                _nameDict[value.Name] = value;
                _visualDict.Add(value.Visual, value);
                _list[index] = value;
            }
        }

        /// <summary>
        /// 返回在 IEnumerable&lt;T&gt;的集合.
        /// </summary>
        /// <returns>返回在 IEnumerable&lt;T&gt;的集合</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// 返回一个循环访问集合的枚举数。
        /// </summary>
        /// <returns>一个可用于循环访问集合的 <see cref="T:System.Collections.IEnumerator"/> 对象。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContractAbbreviator]
        private static void AssumeValue(object value) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T Cast(object value)
        {
            AssumeValue(value);
            // A value that is not a T becomes null. The typed methods then fail when they read
            // members of that null.
            return value as T;
        }
        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IList.Add(object value)
        {
            Add(Cast(value));
            // Assumes Add appended at the end. With 3 parts after the add, this returns 2.
            return Count - 1;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Clear()
        {
            Clear();
        }

        /// <summary>
        /// Determines whether the specified value contains value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value contains value; otherwise, <c>false</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IList.Contains(object value)
        {
            return Contains(Cast(value));
        }

        /// <summary>
        /// Indexes the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IList.IndexOf(object value)
        {
            return IndexOf(Cast(value));
        }

        /// <summary>
        /// Inserts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Insert(int index, object value)
        {
            Insert(index, Cast(value));
        }

        /// <summary>
        /// Gets a value indicating whether this instance is fixed size.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is fixed size; otherwise, <c>false</c>.
        /// </value>
        bool IList.IsFixedSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        bool IList.IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsReadOnly; }
        }

        /// <summary>
        /// Removes the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Remove(object value)
        {
            Remove(Cast(value));
        }

        /// <summary>
        /// Removes at.
        /// </summary>
        /// <param name="index">The index.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Object"/> with the specified index.
        /// </summary>
        /// <value></value>
        object IList.this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this[index]; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this[index] = Cast(value); }
        }
        #endregion
        #region 自定义函数
        /// <summary>
        /// 寻找符合条件的图形部分.
        /// </summary>
        /// <param name="name">指定名称</param>
        /// <returns>符合条件的图形部分</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T FindByName(string name)
        {
            T shapePart;
            // Returns null when no part has this name. If several parts shared a name, only the
            // lookup's current holder is found.
            _nameDict.TryGetValue(name, out shapePart);
            return shapePart;
        }
        /// <summary>
        /// 寻找符合条件的图形部分的可视元素.
        /// </summary>
        /// <param name="visual">指定可视元素</param>
        /// <returns>符合条件的图形部分</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T FindByVisual(Visual visual)
        {
            T shapePart;
            _visualDict.TryGetValue(visual, out shapePart);
            return shapePart;
        }
        /// <summary>
        /// 按名称找到图形部分并移除此图形部分
        /// </summary>
        /// <param name="name">指定名称</param>
        /// <returns>是否成功移除图形部分</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveByName(string name)
        {
            // The indexer throws KeyNotFoundException for an unknown name, rather than returning
            // false.
            return Remove(_nameDict[name]);
        }
        /// <summary>
        /// 按可视元素找到图形部分并移除此图形部分
        /// </summary>
        /// <param name="visual">指定可视元素</param>
        /// <returns>是否成功移除图形部分</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveByVisual(Visual visual)
        {
            // Like RemoveByName, this throws for a visual that is not registered.
            return Remove(_visualDict[visual]);
        }
        #endregion
    }
}
