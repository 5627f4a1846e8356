/*
 * Commits text edits from bound text boxes and moves focus to the field a diagram dimension refers
 * to. Name boxes commit on Enter or lost focus through ApproveName, which pushes the text to the
 * source, restores the box if the source holds a different value, marks the project changed and
 * renames the element in the ProjectData context. A dimension click or a navigate command passes a
 * name to SDV_ClickOnDim, which searches nested panels, decorators, pages and frames for a visible
 * control with that Tag and a SetFocus method. Demo mode is read once, at construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BraveRex;
using EC2.Forms;
using EC2.Viewers.DiagrammaticView;
using EC2.Data;

namespace EC2.Forms
{
	/// <summary>
	/// Логика взаимодействия для SectionDataForm.xaml
	/// </summary>
	public partial class SectionDataForm : UserControl
	{
		public SectionDataForm()
		{
			InitializeComponent();
			IsEditorDisabled = Workspace.IsEC2DemoMode;
		}

        #region Fields

        public bool IsEditorDisabled { get; private set; }

        #endregion

        #region Private Methods

        private void SectionFormPage_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            object context = DataContext;
        }

        private void EditorLoad(object sender, RoutedEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb == null) return;

			var bindingExpression = tb.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression == null) return;
            Binding binding = bindingExpression.ParentBinding;
            if (binding != null && binding.Converter != null)
            {
                // The converter turns the shown text back into a number, and a valid number leaves
                // the box as typed.
                double number = (double)binding.Converter.ConvertBack(tb.Text, typeof(double), null, null);
                if (!double.IsNaN(number)) return;
                // NaN means the text did not parse, so the box is refilled from the bound source
                // value.
                bindingExpression.UpdateTarget();
            }
        }

        private void NameKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ApproveName(sender as TextBox);
        }

        private void NameLostFocus(object sender, RoutedEventArgs e)
        {
            ApproveName(sender as TextBox);
        }
        
        private void ApproveName(TextBox tb)
        {
			if (tb == null) return;

			var bindingExpression = tb.GetBindingExpression(TextBox.TextProperty);
			if (bindingExpression == null) return;
        
			// The old name is read by reflection before UpdateSource so that the rename can use
			// it, and a null or non-string property ends the method before anything is committed.
			string oldValue = Reflections.GetPropertyData(bindingExpression.DataItem, bindingExpression.ParentBinding.Path.Path) as string;
			if (oldValue == null) return;

            bindingExpression.UpdateSource();
			string value = Reflections.GetPropertyData(bindingExpression.DataItem, bindingExpression.ParentBinding.Path.Path) as string;
            // If the source altered or kept a different value, for example a setter that trims
            // spaces, the box shows the stored value again and keeps focus.
            if (value != tb.Text)
            {
                bindingExpression.UpdateTarget();
                tb.Focus();
            }
            if (oldValue == value) return;

            App.ProjectChanged(false);
            ProjectData proj = DataContext as ProjectData;
            // For an element still marked new, only the change flag is raised and no rename is
            // made.
            if (proj == null || proj.IsNewElement) return;
            proj.RenameElement(oldValue, value);
        }

		public void SDV_ClickOnDim(object sender, DimensionSelectedEventArgs e)
		{
			Panel wrapPanel = Content as Panel;
			if (wrapPanel == null) return;

			Control targetControl = findFilterControl(e.DimensionName, wrapPanel.Children);
			if (targetControl == null) return;

			var type = targetControl.GetType();
			// A public SetFocus with no parameters, found by reflection, runs before the standard
			// Focus call.
			var focus = type.GetMethod("SetFocus");
			if (focus != null)
				focus.Invoke(targetControl, null);
			targetControl.Focus();
		}

		/// <summary>
		/// Depth-first search that returns the first match. A visible element whose Tag matches but
		/// has no SetFocus is a dead end, and its children are not searched, while hidden matches
		/// are searched through.
		/// </summary>
		Control findFilterControl(string name, UIElementCollection collection)
		{
			if (collection == null) return null;

			Control result = null;
			foreach (UIElement element in collection)
			{
				FrameworkElement tmpElm = element as FrameworkElement;
				if (tmpElm == null) continue;

				if (name.Equals(tmpElm.Tag) && tmpElm.Visibility == Visibility.Visible)
				{
					if (element.GetType().GetMethod("SetFocus") != null)
						result = element as Control;
				}
				else
				{
					object child = element;
					UIElementCollection collectionChild;
					// Unwraps single-child holders until a child collection or a non-container is
					// reached. For example, a Border holding a Grid gives the Grid's Children.
					do
					{
						child = GetChildrenElement(child);
						collectionChild = child as UIElementCollection;
					} while (child != null && collectionChild == null);

					if (collectionChild != null)
						result = findFilterControl(name, collectionChild);
				}

				if (result != null) break;
			}

			return result;
		}

		/// <summary>
		/// Получить элементы дочернего контейнера 
		/// </summary>
		/// <param name="value">Контейнер</param>
		/// <returns>Элементы</returns>
		static object GetChildrenElement(object value)
		{
			// Every branch returns on the first pass. A Panel yields its Children collection, a
			// Decorator its Child, a Page or Frame its Content, and anything else null.
			while (true)
			{
				object resultValue = null;
				Panel panel = value as Panel;
				if (panel != null)
				{
					resultValue = panel.Children;
					return resultValue;
				}

				Decorator decorator = value as Decorator;
				if (decorator == null)
				{
					Page page = value as Page;
					if (page != null)
					{
						resultValue = page.Content;
						return resultValue;
					}
					Frame frame = value as Frame;
					if (frame != null)
					{
						resultValue = frame.Content;
						return resultValue;
					}
					return null;
				}
				resultValue = decorator.Child;
				return resultValue;
			}
		}

		private void NavigateExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The command parameter is read as the dimension name.
			SDV_ClickOnDim(sender, new DimensionSelectedEventArgs(e.Parameter as string));
		} 
        #endregion
    }
}
