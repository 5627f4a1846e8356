/*
 * Code-behind for a WPF page that edits the rods of an expertise design. Every handler reads the
 * page's DataContext as ProjectData and passes the user's action to the design data under
 * Issue.Expertise, taking diameters, spacings and coordinates from the view model's Design
 * settings. Command handlers add, delete and generate rods, while the rod layer's callbacks add or
 * remove one rod at a time from the vdv2 viewer. The dgRod grid and the viewer are kept in step by
 * scrolling the grid to the current selection and zooming the viewer to the design. The page keeps
 * no fields of its own; the rods live in the design data.
 */
namespace EC2.Pages
{
    using EC2.Data;
    using System;
    using System.Runtime.CompilerServices;
    using BraveRex.ViewerDV2.Base.Host;
    using BraveRex.ViewerDV2.Layers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using EC2.Data.Expertise.ViewModel;
    using System.Collections.Generic;
    using BraveRex.ViewerDV2.Interfaces;
    using EC2.Data.Expertise;

    /// <summary>
    ///     Logique d'interaction pour ExpertiseRodsPage.xaml
    /// </summary>
    public partial class ExpertiseRodsPage : Page
    {
        public ExpertiseRodsPage()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            // Returns without refreshing when the page loads before a ProjectData context has been
            // set, for example while DataContext is still null.
            if (data == null) return;
            data.Issue.Expertise.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRod_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseViewModel viewModel = data.Issue.Expertise.ViewModel;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            // Takes the position from the X and Y coordinates typed into the Design settings,
            // whereas RodLayer_RodAdded takes it from the point picked in the viewer; both read
            // the diameter from the same setting.
            designData.AddRod(viewModel.Design.NewRodXCoord, viewModel.Design.NewRodYCoord, viewModel.Design.NewRodDiameter, true);
        }

