/*
 * Builds the main window's side menu and handles the application's file, platform, exit and about
 * commands. MakeSideMenu fills mainWindow.SideMenu with groups: a geometry group whose section
 * items all open one selector page, calculation groups filled by SideMenuBuilder and tagged with a
 * CalculationGroup value, and a documents group. It keeps two of those items in firstSideMenuItem
 * and secondSideMenuItem, which the New and Open handlers select later. The command handlers act
 * on the shared mainProject and then realign the menu selection, the culture and, after Open, the
 * window's DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EC2.Data.Core;
using BraveRex.Dialogs;
using BraveRex.Reporting;
using BraveRex.Serialize;
using BraveRex.SideMenu;
using EC2.Utils;
using BraveRex.Platform;
using BraveRex;

namespace EC2
{
    public partial class App : Application
    {
        #region Helpers

        /// <summary>
        /// Hands the calculation note page to the shared report factory before attaching that
        /// factory to the current project data, so the project receives a factory that already
        /// knows its page.
        /// </summary>
        static void ConnectReportFactory()
        {
            reportFactory.CalcNotePage = calcNotePage;
            mainProject.Data.ReportFactory = reportFactory;
        }

        /// <summary>
        /// Uses page fields (sectionSelectorPage, sectionParametersPage, issueSelectorPage,
        /// calcNotePage, personalizationPage) by reference, so they must exist before this runs;
        /// groups are inserted in the order Geometry, Beam, Section check, Column, Multispan beam,
        /// Documents.
        /// </summary>
        void MakeSideMenu()
        {
            SideMenuGroup group;
            SideMenuItem item;
            SideMenuItem sectRect, sectTshape, sectLshape, sectPolygonal, sectHprofile, sectUser, sectCircular, sectParameters;
            SideMenuItem calcIssue, calcNote, calcPersonalization;

            mainWindow.SideMenu.ProjectSelector = SideMenuControl.ProjectSelection.TypeNone;
            // Binds the window to the current project data so page bindings resolve against it
            // from the start.
            mainWindow.DataContext = mainProject.Data;
            mainWindow.SideMenu.HaveSimpleHeader = true;

            #region Section

            group = new SideMenuGroup();
            group.Header.Label = EC2.Properties.Resources.Geometry;
            group.Header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            group.Header.Style = Resources["GroupCalcMenuHeader"] as Style;

            sectRect = new SideMenuItem();
            // The rectangular section item starts selected and is remembered as firstSideMenuItem,
            // which NewMenuExecute selects again after creating a project.
            sectRect.IsSelected = true;
            sectRect.Label = EC2.Properties.Resources.Section;
            sectRect.ImageStyle = Helpers.SectionStyles.Styles[Data.SectionType.Rectangular];
            item = sectRect;
            // Every section item adds the same sectionSelectorPage; the items differ only in label
            // and in the image style looked up from Helpers.SectionStyles by SectionType.
            item.Pages.Add(sectionSelectorPage);
            firstSideMenuItem = item;
            group.InsertMenuItem(item);

            sectLshape = new SideMenuItem();
            sectLshape.Label = EC2.Properties.Resources.Section;
            sectLshape.ImageStyle = Helpers.SectionStyles.Styles[Data.SectionType.LShape];
            item = sectLshape;
            item.Pages.Add(sectionSelectorPage);
            group.InsertMenuItem(item);

            sectTshape = new SideMenuItem();
            sectTshape.Label = EC2.Properties.Resources.Section;
            sectTshape.ImageStyle = Helpers.SectionStyles.Styles[Data.SectionType.TShape];
            item = sectTshape;
            item.Pages.Add(sectionSelectorPage);
            group.InsertMenuItem(item);

            sectHprofile = new SideMenuItem();
            sectHprofile.Label = EC2.Properties.Resources.Section;
            sectHprofile.ImageStyle = Helpers.SectionStyles.Styles[Data.SectionType.HShape];
            item = sectHprofile;
            item.Pages.Add(sectionSelectorPage);
            group.InsertMenuItem(item);

            sectCircular = new SideMenuItem();
            sectCircular.Label = EC2.Properties.Resources.SectionType;
            sectCircular.ImageStyle = Helpers.SectionStyles.Styles[Data.SectionType.Circular];
            item = sectCircular;
            item.Pages.Add(sectionSelectorPage);
            group.InsertMenuItem(item);

            sectPolygonal = new SideMenuItem();
            sectPolygonal.Label = EC2.Properties.Resources.Section;
            sectPolygonal.ImageStyle = Helpers.SectionStyles.Styles[Data.SectionType.Polygonal];
            item = sectPolygonal;
            item.Pages.Add(sectionSelectorPage);
            group.InsertMenuItem(item);

            sectUser = new SideMenuItem();
            sectUser.Label = EC2.Properties.Resources.Section;
            sectUser.ImageStyle = Helpers.SectionStyles.Styles[Data.SectionType.UserDefined];
            item = sectUser;
            item.Pages.Add(sectionSelectorPage);
            group.InsertMenuItem(item);

            sectParameters = new SideMenuItem();
            sectParameters.Label = EC2.Properties.Resources.Reinforcement;
            // The style comes from application resources by key; the as-cast yields null when the
            // resource is missing or is not a Style.
            sectParameters.ImageStyle = Resources[reinforcementImageStyleKey] as Style;
            item = sectParameters;
            item.Pages.Add(sectionParametersPage);
            group.InsertMenuItem(item);

            mainWindow.SideMenu.InsertMenuGroup(group);

            #endregion

            #region Beam

            group = new SideMenuGroup();
            group.Header.Label = EC2.Properties.Resources.Beam;
            group.Header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            group.Header.Style = Resources["GroupCalcMenuHeader"] as Style;

            // Tags the group with its calculation group, here Reinforcement for the beam group;
            // its items are not listed here but built by SideMenuBuilder from the
            // CalculationGroupBeam instance.
            group.AssosiatedType = CalculationGroup.Reinforcement;

            SideMenuBuilder.AddSideMenuItemsToGroup(group, new Data.Core.CalculationGroupBeam());

            mainWindow.SideMenu.InsertMenuGroup(group);

            #endregion

            #region Section calculation

            group = new SideMenuGroup();
            group.Header.Label = EC2.Properties.Resources.SectionCheck;
            group.Header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            group.Header.Style = Resources["GroupCalcMenuHeader"] as Style;

            // Same pattern as the beam group: tag with CalculationGroup.Section, then let
            // SideMenuBuilder build the items from a CalculationGroupSection.
            group.AssosiatedType = CalculationGroup.Section;

            SideMenuBuilder.AddSideMenuItemsToGroup(group, new Data.Core.CalculationGroupSection());

            mainWindow.SideMenu.InsertMenuGroup(group);

            #endregion

            #region Column

            group = new SideMenuGroup();
            group.Header.Label = EC2.Properties.Resources.Column;
            group.Header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            group.Header.Style = Resources["GroupCalcMenuHeader"] as Style;

            group.AssosiatedType = CalculationGroup.Column;

            SideMenuBuilder.AddSideMenuItemsToGroup(group, new Data.Core.CalculationGroupColumn());

            mainWindow.SideMenu.InsertMenuGroup(group);

            #endregion

            #region Multispan beam

            group = new SideMenuGroup();
            group.Header.Label = EC2.Properties.Resources.MultispanBeam;
            group.Header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            group.Header.Style = Resources["GroupCalcMenuHeader"] as Style;

            group.AssosiatedType = CalculationGroup.MultispanBeam;

            SideMenuBuilder.AddSideMenuItemsToGroup(group, new Data.Core.CalculationGroupMultispanBeam());

            mainWindow.SideMenu.InsertMenuGroup(group);

            #endregion

            #region Expertise

            group = new SideMenuGroup();
            group.Header.Label = EC2.Properties.Resources.Expertise;
            group.Header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            group.Header.Style = Resources["GroupCalcMenuHeader"] as Style;

            group.AssosiatedType = CalculationGroup.Expertise;

            SideMenuBuilder.AddSideMenuItemsToGroup(group, new Data.Core.CalculationGroupExpertise());

            mainWindow.SideMenu.InsertMenuGroup(group);

            #endregion

            #region Calculation nodes

            // The documents group has no AssosiatedType, unlike the calculation groups above it.
            group = new SideMenuGroup();
            group.Header.Label = EC2.Properties.Resources.Documents;
            group.Header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            group.Header.Style = Resources["GroupCalcMenuHeader"] as Style;

            #region Issue selector

            calcIssue = new SideMenuItem();
            calcIssue.Label = EC2.Properties.Resources.Issues;
            calcIssue.ImageStyle = Resources[issuesImageStyleKey] as Style;
            item = calcIssue;
            item.Pages.Add(issueSelectorPage);
            // The issue item is remembered as secondSideMenuItem; OpenMenuExecute selects it after
            // a project is read.
            secondSideMenuItem = item;
            group.InsertMenuItem(item);

            #endregion

            #region Calculation note

            calcNote = new SideMenuItem();
            calcNote.Label = EC2.Properties.Resources.CalculationNote;
            calcNote.ImageStyle = Resources[calculationNoteImageStyleKey] as Style;
            item = calcNote;
            item.Pages.Add(calcNotePage);
            group.InsertMenuItem(item);

            #endregion

            #region Personnalization

            calcPersonalization = new SideMenuItem();
            calcPersonalization.Label = EC2.Properties.Resources.Settings;
            calcPersonalization.ImageStyle = Resources[settingsImageStyleKey] as Style;
            item = calcPersonalization;
            item.Pages.Add(personalizationPage);
            group.InsertMenuItem(item);

            #endregion

            // Inserting the documents group last completes the menu; nothing here clears earlier
            // groups, so this method is meant to run once.
            mainWindow.SideMenu.InsertMenuGroup(group);

            #endregion
        }

        #endregion

        #region Implementation

        /// <summary>
        /// The project just read is shown: the window and its page take its data.
        /// </summary>
        static void RefreshMainWindow()
        {
            // Reassigning DataContext makes the window's bindings read the data of the project
            // just opened.
            mainWindow.DataContext = mainProject.Data;
            FocusedControl.Refresh(mainWindow, RefreshDirection.Vertical, 1d);
        }

        public static void CanExecute(System.Object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Every command routed through this handler is always enabled.
            e.CanExecute = true;
        }

        public static void NewMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Creates the project from ProjectTemplateName, then selects the Section calculation
            // group and the rectangular section item so a new project always starts on geometry.
            mainProject.CreateNew(ProjectTemplateName);
            SelectCalculationGroup(CalculationGroup.Section);
            mainWindow.SideMenu.SelectedItem = firstSideMenuItem;
            // Culture is refreshed last, after the project and the selection are in place.
            Culture.RefreshCulture(CultureType.All);
        }

        public static void OpenMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Order matters: the project is read first, so Issue.CalcGroup below is the saved
            // group of the opened file.
            mainProject.Open();
            SelectCalculationGroup(mainProject.Data.Issue.CalcGroup);

            // After opening, the menu lands on the issue selector rather than on geometry, unlike
            // NewMenuExecute.
            mainWindow.SideMenu.SelectedItem = secondSideMenuItem;
            Culture.RefreshCulture(CultureType.All);
            // The DataContext is reassigned after the culture refresh, pointing the window at the
            // newly loaded data.
            RefreshMainWindow();
        }

        public static void SaveMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Saving, like Save As below, is left entirely to mainProject.
            mainProject.Save();
        }

        public void SaveAsMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {            
            mainProject.SaveAs();
        }

        public static void OpenPlatformMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The platform name comes from application settings; the same setting is used when
            // saving to the platform.
            PlatformElement root = PlatformEntry.LoadFromPlatform(EC2.Properties.Settings.Default.PlatformName);

            // The project opens only when an element came back and its content stream holds at
            // least one byte; otherwise the command does nothing.
            if (root != null && root.ContentStream.Length > 0)
            {
                mainProject.OpenPlatform(root);
            }
        }

        public static void SavePlatformMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Saves the current project under the platform name from settings, the same name
            // OpenPlatformMenuExecute loads.
            mainProject.SaveAsPlatform(EC2.Properties.Settings.Default.PlatformName);
        }

        public static void BrowseePlatformMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            mainProject.BrowsePlatform();
        }

        public void ExitMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Uses the Application's MainWindow property, not the mainWindow field, and closes it
            // only when one is set.
            if (MainWindow != null)
                MainWindow.Close();
        }

        public static void AboutMenuExecute(System.Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Takes the full assembly version; for example "1.2.34.5678" is later cut to its first
            // six characters, "1.2.34", by Substring.
            string version = typeof(App).Assembly.GetName().Version.ToString();
            // Reads the first AssemblyTitleAttribute of the assembly and trims it; the [0] index
            // requires the attribute to be present.
            string product = (
                typeof(App).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false)[0] as System.Reflection.AssemblyTitleAttribute).Title.Trim();

            // The title loses its last four characters through Remove, e.g. "AbcdWxyz" becomes
            // "Abcd", and is formatted with the fixed "EarthquakeZone" text into
            // AboutProductFormat.
            BIMCommonUtils.About.AboutDialog dialog = new BIMCommonUtils.About.AboutDialog(
                string.Format(EC2.Properties.Resources.AboutProductFormat, "EarthquakeZone", product.Remove(product.Length - 4)),
                version.Substring(0, 6));
            
            // Owning the dialog by mainWindow keeps it above the main window; ShowDialog blocks
            // until the user closes it.
            dialog.Owner = mainWindow;
            dialog.ShowDialog();
        }

        #endregion
    }
}
