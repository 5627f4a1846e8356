/*
 * Wraps a Windows Forms PropertyGrid in a WPF user control, loads its XAML through a versioned
 * component URI, and exposes a write-only Target that the grid displays and edits.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace CommonControls
{
  
/// <summary>
/// Interaction logic for PropertyGridForms.xaml
/// </summary>
public partial class PropertyGridForms : UserControl
{
	private System.Windows.Forms.PropertyGrid propertyGrid;

	public object Target
	{
		set
		{
			// Setter only; propertyGrid is created in the constructor, so it is never null here.
			propertyGrid.SelectedObject = value;
		}
	}

	public PropertyGridForms()
	{
		RegisterControl(this);
		_contentLoaded = true;
		AssemblyName assemblyName = GetType().Assembly.GetName();
		// For type CommonControls.PropertyGridForms in assembly CommonControls, removing the
		// assembly name leaves ".PropertyGridForms", which becomes "/PropertyGridForms".
		string text = GetType().FullName.Replace(assemblyName.Name, null).Replace('.', '/');
		Application.LoadComponent(this, new Uri($"/{assemblyName.Name};v{assemblyName.Version};component/{text}", UriKind.Relative));
		InitializeComponent();
		propertyGrid = new System.Windows.Forms.PropertyGrid();
		propertyGrid.Visible = true;
		propertyGrid.ToolbarVisible = false;
		propertyGrid.HelpVisible = false;
		propertyHost.Child = propertyGrid;
	}

	/// <summary>
	/// Start-up hook of the control; it has nothing to prepare.
	/// </summary>
	static void RegisterControl(PropertyGridForms control)
	{
	}
}
}
