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
            // Keep the current height so it can be put back once the export has set its own value.
            var height = Height;

            Height = IOOLGCNKHDMPMPDKEECOPHMEJKOAIEAEHBFC;

            var drawing = new DxfDocument();

            EIFIBHGEKLNGICDHPMKINNFOJIEHOBDEHILN(drawing);

            // The supports step runs only when Supports is set; every layer after this one is
            // written in either case.
            if (Supports != null)
            {
                GBPFGPKPPAODJEBBIFIDEHDGDDKDGFIBODMB(drawing);
            }

            NABOKILJGDIOJDIAAMMHDEOFPMHBPKFMNELD(geometries, drawing, "geometries", false);

            NABOKILJGDIOJDIAAMMHDEOFPMHBPKFMNELD(zoneSectionsContainer, drawing, "zoneSectionsContainer", false);

            NABOKILJGDIOJDIAAMMHDEOFPMHBPKFMNELD(sectionLinesContainer, drawing, "sectionLinesContainer", false);

            NABOKILJGDIOJDIAAMMHDEOFPMHBPKFMNELD(dimensions, drawing, "dimensions", false);

            NABOKILJGDIOJDIAAMMHDEOFPMHBPKFMNELD(leadersContainer, drawing, "leadersContainer", false);

            // Only the axis layer passes true to this helper; the other five pass false.
            NABOKILJGDIOJDIAAMMHDEOFPMHBPKFMNELD(axisContainer, drawing, "axisContainer", true);

            OJHLMJOAGNDPGKEFGFLOPLHICJIHIMJMECDM(labels, drawing, "labels");

            OJHLMJOAGNDPGKEFGFLOPLHICJIHIMJMECDM(dimensionLabels, drawing, "dimensionLabels");

            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(drawing, stream, DxfVersion.AutoCad2000);

            // Restores the height kept at the start. If a step above throws, this line is skipped
            // and the export height stays.
            Height = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransformZoneList()
        {
            if (ZoneList == null)
            {
                return;
            }

            // The zones are first copied into a new list and then shifted in that list, so the
            // Start and End values in ZoneList itself are not changed here.
            BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.MONMHCHCKKFMKJOKCLGCPMLEOJMLJFAAGBHO = ZoneList.Select(IHIOGGKJJDNBCGDMNMCKCNHPKKDABOKPCFEL).ToList();

            foreach (var zone in BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.MONMHCHCKKFMKJOKCLGCPMLEOJMLJFAAGBHO)
            {
                // Start and End both go through TransformX, so a zone keeps its order along the
                // beam only if TransformX keeps x in order.
                zone.Start = (DataCell)TransformX((double)zone.Start);
                zone.End = (DataCell)TransformX((double)zone.End);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransformBeamSections()
        {
            if (BeamSections == null)
            {
                return;
            }

            // As with the zones, positions are changed on the copied list rather than on
            // BeamSections.
            BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.FMLGCEGLOJLCKEEKAIEKGLDDJENCKNJMHGBP = BeamSections.Select(DCFJKGHGIMOOPDBGMDMOHEADOBNNCLABFDOM).ToList();

            foreach (var section in BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.FMLGCEGLOJLCKEEKAIEKGLDDJENCKNJMHGBP)
            {
                section.Position = (DataCell)TransformX((double)section.Position);
            }
        }

        #endregion
    }
}
