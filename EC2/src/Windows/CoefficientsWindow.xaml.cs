/*
 * Lets the user switch the project's coefficients between the current national annex and
 * user-defined values, with the project read from the window's DataContext as ProjectData. Each
 * time the window is activated it stores the project's current selection. The close command writes
 * that stored selection back, which drops a switch made since then. The save command stores the
 * user coefficients and selects the user option. Choosing an option in comboBox1 shows either tb1
 * or tb2 and locks or unlocks every TextBox in the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex;
using EC2.Data;

namespace EC2.Windows
{
  /// <summary>
  /// Логика взаимодействия для CoefficientsWindow.xaml
  /// </summary>
  public partial class CoefficientsWindow : Window
  {
    /// <summary>
    /// Refreshed on every activation, so it holds the selection from when the window last gained
    /// focus.
    /// </summary>
    private CurrentCoefficientsEnum coefficientsBK;

    public CoefficientsWindow()
    {
      InitializeComponent();
    }

    private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ProjectData project = this.DataContext as ProjectData;
      if (project == null)
      {
        return;
      }

      bool changedValue;

      // Index 0 applies the current national annex and makes all text boxes read-only. Index 1
      // marks the coefficients as User and makes them editable.
      if (comboBox1.SelectedIndex == 0)
      {
        changedValue = false;

        if (tb1 != null)
        {
          tb1.Visibility = Visibility.Visible;
        }

        if (tb2 != null)
        {
          tb2.Visibility = Visibility.Hidden;
        }

        project.General.SetCurrentNationalAnnex(Culture.CurrentNationalAnnex.Name);
        btnSave.IsEnabled = true;
      }
      else if (comboBox1.SelectedIndex == 1)
      {
        changedValue = true;

        if (tb1 != null)
        {
          tb1.Visibility = Visibility.Hidden;
        }

        if (tb2 != null)
        {
          tb2.Visibility = Visibility.Visible;
        }

        project.General.CurrCoeficientsAnnex = CurrentCoefficientsEnum.User;
        btnSave.IsEnabled = false;
      }
      else
      {
        // Any other index, such as -1 when nothing is selected, leaves the window as it is.
        return;
      }

      foreach (TextBox textBox in GetDescendantsOfType(this))
      {
        textBox.IsEnabled = changedValue;
      }
    }

    /// <summary>
    /// Depth-first and lazy: each TextBox is yielded before the ones nested inside it, and a null
    /// root yields nothing.
    /// </summary>
    private IEnumerable<TextBox> GetDescendantsOfType(DependencyObject depObj)
    {
      if (depObj != null)
      {
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
        {
          var child = VisualTreeHelper.GetChild(depObj, i);
          if (child is TextBox)
          {
            yield return (TextBox)child;
          }

          foreach (TextBox descendant in GetDescendantsOfType(child))
          {
            yield return descendant;
          }
        }
      }
    }

    private void CoefficientsWindow_Activated(object sender, EventArgs e)
    {
      var project = DataContext as ProjectData;
      if (project != null)
      {
        coefficientsBK = project.General.CurrCoeficientsAnnex;
      }
    }

    private void btnClose_ExecutedCanExecute(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData projectData = this.DataContext as ProjectData;
      if (projectData != null)
      {
        // Puts back the selection stored at activation, so the close command discards an unsaved
        // switch.
        if (projectData.General.CurrCoeficientsAnnex != coefficientsBK)
        {
          projectData.General.CurrCoeficientsAnnex = coefficientsBK;
        }
      }

      this.Close();
    }

    private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Close();
    }

    private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData projectData = this.DataContext as ProjectData;
      if (projectData != null)
      {
        projectData.General.SaveUserCoefficients();
        // Sets index 1 after saving. The change handler then marks the coefficients as User, but
        // only if the index actually changes.
        comboBox1.SelectedIndex = 1;
      }
    }
  }
}
