// Stand-in for HelixToolkit.Wpf's visual elements (a 3-D renderer, not rebuilt): each holds the
// values EC2's Column3DViwer sets; no mesh is generated.
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// Here Fill and Visible affect no drawing; HelixToolkit sets the material and shows or hides
    /// the model.
    /// </summary>
    public abstract class MeshElement3D : ModelVisual3D
    {
        public Brush Fill { get; set; }

        public bool Visible { get; set; } = true;
    }

    public class ArrowVisual3D : MeshElement3D
    {
        public double Diameter { get; set; }

        public Point3D Point1 { get; set; }

        public Point3D Point2 { get; set; }
    }

    public class BoxVisual3D : MeshElement3D
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public double Length { get; set; }
    }

    public class TubeVisual3D : MeshElement3D
    {
        public double Diameter { get; set; }

        public bool IsPathClosed { get; set; }

        public Point3DCollection Path { get; set; }
    }

    public class PieSliceVisual3D : MeshElement3D
    {
        public Point3D Center { get; set; }

        public double InnerRadius { get; set; }

        public double OuterRadius { get; set; }

        public double StartAngle { get; set; }

        public double EndAngle { get; set; }
    }

    public class QuadVisual3D : MeshElement3D
    {
        public Point3D Point1 { get; set; }

        public Point3D Point2 { get; set; }

        public Point3D Point3 { get; set; }

        public Point3D Point4 { get; set; }
    }

    public class LinesVisual3D : ModelVisual3D
    {
        public Color Color { get; set; }

        public Point3DCollection Points { get; } = new Point3DCollection();
    }

    public class BillboardTextVisual3D : ModelVisual3D
    {
        public string Text { get; set; }

        public Point3D Position { get; set; }

        public Brush Foreground { get; set; }
    }
}
