/*
 * Code-behind for a page that edits the vertex list of a cross-section outline and shows it in the
 * viewer control vdv2. Each handler reads the page's DataContext as ProjectData, takes input
 * values from Issue.Expertise.ViewModel.Design and passes them to Issue.Expertise.DesignData,
 * which holds the vertices. The shape commands build a section from those values and then call the
 * zoom-to-extents handler directly so the viewer frames the new outline. The edit commands add,
 * delete, clear or reorder vertices. The grid handlers put cells into edit mode and commit rows,
 * and the viewer callbacks pass points added or removed in the viewer to the same DesignData
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EC2.Data;
using EC2.Data.Expertise;
using EC2.Data.Expertise.ViewModel;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.Layers;

namespace EC2.Pages
{
	/// <summary>
	/// Interaction logic for ExpertiseGeometryPage.xaml
	/// </summary>
	public partial class ExpertiseGeometryPage
	{
		public ExpertiseGeometryPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only refreshes the Expertise object and does not change any vertex directly.
		/// </summary>
		private void GeometryNew(object sender, RoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			datacontext.Issue.Expertise.Refresh();
		}

		private void GeometryNewClassicExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// Passes the selected index and the entered coordinates. The index then goes up by one
			// so repeated commands step forward: with index 2 the call receives 2 and the
			// selection becomes 3.
			design.AddVertex(data.Design.SelectedVertexIndex, data.Design.NewVertexXCoord, data.Design.NewVertexYCoord, true);
			data.Design.SelectedVertexIndex++;
		}

		private void GeometryDeleteExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;
			// The command source is taken to be the vertex DataGrid, and its SelectedItems
			// collection is the set of vertices passed for deletion.
			DataGrid grid = e.Source as DataGrid;
			
			design.DeleteVertices(grid.SelectedItems);
		}

		private void GeometryClearExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// Clearing passes DesignData's own Vertices collection as the set to delete.
			design.DeleteVertices(design.Vertices);
		}

		private void GeometryMoveUpExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The move uses the index stored in the view model, not the grid's current selection.
			design.MoveVertexUp(data.Design.SelectedVertexIndex);
		}

		private void GeometryMoveDownExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			design.MoveVertexDown(data.Design.SelectedVertexIndex);
		}

		private void ViewerZoomToExtentsClick(object sender, System.Windows.RoutedEventArgs e)
		{
			Point LeftTop, RightBottom;
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// Gets two corner points that enclose the vertices, and the viewer zooms to that
			// rectangle with its default margin on both axes.
			design.VerticesDiagonal(out LeftTop, out RightBottom);
			vdv2.ZoomToRectangle(LeftTop, RightBottom, vdv2.DefaultMargin, vdv2.DefaultMargin);
		}

		private void GeometryDisplayExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The rectangle uses width B and height H, with N and M passed on as given.
			design.GenerateRectangular(data.Design.SectionDefinitionRectangularB, data.Design.SectionDefinitionRectangularH, data.Design.SectionDefinitionRectangularN, data.Design.SectionDefinitionRectangularM);
			
			ViewerZoomToExtentsClick(sender, e);
		}

		private void GeometryLDesignExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The L shape reuses the rectangular generator with outer size Bf by H. The three
			// middle groups are zeros with false flags, and the last group gets Bf − B and H − Hf
			// with its flag set to true. For example, Bf 40, B 10, H 50 and Hf 8 give 30 and 42.
			design.GenerateRectangular(data.Design.SectionDefinitionLShapeBf, data.Design.SectionDefinitionLShapeH, 0, 0, false, 0, 0, false, 0, 0, false, data.Design.SectionDefinitionLShapeBf - data.Design.SectionDefinitionLShapeB, data.Design.SectionDefinitionLShapeH - data.Design.SectionDefinitionLShapeHf, true);
			
			ViewerZoomToExtentsClick(sender, e);
		}

		private void GeometryTDesignExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The T-shape values go in as B, Bf, Bw, H, Hf.
			design.GenerateTShape(data.Design.SectionDefinitionTShapeB, data.Design.SectionDefinitionTShapeBf, data.Design.SectionDefinitionTShapeBw, data.Design.SectionDefinitionTShapeH, data.Design.SectionDefinitionTShapeHf);

			ViewerZoomToExtentsClick(sender, e);
		}

		private void GeometryHDesignExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The H shape passes both the Bf/Bfp and the Hf/Hfp pairs.
			design.GenerateHShape(data.Design.SectionDefinitionHShapeB, data.Design.SectionDefinitionHShapeBf, data.Design.SectionDefinitionHShapeBfp, data.Design.SectionDefinitionHShapeH, data.Design.SectionDefinitionHShapeHf, data.Design.SectionDefinitionHShapeHfp);
			
			ViewerZoomToExtentsClick(sender, e);
		}

		private void GeometryTrapezeDesignExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The trapeze reuses the T-shape generator with zero in the Bw and Hf positions, so
			// only B, Bf and H carry values.
			design.GenerateTShape(data.Design.SectionDefinitionTrapezeB, data.Design.SectionDefinitionTrapezeBf, 0, data.Design.SectionDefinitionTrapezeH, 0);
			
			ViewerZoomToExtentsClick(sender, e);
		}

		private void GeometryPolygonalDesignExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The polygon is an ellipse with both diameters D and N points over a sweep of 0 to
			// 360. The fourth and fifth arguments are D/2 each, for example 15 and 15 when D is
			// 30.
			design.GenerateEllipse(data.Design.SectionDefinitionPolygonalD, data.Design.SectionDefinitionPolygonalD, data.Design.SectionDefinitionPolygonalN, data.Design.SectionDefinitionPolygonalD / 2, data.Design.SectionDefinitionPolygonalD / 2, 0, 360);

			ViewerZoomToExtentsClick(sender, e);
		}

		private void GeometryEllipseDesignExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// D2 is passed first and D1 second, while the following pair is D1/2 and then D2/2.
			design.GenerateEllipse(data.Design.SectionDefinitionEllipseD2, data.Design.SectionDefinitionEllipseD1, data.Design.SectionDefinitionEllipseN, data.Design.SectionDefinitionEllipseD1 / 2, data.Design.SectionDefinitionEllipseD2 / 2, 0, 360);

			ViewerZoomToExtentsClick(sender, e);
		}

		private void Geometry3PointsDesignExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseViewModel data = datacontext.Issue.Expertise.ViewModel;
			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// Builds three points from the view model coordinates and passes the count N last.
			design.Generate3Points(new System.Windows.Point(data.Design.SectionDefinition3pointsP1X, data.Design.SectionDefinition3pointsP1Y),
				new System.Windows.Point(data.Design.SectionDefinition3pointsP2X, data.Design.SectionDefinition3pointsP2Y),
				new System.Windows.Point(data.Design.SectionDefinition3pointsP3X, data.Design.SectionDefinition3pointsP3Y),
				data.Design.SectionDefinition3pointsN);

			ViewerZoomToExtentsClick(sender, e);
		}

		private void Datagrid_ScrollToLastRow()
		{
			// Does nothing when no row is selected. Otherwise it scrolls the selected row into
			// view.
			if (dgVertex.SelectedItem != null)
			{
				dgVertex.ScrollIntoView(dgVertex.SelectedItem);
			}
		}

		private void dgVertex_CurrentCellChanged(object sender, System.EventArgs e)
		{
			DataGrid datagrid = sender as DataGrid;
			// Starts editing each time the current cell changes, so moving into a cell puts it in
			// edit mode without an extra click or key.
			datagrid.BeginEdit();
		}

		/// <summary>
		/// The handler detaches itself before calling CommitEdit and CancelEdit, because committing
		/// can raise RowEditEnding again and would otherwise re-enter this method. CancelEdit then
		/// ends any edit state that is left, and the handler is attached again for the next row.
		/// </summary>
		private void dgVertex_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
		{
			(sender as DataGrid).RowEditEnding -= dgVertex_RowEditEnding;
			(sender as DataGrid).CommitEdit();
			(sender as DataGrid).CancelEdit();
			(sender as DataGrid).RowEditEnding += dgVertex_RowEditEnding;
		}

		private void ViewerSettingsClick(object sender, RoutedEventArgs e)
		{
			// Each click toggles whether the viewer's settings panel is shown.
			vdv2.ShowSettings = !vdv2.ShowSettings;
		}

		private bool VdPointRemoved(ISelectablePoint point)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// DeleteVertices takes a collection, so the single point removed in the viewer is
			// wrapped in a one-item list. Returning true reports the removal to the viewer as
			// accepted.
			List<ISelectablePoint> listdelete = new List<ISelectablePoint>();
			listdelete.Add(point);

			design.DeleteVertices(listdelete);

			return true;
		}

		private bool VdPointAdded(int phaseIndex, double x, double y)
		{
			ProjectData datacontext = this.DataContext as ProjectData;

			ExpertiseDesignData design = datacontext.Issue.Expertise.DesignData;

			// The viewer's phaseIndex is used as the index passed to AddVertex, and the method
			// always returns true.
			design.AddVertex(phaseIndex, x, y, true);

			return true;
		}
	}
}
