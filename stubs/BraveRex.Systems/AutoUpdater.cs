// Plain stand-in for the outside licence library's updater (BraveRex.Systems.AutoUpdater), called by the
// Updates menu (App.UpdatesMenuExecute). The update service is not rebuilt: it always refuses, so no
// update is offered, fetched or installed.
using System.Drawing;
using System.Windows.Forms;

namespace BraveRex.Systems
{
    public static class AutoUpdater
    {
        public static void Start(IWin32Window owner, string address, Icon icon)
        {
        }
    }
}
