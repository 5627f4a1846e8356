/*
 * Sets up a shape diagram view: the constructor adds a drawer dictionary and waits for Loaded,
 * whose handler sizes the view to the current section, then routes section and zoom changes to
 * layout updates.
 */
namespace EC2.Viewers.DiagrammaticView {
	using BraveRex;
	using BraveRex.OldControls;
	using BraveRex.OldControls.Primitives;
	using EC2.Data;
	using BraveRex.Kombinator;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using BraveRex.Controls.Viewers;

	public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource {

		public ShapeDiagrammaticView () {
			// Each view gets its own drawer dictionary (the base registers none); callers add the
			// section drawers to it.
			this.Drawers = new DrawerDictionary();
			this.Loaded += ShapeDiagrammaticView_Loaded;
		}

		private void ShapeDiagrammaticView_Loaded (object sender, RoutedEventArgs e) {
			SetLoaded();
		}

		public void SetLoaded() {
			UpdateDimensions(Section);
			// From here on, a section change recomputes dimensions just like the call above.
			sectionChangedAction = UpdateDimensions;
			_zoomViewer.ScaleChanged += ScaleChanged;
			_zoomViewer.IsVisibleChanged += LayoutPropertyChanged;
			// WPF can raise Loaded again when the control re-enters the visual tree, so detaching
			// keeps the event from repeating this setup.
			this.Loaded -= ShapeDiagrammaticView_Loaded;
		}
	}
}
