using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using EC2.Data;
using BraveRex;
using System.ComponentModel;
using System.Windows.Input;
using EC2.Viewers.DiagrammaticView;
using System.Windows.Data;

using EC2.Viewers.SectionDrawViewer;

using System.Reflection;

using System.Windows.Threading;

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows.Markup;
using System.Windows.Media.Animation;


namespace EC2.Forms
{
  public class SectionDataFormNew : UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
  {
    internal SectionDataFormNew SectionFormPage;
    internal System.Windows.Controls.DockPanel MainGrid;
    internal System.Windows.Controls.Border PlotBorder;
    internal BraveRex.Controls.ZoomScrollViewer sectionZoomScrollViewer;
    internal EC2.Viewers.SectionDrawViewer.SectionDrawShape sectionDrawShape;
    internal System.Windows.Controls.Label NameLabel;
    internal System.Windows.Controls.TextBox NameTextBox;
    internal System.Windows.Controls.Label hLabel;
    internal System.Windows.Controls.TextBox hTextBox;
    internal System.Windows.Controls.Label hcmLabel;
    internal System.Windows.Controls.Label bLabel;
    internal System.Windows.Controls.TextBox bTextBox;
    internal System.Windows.Controls.Label bcmLabel;
    internal System.Windows.Controls.Label d1Label;
    internal System.Windows.Controls.TextBox d1TextBox;
    internal System.Windows.Controls.Label d1cmLabel;
    internal System.Windows.Controls.Image d1Image;
    internal System.Windows.Controls.Label d2Label;
    internal System.Windows.Controls.TextBox d2TextBox;
    internal System.Windows.Controls.Label d2cmLabel;
    internal System.Windows.Controls.Image d2Image;
    internal System.Windows.Controls.Label NLabel;
    internal BraveRex.OldControls.SpinTextBox NSpinTextBox;
    internal System.Windows.Controls.Label DLabel;
    internal System.Windows.Controls.TextBox DTextBox;
    internal System.Windows.Controls.Label DcmLabel;
    internal System.Windows.Controls.Label dLabel;
    internal System.Windows.Controls.TextBox dTextBox;
    internal System.Windows.Controls.Label dcmLabel;
    internal System.Windows.Controls.Image dImage;
    internal System.Windows.Controls.Label BFLabel;
    internal System.Windows.Controls.TextBox BfTextBox;
    internal System.Windows.Controls.Label BFcmLabel;
    internal System.Windows.Controls.Label HFLabel;
    internal System.Windows.Controls.TextBox HfTextBox;
    internal System.Windows.Controls.Label HFcmLabel;
    internal System.Windows.Controls.Label BF1Label;
    internal System.Windows.Controls.TextBox Bf1TextBox;
    internal System.Windows.Controls.Label BF1cmLabel;
    internal System.Windows.Controls.Label HF1Label;
    internal System.Windows.Controls.TextBox Hf1TextBox;
    internal System.Windows.Controls.Label HF1cmLabel;

    private bool _contentLoaded;

    public bool IsEditorDisabled { get; private set; }

    public SectionDataFormNew()
    {
		InitializeComponent();

		IsEditorDisabled = Workspace.IsEC2DemoMode;
    }

    private void NameTextBox_KeyUp(object sender, KeyEventArgs e)
    {
		if (e.Key == Key.Return)
			UpdateValue(sender as TextBox);
    }
    private void NameTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
		UpdateValue(sender as TextBox);
    }

