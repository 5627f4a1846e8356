/*
 * Lets the user pick a support scheme for the project's reinforcement case, held in the Scheme
 * dependency property. When the scheme-change command runs, a new scheme with a different support
 * scheme row needs a Yes answer, which clears the beam cases; No restores the current scheme.
 * Otherwise the scheme is written back and the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BraveRex;
using EC2.Data;
using System.Windows.Controls.Primitives;

namespace EC2.Windows
{
  /// <summary>
  /// Interaction logic for ReinforcementSelectorWindow.xaml
  /// </summary>
  public partial class ReinforcementSelectorWindow : Window
  {
    public ReinforcementSelectorWindow()
    {
      InitializeComponent();    
    }
    public ReinforcementSelectorWindow(Window owner)
    {
      InitializeComponent();    
      Owner = owner;
      // Matches the owner's background; a null owner throws here.
      Background = owner.Background;
    }

    public static readonly DependencyProperty SchemeProperty = DependencyProperty
    .Register("Scheme", typeof(ReinforcementScheme), typeof(ReinforcementSelectorWindow));

    public ReinforcementScheme Scheme
    {
      get { return (ReinforcementScheme)GetValue(SchemeProperty); }
      set { SetValue(SchemeProperty, value); }
    }

    private void AllowCrownClick(object sender, RoutedEventArgs e)
    {
      ToggleButton button = sender as ToggleButton;
      if (button == null)
        return;
      BindingExpression binding = button.GetBindingExpression(ToggleButton.IsCheckedProperty);
      if (binding == null)
        return;
      // Re-reads IsChecked from the binding source after the click, so the button shows the value
      // the source holds rather than the raw toggled state.
      binding.UpdateTarget();
    }

    private void SchemeChanged(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData data = DataContext as ProjectData;
      if (data == null)
        return;
      // Flushes the focused control's binding to its source before the comparison.
      FocusedControl.UpdateBindingSource();
      if (data.Issue.Reinforcement.Case.SupportSchemeRow != BeamCase.GetSupportSchemeRow(Scheme))
      {
        string message = String.Format("{0}\n\n{1}", Properties
        .Resources.SupportConditionsChanged, Properties
        .Resources.LoadsLost);
        MessageBoxResult result = MessageBox.Show(this, message
        , Properties.Resources.SupportConditionsChanged, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No
        );
        if (result != MessageBoxResult.Yes)
        {
          // Reverts the selection and keeps the window open.
          Scheme = data.Issue.Reinforcement.Case.Scheme;
          return;
        }
        // Reached only after a Yes, because the old beam cases belong to the previous support row.
        data.Issue.Reinforcement.BeamCases.Cases.Items.Clear();
      }
      data.Issue.Reinforcement.Case.Scheme = Scheme;
      Close();
    }
  }
}
