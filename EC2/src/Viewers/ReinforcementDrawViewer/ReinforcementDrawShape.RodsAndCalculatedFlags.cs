/*
 * Keeps the reinforcement drawing in step with its inputs: the main-rod list, the zone collection,
 * three calculation flags and the extreme stirrup position. Static dependency-property callbacks
 * cast the sender and forward old and new values to virtual instance methods that subclasses can
 * override. Collection handlers attach PropertyChanged to items as they arrive and detach it as
 * they leave, so item edits also reach the drawing. Every path ends by rebuilding the affected
 * rods or zones and calling RefreshDrawing; rod-list changes first rebuild the cached rod start X
 * positions in additionalGeometry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EC2.Data;
using BraveRex.Controls;

namespace EC2.Viewers.ReinforcementDrawViewer
{
	public partial class ReinforcementDrawShape : DimensionableShape
	{
		#region Dependency Property

		/// <summary>
		/// The `as` cast drops changes raised on any object that is not a ReinforcementDrawShape.
		/// </summary>
		private static void OnMainRodsPropertyChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
		{
			var shape = a as ReinforcementDrawShape;
			if (shape != null) shape.OnMainRodsChanged((IList<MainRodData>) b.OldValue, (IList<MainRodData>) b.NewValue);
		}

		protected virtual void OnMainRodsChanged(IList<MainRodData> oldValue, IList<MainRodData> newValue)
		{
			// A null list leaves the cached positions and the drawing as they were; an empty list
			// still rebuilds them, giving an empty cache.
			if (newValue == null) return;

			// When this callback runs, the property already returns newValue, so this reads the
			// new rods.
			additionalGeometry = MainRods.Select(rod => rod.StartXPosition).ToList();
			UpdateMainRods();
			RefreshDrawing();

			if (newValue != null && newValue.Count > 0)
				RefreshDrawing();
		}

		public IList<MainRodData> MainRods
		{
			get { return (IList<MainRodData>) GetValue(MainRodsProperty); }
			set { SetValue(MainRodsProperty, value); }
		}

		#endregion Dependency Property

		#region Events handler

		/// <summary>
		/// Added zones gain the property handler and removed zones lose it; the zones are rebuilt
		/// and redrawn whatever the action.
		/// </summary>
		private void OnZonesCollectionChanged(object a, System.Collections.Specialized.NotifyCollectionChangedEventArgs b)
		{
			switch (b.Action)
			{
				case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
					foreach (ReinforcementZone zone in b.NewItems)
						zone.PropertyChanged += OnZonePropertyChanged;
					break;

				case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
					break;

				case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
					foreach (ReinforcementZone zone in b.OldItems)
						zone.PropertyChanged -= OnZonePropertyChanged;
					break;

				// Replace supplies both item lists; the null checks let an action that carries
				// only one list skip the other.
				case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
				case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
					if (b.OldItems != null)
						foreach (ReinforcementZone zone in b.OldItems)
							zone.PropertyChanged -= OnZonePropertyChanged;

					if (b.NewItems != null)
						foreach (ReinforcementZone zone in b.NewItems)
							zone.PropertyChanged += OnZonePropertyChanged;
					break;
			}
			// Move changes no subscriptions but still reaches this rebuild and redraw.
			UpdateZones();
			RefreshDrawing();
		}

		private void OnZonePropertyChanged(object a, System.ComponentModel.PropertyChangedEventArgs b)
		{
			// Only a change to the property named by LabelKeys.MAIN_ROD_POSITION triggers a
			// rebuild; all other zone property changes are ignored.
			if (b.PropertyName == LabelKeys.MAIN_ROD_POSITION)
			{
				UpdateZones();
				RefreshDrawing();
			}
		}

		/// <summary>
		/// Watches both the collection's Items for adds and removes and every rod already in it; a
		/// null collection is ignored. UnsubscribeMainRods on the same instance removes the same
		/// handlers.
		/// </summary>
		private void SubscribeMainRods(MainRodDataCollection collection)
		{
			if (collection == null) return;

			collection.Items.CollectionChanged += OnMainRodsCollectionChanged;
			foreach (MainRodData mainRod in collection.Items)
				mainRod.PropertyChanged += OnMainRodPropertyChanged;
		}

		private void UnsubscribeMainRods(MainRodDataCollection collection)
		{
			if (collection != null)
			{
				collection.Items.CollectionChanged -= OnMainRodsCollectionChanged;
				foreach (MainRodData mainRod in collection.Items)
					mainRod.PropertyChanged -= OnMainRodPropertyChanged;
			}
		}

		private void OnMainRodsCollectionChanged(object a, System.Collections.Specialized.NotifyCollectionChangedEventArgs b)
		{
			// Detaching before attaching means a rod present in both lists ends up with exactly
			// one handler.
			if (b.OldItems != null)
				foreach (MainRodData mainRod in b.OldItems)
					mainRod.PropertyChanged -= OnMainRodPropertyChanged;

			if (b.NewItems != null)
				foreach (MainRodData mainRod in b.NewItems)
					mainRod.PropertyChanged += OnMainRodPropertyChanged;

			// With no rods the cached horizontal positions and the drawing stay as they were; any
			// list, empty or not, rebuilds them.
			if (MainRods == null)
				return;

			additionalGeometry = MainRods.Select(rod => rod.StartXPosition).ToList();

			UpdateMainRods();
			RefreshDrawing();
		}


		/// <summary>
		/// Reacts to any property of any rod, whatever its name; the cached start positions are not
		/// rebuilt here.
		/// </summary>
		private void OnMainRodPropertyChanged(object a, System.ComponentModel.PropertyChangedEventArgs b)
		{
			UpdateMainRods();
			RefreshDrawing();
		}

		#region IsBMCalculated

		private static void OnIsBMCalculatedPropertyChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
		{
			var shape = a as ReinforcementDrawShape;
			if (shape != null) shape.OnIsBMCalculatedChanged((bool) b.OldValue, (bool) b.NewValue);
		}

		/// <summary>
		/// Each flag passes only its own new value, so if BM is true and VF is then set to false,
		/// UpdateCalculatedState receives false.
		/// </summary>
		protected virtual void OnIsBMCalculatedChanged(bool oldValue, bool newValue)
		{
			RefreshDrawing();
			UpdateCalculatedState(newValue);
		}


		public bool IsBMCalculated
		{
			get { return (bool) GetValue(IsBMCalculatedProperty); }
			set { SetValue(IsBMCalculatedProperty, value); }
		}

		#endregion IsBMCalculated

		#region IsVFCalculated

		private static void OnIsVFCalculatedPropertyChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
		{
			var shape = a as ReinforcementDrawShape;
			if (shape != null) shape.OnIsVFCalculatedChanged((bool) b.OldValue, (bool) b.NewValue);
		}

		/// <summary>
		/// Same order as the BM flag: redraw, then pass only this flag's new value on.
		/// </summary>
		protected virtual void OnIsVFCalculatedChanged(bool oldValue, bool newValue)
		{
			RefreshDrawing();
			UpdateCalculatedState(newValue);
		}

		public bool IsVFCalculated
		{
			get { return (bool) GetValue(IsVFCalculatedProperty); }
			set { SetValue(IsVFCalculatedProperty, value); }
		}

		#endregion IsVFCalculated

		#region IsRDCalculated

		private static void OnIsRDCalculatedPropertyChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
		{
			var shape = a as ReinforcementDrawShape;
			if (shape != null) shape.OnIsRDCalculatedChanged((bool) b.OldValue, (bool) b.NewValue);
		}

		/// <summary>
		/// Same order as the BM flag: redraw, then pass only this flag's new value on.
		/// </summary>
		protected virtual void OnIsRDCalculatedChanged(bool oldValue, bool newValue)
		{
			RefreshDrawing();
			UpdateCalculatedState(newValue);
		}

		public bool IsRDCalculated
		{
			get { return (bool) GetValue(IsRDCalculatedProperty); }
			set { SetValue(IsRDCalculatedProperty, value); }
		}

		#endregion IsRDCalculated

		#region ExtremeStirrupsPosition

		private static void OnExtremeStirrupsPositionPropertyChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
		{
			var shape = a as ReinforcementDrawShape;
			if (shape != null) shape.OnExtremeStirrupsPositionChanged((double) b.OldValue, (double) b.NewValue);
		}

		protected virtual void OnExtremeStirrupsPositionChanged(double oldValue, double newValue)
		{
			// The derived zone 1 position is stored on the drawing context before the redraw, so
			// the redraw uses the new value.
			reinforcementDrawContext.Zone1ExtremeStirrupsPosition = GetZone1ExtremeStirrupsPosition(this, newValue);
			RefreshDrawing();
		}

		public double ExtremeStirrupsPosition
		{
			get { return (double) GetValue(ExtremeStirrupsPositionProperty); }
			set { SetValue(ExtremeStirrupsPositionProperty, value); }
		}

		#endregion ExtremeStirrupsPosition

		#endregion Dependency Property
	}
}
