/*
 * Adds a keyed set of drawers and a read-only record of the active one to the base view.
 * ChooseDrawer looks the key up in Drawers. It moves the LayerInvalidated and LayerUpdated
 * subscriptions from the previous drawer to the new one, then stores the drawer both in the
 * inherited _currentDrawer field and in CurrentDrawer. The two layer handlers are empty virtual
 * hooks for subclasses to override.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using BraveRex.OldControls.Primitives;
using BraveRex.Common;

namespace BraveRex.OldControls
{
	/// <summary>
	/// Represents a diagram view that combines layers into an input/output graphic.
	/// </summary>
	[ContentProperty("Drawers")]
	[TemplatePart(Name = ElementLayerCompositionPanel, Type = typeof(System.Windows.Controls.Panel))]
	public abstract class DiagrammaticView : DiagrammaticViewBase
	{
		protected const string ElementLayerCompositionPanel = "PART_LayerCompositionPanel";

		#region Public Dependency Properties

		public static readonly DependencyProperty DrawersProperty =
			DependencyProperty.Register("Drawers",
				typeof(DrawerDictionary), // propertyType
				typeof(DiagrammaticView), // ownerType
				new UIPropertyMetadata()); // typeMetadata

		#endregion

		#region Public Properties (Dependency)

		[Category("Common Properties")]
		public DrawerDictionary Drawers
		{
			get { return (DrawerDictionary)GetValue(DrawersProperty); }
			set { SetValue(DrawersProperty, value); }
		}

		private static readonly DependencyPropertyKey CurrentDrawerKey =
			DependencyProperty.RegisterReadOnly("CurrentDrawer",
				typeof(Drawer), // propertyType
				typeof(DiagrammaticView), // ownerType
				new UIPropertyMetadata()); // typeMetadata

		/// <summary>
		/// Public identifier for reading and binding; writing needs CurrentDrawerKey, so only this
		/// class can change the value.
		/// </summary>
		public static readonly DependencyProperty CurrentDrawerProperty = CurrentDrawerKey.DependencyProperty;

		public Drawer CurrentDrawer
		{
			get { return (Drawer)GetValue(CurrentDrawerProperty); }
			private set { this.SetValue(CurrentDrawerKey, value); }
		}

		#endregion

		#region Methods

		protected virtual bool ChooseDrawer(Object key)
		{
			Boolean success;
			Drawer d;

			// Drawers is registered without a default value, so it must be assigned before this
			// runs. A missing key returns false and leaves the current drawer and its
			// subscriptions untouched.
			success = Drawers.TryGetValue(key, out d);

			if (success)
			{

				// Set the Current Drawer.
				if (_currentDrawer != null)
				{
					// remove the event handlers on the _currentDrawer before replacing it.
					try
					{
						// Unsubscribing before subscribing means choosing the same key twice
						// leaves one subscription per event rather than two.
						_currentDrawer.LayerInvalidated -= LayerInvalidated;
						_currentDrawer.LayerUpdated -= LayerUpdated;
					}
					catch (NullReferenceException)
					{
						// do nothing.
					}
				}

				// associate the event handlers with the new _currentDrawer.
				d.LayerInvalidated += LayerInvalidated;
				d.LayerUpdated += LayerUpdated;
				_currentDrawer = d;
				CurrentDrawer = d;
			}

			return success;
		}

		#endregion

		#region Design-Time Methods

		protected virtual void LayerInvalidated(object sender, LayerChangedEventArgs e)
		{

		}

		protected virtual void LayerUpdated(object sender, LayerChangedEventArgs e)
		{

		}

		#endregion

	}
}
