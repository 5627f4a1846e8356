using RS.XClipper;
using RS.Controls.ViewerDV2;
using RS.GdiClipper;
using BraveRex.Diagnostics;
using BraveRex.Common;
using RS.Controls.ViewerDV2.Interfaces;
using System.Windows.Controls;
using HelixToolkit.Wpf;
using EC2.Data;
using RS.Controls.ViewerDV2.Interactions;
using System.Windows;

namespace EC2.BiaxialBendingVisualization
{
    /// <summary>
    /// Members take the values 0 to 4 in declared order. Inserting a member shifts every later
    /// value.
    /// </summary>
    public enum LogAction { MoveAxis, RotateAxis, Balanced, GotoLapko, GotoAxialForce };
}
