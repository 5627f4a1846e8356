/*
 * Keeps each ShapePartProvider in three places at once: a plain list that serves every read, the
 * visual children of the parent visual, and the logical children of a CompositeInputShape. Each
 * member that changes contents updates all three in step and then asks a UIElement parent to
 * re-measure. The non-generic IList members convert their object arguments and forward to the
 * typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.Controls
{
    public class ShapePartProviderCollection : ICollection<Primitives.ShapePartProvider>, IList, IList<Primitives.ShapePartProvider>
	{
		readonly Visual visualParent;

		readonly CompositeInputShape logicalParent;

		readonly VisualCollection visuals;

		readonly List<Primitives.ShapePartProvider> items;

		public ShapePartProviderCollection(Visual visualParent, CompositeInputShape logicalParent)
		{
			// A ContainerVisual parent's own Children collection is reused, so items become its
			// direct visual children; any other parent gets a new VisualCollection that it owns.
			if (visualParent is ContainerVisual container)
			{
				visuals = container.Children;
			}
			else
			{
				visuals = new VisualCollection(visualParent);
			}
			items = new List<Primitives.ShapePartProvider>();
			this.visualParent = visualParent;
			this.logicalParent = logicalParent;
		}

		/// <summary>
		/// Only a UIElement parent takes part in layout, so a bare Visual parent gets no
		/// invalidation.
		/// </summary>
		private void InvalidateParentMeasure()
		{
			if (visualParent is UIElement element)
			{
				element.InvalidateMeasure();
			}
		}

		public void Add(Primitives.ShapePartProvider item)
		{
			logicalParent.AddLogicalChild(item);
			visuals.Add(item);
			items.Add(item);
			InvalidateParentMeasure();
		}

		public void Clear()
		{
			int count = visuals.Count;
			// An empty collection returns early, so no re-measure is requested.
			if (count <= 0)
			{
				return;
			}
			// The visuals are copied out first because visuals.Clear empties the collection that
			// the logical-removal loop needs to walk.
			Visual[] array = new Visual[count];
			for (int i = 0; i < count; i++)
			{
				array[i] = visuals[i];
			}
			visuals.Clear();
			Visual[] array2 = array;
			foreach (Visual logicalChild in array2)
			{
				logicalParent.RemoveLogicalChild(logicalChild);
			}
			items.Clear();
			InvalidateParentMeasure();
		}

        public bool Contains(Primitives.ShapePartProvider item)
		{
			return items.Contains(item);
		}

		public void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public void CopyTo(Primitives.ShapePartProvider[] array, int arrayIndex)
		{
			items.CopyTo(array, arrayIndex);
		}

		public virtual int Count => items.Count;

		public bool IsReadOnly => false;

		public int IndexOf(Primitives.ShapePartProvider item)
		{
			return items.IndexOf(item);
		}

		public void Insert(int index, Primitives.ShapePartProvider item)
		{
			logicalParent.AddLogicalChild(item);
			visuals.Insert(index, item);
			items.Insert(index, item);
			InvalidateParentMeasure();
		}

		public bool Remove(Primitives.ShapePartProvider item)
		{
			// Visual and logical removal run even when the item is absent, and a re-measure is
			// still requested; the return value comes only from the list.
			visuals.Remove(item);
			logicalParent.RemoveLogicalChild(item);
			bool result = items.Remove(item);
			InvalidateParentMeasure();
			return result;
		}

		public void RemoveAt(int index)
		{
			// The item is read before anything is removed so it can be detached logically; a bad
			// index throws here, before any collection changes.
			Primitives.ShapePartProvider shapePartProvider = items[index];
			visuals.RemoveAt(index);
			logicalParent.RemoveLogicalChild(shapePartProvider);
			items.RemoveAt(index);
			InvalidateParentMeasure();
		}

        public virtual bool IsSynchronized => visuals.IsSynchronized && ((ICollection)items).IsSynchronized;

        public virtual object SyncRoot => this;

        public Primitives.ShapePartProvider this[int index]
		{
			get
			{
				return items[index];
			}
			set
			{
				Primitives.ShapePartProvider shapePartProvider = items[index];
				// Assigning an item equal to the current one does nothing, so there is no needless
				// detach or re-measure.
				if (!shapePartProvider.Equals(value))
				{
					logicalParent.RemoveLogicalChild(shapePartProvider);
					visuals[index] = value;
					logicalParent.AddLogicalChild(value);
					items[index] = value;
					InvalidateParentMeasure();
				}
			}
		}

		public IEnumerator<Primitives.ShapePartProvider> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

        static Primitives.ShapePartProvider ToShapePartProvider(object value)
		{
			// Values of another type become null and are passed on to the typed members.
			return value as Primitives.ShapePartProvider;
		}

		int IList.Add(object value)
		{
			Add(ToShapePartProvider(value));
			// Add appends, so the new index is Count - 1; with 3 items, Count becomes 4 and 3 is
			// returned.
			return Count - 1;
		}

		void IList.Clear()
		{
			Clear();
		}

		bool IList.Contains(object value)
		{
			return Contains(ToShapePartProvider(value));
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(ToShapePartProvider(value));
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, ToShapePartProvider(value));
		}

		bool IList.IsFixedSize => false;

		bool IList.IsReadOnly => IsReadOnly;

		void IList.Remove(object value)
		{
			Remove(ToShapePartProvider(value));
		}

		void IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = ToShapePartProvider(value);
			}
		}
	}
}
