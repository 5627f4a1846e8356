using System.Windows.Controls;

namespace BraveRex.SideMenu
{
    /// <summary>
    /// The line drawn above a side menu group or below an item; the group and item show or hide it
    /// through their SeparatorVisibility.
    /// </summary>
    public class SideMenuSeparator : Separator
    {
    }
}
