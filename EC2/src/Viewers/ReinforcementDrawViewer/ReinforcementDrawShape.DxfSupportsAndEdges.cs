/*
 * Writes support symbols, beam edge lines and groups of stored geometry into a DXF document. Each
 * routine builds WPF LineGeometry objects in drawing coordinates and passes each one, with a pen
 * and a layer name, to WriteShapeIntoDxf. X values go through TransformX plus leftOffset, and Y
 * values come from reinforcementDrawContext. Support and edge output each depend on a check with a
 * numeric argument at entry. Supports are walked in list order, and a running counter decides
 * which side lines each support gets.
 */
using System;
using netDxf;
using netDxf.Header;
using netDxf.Tables;
using netDxf.Entities;
using Point = System.Windows.Point;
using System.Windows;
using System.Windows.Media;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using BraveRex.Converters;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Data.MultispanBeam;
using Line = System.Windows.Media.LineGeometry;
using nDot = netDxf.Entities.Point;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        /// <summary>
        ///     It generate all lines and hatching
        /// </summary>
        /// <param name="document">DXF file</param>
        private void DrawSupportsToDxf(DxfDocument document)
        {
            // Nothing is written unless this check returns true; the method then returns before
            // creating any pen.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2612))
            {
                return;
            }
            // This black pen, at the shape's stroke thickness, is shared by the side lines and the
            // fixed-support hatching; centre lines use axisPen instead.
            Pen color = new Pen(GetBlackBrush(), GetStrokeThickness(this));
            // supportId counts the pinned and fixed supports handled so far. With three pinned
            // supports, the first gets a right side and centre, the second both sides and centre,
            // and the third a left side and centre.
            int supportId = 0;
            // A support of any other type matches neither branch, draws nothing and leaves
            // supportId unchanged.
            foreach (SupportRow support in Supports)
            {
                if (GetSupportType(support) == SupportType.Pinned)
                {
                    // The left side line is left out for the first counted support, whose
                    // supportId is still 0.
                    if (supportId > 0)
                    {
                        // Both ends share one X, the support centre minus half of GetSupportWidth(support), so
                        // this segment is vertical. It runs from
                        // BeamHeightScaled up by
                        // LeaderOffsetTopRod. For example, X = 100 and a support width of 20
                        // place it at 90 before conversion and offset.
                        Point leftPoint = new Point(TransformX(GetAxialPoint(support).X - GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled);
                        Point rightPoint = new Point(TransformX(GetAxialPoint(support).X - GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled + reinforcementDrawContext.LeaderOffsetTopRod);
                        Line simpleLine = new Line(leftPoint, rightPoint);
                        // The layer name comes from a lookup keyed by the number shown; the final
                        // false is the flag that AddContainerToDxf exposes as use8191.
                        WriteShapeIntoDxf(simpleLine, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59604), false);
                    }
                    // The right side line is skipped for the last counted support. It mirrors the
                    // left side at the centre plus half of GetSupportWidth(support).
                    if (supportId < Supports.Count - 1)
                    {
                        Point leftPoint = new Point(TransformX(GetAxialPoint(support).X + GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled);
                        Point rightPoint = new Point(TransformX(GetAxialPoint(support).X + GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled + reinforcementDrawContext.LeaderOffsetTopRod);
                        Line simpleLine = new Line(leftPoint, rightPoint);
                        WriteShapeIntoDxf(simpleLine, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59616), false);
                    }

                    // The centre line of a pinned support starts at the top of the side lines and
                    // goes down to the negative of the same LeaderOffsetTopRod
                    // value. It is drawn with its own pen, not with color.
                    Line hatchingSingleLine = new Line();
                    SetStartPoint(hatchingSingleLine, new Point(TransformX(GetAxialPoint(support).X) + leftOffset, reinforcementDrawContext.BeamHeightScaled + reinforcementDrawContext.LeaderOffsetTopRod));
                    SetEndPoint(hatchingSingleLine, new Point(TransformX(GetAxialPoint(support).X) + leftOffset, -reinforcementDrawContext.LeaderOffsetTopRod));
                    // Pinned supports get no diagonal hatching, only this vertical centre line.
                    WriteShapeIntoDxf(hatchingSingleLine, axisPen, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59628), false);
                    // The counter advances only after the support's lines are written, so the next
                    // support no longer counts as the first.
                    supportId++;
                }
                else if (GetSupportType(support) == SupportType.Fixed)
                {
                    // A fixed support repeats the pinned layout and adds a diagonal hatch stroke
                    // below each side line it draws.
                    if (supportId > 0)
                    {
                        // The lower end is taken from support.LeftPoint.X, not from
                        // GetAxialPoint(support).X. The segment is therefore vertical only when the two X
                        // values agree.
                        Point leftPoint = new Point(TransformX(GetAxialPoint(support).X - GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled);
                        Point rightPoint = new Point(TransformX(support.LeftPoint.X - GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled + reinforcementDrawContext.LeaderOffsetTopRod);
                        Line simpleLine = new Line(leftPoint, rightPoint);
                        WriteShapeIntoDxf(simpleLine, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59642), false);

                        // This fixed-support hatching is diagonal. It runs from y = 0 at one X
                        // down to y = -LeaderOffsetTopRod at the X shifted by
                        // half of support.Width.
                        Line hatchingSingleLine = new Line(new Point(TransformX(support.LeftPoint.X - GetSupportWidth(support) / 2d) + leftOffset, 0d), new Point(TransformX(GetAxialPoint(support).X - support.Width / 2d) + leftOffset, 0d - reinforcementDrawContext.LeaderOffsetTopRod));
                        // The hatch uses the same black pen as the side line above it and is
                        // skipped together with it for the first counted support.
                        WriteShapeIntoDxf(hatchingSingleLine, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59654), false);
                    }
                    // As for pinned supports, the right side and its hatch are left out when
                    // supportId reaches Supports.Count - 1.
                    if (supportId < Supports.Count - 1)
                    {
                        Point leftPoint = new Point(TransformX(GetAxialPoint(support).X + GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled);
                        Point rightPoint = new Point(TransformX(GetAxialPoint(support).X + GetSupportWidth(support) / 2d) + leftOffset, reinforcementDrawContext.BeamHeightScaled + reinforcementDrawContext.LeaderOffsetTopRod);
                        Line simpleLine = new Line(leftPoint, rightPoint);
                        WriteShapeIntoDxf(simpleLine, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59666), false);

                        // leftPoint and rightPoint are reused for the right-hand hatch, which
                        // starts at y = 0 on the right side's X and ends LeaderOffsetTopRod below
                        // it.
                        leftPoint = new Point(TransformX(GetAxialPoint(support).X + GetSupportWidth(support) / 2d) + leftOffset, 0d);
                        // This X is converted with Units.ValueToCenti directly, whereas the other
                        // points go through TransformX.
                        rightPoint = new Point(BraveRex.Converters.Units.ValueToCenti(support.LeftPoint.X + support.Width / 2d) + leftOffset, 0d - reinforcementDrawContext.LeaderOffsetTopRod);
                        simpleLine = new Line(leftPoint, rightPoint);
                        WriteShapeIntoDxf(simpleLine, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59678), false);
                    }

                    // The centre line spans the same range as the pinned one. For example, with
                    // BeamHeightScaled 40 and LeaderOffsetTopRod 5 it runs from y = 45 down to y =
                    // -5.
                    Line simpleSingleHatchingLine = new Line();
                    SetStartPoint(simpleSingleHatchingLine, new Point(TransformX(GetAxialPoint(support).X) + leftOffset, reinforcementDrawContext.BeamHeightScaled + reinforcementDrawContext.LeaderOffsetTopRod));
                    // The end point is assigned through the EndPoint property here, while the
                    // start uses SetStartPoint; both give the same X.
                    simpleSingleHatchingLine.EndPoint = new Point(TransformX(GetAxialPoint(support).X) + leftOffset, -reinforcementDrawContext.LeaderOffsetTopRod);
                    WriteShapeIntoDxf(simpleSingleHatchingLine, axisPen, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59690), false);
                    // The counter is incremented inside each branch, so only pinned and fixed
                    // supports move it.
                    supportId++;
                }
            }
        }

        private void DrawEdgeLinesToDxf(DxfDocument document)
        {
            // The bottom and top edges are written only when this check returns true; otherwise
            // the method adds nothing to the document.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2616))
            {
                double height = reinforcementDrawContext.BeamHeightScaled;
                double width = reinforcementDrawContext.BeamLengthScaled;
                // The edges start at the X where yAxis begins, and no leftOffset is added, unlike
                // the support lines.
                double x = GetStartPoint(yAxis).X;
                double y = 0d;

                // The bottom edge lies at y = 0 and the top edge at BeamHeightScaled, both
                // spanning BeamLengthScaled from x. For example, x = 10 and length 500 give
                // segments from 10 to 510.
                var geometry = new Line(new Point(x, y), new Point(width + x, y));
                var topGeometry = new Line(new Point(x, height), new Point(width + x, height));
                // Both edges use a white brush at the shape's stroke thickness, not the black
                // brush used for supports.
                Pen color = new Pen(Brushes.White, GetStrokeThickness(this));

                WriteShapeIntoDxf(geometry, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59704), false);
                WriteShapeIntoDxf(topGeometry, color, document, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(59716), false);
            }
        }

        /// <summary>
        /// Every drawing in every part goes onto the single layerName, and an empty container
        /// writes nothing.
        /// </summary>
        private void AddContainerToDxf(ShapePartContainer<GeometryShapePart> container, DxfDocument document, String layerName,
            bool use8191 = false)
        {
            foreach (GeometryShapePart part in container)
            {
                foreach (GeometryDrawing drawing in part.Drawings)
                {
                    // Each drawing keeps its own Geometry and Pen, and use8191 is passed through
                    // unchanged for every drawing.
                    WriteShapeIntoDxf(drawing.Geometry, drawing.Pen, document, layerName, use8191);
                }
            }
        }
    }
}
