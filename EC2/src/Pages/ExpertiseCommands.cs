using System.Windows.Input;

namespace EC2.Commands
{
	/// <summary>
	/// The expertise geometry page's commands (ExpertiseGeometryPage.xaml binds them; the page's
	/// handlers carry them out).
	/// </summary>
	public static class ExpertiseCommands
	{
		/// <summary>
		/// Each command's first string is the text shown for it and the second is its name. All of
		/// them use this class as the owner type.
		/// </summary>
		public static readonly RoutedUICommand GeometryNewClassic = new RoutedUICommand("Add vertex", "GeometryNewClassic", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryDelete = new RoutedUICommand("Delete selected", "GeometryDelete", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryMoveDown = new RoutedUICommand("Move down", "GeometryMoveDown", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryMoveUp = new RoutedUICommand("Move up", "GeometryMoveUp", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryClear = new RoutedUICommand("Delete all", "GeometryClear", typeof(ExpertiseCommands));
		/// <summary>
		/// This command generates the rectangular section.
		/// </summary>
		public static readonly RoutedUICommand GeometryDisplay = new RoutedUICommand("Rectangle", "GeometryDisplay", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryLDesign = new RoutedUICommand("L shape", "GeometryLDesign", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryTDesign = new RoutedUICommand("T shape", "GeometryTDesign", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryHDesign = new RoutedUICommand("H shape", "GeometryHDesign", typeof(ExpertiseCommands));
		/// <summary>
		/// The page builds the trapezoid with the T-shape generator and the polygon with the
		/// ellipse generator.
		/// </summary>
		public static readonly RoutedUICommand GeometryTrapezeDesign = new RoutedUICommand("Trapeze", "GeometryTrapezeDesign", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryPolygonalDesign = new RoutedUICommand("Polygon", "GeometryPolygonalDesign", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand GeometryEllipseDesign = new RoutedUICommand("Ellipse", "GeometryEllipseDesign", typeof(ExpertiseCommands));
		public static readonly RoutedUICommand Geometry3PointsDesign = new RoutedUICommand("3 points", "Geometry3PointsDesign", typeof(ExpertiseCommands));
	}
}
