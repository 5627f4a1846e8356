/*
 * Abstract base requiring each subclass to supply a read-only NavigationMethod string; it holds no
 * state.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraveRex.SideMenu
{
    public abstract class NavigationBaseData
    {
        public abstract string NavigationMethod { get; }

        protected NavigationBaseData()
        {

        }
    }
}
