// Stand-in for netDxf (old 0.x API): layers, line types and blocks.
using System.Collections.Generic;
using netDxf.Entities;

namespace netDxf.Tables
{
    public class LineType
    {
        private LineType(string name, string description, params double[] segments)
        {
            Name = name;
            Description = description;
            Segments = segments;
        }

        public static LineType ByLayer { get { return new LineType("BYLAYER", ""); } }

        public static LineType Continuous { get { return new LineType("CONTINUOUS", "Solid line"); } }

        /// <summary>Dash, gap, dot, gap: positive lengths are drawn, negative ones are gaps.</summary>
        public static LineType DashDot { get { return new LineType("DASHDOT", "Dash dot __ . __ .", 12.7, -6.35, 0, -6.35); } }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public double[] Segments { get; private set; }
    }

    public class Layer
    {
        public Layer(string name)
        {
            Name = name;
            Color = AciColor.Default;
            LineType = LineType.Continuous;
        }

        public static Layer Default { get { return new Layer("0"); } }

        public string Name { get; private set; }

        public AciColor Color { get; set; }

        public LineType LineType { get; set; }
    }
}

namespace netDxf.Blocks
{
    using netDxf.Tables;

    /// <summary>A named group of entities that Insert entities place in the drawing.</summary>
    public class Block
    {
        public Block(string name)
        {
            Name = name;
            Layer = Layer.Default;
            Entities = new List<EntityObject>();
        }

        public string Name { get; private set; }

        public Layer Layer { get; set; }

        public List<EntityObject> Entities { get; private set; }
    }
}
