namespace EC2.Viewers.DiagrammaticView
{
    using BraveRex.OldControls;
    using EC2.Data;
    using BraveRex.OldControls.Primitives;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using BraveRex.Common;
    using netDxf;
    using netDxf.Entities;
    using netDxf.Tables;
    using System.Windows.Input;

    /// <summary>
    /// Visual expression of a cross section reinforcement.
    /// </summary>
    public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource
    {
    }
}
