/*
 * A WPF drawing layer that keeps one RodDV visual for each rod in a bindable Rods collection and
 * draws cover outlines and validation marks with them. Setting Rods, or changing a collection that
 * raises change events, adds and removes rod visuals through UpdateRods, which calls AddRod and
 * RemoveRod. Those two keep the dictionary, the rod event subscriptions and the selection state in
 * step. Reload then rebuilds the child list, and the layer redraws. The point-add tool and item
 * removal do not change the rod set themselves; they only raise RodAdded or RodRemoved for outside
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Host;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.LayersItems;
using BraveRex.ViewerDV2.Properties;

namespace BraveRex.ViewerDV2.Layers
{
	public class RodLayer : LayerSelectable, IRefreshable
	{
		public static readonly DependencyProperty RodsProperty;

		public static readonly DependencyProperty CoverProperty;

		public static readonly DependencyProperty AreRodsValidProperty;

		private Pen coverValidBorder;

		private Pen coverInvalidBorder;

		private BackgroundDV backgroundDV;

		private MultiShapeDV multiShapeDV;

		/// <summary>
		/// Maps each rod to its visual and is the one record of which rods the layer tracks. Its
		/// live Values collection is handed to validationDV.
		/// </summary>
		private Dictionary<ISelectableValidatableRod, RodDV> rodDVs;

		private ValidationDV validationDV;

		public RodLayer()
		{
			this.backgroundDV = new BackgroundDV();
			this.backgroundDV.Brush = Brushes.Transparent;
			this.multiShapeDV = new MultiShapeDV();
			this.rodDVs = new Dictionary<ISelectableValidatableRod, RodDV>();
			this.validationDV = new ValidationDV();
			this.CoverValidBorder = new Pen(Brushes.Green, 1);
			this.CoverInvalidBorder = new Pen(Brushes.Red, 1);
			this.multiShapeDV.Pen = this.CoverValidBorder;
			this.Reload();
		}

		public event RodLayer.RodAddedEventHandler RodAdded;

		public event RodLayer.RodRemovedEventHandler RodRemoved;

		public IEnumerable<ISelectableValidatableRod> Rods
		{
			get
			{
				return (IEnumerable<ISelectableValidatableRod>)base.GetValue(RodLayer.RodsProperty);
			}
			set
			{
				base.SetValue(RodLayer.RodsProperty, value);
			}
		}

		private static void OnRodsChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
		{
			RodLayer rodLayer = (RodLayer)e;
			IEnumerable<ISelectableValidatableRod> enumerable = x.NewValue as IEnumerable<ISelectableValidatableRod>;
			IEnumerable<ISelectableValidatableRod> enumerable2 = x.OldValue as IEnumerable<ISelectableValidatableRod>;
			// The selection is cleared first, because visuals of the old collection are about to
			// be dropped.
			rodLayer.selectedItems.Clear();
			if (enumerable2 != null)
			{
				if (enumerable2 is INotifyCollectionChanged)
				{
					((INotifyCollectionChanged)enumerable2).CollectionChanged -= rodLayer.OnRodsCollectionChanged;
				}
				// Old rods are removed and unsubscribed before the new collection's rods are
				// added, so a rod found in both collections ends up with a single subscription.
				rodLayer.UpdateRods(enumerable2, null);
			}
			if (enumerable != null)
			{
				if (enumerable is INotifyCollectionChanged)
				{
					((INotifyCollectionChanged)enumerable).CollectionChanged += rodLayer.OnRodsCollectionChanged;
				}
				rodLayer.UpdateRods(null, enumerable);
			}
			// Dictionary.Values is a live view, so validationDV also sees rods added or removed
			// later.
			rodLayer.validationDV.ValidatedItems = rodLayer.rodDVs.Values;
			rodLayer.Reload();
			rodLayer.Render();
		}

		/// <summary>
		/// Runs for collections that raise CollectionChanged. It is skipped while the layer itself
		/// is changing rods, so its own edits are not applied twice.
		/// </summary>
		private void OnRodsCollectionChanged(object e, NotifyCollectionChangedEventArgs x)
		{
			if (this.ignorePropertyChanged)
			{
				return;
			}
			IEnumerable newItems = x.NewItems;
			IEnumerable oldItems = x.OldItems;
			if (x.Action == NotifyCollectionChangedAction.Reset)
			{
				// On Reset the event carries no item lists. Every tracked rod is removed and the
				// current Rods contents are added back. The keys are copied to an array first,
				// because RemoveRod edits the dictionary and a Dictionary cannot be changed while
				// its keys are being enumerated.
				oldItems = this.rodDVs.Keys.ToArray<ISelectableValidatableRod>();
				newItems = this.Rods;
			}
			// Move leaves the set of rods unchanged, so no visuals are touched. Replace supplies
			// both lists and becomes a remove followed by an add.
			if (x.Action != NotifyCollectionChangedAction.Move)
			{
				this.UpdateRods(oldItems, newItems);
			}
			this.Reload();
			base.Render();
		}

		private void UpdateRods(IEnumerable e, IEnumerable x)
		{
			if (e != null)
			{
				foreach (ISelectableValidatableRod selectableValidatableRod in e)
				{
					this.RemoveRod(selectableValidatableRod);
				}
			}
			if (x != null)
			{
				foreach (ISelectableValidatableRod selectableValidatableRod2 in x)
				{
					this.AddRod(selectableValidatableRod2);
				}
			}
		}

		private void OnRodPropertyChanged(object e, PropertyChangedEventArgs x)
		{
			ISelectableValidatableRod selectableValidatableRod = e as ISelectableValidatableRod;
			// The indexer throws if the sender is not a tracked rod. Tracked rods are the only
			// ones this handler is subscribed to.
			RodDV rodDV = this.rodDVs[selectableValidatableRod];
			if (x.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(240))
			{
				// This check comes before the ignore guard, so validation marks are redrawn even
				// while the layer is making its own changes.
				this.validationDV.Render();
			}
			if (this.ignorePropertyChanged)
			{
				return;
			}
			if (x.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(258) || x.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(264))
			{
				rodDV.Render();
			}
			if (x.PropertyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(270))
			{
				// Selection state follows the rod's own IsSelected value.
				this.PreprocessSelection(rodDV, selectableValidatableRod.IsSelected);
			}
		}

		public IEnumerable<IEnumerable<Point>> Cover
		{
			get
			{
				return (IEnumerable<IEnumerable<Point>>)base.GetValue(RodLayer.CoverProperty);
			}
			set
			{
				base.SetValue(RodLayer.CoverProperty, value);
			}
		}

		private static void OnCoverChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
		{
			RodLayer rodLayer = (RodLayer)e;
			// A value that is not a list of point sequences gives null here.
			rodLayer.multiShapeDV.ShapeList = (x.NewValue as IEnumerable<IEnumerable<Point>>);
			rodLayer.multiShapeDV.Render();
		}

		public bool AreRodsValid
		{
			get
			{
				return (bool)base.GetValue(RodLayer.AreRodsValidProperty);
			}
			set
			{
				base.SetValue(RodLayer.AreRodsValidProperty, value);
			}
		}

		private static void OnAreRodsValidChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
		{
			RodLayer rodLayer = (RodLayer)e;
			// The default of true matches the valid pen the constructor sets on multiShapeDV.
			bool flag = (bool)x.NewValue;
			if (flag)
			{
				rodLayer.multiShapeDV.Pen = rodLayer.CoverValidBorder;
			}
			else
			{
				rodLayer.multiShapeDV.Pen = rodLayer.CoverInvalidBorder;
			}
			rodLayer.multiShapeDV.Render();
		}

		/// <summary>
		/// Assigning a new pen does not restyle the outlines already drawn. It takes effect the
		/// next time AreRodsValid changes.
		/// </summary>
		public Pen CoverValidBorder
		{
			get
			{
				return this.coverValidBorder;
			}
			set
			{
				this.coverValidBorder = value;
			}
		}

		public Pen CoverInvalidBorder
		{
			get
			{
				return this.coverInvalidBorder;
			}
			set
			{
				this.coverInvalidBorder = value;
			}
		}

		/// <summary>
		/// Rebuilds the children in a fixed order: background, cover outlines, one visual per rod,
		/// validation, and selection last. It has to run after any change to rodDVs, or added or
		/// removed rods would not appear in or leave the layer.
		/// </summary>
		public override void Reload()
		{
			this.Children.Clear();
			this.Children.Add(this.backgroundDV);
			this.Children.Add(this.multiShapeDV);
			foreach (KeyValuePair<ISelectableValidatableRod, RodDV> keyValuePair in this.rodDVs)
			{
				this.Children.Add(keyValuePair.Value);
			}
			this.Children.Add(this.validationDV);
			this.Children.Add(this.selectionDV);
		}

		public override void Render()
		{
			base.Render();
		}

		/// <summary>
		/// Advances the time-based drawing of selection and validation by the elapsed milliseconds.
		/// The rod visuals and outlines are not redrawn here.
		/// </summary>
		public void Render(int elapsedMilliseconds)
		{
			this.selectionDV.Render(elapsedMilliseconds);
			this.validationDV.Render(elapsedMilliseconds);
		}

		protected override void PointAddToolMouseMove(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
		{
			// The flag is set around these updates so that property-change handlers ignore changes
			// the layer makes itself.
			this.ignorePropertyChanged = true;
			this.Viewer.InfoText = Properties.Resources.RodsPointAddToolTip;
			this.selectionDV.ShowCross = true;
			this.selectionDV.CrossPosition = snapedMousePositionInModel;
			this.selectionDV.Render();
			this.ignorePropertyChanged = false;
		}

		protected override void PointAddToolMouseDown(object sender, MouseButtonEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
		{
			if (this.RodAdded != null)
			{
				// Only the snapped position is passed to handlers, and the bool they return is
				// ignored. No RodDV is created here; visuals come only from the Rods collection.
				this.OnRodAdded(snapedMousePositionInModel.X, snapedMousePositionInModel.Y);
			}
		}

		protected override void PointAddToolMouseLeave(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
		{
			this.ignorePropertyChanged = true;
			this.selectionDV.ShowCross = false;
			this.ignorePropertyChanged = false;
		}

		protected override void RemoveItem()
		{
			this.ignorePropertyChanged = true;
			// The loop runs over a copy of the selection. Only RodDV items are removed, and only
			// when RodRemoved has a subscriber; with no subscriber nothing is removed.
			LayerItem[] array = this.selectedItems.ToArray<LayerItem>();
			for (int num = 0; num < array.Length; num++)
			{
				LayerItem layerItem = array[num];
				if (layerItem is RodDV && this.RodRemoved != null)
				{
					// The visual is dropped before the event is raised. While the flag is set, a
					// handler that removes the rod from Rods triggers no second removal here.
					this.RemoveRod(((RodDV)layerItem).Rod);
					this.OnRodRemoved(((RodDV)layerItem).Rod);
				}
			}
			this.Reload();
			base.Render();
			this.ignorePropertyChanged = false;
		}

		/// <summary>
		/// Does nothing for rods that are not tracked, so removing a rod twice is harmless.
		/// Otherwise it unsubscribes, deselects the visual, and forgets it.
		/// </summary>
		protected void RemoveRod(ISelectableValidatableRod rod)
		{
			if (!this.rodDVs.Keys.Contains(rod))
			{
				return;
			}
			if (rod != null)
			{
				rod.PropertyChanged -= new PropertyChangedEventHandler(this.OnRodPropertyChanged);
			}
			RodDV rodDV = this.rodDVs[rod];
			this.PreprocessSelection(rodDV, false);
			this.rodDVs.Remove(rod);
		}

		protected void AddRod(ISelectableValidatableRod rod)
		{
			RodDV rodDV = new RodDV();
			// Dictionary.Add throws if the same rod is already tracked, so each rod may appear
			// only once in Rods.
			this.rodDVs.Add(rod, rodDV);
			rodDV.Rod = rod;
			// Starts the visual with the rod's current selection state.
			this.PreprocessSelection(rodDV, rod.IsSelected);
			if (rod != null)
			{
				rod.PropertyChanged += new PropertyChangedEventHandler(this.OnRodPropertyChanged);
			}
		}

		protected void OnRodAdded(double x, double y)
		{
			if (this.RodAdded != null)
			{
				this.RodAdded(x, y);
			}
		}

		protected void OnRodRemoved(ISelectableValidatableRod rod)
		{
			if (this.RodRemoved != null)
			{
				this.RodRemoved(rod);
			}
		}

		static RodLayer()
		{
			// Rods and Cover default to null. AreRodsValid defaults to true. Each one has a
			// callback that updates the visuals when its value changes.
			RodLayer.RodsProperty = DependencyProperty.Register(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(330), typeof(IEnumerable<ISelectableValidatableRod>), typeof(RodLayer), new PropertyMetadata(null, new PropertyChangedCallback(RodLayer.OnRodsChanged)));
			RodLayer.CoverProperty = DependencyProperty.Register(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(342), typeof(IEnumerable<IEnumerable<Point>>), typeof(RodLayer), new PropertyMetadata(null, new PropertyChangedCallback(RodLayer.OnCoverChanged)));
			RodLayer.AreRodsValidProperty = DependencyProperty.Register(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(356), typeof(bool), typeof(RodLayer), new PropertyMetadata(true, new PropertyChangedCallback(RodLayer.OnAreRodsValidChanged)));
		}

		public delegate bool RodAddedEventHandler(double x, double y);

		public delegate bool RodRemovedEventHandler(ISelectableValidatableRod rod);
	}
}
