using BraveRex.Reporting;
using EC2.Data;
using EC2.Data.Core;
using EC2.Viewers.DiagrammaticView;
using EC2RC.Helper;
using System.Windows;

namespace EC2.CalculationNote
{
	public static partial class Generator
	{
		/// <summary>
		/// The section picture of the note: the element's outline with the given rods, 300 by 300 at 96 dpi.
		/// </summary>
		static partial void AddSectionImage(StringReplacer replacer, string key, BitmapGenerator bitmapGenerator, RodsData rods, ShapeSettings shapeSettings, ElementData element, CalculationGroup calcGroup)
		{
			ShapeDiagrammaticView shapeDiagrammaticView = new ShapeDiagrammaticView();
			shapeDiagrammaticView.Width = 206.0;
			shapeDiagrammaticView.Height = 174.0;
			// A page's view is initialised by its parent, which loads its theme template (Themes/Generic.xaml),
			// and is laid out before it is loaded, when it builds its layers from that template and fits its
			// zoom to its size. This one has no parent, so it is initialised, laid out at its own size and
			// prepared the same way here, before its data is set.
			shapeDiagrammaticView.BeginInit();
			shapeDiagrammaticView.EndInit();
			shapeDiagrammaticView.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			shapeDiagrammaticView.Arrange(new Rect(shapeDiagrammaticView.DesiredSize));
			shapeDiagrammaticView.ApplyTemplate();
			shapeDiagrammaticView.SetLoaded();
			// Only the drawer for the element's own geometry is registered. A geometry type
			// not listed here gets no drawer at all.
			switch (element.ShapeData.SectionType)
			{
				case SectionType.Rectangular:
					shapeDiagrammaticView.Drawers.Add(SectionType.Rectangular, new RectangleDrawer());
					break;
				case SectionType.LShape:
					shapeDiagrammaticView.Drawers.Add(SectionType.LShape, new LShapeDrawer());
					break;
				case SectionType.TShape:
					shapeDiagrammaticView.Drawers.Add(SectionType.TShape, new TShapeDrawer());
					break;
				case SectionType.HShape:
					shapeDiagrammaticView.Drawers.Add(SectionType.HShape, new HShapeDrawer());
					break;
				case SectionType.Circular:
					shapeDiagrammaticView.Drawers.Add(SectionType.Circular, new CircularDrawer());
					break;
				case SectionType.Polygonal:
					shapeDiagrammaticView.Drawers.Add(SectionType.Polygonal, new PolygonalDrawer());
					break;
			}
			// The section goes last: setting it draws the view with its drawer, rods and group.
			shapeDiagrammaticView.Rods = rods;
			shapeDiagrammaticView.StirrupsThickness = element.StirrupsThickness.SelectedClone.Value;
			shapeDiagrammaticView.CalcGroup = calcGroup;
			shapeDiagrammaticView.Section = shapeSettings;
			// Section pictures are rendered at 300 by 300 at 96 dpi, so one WPF unit
			// becomes one pixel.
			byte[] sectionImage = bitmapGenerator.GenerateBitmap(shapeDiagrammaticView, 300.0, 300.0, 96.0, 96.0, false);
			replacer.AddReplacementImage(key, ImageStore.PutImage(sectionImage));
		}
	}
}
