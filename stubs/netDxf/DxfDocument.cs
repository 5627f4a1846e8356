// Stand-in for netDxf (old 0.x API): the document and the value types its callers use. It
// writes the entities as an ASCII DXF file in the plain R12 layout (no object handles), which
// DXF readers open whatever version is asked for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;

namespace netDxf
{
    /// <summary>A point or vector in drawing units.</summary>
    public struct Vector3f
    {
        public Vector3f(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }

    /// <summary>Justification of a text about its insertion point.</summary>
    public enum TextAlignment
    {
        BaselineLeft,
        BaselineCenter,
        BaselineRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        TopLeft,
        TopCenter,
        TopRight,
    }

    /// <summary>An AutoCAD colour index; an RGB colour takes the nearest standard index.</summary>
    public class AciColor
    {
        private static readonly int[][] standard =
        {
            new[] { 1, 255, 0, 0 }, new[] { 2, 255, 255, 0 }, new[] { 3, 0, 255, 0 },
            new[] { 4, 0, 255, 255 }, new[] { 5, 0, 0, 255 }, new[] { 6, 255, 0, 255 },
            new[] { 7, 255, 255, 255 }, new[] { 7, 0, 0, 0 }, new[] { 8, 128, 128, 128 },
            new[] { 9, 192, 192, 192 },
        };

        public AciColor(short index)
        {
            Index = index;
        }

        public AciColor(byte r, byte g, byte b)
        {
            Index = (short)standard.OrderBy(c => Square(c[1] - r) + Square(c[2] - g) + Square(c[3] - b)).First()[0];
        }

        /// <summary>Index 7: black on a light background, white on a dark one.</summary>
        public static AciColor Default
        {
            get { return new AciColor(7); }
        }

        public short Index { get; private set; }

        private static int Square(int value)
        {
            return value * value;
        }
    }

    /// <summary>A drawing: entities, the layers and line types they use, and blocks.</summary>
    public class DxfDocument
    {
        private readonly List<EntityObject> entities = new List<EntityObject>();

        public DxfDocument()
        {
            Texts = new List<Text>();
        }

        /// <summary>Gets the texts added to the drawing, in the order they were added.</summary>
        public List<Text> Texts { get; private set; }

        public void AddEntity(EntityObject entity)
        {
            entities.Add(entity);
            if (entity is Text)
                Texts.Add((Text)entity);
        }

        /// <summary>Writes the drawing to the stream, which stays open.</summary>
        public void Save(Stream stream, DxfVersion version)
        {
            var writer = new DxfWriter();
            var blocks = entities.OfType<Insert>().Select(i => i.Block).Distinct().ToList();
            var all = entities.Concat(blocks.SelectMany(b => b.Entities)).ToList();
            var layers = all.Select(e => e.Layer).Concat(blocks.Select(b => b.Layer))
                .GroupBy(l => l.Name).Select(g => g.First()).ToList();

            writer.Section("HEADER");
            writer.Pair(9, "$ACADVER");
            writer.Pair(1, "AC1009");
            writer.Pair(0, "ENDSEC");

            writer.Section("TABLES");
            writer.Table("LTYPE", 2);
            writer.LineType(LineType.Continuous);
            writer.LineType(LineType.DashDot);
            writer.Pair(0, "ENDTAB");
            writer.Table("LAYER", layers.Count);
            foreach (var layer in layers)
            {
                writer.Pair(0, "LAYER");
                writer.Pair(2, layer.Name);
                writer.Pair(70, 0);
                writer.Pair(62, layer.Color.Index);
                writer.Pair(6, layer.LineType.Name);
            }
            writer.Pair(0, "ENDTAB");
            writer.Pair(0, "ENDSEC");

            writer.Section("BLOCKS");
            foreach (var block in blocks)
            {
                writer.Pair(0, "BLOCK");
                writer.Pair(8, block.Layer.Name);
                writer.Pair(2, block.Name);
                writer.Pair(70, 0);
                writer.Point(10, new Vector3f());
                writer.Pair(3, block.Name);
                foreach (var entity in block.Entities)
                    entity.Write(writer);
                writer.Pair(0, "ENDBLK");
                writer.Pair(8, block.Layer.Name);
            }
            writer.Pair(0, "ENDSEC");

            writer.Section("ENTITIES");
            foreach (var entity in entities)
                entity.Write(writer);
            writer.Pair(0, "ENDSEC");
            writer.Pair(0, "EOF");

            var bytes = Encoding.ASCII.GetBytes(writer.ToString());
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }

    /// <summary>Writes DXF group code and value pairs, one per line each.</summary>
    public class DxfWriter
    {
        private readonly StringBuilder text = new StringBuilder();

        public void Pair(int code, string value)
        {
            text.Append(code.ToString(CultureInfo.InvariantCulture)).Append("\r\n").Append(value).Append("\r\n");
        }

        public void Pair(int code, int value)
        {
            Pair(code, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Pair(int code, double value)
        {
            Pair(code, value.ToString("0.0##########", CultureInfo.InvariantCulture));
        }

        public void Point(int code, Vector3f point)
        {
            Pair(code, point.X);
            Pair(code + 10, point.Y);
            Pair(code + 20, point.Z);
        }

        internal void Section(string name)
        {
            Pair(0, "SECTION");
            Pair(2, name);
        }

        internal void Table(string name, int count)
        {
            Pair(0, "TABLE");
            Pair(2, name);
            Pair(70, count);
        }

        internal void LineType(LineType lineType)
        {
            Pair(0, "LTYPE");
            Pair(2, lineType.Name);
            Pair(70, 0);
            Pair(3, lineType.Description);
            Pair(72, 65);
            Pair(73, lineType.Segments.Length);
            Pair(40, lineType.Segments.Sum(s => Math.Abs(s)));
            foreach (var segment in lineType.Segments)
                Pair(49, segment);
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }
}

namespace netDxf.Header
{
    /// <summary>The AutoCAD version a drawing is saved for.</summary>
    public enum DxfVersion
    {
        AutoCad12,
        AutoCad2000,
    }
}
