using System;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Text;
using System.Globalization;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using netDxf;
using netDxf.Tables;
using netDxf.Entities;

namespace EC2.Viewers.ReinforcementDrawViewer {
///<summary>
///Reinforcement graph shape generic class
///</summary>
public partial class ReinforcementDrawShape : DimensionableShape {
///<summary>
///Write a shape into DXF
///</summary>
///<param name="shape">Shape to write</param>
///<param name="pen">Pen for shape border</param>
///<param name="dxfDoc">DxfDocument object to write the shape to</param>
///<param name="layerName">Layer name</param>
///<param name="shapeIsText">Is shape Text</param>
private void WriteShapeIntoDxf(Geometry shape, Pen pen, DxfDocument dxfDoc, string layerName, bool shapeIsText = false) {
    // Shapes drawn without a pen have no outline and are skipped entirely.
    if (pen == null) { return; } 
    // Only a SolidColorBrush pen can be exported; any other brush type makes this cast throw
    // InvalidCastException.
    Color color = ((SolidColorBrush)pen.Brush).Color; 
    var layer = new Layer(layerName);

    if (shape is LineGeometry) {
        LineGeometry line = shape as LineGeometry;
        // WPF's Y axis points down and DXF's points up, so every Y is negated to keep the drawing
        // upright.
        var dxfShape = new Line(new Vector3f(line.StartPoint.X, -1 * line.StartPoint.Y, 0), new Vector3f(line.EndPoint.X, -1 * line.EndPoint.Y, 0));
        dxfShape.Layer = layer;
        dxfShape.Thickness = pen.Thickness;
        dxfShape.Color = new AciColor(color.R, color.G, color.B);
        if (shapeIsText) { layer.Color = AciColor.Default; }
        dxfDoc.AddEntity(dxfShape);
        return; }

    if (shape is EllipseGeometry) {
        EllipseGeometry ellipse = shape as EllipseGeometry;
        var center = ellipse.Center;
        // Only RadiusX is read, so an ellipse is written as a circle of that radius.
        var dxfShape = new Circle(new Vector3f(center.X, -1 * center.Y, 0), ellipse.RadiusX);
        dxfShape.Layer = layer;
        dxfShape.Color = new AciColor(color.R, color.G, color.B);
        dxfShape.Thickness = pen.Thickness;
        dxfDoc.AddEntity(dxfShape);
        return; }

    if (shape is GeometryGroup) {
        var gg = shape as GeometryGroup;
        foreach (var item in gg.Children)
            WriteShapeIntoDxf(item, pen, dxfDoc, layerName, false);
        return; }
    
    if ((shape is RectangleGeometry) || (shape is CombinedGeometry) || (shape is PathGeometry)) {
        // Every figure of the outline is appended to one polyline, so separate figures end up
        // joined in a single entity.
        var outlinedPath = shape.GetOutlinedPathGeometry().GetFlattenedPathGeometry();
        var dxfShape = new Polyline();
        dxfShape.Layer = layer;
        dxfShape.Color = new AciColor(color.R, color.G, color.B);
        dxfShape.Thickness = pen.Thickness;
        foreach (var item in outlinedPath.Figures) {
            dxfShape.Vertexes.Add(new PolylineVertex(item.StartPoint.X, -1 * item.StartPoint.Y));
            // Curves are flattened above, so every segment is read as a polyline or a line.
            foreach (var segment in item.Segments) {
                var polyline = segment as PolyLineSegment;
                if (polyline != null) {
                    foreach (var p in polyline.Points) { dxfShape.Vertexes.Add(new PolylineVertex(p.X, -1 * p.Y)); } }
                else if (segment is LineSegment) {
                    var p = ((LineSegment)segment).Point;
                    dxfShape.Vertexes.Add(new PolylineVertex(p.X, -1 * p.Y)); } } }
        dxfDoc.AddEntity(dxfShape); }
}

///<summary>
///Write labels into DXF
///</summary>
///<param name="labelsContainer">Labels container to extract labels from</param>
///<param name="dxfDoc">DxfDocument object to write the shape to</param>
///<param name="layerName">Layer name</param>
private void WriteLabelsIntoDxf(ShapePartContainer<ILabelShapePart> labelsContainer, DxfDocument dxfDoc, string layerName) {
        foreach (ILabelShapePart labelPart in labelsContainer)
            if (labelPart is LabelContainerShapePart) {
                var labelContainerShapePart = labelPart as LabelContainerShapePart;
                foreach (ILabelShapePart childLabelPart in labelContainerShapePart.Children)
                    WriteLabelIntoDxf(childLabelPart as LabelShapePart, dxfDoc, layerName, 6);
                continue; }
            else
                WriteLabelIntoDxf(labelPart as LabelShapePart, dxfDoc, layerName, 6);}

///<summary>
///Write labels into DXF
///</summary>
///<param name="labelsContainer">Labels container to extract labels from</param>
///<param name="dxfDoc">DxfDocument object to write the shape to</param>
///<param name="layerName">Layer name</param>
private void WriteLabelsIntoDxf(ShapePartContainer<LabelShapePart> labelsContainer, DxfDocument dxfDoc, string layerName) {
    foreach(LabelShapePart labelPart in labelsContainer)
        WriteLabelIntoDxf(labelPart, dxfDoc, layerName, 6);
}

///<summary>
///Write label into DXF
///</summary>
///<param name="labelPart">Label part to write into DXF</param>
///<param name="dxfDoc">DxfDocument object to write the shape to</param>
///<param name="layerName">Layer name</param>
///<param name="textHeight">Height of text in Draw</param>
private void WriteLabelIntoDxf(LabelShapePart labelPart, DxfDocument dxfDoc, string layerName, double textHeight) {
    if (labelPart == null) return;
    double x, y;
    string text;
    // The label is centred vertically on its anchor line. For example, StartPoint.Y 10, EndPoint.Y
    // 20 and textHeight 6 give y = 15 - 3 = 12, written as -12.
    y = (labelPart.StartPoint.Y + labelPart.EndPoint.Y) / 2 - textHeight / 2;
    BraveRex.Controls.Primitives.ShiftDirection dir = labelPart.ShiftDirection;
    // North labels move left by half their bounds width from the start point, South labels move
    // right from the end point, and all others sit at the midpoint.
    if (dir == ShiftDirection.North)
        x = labelPart.StartPoint.X - labelPart.Bounds.Width / 2;
    else if (dir == ShiftDirection.South)
        x = labelPart.EndPoint.X + labelPart.Bounds.Width / 2;
    else
        x = (labelPart.StartPoint.X + labelPart.EndPoint.X) / 2;
    // Text must be a non-null string; anything else makes RemoveAccents throw on Length.
    text = RemoveAccents(labelPart.Text);
    Text textEntity = new Text(text, new Vector3f(x, -1 * y, 0), textHeight);
    textEntity.Alignment = netDxf.TextAlignment.BottomCenter;
    textEntity.Layer = new Layer(layerName);
    dxfDoc.AddEntity(textEntity);}

///<summary>
///Checks whether the character is plain ASCII.
///</summary>
///<param name="c">Character.</param>
private bool IsAsciiChar(char c) {
    // 127 itself is excluded, so DEL is encoded like any non-ASCII character.
    return c < 127;}

///<summary>
///Removes the accents.
///</summary>
///<returns>The text with non-ASCII characters replaced by their codes.</returns>
///<param name="text">Text.</param>
private string RemoveAccents(string text) {
    int n = text.Length;
    char c;
    StringBuilder buf = new StringBuilder(n);
    for (int k = 0; k < n; k++) {
        c = text[k];
        // A replaced character becomes '#' followed by its decimal UTF-16 code, e.g. 'é' becomes
        // "#233". Surrogate pairs become two codes.
        if (IsAsciiChar(c)) buf.Append(c); else { buf.Append("#"); buf.Append(((int)c).ToString("")); } }
    return buf.ToString();}

///<summary>
///Writes the shape to a file.
///</summary>
///<param name="stream">Stream object.</param>
public void SaveToAdd(Stream stream) {
    StringBuilder sb = new StringBuilder(5000);
    // The parts are appended to the script in the order the screen draws them: beam, stirrup
    // zones, main rods, then sections.
    DrawBeam(sb);
    OnZoneList(sb);
    CreateGeometry(sb);
    OnBeamSections(sb);
    // Disposing the writer also closes the caller's stream. The text is written as UTF-8, the
    // StreamWriter default.
    using (StreamWriter writer = new StreamWriter(stream)) { writer.Write(sb.ToString()); }}

///<summary>
///Draws the beam top layer.
///</summary>
///<param name="webAndSupport">String to store beam top layer definition.</param>
private void DrawBeam(StringBuilder webAndSupport) {
    webAndSupport.Append("");
    webAndSupport.Append("");
    double width = BeamLength + 2;
    double height = 9;
    // Numbers use the invariant culture so the script always has '.' as the decimal separator,
    // whatever the user's locale.
    webAndSupport.AppendFormat("", (-height + 1).ToString(CultureInfo.InvariantCulture), width.ToString(CultureInfo.InvariantCulture), height.ToString(CultureInfo.InvariantCulture));
    webAndSupport.Append("layer\nset beam0\ncolor 70 70 70\n");
    DrawLine(0, 0, BeamLength, 0, webAndSupport);
    DrawLine(0, -BeamHeight, BeamLength, -BeamHeight, webAndSupport);
    double supportBottom = -(BeamHeight + LeaderOffsetTopRod);
    // Each support is drawn as a triangle: a vertical edge from the beam bottom down to
    // supportBottom, a horizontal edge from there to the beam's near end, closed back up.
    CreateTriangle(SupportLeft, -BeamHeight, SupportLeft, supportBottom, 0, supportBottom, webAndSupport);
    CreateTriangle(BeamLength - SupportRight, -BeamHeight, BeamLength - SupportRight, supportBottom, BeamLength, supportBottom, webAndSupport);
    // The dimension line sits 0.05 above the depth given by the summed offsets.
    double slabBottom = -(BeamHeight + LeaderOffsetTopRod + LeaderOffsetBottomRod - 0.05);
    // The dimension label is BeamLength formatted in the current culture, unlike the coordinates.
    CreateLineWithAnnotation(0, slabBottom, BeamLength, slabBottom, BeamLength.ToString(), webAndSupport);}

///<summary>
///Draws a line.
///</summary>
///<param name="x1">Start X.</param>
///<param name="y1">Start Y.</param>
///<param name="x2">End X.</param>
///<param name="y2">End Y.</param>
///<param name="webAndSupport">String to store the line definition.</param>
private void DrawLine(double x1, double y1, double x2, double y2, StringBuilder webAndSupport) {
    webAndSupport.Append("");
    webAndSupport.AppendFormat("", x1.ToString(CultureInfo.InvariantCulture), y1.ToString(CultureInfo.InvariantCulture));
    webAndSupport.AppendFormat("", x2.ToString(CultureInfo.InvariantCulture), y2.ToString(CultureInfo.InvariantCulture));
    webAndSupport.Append("");}

}}
