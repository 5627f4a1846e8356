/*
 * Writes the reinforcement drawing to a DXF stream, and fills the draw context with zones and beam
 * sections whose x positions are moved into drawing units by TransformX. The export draws the
 * edges, optional supports, each geometry container and both label sets into one netDxf document
 * at the default minimum height. The zone and section methods each rebuild their context list from
 * the source list.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using BraveRex.Controls;
using BraveRex.Data;
using netDxf;
using netDxf.Header;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        #region Creation of DXF Geometries

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveToDXF(Stream stream)
        {
            // The current height is kept so it can be put back once the document has been written.
            var height = Height;

            // Every item below is drawn while the shape has the default minimum height.
            Height = DefaultMinimumHeight;

            var drawing = new DxfDocument();

            DrawEdgeLinesToDxf(drawing);

            // Supports are drawn only when a support list is set.
            if (Supports != null)
            {
                DrawSupportsToDxf(drawing);
            }

            AddContainerToDxf(geometries, drawing, "geometries", false);

            AddContainerToDxf(zoneSectionsContainer, drawing, "zoneSectionsContainer", false);

            AddContainerToDxf(sectionLinesContainer, drawing, "sectionLinesContainer", false);

            AddContainerToDxf(dimensions, drawing, "dimensions", false);

            AddContainerToDxf(leadersContainer, drawing, "leadersContainer", false);

            AddContainerToDxf(axisContainer, drawing, "axisContainer", true);

            WriteLabelsIntoDxf(labels, drawing, "labels");

            WriteLabelsIntoDxf(dimensionLabels, drawing, "dimensionLabels");

            // The document is written in the AutoCAD 2000 DXF format.
            SaveDxf(drawing, stream, DxfVersion.AutoCad2000);

            Height = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransformZoneList()
        {
            // A null zone list leaves the context's zones as they were.
            if (ZoneList == null)
            {
                return;
            }

            reinforcementDrawContext.Zones = ZoneList.Select(GetReinforcementZone).ToList();

            // The zones lie end to end from the beam's start, each where the one before ends.
            double start = 0d;
            foreach (var zone in reinforcementDrawContext.Zones)
            {
                // For example, lengths 2 and 3 give zones from 0 to 2 and from 2 to 5.
                zone.Start = (DataCell)start;
                start += (double)zone.Length;
                zone.End = (DataCell)start;
            }

            foreach (var zone in reinforcementDrawContext.Zones)
            {
                // Start and End both go through TransformX, so a zone keeps its order along the
                // beam only if TransformX keeps x in order. The spacing is moved into drawing
                // units with them; the labels read the spacing from ZoneList.
                zone.Start = (DataCell)TransformX((double)zone.Start);
                zone.End = (DataCell)TransformX((double)zone.End);
                zone.Spacing = (DataCell)TransformX((double)zone.Spacing);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransformBeamSections()
        {
            if (BeamSections == null)
            {
                return;
            }

            // A null section list leaves the context's sections as they were; otherwise the
            // sections keep the order of BeamSections.
            reinforcementDrawContext.Sections = BeamSections.Select(GetReinforcementSection).ToList();

            foreach (var section in reinforcementDrawContext.Sections)
            {
                // Section positions go through the same TransformX as the zone bounds, so both use
                // one x scale.
                section.Position = (DataCell)TransformX((double)section.Position);
            }
        }

        #endregion
    }
}
