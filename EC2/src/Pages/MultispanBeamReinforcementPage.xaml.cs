/*
 * Code-behind for a page that shows a multispan beam's reinforcement drawing next to its rod and
 * section lists. Every handler reads the page's DataContext as ProjectData and does nothing if it
 * is not one. Loading refreshes the beam data and then redraws the viewer and fits it to view.
 * Clicking a drawn element selects the matching rod in the grid. Commands export the drawing to
 * DXF or ADD files, and a handler sorts the section list.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using EC2.Data;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.ViewModel;
using EC2.Utils.Controls;
using Microsoft.Win32;
using System.ComponentModel;
using System.IO;


namespace EC2.Pages
{
    /// <summary>
    /// Interaction logic for MultispanBeamReinforcementPage.xaml
    /// </summary>
    public partial class MultispanBeamReinforcementPage : Page
    {
        public MultispanBeamReinforcementPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the beam data is refreshed first, then the drawing is redrawn, and
        /// only then fitted to the viewer.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;
            if (projectData == null) return;
            projectData.Issue.MultispanBeam.Refresh();

            this.ReinforcementDrawViewer.Redraw();
            this.ReinforcementDrawViewer.FitToViewer(true);
        }

        /// <summary>
        /// Finds the rod whose Index, as text, equals the clicked element's DrawingName. It stores
        /// the rod's list position, not its Index. For example, if the rod at position 2 has Index
        /// 7 and the element is named "7", SelectedRodIndex becomes 2. With no match, the selection
        /// stays as it was.
        /// </summary>
        private void ReinforcementDrawShape_ElementClick(object sender, BraveRex.Controls.Input.ShapeElementEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;
            if (projectData == null)
                return;
            int index = 0;
            for (index = 0; index < projectData.Issue.MultispanBeam.ReinforcementData.RodList.Count; index++)
                if (projectData.Issue.MultispanBeam.ReinforcementData.RodList[index].Index.ToString() == e.DrawingName)
                {
                    projectData.Issue.MultispanBeam.ViewModel.Reinforcement.SelectedRodIndex = index;
                    this.dgRods.ScrollIntoView(this.dgRods.SelectedItem);
                    return;
                }
        }

        /// <summary>
        /// A cancelled dialog does nothing. FileMode.Create overwrites an existing file, and the
        /// exported file is then opened through the shell. Any exception while writing or opening
        /// shows the file-in-use message.
        /// </summary>
        private void btnExportDXF_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "dxf";
            dlg.Filter = "DXF Files (*.dxf)|*.dxf";
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                string name = dlg.FileName;

                if (this.ReinforcementDrawViewer != null)
                {
                    try
                    {
                        using (FileStream stream = new FileStream(name, FileMode.Create, FileAccess.Write))
                        {
                            ReinforcementDrawViewer.SaveToDXF(stream);
                        }
                        Process.Start(name);
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show(EC2.Properties.Resources.FileAlreadyInUse, EC2.Properties.Resources.ExportToDXF, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the DXF export, but the written file is not opened afterwards.
        /// </summary>
        private void btnExportADD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "xml";
            dlg.Filter = "ADD Files (*.add.xml)|*.add.xml";
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                string name = dlg.FileName;

                if (this.ReinforcementDrawViewer != null)
                {
                    try
                    {
                        using (FileStream stream = new FileStream(name, FileMode.Create, FileAccess.Write))
                        {
                            ReinforcementDrawViewer.SaveToAdd(stream);
                        }
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show(EC2.Properties.Resources.FileAlreadyInUse, EC2.Properties.Resources.ExportToADD, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Clearing first leaves SortKey ascending as the only sort, and Refresh reapplies it to
        /// the view.
        /// </summary>
        private void SortSections(object sender, RoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;
            if (projectData == null)
                return;

            BeamReinforcementViewModel reinforcement = projectData.Issue.MultispanBeam.ViewModel.Reinforcement;
            reinforcement.SectionList.SortDescriptions.Clear();
            reinforcement.SectionList.SortDescriptions.Add(new SortDescription("SortKey", ListSortDirection.Ascending));
            reinforcement.SectionList.Refresh();
        }
    }
}
