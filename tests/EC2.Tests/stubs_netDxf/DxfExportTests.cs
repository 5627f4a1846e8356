using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;
using Xunit;

namespace EC2.Tests.NetDxf
{
    // The DXF export of the beam drawings ends in the netDxf replacement (stubs/netDxf): the
    // entities they add must come out as a DXF file that a reader can open.
    public class DxfExportTests
    {
        [Fact]
        public void DrawingIsWrittenAsDxfGroupCodes()
        {
            var layer = new Layer("Rod") { LineType = LineType.DashDot };
            var document = new DxfDocument();
            document.AddEntity(new Line(new Vector3f(0, 0, 0), new Vector3f(100, -50.5, 0)) { Layer = layer, Color = new AciColor(255, 0, 0) });
            var polyline = new Polyline { Layer = layer };
            polyline.Vertexes.Add(new PolylineVertex(0, 0));
            polyline.Vertexes.Add(new PolylineVertex(10, -5));
            document.AddEntity(polyline);
            document.AddEntity(new Text("L=250", new Vector3f(50, -20, 0), 6) { Alignment = TextAlignment.MiddleRight, Rotation = 90 });
            var block = new Block("stirrup");
            block.Entities.Add(new Circle(new Vector3f(5, 5, 0), 2.5));
            document.AddEntity(new Insert(block) { Layer = new Layer("Supports") });

            string dxf;
            using (var stream = new MemoryStream())
            {
                document.Save(stream, DxfVersion.AutoCad2000);
                dxf = Encoding.ASCII.GetString(stream.ToArray());
            }

            var lines = dxf.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            var pairs = new List<KeyValuePair<int, string>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
                pairs.Add(new KeyValuePair<int, string>(int.Parse(lines[i]), lines[i + 1]));
            var entities = pairs.SkipWhile(p => p.Value != "ENTITIES").ToList();

            Assert.Equal("EOF", pairs.Last().Value);
            Assert.Equal(new[] { "HEADER", "TABLES", "BLOCKS", "ENTITIES" },
                pairs.Where((p, i) => i > 0 && pairs[i - 1].Value == "SECTION").Select(p => p.Value).ToArray());
            Assert.Contains(new KeyValuePair<int, string>(6, "DASHDOT"), pairs.SkipWhile(p => p.Value != "LAYER").TakeWhile(p => p.Value != "ENDTAB"));
            Assert.Equal(new[] { "LINE", "POLYLINE", "VERTEX", "VERTEX", "SEQEND", "TEXT", "INSERT" },
                entities.Where(p => p.Key == 0).Select(p => p.Value).TakeWhile(v => v != "ENDSEC").ToArray());
            var line = entities.SkipWhile(p => p.Value != "LINE").Take(14).ToList();
            Assert.Contains(new KeyValuePair<int, string>(8, "Rod"), line);
            Assert.Contains(new KeyValuePair<int, string>(62, "1"), line);
            Assert.Contains(new KeyValuePair<int, string>(21, "-50.5"), line);
            var text = entities.SkipWhile(p => p.Value != "TEXT").TakeWhile(p => p.Value != "INSERT").ToList();
            Assert.Contains(new KeyValuePair<int, string>(1, "L=250"), text);
            Assert.Contains(new KeyValuePair<int, string>(50, "90.0"), text);
            Assert.Contains(new KeyValuePair<int, string>(72, "2"), text);
            Assert.Contains(new KeyValuePair<int, string>(73, "2"), text);
            Assert.Contains(new KeyValuePair<int, string>(11, "50.0"), text);
            var blockSection = pairs.SkipWhile(p => p.Value != "BLOCKS").TakeWhile(p => p.Value != "ENTITIES").ToList();
            Assert.Contains(new KeyValuePair<int, string>(0, "CIRCLE"), blockSection);
            Assert.Contains(new KeyValuePair<int, string>(40, "2.5"), blockSection);
            Assert.Contains(new KeyValuePair<int, string>(2, "stirrup"), entities);
        }
    }
}
