/*
 * Matches mouse wheel input against an optional wheel direction and modifier keys, so a command
 * can be bound to wheel movement the way mouse button gestures are bound.
 */
using System.Windows.Input;

namespace BraveRex.OldControls.Input
{
    public class MouseWheelGesture : MouseGesture
    {
        private MouseWheelDirection mouseWheelDirection;

        public MouseWheelDirection MouseWheelDirection
        {
            get { return mouseWheelDirection; }
            set { mouseWheelDirection = value; }
        }

        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            bool result = default(bool);
            MouseWheelEventArgs mouseWheelEventArgs = default(MouseWheelEventArgs);

            mouseWheelEventArgs = inputEventArgs as MouseWheelEventArgs;

            if (mouseWheelEventArgs == null)
            {
                result = false;
            }
            else if (this.Modifiers != ModifierKeys.None && this.Modifiers != Keyboard.Modifiers)
            {
                result = false;
            }
            else if (this.MouseWheelDirection == default(MouseWheelDirection))
            {
                result = true;
            }
            else if (this.MouseWheelDirection == MouseWheelDirection.WheelDown)
            {
                // A zero Delta never matches a specific direction, since neither comparison holds.
                result = mouseWheelEventArgs.Delta < 0;
            }
            else if (this.MouseWheelDirection == MouseWheelDirection.WheelUp)
            {
                result = mouseWheelEventArgs.Delta > 0;
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
