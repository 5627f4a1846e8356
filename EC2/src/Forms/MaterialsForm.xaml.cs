/*
 * Code-behind for a WPF user control that edits a project's materials and reinforcement bar
 * diameters. The constructor hooks Loaded on the two diameter combo boxes. Each Loaded handler
 * then attaches a shared LostFocus handler to that combo's editable text box. The LostFocus
 * handler parses the typed text through the combo's binding converter, restores the display on
 * invalid input, and writes only changed values back. Command handlers open modal dialogs owned by
 * the main window for the DataContext's ProjectData. The read-only IsEditorDisabled property is
 * taken from demo mode when the control is built.
 */
namespace EC2.Forms
{
	using EC2.Data;
	using EC2.Windows;
	using BraveRex;
	using BraveRex.Common;
	using BraveRex.Data;
	using BraveRex.Database;
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Data;
	using System.Windows.Input;

	public partial class MaterialsForm : UserControl
	{
		// Per-instance hook of the protection runtime; no readable form exists, so a partial method without body (no-op).
		static partial void PrepareForm(MaterialsForm instance);

		/// <summary>
		/// Template part name looked up in the Loaded handlers; assigned in the static constructor.
		/// </summary>
		private static readonly string TextBoxPartName;

		/// <summary>
		/// Holding the key privately means only this class can set IsEditorDisabled, while the
		/// public property below lets bindings and triggers read it.
		/// </summary>
		private static readonly DependencyPropertyKey IsEditorDisabledPropertyKey;
		public static readonly DependencyProperty IsEditorDisabledProperty;

		public Boolean IsEditorDisabled
		{
			get
			{
				// Reads the boxed value; it is false until set, per the registered metadata.
				return Convert.ToBoolean(GetValue(IsEditorDisabledProperty));
			}
			private set
			{
				SetValue(MaterialsForm.IsEditorDisabledPropertyKey, value);
			}
		}

		public MaterialsForm()
		{
			PrepareForm(this);
			this.InitializeComponent();
			MainBarsDiamCombo.Loaded += new RoutedEventHandler(this.MainBarsDiamCombo_Loaded);
			StirrupsDiamCombo.Loaded += new RoutedEventHandler(this.StirrupsDiamCombo_Loaded);
			// Within this file the constructor is the only place that sets the flag, so it
			// reflects demo mode as of construction.
			IsEditorDisabled = Workspace.IsEC2DemoMode;
		}

		static MaterialsForm()
		{
			// The key must be registered before the public property is read from it further down.
			MaterialsForm.IsEditorDisabledPropertyKey = DependencyProperty.RegisterReadOnly("IsEditorDisabled", typeof(Boolean), typeof(MaterialsForm), new FrameworkPropertyMetadata(false));
			MaterialsForm.TextBoxPartName = "PART_EditableTextBox";
			MaterialsForm.IsEditorDisabledProperty = MaterialsForm.IsEditorDisabledPropertyKey.DependencyProperty;
		}

		private void DiameterTextBox_LostFocus(Object sender, RoutedEventArgs e)
		{
			TextBox textBox;
			ComboBox comboBox;
			System.Windows.Data.IValueConverter valueConverter;
			BarThickness itemAsBarThickness;
			BarThickness selectedBarThickness;
			System.Windows.Data.BindingExpression bindingExpression = null;
			textBox = sender as TextBox;
			if (textBox == null)
				return;
			comboBox = textBox.TemplatedParent as ComboBox;
			// The Text binding of the combo supplies both the converter and the source path used
			// below.
			bindingExpression = comboBox.GetBindingExpression(ComboBox.TextProperty);
			if (bindingExpression == null)
				return;
			valueConverter = bindingExpression.ParentBinding.Converter;
			// Turns the typed text into a BarThickness using the binding's own converter, with no
			// parameter or culture.
			selectedBarThickness = (valueConverter.ConvertBack(comboBox.Text, typeof(BarThickness), null, null) as BarThickness);
			// Reads the current source value through the binding path so it can be compared with
			// the entry.
			itemAsBarThickness = (BraveRex.Reflections.GetPropertyData(bindingExpression.DataItem, bindingExpression.ParentBinding.Path.Path) as BarThickness);
			// NaN or a value outside the bounds is rejected: UpdateTarget rewrites the text from
			// the source, discarding the entry, and focus returns to the combo for another try.
			if (Double.IsNaN(selectedBarThickness.Value)
				|| selectedBarThickness.Value < BarThickness.LowerValue
				|| selectedBarThickness.Value > BarThickness.UpperValue)
			{
				bindingExpression.UpdateTarget();
				comboBox.Focus();
				return;
			}
			// An equal value leaves the source untouched, so retyping the current diameter
			// triggers no update.
			if (itemAsBarThickness.Value != selectedBarThickness.Value)
				bindingExpression.UpdateSource();
		}

