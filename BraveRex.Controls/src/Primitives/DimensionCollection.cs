namespace BraveRex.Controls.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.CompilerServices;
    using System.Windows;
    /// <summary>
    /// 尺寸集合.
    /// </summary>
    public class DimensionCollection : ICollection<DimensionBase>, ISet<DimensionBase>
    {
        /// <summary>
        /// 尺寸集合.
        /// </summary>
        private readonly HashSet<DimensionBase> _items;
        /// <summary>
        /// 初始化 <see cref="DimensionCollection" />类的新实例.
        /// </summary>
        /// <param name="collection">
        /// 集合.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DimensionCollection(IEnumerable<DimensionBase> collection)
        {
            // Duplicates are decided by DimensionBaseComparer, not by reference, so two distinct
            // dimension objects that compare equal collapse to one entry. Repeated items in the
            // source sequence are dropped silently.
            _items = new HashSet<DimensionBase>(collection, new DimensionBaseComparer());
        }
        #region ISet<DimensionBase> 成员

        /// <summary>
        /// 向集合中添加元素。 如果尚未找到该元素，则该方法会添加此元素并返回 true；如果已找到该元素，则返回 false。
        /// </summary>
        /// <param name="item">
        /// 要添加到集合中的元素。
        /// </param>
        /// <returns>如果添加此元素将返回 true；如果找到该元素则返回 false</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Add(DimensionBase item)
        {
            // Null is refused here so that the set never holds a null dimension. The set
            // operations below pass their arguments straight through and add no such check.
            if (item == null)
            {
                throw new ArgumentNullException();
            }
            // Returns false without changing the set when an equal dimension, judged by the
            // comparer, is already present.
            return _items.Add(item);
        }

        /// <summary>
        /// 修改当前集，使它包含当前集中但不包含指定集合中的所有元素。
        /// </summary>
        /// <param name="other">
        /// 要从集合中移除的项的集合。
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExceptWith(IEnumerable<DimensionBase> other)
        {
            // Items in other are matched through the set's comparer. An empty other leaves the set
            // unchanged.
            _items.ExceptWith(other);
        }

        /// <summary>
        /// 修改当前集，使它只包含当前集和指定集合中的相同元素。
        /// </summary>
        /// <param name="other">
        /// 要保留在当前集中的元素集合。
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IntersectWith(IEnumerable<DimensionBase> other)
        {
            _items.IntersectWith(other);
        }

        /// <summary>
        /// 确定当前集是否为指定集合的适当的（严格的）子集。
        /// </summary>
        /// <param name="other">
        /// 要与当前集进行比较的对象。
        /// </param>
        /// <returns>如果当前集是 other 的某个适当的子集，则为 true；否则为 false。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsProperSubsetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsProperSubsetOf(other);
        }

        /// <summary>
        /// 确定当前集是否为指定集合的适当的（严格的）超集。
        /// </summary>
        /// <param name="other">
        /// 要与当前集进行比较的对象。
        /// </param>
        /// <returns>如果当前集是 other 的某个适当的超集，则为 true；否则为 false。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsProperSupersetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsProperSupersetOf(other);
        }

        /// <summary>
        /// 确定集合是否为指定集合的子集。
        /// </summary>
        /// <param name="other">
        /// 要与当前集合进行比较的对象。
        /// </param>
        /// <returns>
        /// 如果当前集是 other 的子集，则为 true；否则为 false。
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSubsetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsSubsetOf(other);
        }

        /// <summary>
        /// 确定当前集是否为指定集合的超集。
        /// </summary>
        /// <param name="other">
        /// 要与当前集进行比较的对象。
        /// </param>
        /// <returns>如果当前集是 other 的超集，则为 true；否则为 false。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSupersetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsSupersetOf(other);
        }

        /// <summary>
        /// 确定当前集是否与指定的集合重叠。
        /// </summary>
        /// <param name="other">
        /// 要与当前集比较的集合。
        /// </param>
        /// <returns>
        /// 如果当前集与 other 重叠，则为 true；否则为 false。
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Overlaps(IEnumerable<DimensionBase> other)
        {
            return _items.Overlaps(other);
        }

        /// <summary>
        /// 确定当前集合和指定集合是否包含相同的元素。
        /// </summary>
        /// <param name="other">
        /// 要与当前集合进行比较的对象。
        /// </param>
        /// <returns>如果当前集合等于 other，则为 true；否则为 false。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetEquals(IEnumerable<DimensionBase> other)
        {
            return _items.SetEquals(other);
        }

        /// <summary>
        /// 修改当前集，使它只包含当前集或指定集合中的元素，但不能同时包含二者中的元素。
        /// </summary>
        /// <param name="other">
        /// 要与当前集比较的集合。
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SymmetricExceptWith(IEnumerable<DimensionBase> other)
        {
            // After this call an item stays only if it was in exactly one of the two collections.
            // Duplicates inside other are treated as one item.
            _items.SymmetricExceptWith(other);
        }

        /// <summary>
        /// 修改当前集，使它包含自身和指定集合中的所有元素。
        /// </summary>
        /// <param name="other">
        /// 要添加到集合中的数据的集合。
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnionWith(IEnumerable<DimensionBase> other)
        {
            // Null elements in other are not filtered here, unlike in Add.
            _items.UnionWith(other);
        }

        #endregion

        #region ICollection<DimensionBase> 成员
        /// <summary>
        /// 向集合中添加元素。
        /// </summary>
        /// <param name="item">要添加到集合中的对象。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection<DimensionBase>.Add(DimensionBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException();
            }
            // This is queued on the application dispatcher and runs later, after this method has
            // returned. It is skipped when no application is running.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    Contract.Requires<ArgumentNullException>(item != null);
                }));
            }
            // The synchronous null check is what actually stops a null item. Its result is
            // ignored, as the interface returns void, so adding a duplicate is silently a no-op.
            _items.Add(item);
        }

        /// <summary>
        /// 从集合中移除所有项。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// 确定集合是否包含特定值。
        /// </summary>
        /// <param name="item">要在集合中找到的对象。</param>
        /// <returns>如果找到 item，则为 true；否则为 false。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(DimensionBase item)
        {
            // Membership uses the comparer, so a different instance equal to a stored one is
            // reported as contained.
            return _items.Contains(item);
        }

        /// <summary>
        /// 从特定的 System.Array 索引处开始，将 ICollection`1 的元素复制到一个 System.Array 中。
        /// </summary>
        /// <param name="array">
        /// 作为從 ICollection`1 复制的元素目標的一
        /// 維<see cref="System.Array"/>。 System.Array 必須从
        /// 以 ZERO 開頭的索引。
        /// </param>
        /// <param name="arrayIndex">
        /// 索引在 array 從哪兒開始复製。
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(DimensionBase[] array, int arrayIndex)
        {
            // Copying follows the hash set's internal order, which is not the insertion order.
            _items.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// Gets 包含在 ICollection`1 中的元素数。
        /// </summary>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _items.Count;
            }
        }
        /// <summary>
        /// Gets 一个值，该值指示 ICollection`1 是否为只读。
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
        /// 从 ICollection`1 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="item">要從集合中移除的对象。</param>
        /// <returns>
        /// 如果已從 ICollection`1 成功移除 item，則为 true；否则为 false。
        /// 如果在原始集合中没有找到 item，则此方法也会返回 false。
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(DimensionBase item)
        {
            // Removes the stored entry that compares equal to item. It returns false when no equal
            // entry exists.
            return _items.Remove(item);
        }
        #endregion

        #region IEnumerable<DimensionBase> 成员

        /// <summary>
        /// 返回用于循环访问集合的枚举器。
        /// </summary>
        /// <returns>
        /// 可用于循环访问集合的枚举器。
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<DimensionBase> GetEnumerator()
        {
            // Enumeration order is unspecified. Changing the set while enumerating causes the
            // enumerator to throw.
            return ((IEnumerable<DimensionBase>)_items).GetEnumerator();
        }

        /// <summary>
        /// 返回循环访问集合的枚举数。
        /// </summary>
        /// <returns>
        /// 可用于循环访问集合的 <see cref="T:System.Collections.IEnumerator"/> 对象。
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<DimensionBase>)_items).GetEnumerator();
        }

        #endregion
    }
}