        /// <summary>
        /// Called by the rod layer with the picked coordinates; this method returns true on every
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RodLayer_RodAdded(double x, double y)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseViewModel viewModel = data.Issue.Expertise.ViewModel;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            designData.AddRod(x, y, viewModel.Design.NewRodDiameter, true);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RodLayer_RodRemoved(ISelectableValidatableRod removedRod)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseDesignData issue = data.Issue.Expertise.DesignData;
            // DeleteRods takes a collection, so the single removed rod is wrapped in a one-element
            // list, the same call used for grid-selection and delete-all.
            List<ISelectableValidatableRod> rod = new List<ISelectableValidatableRod>();
            rod.Add(removedRod);
            issue.DeleteRods(rod);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteSelectedRods_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            // The command source is cast to the rod grid, and all of its SelectedItems are passed
            // at once, so several selected rows are deleted together.
            designData.DeleteRods((e.Source as System.Windows.Controls.DataGrid).SelectedItems);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteAllRods_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            // Passes the design's own Rods collection rather than the grid selection, so the
            // deletion is not limited to the selected rows.
            designData.DeleteRods(designData.Rods);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZoomAll_Click(object sender, RoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            System.Windows.Point p1;
            System.Windows.Point p2;
            // VerticesDiagonal fills two opposite corner points from the design's vertices; the
            // viewer then zooms to that rectangle with its default margin used for both margin
            // arguments.
            designData.VerticesDiagonal(out p1, out p2);
            this.vdv2.ZoomToRectangle(p1, p2, this.vdv2.DefaultMargin, this.vdv2.DefaultMargin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RodLayer_SelectionChanged()
        {
            // Brings the grid row of a rod selected in the viewer into view; when nothing is
            // selected there is nothing to scroll to.
            if (dgRod.SelectedItem != null)
            {
                dgRod.ScrollIntoView(dgRod.SelectedItem);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenerateRodsInCorners_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseViewModel viewModel = data.Issue.Expertise.ViewModel;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            // Corner rods use their own diameter setting, separate from the one used for single
            // added rods.
            designData.GenerateRodsInCorners(viewModel.Design.RodGeneratorCornerRodDiameter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Refresh_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            object viewModel = data.Issue.Expertise.ViewModel;
            object designData = data.Issue.Expertise.DesignData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenerateRodsOnCover_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseViewModel viewModel = data.Issue.Expertise.ViewModel;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            // The cover generator is not run when Cover holds more than one entry; a message is
            // shown and no rods are made. A null Cover or one with at most one entry goes on to
            // generation.
            if (designData.Cover != null && designData.Cover.Count > 1)
            {
                MessageBox.Show(EC2.Properties.Resources.RodsGeneratorDoesNotSupportInconsistentCover);
                return;
            }
            // The displacement type picks the overload: Spacing passes
            // RodGeneratorCoverRodsSpacing, any other type passes RodGeneratorCoverNumberOfRods;
            // both calls share the diameter and RodGeneratorCoverD.
            if (viewModel.Design.RodGeneratorCoverType == ExpertiseDesignViewModel.RodGeneratorDispalcementType.Spacing)
            {
                designData.GenerateRodsOnCover(viewModel.Design.RodGeneratorCoverRodDiameter, viewModel.Design.RodGeneratorCoverRodsSpacing, viewModel.Design.RodGeneratorCoverD);
            }
            else
            {
                designData.GenerateRodsOnCover(viewModel.Design.RodGeneratorCoverRodDiameter, viewModel.Design.RodGeneratorCoverNumberOfRods, viewModel.Design.RodGeneratorCoverD);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenerateRodsOnGrid_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseViewModel viewModel = data.Issue.Expertise.ViewModel;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            // Arguments go in the order diameter, SV, SH, DX, DY, as read from the grid generator
            // settings.
            designData.GenerateRodsOnGrid(viewModel.Design.RodGeneratorGridRodDiameter, viewModel.Design.RodGeneratorGridSV, viewModel.Design.RodGeneratorGridSH, viewModel.Design.RodGeneratorGridDX, viewModel.Design.RodGeneratorGridDY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenerateRodsOnLineSegment_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            ExpertiseViewModel viewModel = data.Issue.Expertise.ViewModel;
            ExpertiseDesignData designData = data.Issue.Expertise.DesignData;
            // Same choice as for the cover: Spacing places rods by RodGeneratorSegmentRodsSpacing
            // between P1 and P2, otherwise RodGeneratorSegmentNumberOfRods sets how many rods are
            // placed; the two end points are built from the typed X and Y values.
            if (viewModel.Design.RodGeneratorSegmentType == ExpertiseDesignViewModel.RodGeneratorDispalcementType.Spacing)
            {
                designData.GenerateRodsOnLineSegment(viewModel.Design.RodGeneratorSegmentRodDiameter, new System.Windows.Point(viewModel.Design.RodGeneratorSegmentP1X, viewModel.Design.RodGeneratorSegmentP1Y), new System.Windows.Point(viewModel.Design.RodGeneratorSegmentP2X, viewModel.Design.RodGeneratorSegmentP2Y), viewModel.Design.RodGeneratorSegmentRodsSpacing);
            }
            else
            {
                designData.GenerateRodsOnLineSegment(viewModel.Design.RodGeneratorSegmentRodDiameter, new System.Windows.Point(viewModel.Design.RodGeneratorSegmentP1X, viewModel.Design.RodGeneratorSegmentP1Y), new System.Windows.Point(viewModel.Design.RodGeneratorSegmentP2X, viewModel.Design.RodGeneratorSegmentP2Y), viewModel.Design.RodGeneratorSegmentNumberOfRods);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DgRod_CurrentCellChanged(object sender, EventArgs e)
        {
            // Begins editing as soon as the current cell changes, so moving to a cell opens it for
            // editing without a second click.
            System.Windows.Controls.DataGrid dataGrid = sender as System.Windows.Controls.DataGrid;
            dataGrid.BeginEdit();
        }

        /// <summary>
        /// Commits the pending edit and then cancels whatever edit state is left open. The handler
        /// detaches itself first because CommitEdit can raise RowEditEnding again, which would
        /// re-enter this method; it is reattached at the end so the next row edit is still handled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DgRod_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            (sender as System.Windows.Controls.DataGrid).RowEditEnding -= new EventHandler<DataGridRowEditEndingEventArgs>(this.DgRod_RowEditEnding);
            (sender as System.Windows.Controls.DataGrid).CommitEdit();
            (sender as System.Windows.Controls.DataGrid).CancelEdit();
            (sender as System.Windows.Controls.DataGrid).RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(this.DgRod_RowEditEnding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowSettings_Click(object sender, RoutedEventArgs e)
        {
            // Flips the viewer's ShowSettings flag, so each click shows or hides its settings.
            vdv2.ShowSettings = !vdv2.ShowSettings;
        }

    }
}
