/*
 * Keeps a set of WPF geometries, pairs each one with a GeometryDrawing that uses the part's Brush
 * and Pen, and renders every drawing into one DrawingVisual exposed as Visual. A dictionary maps
 * each geometry to its drawing for membership and removal, while a DrawingCollection holds the
 * drawings in insertion order for rendering. The internal add, remove and clear helpers each
 * re-record the visual from the whole collection, and the public entry points then recompute
 * Bounds once as the union of the geometry bounds. Pen and Brush changes reach existing drawings
 * through dependency property callbacks, and the ISet operations are built on those same internal
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.Controls.Primitives
{
    public class GeometryShapePart : DependencyObject, ICollection<Geometry>, ISet<Geometry>, IShapePart
    {
        /// <summary>
        /// Membership, Count, Contains and enumeration all come from this dictionary's keys under
        /// its default comparer; each value is the drawing created for that key and must also sit
        /// in _drawings so removal can find it.
        /// </summary>
        private readonly Dictionary<Geometry, GeometryDrawing> _mapping = new Dictionary<Geometry, GeometryDrawing>();
        /// <summary>
        /// Render order is the order drawings were added; removing a geometry takes its drawing out
        /// of here as well.
        /// </summary>
        private readonly DrawingCollection _drawings = new DrawingCollection();
        /// <summary>
        /// Each RenderOpen on this visual discards its previous content, so every change redraws
        /// all drawings rather than appending.
        /// </summary>
        private readonly DrawingVisual _visual = new DrawingVisual();

        /// <summary>
        /// New drawings copy the current Pen when they are created, and the change callback pushes
        /// later values onto drawings that already exist.
        /// </summary>
        public static readonly DependencyProperty PenProperty =
            DependencyProperty.Register("Pen", typeof(Pen), typeof(GeometryShapePart), new PropertyMetadata(null, PenPropertyChanged));

        public static readonly DependencyProperty BrushProperty =
            DependencyProperty.Register("Brush", typeof(Brush), typeof(GeometryShapePart), new PropertyMetadata(null, BrushPropertyChanged));

        private string _name;
        /// <summary>
        /// Cached result of Measure; only UpdateBounds writes it, so it lags behind the set between
        /// internal calls.
        /// </summary>
        private Rect _bounds;

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public Visual Visual
        {
            get { return _visual; }
        }

        public Rect Bounds
        {
            get { return _bounds; }
            private set { _bounds = value; }
        }

        public IEnumerable<GeometryDrawing> Drawings
        {
            get { return _drawings.Cast<GeometryDrawing>(); }
        }

        /// <summary>
        /// The static callback forwards to the virtual instance method; the as-check skips senders
        /// of any other type.
        /// </summary>
        private static void PenPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as GeometryShapePart;
            if (p != null)
                p.OnPenChanged((Pen) o.OldValue, (Pen) o.NewValue);
        }

        /// <summary>
        /// Every existing drawing is given the same Pen object, so each stroke follows whatever
        /// that single instance holds.
        /// </summary>
        protected virtual void OnPenChanged(Pen oldValue, Pen newValue)
        {
            foreach (GeometryDrawing geometry in _drawings.Cast<GeometryDrawing>())
            {
                geometry.Pen = newValue;
            }
        }

        public Pen Pen
        {
            get { return (Pen) GetValue(PenProperty); }
            set { SetValue(PenProperty, value); }
        }

        private static void BrushPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as GeometryShapePart;
            if (p != null)
                p.OnBrushChanged((Brush) o.OldValue, (Brush) o.NewValue);
        }

        /// <summary>
        /// Mirrors OnPenChanged: every existing drawing is given the same new Brush object.
        /// </summary>
        protected virtual void OnBrushChanged(Brush oldValue, Brush newValue)
        {
            foreach (GeometryDrawing geometry in _drawings.Cast<GeometryDrawing>())
            {
                geometry.Brush = newValue;
            }
        }

        public Brush Brush
        {
            get { return (Brush) GetValue(BrushProperty); }
            set { SetValue(BrushProperty, value); }
        }

        public GeometryShapePart(string name)
            : this(name, new Geometry[0])
        { }

        public GeometryShapePart(string name, params Geometry[] geometries)
            : this(name, geometries.AsEnumerable())
        { }

        /// <summary>
        /// One group of a geometries lookup, named by its key.
        /// </summary>
        public GeometryShapePart(IGrouping<string, Geometry> geometries)
            : this(geometries.Key, geometries)
        { }

        /// <summary>
        /// AddRange runs before any caller can set Brush or Pen, so the initial drawings start with
        /// both at their null defaults and are only updated when those properties are set later.
        /// </summary>
        public GeometryShapePart(string name, IEnumerable<Geometry> geometries)
        {
            Name = name;
            AddRange(geometries);
        }

        /// <summary>
        /// The bounds are measured once, after the whole batch, instead of once per item.
        /// </summary>
        public void AddRange(IEnumerable<Geometry> items)
        {
            AddRangeInternal(items);
            UpdateBounds();
        }

        /// <summary>
        /// Except yields distinct items that are not already keys, so [a, a, b] adds a and b once
        /// each; it reads the keys before its first result, which lets the loop add to _mapping
        /// without disturbing that read.
        /// </summary>
        protected void AddRangeInternal(IEnumerable<Geometry> items)
        {
            foreach (Geometry geometry in items.Except(_mapping.Keys))
            {
                var drawing = new GeometryDrawing(Brush, Pen, geometry);
                _drawings.Add(drawing);
                _mapping.Add(geometry, drawing);
            }
            {
                // The visual is re-recorded once per batch, even when nothing new was added; Close
                // commits the recorded content.
                DrawingContext context = _visual.RenderOpen();
                foreach (Drawing drawing in _drawings)
                {
                    context.DrawDrawing(drawing);
                }
                context.Close();
            }
        }

        /// <summary>
        /// Returns true only when the geometry was not already a member.
        /// </summary>
        public bool Add(Geometry item)
        {
            bool added = AddInternal(item);
            UpdateBounds();
            return added;
        }

        /// <summary>
        /// Single-item path used by the toggle loops: it re-renders after each new item but leaves
        /// Bounds for the caller to update.
        /// </summary>
        protected bool AddInternal(Geometry item)
        {
            bool contained = _mapping.ContainsKey(item);
            if (!contained)
            {
                var drawing = new GeometryDrawing(Brush, Pen, item);
                _drawings.Add(drawing);
                _mapping.Add(item, drawing);
                {
                    DrawingContext context = _visual.RenderOpen();
                    foreach (Drawing image in _drawings)
                    {
                        context.DrawDrawing(image);
                    }
                    context.Close();
                }
            }
            return !contained;
        }

        /// <summary>
        /// Passing this part itself would remove keys while enumerating them, so that case clears
        /// instead; an empty set skips the work but still refreshes Bounds.
        /// </summary>
        public void ExceptWith(IEnumerable<Geometry> other)
        {
            if (_mapping.Count != 0)
            {
                if (other == this)
                {
                    ClearInternal();
                }
                else
                {
                    foreach (Geometry geometry in other)
                    {
                        RemoveInternal(geometry);
                    }
                }
            }
            UpdateBounds();
        }

        /// <summary>
        /// An empty collection clears everything, another GeometryShapePart is checked through its
        /// own Contains, and any other sequence is buffered into a hash set; passing this part
        /// itself removes nothing, since it contains every key.
        /// </summary>
        public void IntersectWith(IEnumerable<Geometry> other)
        {
            if (_mapping.Count != 0)
            {
                var collection = other as ICollection<Geometry>;
                if (collection != null)
                {
                    if (collection.Count == 0)
                    {
                        ClearInternal();
                        UpdateBounds();
                        return;
                    }
                    var part = other as GeometryShapePart;
                    if (part != null)
                    {
                        IntersectWith(part);
                        UpdateBounds();
                        return;
                    }
                }
                IntersectNonCollection(other);
            }
            UpdateBounds();
        }

        /// <summary>
        /// The other sequence is buffered so it is enumerated only once, and the keys are copied
        /// with ToList because RemoveInternal changes the dictionary inside the loop.
        /// </summary>
        private void IntersectNonCollection(IEnumerable<Geometry> other)
        {
            var hashSet = new HashSet<Geometry>(other);
            foreach (Geometry geometry in _mapping.Keys.ToList())
            {
                if (!hashSet.Contains(geometry))
                {
                    RemoveInternal(geometry);
                }
            }
        }

        /// <summary>
        /// The keys are copied first for the same reason, because removals happen during the loop.
        /// </summary>
        private void IntersectWith(GeometryShapePart e)
        {
            foreach (Geometry geometry in _mapping.Keys.ToList())
            {
                if (e.Contains(geometry))
                    continue;
                RemoveInternal(geometry);
            }
        }

        /// <summary>
        /// The comparisons copy the keys into a HashSet and delegate to it, which costs a full copy
        /// on every call.
        /// </summary>
        public bool IsProperSubsetOf(IEnumerable<Geometry> other)
        {
            var set = new HashSet<Geometry>(_mapping.Keys);
            return set.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<Geometry> other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            var set = new HashSet<Geometry>(_mapping.Keys);
            return set.IsProperSupersetOf(other);
        }

        /// <summary>
        /// An empty set is a subset of anything, so this returns true without enumerating the other
        /// sequence.
        /// </summary>
        public bool IsSubsetOf(IEnumerable<Geometry> other)
        {
            if (_mapping.Count == 0)
            {
                return true;
            }
            var set = new HashSet<Geometry>(_mapping.Keys);
            return set.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<Geometry> other)
        {
            var set = new HashSet<Geometry>(_mapping.Keys);
            return set.IsSupersetOf(other);
        }

        /// <summary>
        /// An empty set overlaps nothing; otherwise the loop stops at the first shared geometry.
        /// </summary>
        public bool Overlaps(IEnumerable<Geometry> other)
        {
            if (_mapping.Count != 0)
            {
                foreach (Geometry geometry in other)
                {
                    if (Contains(geometry))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool SetEquals(IEnumerable<Geometry> other)
        {
            var set = new HashSet<Geometry>(_mapping.Keys);
            return set.SetEquals(other);
        }

        /// <summary>
        /// An empty set simply becomes the other's distinct items, and the set itself empties the
        /// set; otherwise each item toggles, so {a, b} with [b, c] becomes {a, c}.
        /// </summary>
        public void SymmetricExceptWith(IEnumerable<Geometry> other)
        {
            if (_mapping.Count == 0)
            {
                UnionWithInternal(other);
            }
            else if (other == this)
            {
                ClearInternal();
            }
            else
            {
                var part = other as GeometryShapePart;
                if (part != null)
                    SymmetricExceptWith(part);
                else
                    SymmetricExceptWithNonSet(other);
            }
            UpdateBounds();
        }


        /// <summary>
        /// Deduplicating first matters here: without it, [c, c] would add c and then remove it
        /// again.
        /// </summary>
        private void SymmetricExceptWithNonSet(IEnumerable<Geometry> other)
        {
            var hashSet = new HashSet<Geometry>(other);
            foreach (Geometry geometry in hashSet)
            {
                if (!RemoveInternal(geometry))
                {
                    AddInternal(geometry);
                }
            }
        }

        /// <summary>
        /// The other part's keys are already distinct, and because it is not this part, changing
        /// this set cannot disturb that enumeration.
        /// </summary>
        private void SymmetricExceptWith(GeometryShapePart part)
        {
            foreach (Geometry geometry in part)
            {
                if (!RemoveInternal(geometry))
                {
                    AddInternal(geometry);
                }
            }
        }

        public void UnionWith(IEnumerable<Geometry> other)
        {
            UnionWithInternal(other);
            UpdateBounds();
        }

        protected void UnionWithInternal(IEnumerable<Geometry> other)
        {
            AddRangeInternal(other);
        }

        /// <summary>
        /// The explicit ICollection version drops the added flag that the public Add returns.
        /// </summary>
        void ICollection<Geometry>.Add(Geometry item)
        {
            Add(item);
        }

        public void Clear()
        {
            ClearInternal();
            UpdateBounds();
        }
        /// <summary>
        /// Opening and closing the visual without drawing leaves it empty; Bounds is left to the
        /// caller.
        /// </summary>
        protected void ClearInternal()
        {
            _mapping.Clear();
            _drawings.Clear();
            _visual.RenderOpen().Close();
        }

        public bool Contains(Geometry item)
        {
            return _mapping.ContainsKey(item);
        }

        /// <summary>
        /// Copies in dictionary key order, which need not match the render order in _drawings.
        /// </summary>
        public void CopyTo(Geometry[] array, int arrayIndex)
        {
            _mapping.Keys.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _mapping.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(Geometry item)
        {
            bool removed = RemoveInternal(item);
            UpdateBounds();
            return removed;
        }

        /// <summary>
        /// A geometry that is not present returns false without touching the visual; a removal
        /// deletes both halves of the pairing and then redraws the rest.
        /// </summary>
        protected bool RemoveInternal(Geometry item)
        {
            GeometryDrawing drawing;
            if (!_mapping.TryGetValue(item, out drawing))
            {
                return false;
            }
            _mapping.Remove(item);
            _drawings.Remove(drawing);
            DrawingContext context = _visual.RenderOpen();
            foreach (Drawing image in _drawings)
            {
                context.DrawDrawing(image);
            }
            context.Close();
            return true;
        }

        /// <summary>
        /// Enumerates the live keys, so changing the set during enumeration makes the dictionary
        /// enumerator throw.
        /// </summary>
        public IEnumerator<Geometry> GetEnumerator()
        {
            return _mapping.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Starting from Rect.Empty makes an empty set measure as Rect.Empty, and the first Union
        /// simply takes that geometry's box; (0,0,10,10) and (5,5,10,10) give (0,0,15,15).
        /// Geometry.Bounds excludes the Pen's stroke width.
        /// </summary>
        protected virtual Rect Measure()
        {
            Rect result = Rect.Empty;
            foreach (Geometry geometry in _mapping.Keys)
            {
                result.Union(geometry.Bounds);
            }
            return result;
        }

        /// <summary>
        /// This is the only writer of Bounds, and every public mutator calls it after its internal
        /// work.
        /// </summary>
        private void UpdateBounds()
        {
            Bounds = Measure();
        }
    }
}