    private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
		TextBox textBox = sender as TextBox;
		if (textBox != null)
		{
			BindingExpression binding = textBox.GetBindingExpression(TextBox.TextProperty);
			if (binding != null)
			{
				Binding parentBinding = binding.ParentBinding;
				if (parentBinding != null && parentBinding.Converter != null)
				{
					// try to convert the content into double
					double res = (double)parentBinding.Converter.ConvertBack(textBox.Text, typeof(double), null, null);
					if (double.IsNaN(res))
						binding.UpdateTarget();
				}
			}
		}
    }

    void UpdateValue(TextBox textBox)
    {
		if (textBox != null)
		{
			BindingExpression binding = textBox.GetBindingExpression(TextBox.TextProperty);
			if (binding != null)
			{
				string propertyName = binding.ParentBinding.Path.Path;
				string oldText = Reflections.GetPropertyData(binding.DataItem, propertyName) as string;
				if (oldText == null)
					return;

				binding.UpdateSource();
				string Text = Reflections.GetPropertyData(binding.DataItem, propertyName) as string;
				if (Text != textBox.Text)
				{
					binding.UpdateTarget();
					textBox.Focus();
				}

				if (oldText == Text)
					return;

				App.ProjectChanged(false);

				ProjectData data = DataContext as ProjectData;
				if (data != null && !data.IsNewElement)
				{
					data.RenameElement(oldText, Text);
				}
			}
		}
    }

    public void SDV_ClickOnDim(object sender, DimensionSelectedEventArgs e)
    {
		Panel panel = this.Content as Panel;
		if (panel != null)
		{
			Control control = GetSuitableControl(e.DimensionName, panel.Children);

			if (control != null)
			{
				Type type = control.GetType();
				MethodInfo method = type.GetMethod("SelectAll");
				if (method != null)
				{
					method.Invoke(control, null);
				}

				control.Focus();
			}
		}
    }

    private Control GetSuitableControl(string controlName, UIElementCollection collection)
    {
		if (collection == null)
			return null;

		Control result = null;

		foreach (UIElement element in collection)
		{
			FrameworkElement existingControl = element as FrameworkElement;
			if (existingControl == null)
				continue;

			if (existingControl.Tag != null
				&& controlName.Equals(existingControl.Tag)
				&& existingControl.Visibility == Visibility.Visible
				)
			{
				if (element.GetType().GetMethod("SelectAll") != null)
					result = existingControl as Control;
			}
			else
			{
				object children = element;
				UIElementCollection childCollection = null;
				do
				{
					children = GetVisualChildren(children);
					childCollection = children as UIElementCollection;
				}
				while (children != null && childCollection == null);

				if (childCollection != null)
					result = GetSuitableControl(controlName, childCollection);
			}

			if (result != null)
				break;
		}

		return result;
    }

    private static object GetVisualChildren(object obj)
    {
		if (obj is System.Windows.Controls.Panel)
			return (obj as System.Windows.Controls.Panel).Children;
		else if (obj is Page)
			return (obj as Page).Content;
		else if (obj is Decorator)
			return (obj as Decorator).Child;
		else if (obj is Frame)
			return (obj as Frame).Content;

		return null;
    }

    private void DimCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
		SDV_ClickOnDim(sender, new DimensionSelectedEventArgs((e.Parameter) as string));
    }

	/// <summary>
	/// InitializeComponent
	/// </summary>
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[DebuggerNonUserCode]
	public void InitializeComponent()
	{
		if (_contentLoaded)
		{
			return;
		}
		_contentLoaded = true;
		System.Uri resourceLocater = new System.Uri("/EC2;component/src/forms/sectiondataformnew.xaml", System.UriKind.Relative);
		Application.LoadComponent(this, resourceLocater);
	}

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
	internal Delegate _CreateDelegate(System.Type delegateType, string handler)
	{
		return Delegate.CreateDelegate(delegateType, this, handler);
	}

	/// <summary>
	/// Connect
	/// </summary>
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerNonUserCode]
	void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
			case 1:
			this.SectionFormPage = ((EC2.Forms.SectionDataFormNew)(target));
			return;
			case 3:
			((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.DimCommand_Executed);
			return;
			case 4:
			this.MainGrid = ((System.Windows.Controls.DockPanel)(target));
			return;
			case 5:
			this.PlotBorder = ((System.Windows.Controls.Border)(target));
			return;
			case 6:
			this.sectionZoomScrollViewer = ((BraveRex.Controls.ZoomScrollViewer)(target));
			return;
			case 7:
			this.sectionDrawShape = ((EC2.Viewers.SectionDrawViewer.SectionDrawShape)(target));
			return;
			case 8:
			this.NameLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 9:
			this.NameTextBox = ((System.Windows.Controls.TextBox)(target));
			this.NameTextBox.KeyUp += new System.Windows.Input.KeyEventHandler(this.NameTextBox_KeyUp);
			this.NameTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.NameTextBox_LostFocus);
			return;
			case 10:
			this.hLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 11:
			this.hTextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 12:
			this.hcmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 13:
			this.bLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 14:
			this.bTextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 15:
			this.bcmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 16:
			this.d1Label = ((System.Windows.Controls.Label)(target));
			return;
			case 17:
			this.d1TextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 18:
			this.d1cmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 19:
			this.d1Image = ((System.Windows.Controls.Image)(target));
			return;
			case 20:
			this.d2Label = ((System.Windows.Controls.Label)(target));
			return;
			case 21:
			this.d2TextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 22:
			this.d2cmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 23:
			this.d2Image = ((System.Windows.Controls.Image)(target));
			return;
			case 24:
			this.NLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 25:
			this.NSpinTextBox = ((BraveRex.OldControls.SpinTextBox)(target));
			return;
			case 26:
			this.DLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 27:
			this.DTextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 28:
			this.DcmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 29:
			this.dLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 30:
			this.dTextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 31:
			this.dcmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 32:
			this.dImage = ((System.Windows.Controls.Image)(target));
			return;
			case 33:
			this.BFLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 34:
			this.BfTextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 35:
			this.BFcmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 36:
			this.HFLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 37:
			this.HfTextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 38:
			this.HFcmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 39:
			this.BF1Label = ((System.Windows.Controls.Label)(target));
			return;
			case 40:
			this.Bf1TextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 41:
			this.BF1cmLabel = ((System.Windows.Controls.Label)(target));
			return;
			case 42:
			this.HF1Label = ((System.Windows.Controls.Label)(target));
			return;
			case 43:
			this.Hf1TextBox = ((System.Windows.Controls.TextBox)(target));
			return;
			case 44:
			this.HF1cmLabel = ((System.Windows.Controls.Label)(target));
			return;
		}
		this._contentLoaded = true;
	}

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[DebuggerNonUserCode]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
	{
		if (connectionId == 2)
		{
			EventSetter eventSetter = new EventSetter();
			eventSetter.Event = System.Windows.UIElement.LostKeyboardFocusEvent;
			eventSetter.Handler = new KeyboardFocusChangedEventHandler(this.TextBox_LostKeyboardFocus);
			((Style)(target)).Setters.Add(eventSetter);
		}
	}
}
}
