/*
 * Converts a layer's WPF drawings and labels into netDxf entities. CreateFragmentFromLayer first
 * turns each label into a Text through LabelRotation. It then builds one Block per named
 * DrawingGroup, filled by CreateFragmentFromGeometryDrawing from lines, circles, line groups and
 * flattened paths, and inserts each block into the target document on the layer's name. Shapes and
 * texts are gathered in a scratch DxfDocument, and the target receives only the block inserts.
 * Every WPF Y coordinate is negated because WPF's Y axis points down while DXF's points up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BraveRex.OldControls;
using BraveRex.OldControls.Primitives;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Tables;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using EC2.Data;

namespace EC2.Viewers.DiagrammaticView
{
  public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource
  {
    /// <summary>
    /// Nothing is produced when the layer has no drawings. Labels and shapes are written into a
    /// local DxfDocument used as a staging area; only the Insert entities reach dxfDoc, so text and
    /// shapes appear in the output only through their blocks.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void CreateFragmentFromLayer(ScalableLayer layer, DxfDocument dxfDoc, string LayerName)
    {
      DxfDocument dxfSubDoc;

      if (layer.GeometryDrawings == null)
        return;

      dxfSubDoc = new DxfDocument();

      //Labels (must be created first)
      if (layer.Labels != null)

      foreach (IGrouping<string, LabelDescription> gp in layer.Labels)
        foreach (LabelDescription ld in gp)
        {
          // Labels must be in the staging document before the geometry loop, because that loop
          // pairs blocks with dxfSubDoc.Texts by index. The layer's LabelPadding is passed in as
          // the text height.
          LabelRotation(ld, dxfSubDoc, LayerName, layer.LabelPadding);
        }

      // Index of the next label text to attach to a block.
      int m = 0;
      foreach (KeyValuePair<string, DrawingGroup> PairOfgp in layer.GeometryDrawings)
      {
        string DrawingKey = PairOfgp.Key;
        // Drawings keyed "BE" are named "RF" in the block name, so layer "A" gives the block
        // "A-fragment (RF)".
        if (DrawingKey == "BE")
          DrawingKey = "RF";

        Block fragment = new Block(LayerName + "-fragment" + " (" + DrawingKey + ")");
        foreach (GeometryDrawing gdw in PairOfgp.Value.Children)
        {
          CreateFragmentFromGeometryDrawing(gdw, dxfSubDoc, LayerName, fragment);
        }

        // Only labels add Text entities, so this test gives the same answer for every pair. When
        // the text count equals the geometry count, the first block gets text 0, the second text
        // 1, and so on; otherwise no block gets a label.
        if (dxfSubDoc.Texts.Count == layer.Geometries.Count)
        {
          fragment.Entities.Add(dxfSubDoc.Texts[m]);
          m++;
        }

        Insert insRf = new Insert(fragment);
        insRf.Layer = new Layer(LayerName);  
        dxfDoc.AddEntity(insRf);
      }
    }

    /// <summary>
    /// Places one label as a DXF Text on dxfDoc. Its position comes from the label's path and
    /// alignment, offset by the shared LabelPadding: times 10 horizontally and times 5 vertically.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LabelRotation(LabelDescription label, DxfDocument dxfDoc, string LayerName, double textHeight)
    {
      double x, y, rotation;

      AlignmentX ax = label.AlignmentX;
      AlignmentY ay = label.AlignmentY;

      netDxf.TextAlignment TA = netDxf.TextAlignment.BaselineCenter;
      rotation = 0;

      Point Ps = label.Path.StartPoint;
      Point Pe = label.Path.EndPoint;
      // A path whose ends differ in Y is treated as vertical. The text is rotated 90 degrees and
      // anchored right and centre, overriding the label's own alignment. For a path from (10,0) to
      // (10,100) with padding 1, x = 10 - 10 = 0 and y = 50, so the text is written at (0, -50).
      if (Ps.Y - Pe.Y != 0)
      {
        ax = AlignmentX.Right;
        ay = AlignmentY.Center;
        rotation = 90;
      }

      switch (ax)
      {
        case AlignmentX.Center:
          x = (label.Path.StartPoint.X + label.Path.EndPoint.X) / 2;
          break;
        case AlignmentX.Left:
          Point P1 = label.Path.StartPoint;
          x = P1.X + PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.LabelPadding * 10;
          break;
        case AlignmentX.Right:
          Point Pr = label.Path.EndPoint;
          x = Pr.X - PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.LabelPadding * 10;
          break;
        // An unknown alignment falls back to 0 on that axis.
        default:
          x = 0;
          break;
      }

      switch (ay)
      {
        case AlignmentY.Bottom:
          Point p2 = label.Path.EndPoint;
          y = p2.Y - PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.LabelPadding * 5;
          break;

        case AlignmentY.Top:
          Point P11 = label.Path.StartPoint;
          y = P11.Y + PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.LabelPadding * 5;
          // Only top alignment changes the DXF anchor; every other case keeps BaselineCenter.
          TA = netDxf.TextAlignment.TopCenter;
          break;

        case AlignmentY.Center:
          Point p11 = label.Path.StartPoint;
          Point p21 = label.Path.EndPoint;
          y = (p11.Y + p21.Y) / 2;
          break;
        default:
          y = 0;
          break;
      }

      // Y is negated to go from WPF's downward axis to DXF's upward one.
      Text txt = new Text(label.Text, new Vector3f(x, -1 * y, 0), textHeight);
      txt.Rotation = rotation;
      txt.Alignment = TA;
      txt.Layer = new Layer(LayerName);
      dxfDoc.AddEntity(txt);
    }

    /// <summary>
    /// Converts one GeometryDrawing into DXF entities, added to dxfDoc and also to the block when
    /// one is given. Drawings without a pen or geometry are skipped. The pen brush must be a
    /// SolidColorBrush, since the cast throws otherwise; its RGB becomes the entity colour, and the
    /// pen thickness becomes the DXF thickness.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void CreateFragmentFromGeometryDrawing(GeometryDrawing drawing, DxfDocument dxfDoc, string LayerName, Block fragment = null)
    {
      if (drawing.Pen == null)
        return;

      Geometry geo = drawing.Geometry as Geometry;

      if (geo == null)
        return;

      Color color;
      color = ((SolidColorBrush)drawing.Pen.Brush).Color;
      Layer layer = new Layer(LayerName);
      if (geo is LineGeometry)
      {
        LineGeometry line = geo as LineGeometry;

        Point temp_pointF = line.StartPoint;
        Point temp_pointT = line.EndPoint;
        Line dxfLine = new Line(new Vector3f(temp_pointF.X, -1 * temp_pointF.Y, 0), new Vector3f(temp_pointT.X, -1 * temp_pointT.Y, 0));

        dxfLine.Layer = layer;
        dxfLine.Thickness = drawing.Pen.Thickness;
        dxfLine.Color = new AciColor(color.R, color.G, color.B);

        dxfDoc.AddEntity(dxfLine);
        if (fragment != null)
          fragment.Entities.Add(dxfLine);
      }
      else if (geo is EllipseGeometry)
      {
        EllipseGeometry ellipse = geo as EllipseGeometry;

        Point tempCenterP = ellipse.Center;
        // Only RadiusX is used, so an ellipse is written as a circle of that radius.
        Circle dxfCircle = new Circle(new Vector3f(tempCenterP.X, -1 * tempCenterP.Y, 0), ellipse.RadiusX);

        dxfCircle.Layer = layer;
        dxfCircle.Color = new AciColor(color.R, color.G, color.B);
        dxfCircle.Thickness = drawing.Pen.Thickness;

        dxfDoc.AddEntity(dxfCircle);
        if (fragment != null)
          fragment.Entities.Add(dxfCircle);
      }
      else if (geo is GeometryGroup)
      {
        GeometryGroup gGroup = (GeometryGroup)geo;

        // The foreach casts every child to LineGeometry, so the group must contain only lines.
        foreach (LineGeometry LG in gGroup.Children)
        {
          Line gGorupLine;
          Point p1 = LG.StartPoint, p2 = LG.EndPoint;
          Vector3f v1 = new Vector3f(p1.X, p1.Y * -1, 0), v2 = new Vector3f(p2.X, p2.Y * -1, 0);
          gGorupLine = new Line(v1, v2);
          gGorupLine.Layer = layer;
          gGorupLine.Color = new AciColor(color.R, color.G, color.B);
          gGorupLine.Thickness = drawing.Pen.Thickness;

          dxfDoc.AddEntity(gGorupLine);
          if (fragment != null)
            fragment.Entities.Add(gGorupLine);
        }//All the lines within a group share the same line weight and colour.
      }
      else if (geo is RectangleGeometry || geo is CombinedGeometry || geo is PathGeometry)
      {
        // Rectangles, combined shapes and paths are flattened into straight segments so they can
        // be written as polylines.
        PathGeometry pg = geo.GetFlattenedPathGeometry();

        foreach (PathFigure pf in pg.Figures)
        {
          Polyline polyline = new Polyline();
          polyline.Layer = layer;
          polyline.Color = new AciColor(color.R, color.G, color.B);
          polyline.Thickness = drawing.Pen.Thickness;

          // The figure's start point is the first vertex, and segment end points follow in order.
          polyline.Vertexes.Add(new PolylineVertex(pf.StartPoint.X, -1 * pf.StartPoint.Y));

          // Every segment of each figure is read, and each figure is written as its own polyline.
          foreach (PathSegment ps in pf.Segments)
          {
            // Segment types other than PolyLineSegment and LineSegment add no vertices.
            PolyLineSegment pgf = ps as PolyLineSegment;
            if (pgf != null)
            {
              foreach (Point P in pgf.Points)
              {
                polyline.Vertexes.Add(new PolylineVertex(P.X, -1 * P.Y));
              }
            }
            else if (ps is LineSegment)
            {
              Point P = ((LineSegment)ps).Point;
              polyline.Vertexes.Add(new PolylineVertex(P.X, -1 * P.Y));
            }
          }
          dxfDoc.AddEntity(polyline);
          if (fragment != null)
            fragment.Entities.Add(polyline);
        }
      }
    }
  }
}
