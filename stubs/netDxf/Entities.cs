// Stand-in for netDxf (old 0.x API): the drawing entities its callers create, each writing itself
// as DXF group codes.
using System.Collections.Generic;
using netDxf.Blocks;
using netDxf.Tables;

namespace netDxf.Entities
{
    /// <summary>What every entity has: layer, colour, line type and thickness.</summary>
    public abstract class EntityObject
    {
        protected EntityObject()
        {
            Layer = Layer.Default;
            Color = new AciColor(256);
            LineType = LineType.ByLayer;
        }

        public Layer Layer { get; set; }

        public AciColor Color { get; set; }

        public LineType LineType { get; set; }

        public double Thickness { get; set; }

        internal void Write(DxfWriter writer)
        {
            writer.Pair(0, DxfName);
            writer.Pair(8, Layer.Name);
            writer.Pair(6, LineType.Name);
            writer.Pair(62, Color.Index);
            if (Thickness != 0)
                writer.Pair(39, Thickness);
            WriteData(writer);
        }

        protected abstract string DxfName { get; }

        protected abstract void WriteData(DxfWriter writer);
    }

    public class Line : EntityObject
    {
        public Line(Vector3f startPoint, Vector3f endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Vector3f StartPoint { get; set; }

        public Vector3f EndPoint { get; set; }

        protected override string DxfName { get { return "LINE"; } }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Point(10, StartPoint);
            writer.Point(11, EndPoint);
        }
    }

    public class Circle : EntityObject
    {
        public Circle(Vector3f center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public Vector3f Center { get; set; }

        public double Radius { get; set; }

        protected override string DxfName { get { return "CIRCLE"; } }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Point(10, Center);
            writer.Pair(40, Radius);
        }
    }

    public class Point : EntityObject
    {
        public Point(Vector3f location)
        {
            Location = location;
        }

        public Vector3f Location { get; set; }

        protected override string DxfName { get { return "POINT"; } }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Point(10, Location);
        }
    }

    public class PolylineVertex
    {
        public PolylineVertex(double x, double y)
        {
            Location = new Vector3f(x, y, 0);
        }

        public Vector3f Location { get; set; }
    }

    /// <summary>A 2-D polyline through its vertexes, closed back to the first one if asked.</summary>
    public class Polyline : EntityObject
    {
        public Polyline()
        {
            Vertexes = new List<PolylineVertex>();
        }

        public List<PolylineVertex> Vertexes { get; private set; }

        public bool IsClosed { get; set; }

        protected override string DxfName { get { return "POLYLINE"; } }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Pair(66, 1);
            writer.Point(10, new Vector3f());
            writer.Pair(70, IsClosed ? 1 : 0);
            foreach (var vertex in Vertexes)
            {
                writer.Pair(0, "VERTEX");
                writer.Pair(8, Layer.Name);
                writer.Point(10, vertex.Location);
            }
            writer.Pair(0, "SEQEND");
            writer.Pair(8, Layer.Name);
        }
    }

    /// <summary>A single line of text; height in drawing units, rotation in degrees.</summary>
    public class Text : EntityObject
    {
        public Text(string value, Vector3f basePoint, double height)
        {
            Value = value;
            BasePoint = basePoint;
            Height = height;
            Alignment = TextAlignment.BaselineLeft;
        }

        public string Value { get; set; }

        public Vector3f BasePoint { get; set; }

        public double Height { get; set; }

        public double Rotation { get; set; }

        public TextAlignment Alignment { get; set; }

        protected override string DxfName { get { return "TEXT"; } }

        protected override void WriteData(DxfWriter writer)
        {
            // Justification: 72 is left, centre or right; 73 is baseline, bottom, middle or top.
            // Any but baseline-left places the text by its second point, here the same point.
            var index = (int)Alignment;
            writer.Point(10, BasePoint);
            writer.Pair(40, Height);
            writer.Pair(1, Value);
            writer.Pair(50, Rotation);
            writer.Pair(72, index % 3);
            if (index != 0)
                writer.Point(11, BasePoint);
            writer.Pair(73, index / 3);
        }
    }

    /// <summary>A reference to a block, drawn at the origin.</summary>
    public class Insert : EntityObject
    {
        public Insert(Block block)
        {
            Block = block;
        }

        public Block Block { get; private set; }

        public Vector3f InsertionPoint { get; set; }

        protected override string DxfName { get { return "INSERT"; } }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Pair(2, Block.Name);
            writer.Point(10, InsertionPoint);
        }
    }
}
