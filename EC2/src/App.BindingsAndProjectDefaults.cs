/*
 * Connects the main window to the application's project data and seeds a project with starting
 * values. CreateBindings ties seven side-menu properties to data paths with two-way bindings, so a
 * choice in the side menu is written back to the data and data changes show in the menu. It also
 * attaches handlers to the window's menu commands. Initialize adds two concrete and two steel
 * materials when those lists are empty and resets the bar selections. It then copies the selected
 * concrete's self weight and the shape's area into the current beam and column cases and every
 * listed case, and finishes by refreshing and clearing the modified flag.
 */
#pragma warning disable 0436
using System;

using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Security.Permissions;
using System.Security.Cryptography;

using BraveRex;
using BraveRex.Dialogs;
using BraveRex.Serialize;
using BraveRex.SideMenu;
using BraveRex.Data;
using BraveRex.Database;
using EC2.Data;
using System.Windows.Controls;


namespace EC2
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private void CreateBindings()
        {
            // The binding is given only a path and no source, so it resolves against the side
            // menu's inherited DataContext.
            Binding projectTypeProperty = new Binding(projectTypePath);
            projectTypeProperty.Mode = BindingMode.TwoWay;
            mainWindow.SideMenu.SetBinding(SideMenuControl.ProjectTypeProperty, projectTypeProperty);

            Binding groupTypeProperty = new Binding(groupTypePath);
            groupTypeProperty.Mode = BindingMode.TwoWay;
            mainWindow.SideMenu.SetBinding(SideMenuControl.GroupTypeProperty, groupTypeProperty);

            Binding secondPropertty = new Binding(secondGroupTypePath);
            secondPropertty.Mode = BindingMode.TwoWay;
            mainWindow.SideMenu.SetBinding(SideMenuControl.SecondGroupTypeProperty, secondPropertty);

            Binding fourthProperty = new Binding(fourthGroupTypePath);
            fourthProperty.Mode = BindingMode.TwoWay;
            mainWindow.SideMenu.SetBinding(SideMenuControl.FourthGroupTypeProperty, fourthProperty);

            Binding fifthProperty = new Binding(fifthGroupTypePath);
            fifthProperty.Mode = BindingMode.TwoWay;
            mainWindow.SideMenu.SetBinding(SideMenuControl.FifthGroupTypeProperty, fifthProperty);

            Binding sixthProperty = new Binding(sixthGroupTypePath);
            sixthProperty.Mode = BindingMode.TwoWay;
            mainWindow.SideMenu.SetBinding(SideMenuControl.SixGroupTypeProperty, sixthProperty);

            Binding thirdProperty = new Binding(thirdGroupTypePath);
            thirdProperty.Mode = BindingMode.TwoWay;
            mainWindow.SideMenu.SetBinding(SideMenuControl.ThirdGroupTypeProperty, thirdProperty);

            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.NewMenuCommand, NewMenuExecute));
            // In demo mode the open, save and save-as commands get no binding on the window, so
            // none of their handlers can run from it.
            if (!BraveRex.Workspace.IsEC2DemoMode)
            {
                mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.OpenMenuCommand, OpenMenuExecute));
                mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.SaveMenuCommand, SaveMenuExecute));
                mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.SaveAsMenuCommand, SaveAsMenuExecute));
            }
            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.AboutMenuCommand, AboutMenuExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.CoefficientsSettingsMenuCommand, CoefficientsSettingsMenuExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.UnitsSettingsMenuCommand, UnitsSettingsMenuExecute));

            mainWindow.Visibility = Visibility.Visible;

            // These bindings are added after the window is made visible, while the ones above are
            // in place before it shows.
            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.CombinationFactorsCommand, CombinationFactorsMenuExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.ExitMenuCommand, ExitMenuExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.LicenseMenuCommand, LicenseMenuExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(mainWindow.UpdatesMenuCommand, UpdatesMenuExecute));
        }

        private static void Initialize(SectionType value)
        {
            // The method is static and works on the shared mainProject, so mainProject must be set
            // before it is called.
            ProjectData data = App.mainProject.Data;
            //Default CONCRETE
            if (data.General.ConcreteMaterials.Items.Count == 0)
            {
                // Defaults are added only when the list is empty, so a project that already has
                // concrete materials keeps them and its current selection.
                Material firstConcrete;
                firstConcrete = new Material();
                firstConcrete.Name = defaultConcreteNames[0];
                firstConcrete.Type = Material.MaterialType.Concrete;
                firstConcrete.Database = MaterialDatabase.EurocodePrefix;
                firstConcrete.Resistance = 7.5e6;
                firstConcrete.Young = 2.15e10;
                firstConcrete.Poissons = 0.166;
                // This matches Young / (2 × (1 + Poissons)): 2.15e10 / 2.332 ≈ 9.22e9, and the
                // second concrete gives 2.2e10 / 2.332 ≈ 9.434e9.
                firstConcrete.Kirchoffs = 9.22e9;
                firstConcrete.SelfWeight = 24530d;
                data.General.ConcreteMaterials.Items.Add(firstConcrete);

                Material secondConcrete;
                secondConcrete = new Material();
                secondConcrete.Name = defaultConcreteNames[1];
                secondConcrete.Type = Material.MaterialType.Concrete;
                secondConcrete.Database = MaterialDatabase.EurocodePrefix;
                secondConcrete.Resistance = 1e7;
                secondConcrete.Young = 2.2e10;
                secondConcrete.Poissons = 0.166;
                secondConcrete.Kirchoffs = 9.434e9;
                secondConcrete.SelfWeight = 24530d;
                data.General.ConcreteMaterials.Items.Add(secondConcrete);

                // Index 0 selects the first default concrete just added. It is set only in this
                // branch, so an existing selection is left alone.
                data.Element.ConcreteMaterial.Index = 0;
            }
            //Default STEEL
            if (data.General.SteelMaterials.Items.Count == 0)
            {
                Material firstSteel;
                firstSteel = new Material();
                firstSteel.Name = defaultSteelNames[0];
                firstSteel.Type = Material.MaterialType.Steel;
                firstSteel.Database = MaterialDatabase.EurocodePrefix;
                firstSteel.Resistance = 2.45e8;
                firstSteel.Maximum = 4.3e8;
                firstSteel.Young = 2.05e11;
                firstSteel.Poissons = 0.3;
                // For steel, 2.05e11 / (2 × 1.3) ≈ 7.9e10, here rounded to 8e10.
                firstSteel.Kirchoffs = 8e10;
                firstSteel.SelfWeight = 77010d;
                data.General.SteelMaterials.Items.Add(firstSteel);

                Material secondSteel;
                secondSteel = new Material();
                secondSteel.Name = defaultSteelNames[1];
                secondSteel.Type = Material.MaterialType.Steel;
                secondSteel.Database = MaterialDatabase.EurocodePrefix;
                secondSteel.Resistance = 4.5e8;
                secondSteel.Maximum = 5.5e8;
                secondSteel.Young = 2.05e11;
                secondSteel.Poissons = 0.3;
                secondSteel.Kirchoffs = 8e10;
                secondSteel.SelfWeight = 77010d;
                data.General.SteelMaterials.Items.Add(secondSteel);

                // Main bars and stirrups both start on the first default steel.
                data.Element.MainBarsMaterial.Index = 0;
                data.Element.StirrupsMaterial.Index = 0;
            }
            //Default BARS
            data.Element.MainBarsThickness.Index = 0;
            // Unlike the material indices, both thickness indices are reset to the first entry on
            // every call, even when materials already existed.
            data.Element.StirrupsThickness.Index = 0;

            data.Element.Type = value;
            // Both rod thicknesses take the selected main bar thickness. The bending-moment value
            // is cast to double, while the column value is assigned as it is.
            data.Issue.Reinforcement.BendingMoment.RodThickness = (double)data.Element.MainBarsThickness.SelectedClone;
            data.Issue.ColumnReinforcement.Area.Rods.RodThickness = data.Element.MainBarsThickness.SelectedClone;

            //Self weight
            double selfWeight = (double)data.Element.ConcreteMaterial.SelectedClone.SelfWeight;
            // The self weight comes from whichever concrete is selected. With the defaults above,
            // either choice gives 24530.
            data.Issue.Reinforcement.Case.ConcreteSelfWeight = selfWeight;
            data.Issue.ColumnReinforcement.Case.ConcreteSelfWeight = selfWeight;
            // The current case and every stored beam and column case get the same value, so no
            // case keeps a self weight from an earlier concrete.
            foreach (BeamCase beamCase in data.Issue.Reinforcement.BeamCases.Cases.Items)
            {
                beamCase.ConcreteSelfWeight = selfWeight;
            }
            foreach (ColumnCase columnCase in data.Issue.ColumnReinforcement.ColumnCases.Cases.Items)
            {
                columnCase.ConcreteSelfWeight = selfWeight;
            }

            //Section area
            double sectionArea = data.Element.ShapeData.Area;
            // The area is read once from the element's shape and spread the same way as the self
            // weight: the two current cases first, then each listed case.
            data.Issue.Reinforcement.Case.SectionArea = sectionArea;
            data.Issue.ColumnReinforcement.Case.SectionArea = sectionArea;
            for (int beamIndex = 0; beamIndex < data.Issue.Reinforcement.BeamCases.Cases.Items.Count; beamIndex++)
            {
                BeamCase beamCase = data.Issue.Reinforcement.BeamCases.Cases.Items[beamIndex];
                beamCase.SectionArea = sectionArea;
            }
            for (int columnIndex = 0; columnIndex < data.Issue.ColumnReinforcement.ColumnCases.Cases.Items.Count; columnIndex++)
            {
                ColumnCase columnCase = data.Issue.ColumnReinforcement.ColumnCases.Cases.Items[columnIndex];
                columnCase.SectionArea = sectionArea;
            }

            data.Refresh();
            // Clearing the flag last, after Refresh, means the project ends Initialize marked as
            // unmodified. Any flag set by the default values or by Refresh is reset here.
            mainProject.IsModified = false;
        }
    }
}
#pragma warning restore 0436
