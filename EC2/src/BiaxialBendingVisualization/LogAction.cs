/*
 * Five action kinds: axis moves and rotations, balance, and two jumps.
 */
using BraveRex.Common;
using System.Windows.Controls;
using EC2.Data;
using System.Windows;

namespace EC2.BiaxialBendingVisualization
{
    public enum LogAction { MoveAxis, RotateAxis, Balanced, GotoLapko, GotoAxialForce };
}
