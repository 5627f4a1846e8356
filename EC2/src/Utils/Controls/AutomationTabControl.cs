using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace EC2.Utils.Controls
{
  /// <summary>
  ///   This TabControl can be logically identified by UI test automation frameworks.
  /// </summary>
  public class AutomationTabControl : TabControl
  {
    #region UI Automation

    /// <summary>
    ///   Returns the automation peer for the tab control.
    /// </summary>
    /// <returns>
    ///   The automation peer for the tab control.
    /// </returns>
    protected override AutomationPeer OnCreateAutomationPeer()
    {
      // Supplies a peer through which test automation frameworks can find and identify this tab
      // control.
      return new GenericAutomationPeer(this);
    }

    #endregion
  }
}