		private void TextBox_LostKeyboardFocus(Object sender, RoutedEventArgs e)
		{
			TextBox textBox;
			System.Windows.Data.BindingExpression bindingExpression;
			System.Windows.Data.Binding binding;
			Double convertedValue;
			textBox = sender as TextBox;
			if (textBox == null)
				return;
			bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
			if (bindingExpression == null)
				return;
			binding = bindingExpression.ParentBinding;
			if (binding == null)
				return;
			if (binding.Converter == null)
				return;
			// A NaN result marks unparseable text. The box is then refreshed from the source so it
			// shows the last valid value. A valid number is not pushed by this handler.
			convertedValue = (Double)binding.Converter.ConvertBack(textBox.Text, typeof(Double), null, null);
			if (Double.IsNaN(convertedValue))
				bindingExpression.UpdateTarget();
		}

		private void ComboBoxItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			ComboBoxItem comboBoxItem;
			comboBoxItem = (sender as ComboBoxItem);
			if (comboBoxItem == null)
				return;
			// Setting IsSelected off and back on makes a click on the already selected item
			// register as a selection change again.
			if (comboBoxItem.IsSelected)
			{
				comboBoxItem.IsSelected = false;
				comboBoxItem.IsSelected = true;
			}
		}

		private void SteelMaterialsCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
		{
			MaterialsDialog materialsDialog;
			ProjectData projectData;
			BraveRex.Data.Material.MaterialType[] materialTypes;
			projectData = (this.DataContext as ProjectData);
			if (projectData == null)
				return;
			// Restricts the dialog to steel materials; it is given the project's steel material
			// collection to edit.
			materialTypes = new BraveRex.Data.Material.MaterialType[1];
			materialTypes[0] = BraveRex.Data.Material.MaterialType.Steel;
			materialsDialog = new MaterialsDialog(projectData.General.SteelMaterials, materialTypes);
			materialsDialog.Title = EC2.Properties.Resources.ReinforcementSteelMaterials;
			materialsDialog.Owner = App.mainWindow;
			materialsDialog.ShowDialog();
		}

		private void ConcreteMaterialsCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
		{
			MaterialsDialog materialsDialog;
			ProjectData projectData;
			BraveRex.Data.Material.MaterialType[] materialTypes;
			projectData = (this.DataContext as ProjectData);
			if (projectData == null)
				return;
			materialTypes = new BraveRex.Data.Material.MaterialType[1];
			materialTypes[0] = BraveRex.Data.Material.MaterialType.Concrete;
			materialsDialog = new MaterialsDialog(projectData.General.ConcreteMaterials, materialTypes);
			materialsDialog.Title = EC2.Properties.Resources.ConcreteMaterials;
			materialsDialog.Owner = App.mainWindow;
			materialsDialog.ShowDialog();
		}

		private void MainBarsDiamCombo_Loaded(object sender, RoutedEventArgs e)
		{
			TextBox textBox;
			// PART_EditableTextBox exists only once the combo box template has been applied, which is why
			// this lookup runs on Loaded rather than in the constructor.
			textBox = (TextBox)this.MainBarsDiamCombo.Template.FindName(TextBoxPartName, this.MainBarsDiamCombo);
			if (textBox == null)
				return;
			// The same handler serves both combos because it finds its combo through the text
			// box's TemplatedParent.
			textBox.LostFocus += new RoutedEventHandler(this.DiameterTextBox_LostFocus);
		}

		private void StirrupsDiamCombo_Loaded(object sender, RoutedEventArgs e)
		{
			TextBox textBox;
			textBox = (TextBox)this.StirrupsDiamCombo.Template.FindName(TextBoxPartName, this.StirrupsDiamCombo);
			if (textBox == null)
				return;
			textBox.LostFocus += new RoutedEventHandler(this.DiameterTextBox_LostFocus);
		}

		private void CreepCoefficientCommand_Executed(object sender, RoutedEventArgs e)
		{
			ProjectData projectData;
			CreepCoefficientParametersWindow creepCoefficientParametersWindow;
			if (this.DataContext == null)
				return;
			projectData = (this.DataContext as ProjectData);
			BraveRex.FocusedControl.UpdateBindingSource();
			creepCoefficientParametersWindow = new CreepCoefficientParametersWindow(App.mainWindow, projectData);
			creepCoefficientParametersWindow.ShowDialog();
		}
	}
}
