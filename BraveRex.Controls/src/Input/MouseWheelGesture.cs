using System.Windows.Input;

namespace BraveRex.Controls.Input
{
  public class MouseWheelGesture : MouseGesture
  {
    #region Properties

    MouseWheelDirection _mouseWheelDirection;
    public MouseWheelDirection MouseWheelDirection
    {
      get { return _mouseWheelDirection; }
      set { _mouseWheelDirection = value; }
    }

    #endregion//Properties


    /// <summary>
    /// A gesture for one turn of the wheel, such as WheelUp bound to an increase command.
    /// </summary>
    public MouseWheelGesture(MouseWheelDirection direction)
      : base(MouseAction.WheelClick)
    {
      _mouseWheelDirection = direction;
    }

    #region Override
    /// <summary>
    /// Matches only wheel events, never clicks, and ignores the mouse action of the base gesture;
    /// its modifiers must be held when it sets any.
    /// </summary>
    public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
    {
      var args = inputEventArgs as MouseWheelEventArgs;
      if (args == null || (this.Modifiers != ModifierKeys.None && this.Modifiers != Keyboard.Modifiers))
        return false;
      // None matches a turn in either direction.
      if (this.MouseWheelDirection == MouseWheelDirection.None)
        return true;
      if (this.MouseWheelDirection == MouseWheelDirection.WheelDown)
      {
        // A zero delta matches neither WheelDown nor WheelUp.
        return (args.Delta < 0) ? true : false;
      }
      else if (this.MouseWheelDirection == MouseWheelDirection.WheelUp)
      {
        return (args.Delta > 0) ? true : false;
      }
      return false;
    }
    #endregion//Override
  }
}
