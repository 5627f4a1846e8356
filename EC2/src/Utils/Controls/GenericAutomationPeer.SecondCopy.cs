using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;

namespace EC2.Utils.Controls
{
    /// <summary>
    /// Authomation peer
    /// </summary>
    public class GenericAutomationPeer : UIElementAutomationPeer
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="owner">Control</param>
        public GenericAutomationPeer(UIElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Vrací peery všech childrenů
        /// </summary>
        /// <returns>Vrací peery všech childrenů</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var result = new List<AutomationPeer>();
            // Only this walk fills the list; the base walks the same tree and would add each peer twice.
            result.AddRange(GetChildrenFromVisual(Owner));
            return result;
        }

        /// <summary>
        /// Vrací peery všech childrenů
        /// </summary>
        /// <param name="parent">parent</param>
        /// <returns>Peery všech childrenů</returns>
        private List<AutomationPeer> GetChildrenFromVisual(UIElement parent)
        {
            var result = new List<AutomationPeer>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                // Children that are not UIElements are dropped together with their subtrees.
                var child = VisualTreeHelper.GetChild(parent, i) as UIElement;
                if (child != null)
                {
                    // An element with its own peer stands for its whole subtree. An element
                    // without one is passed over and its children are searched instead, so nested
                    // controls still show up.
                    var childPeer = CreatePeerForElement(child);
                    if (childPeer != null)
                    {
                        result.Add(childPeer);
                    }
                    else
                    {
                        result.AddRange(GetChildrenFromVisual(child));
                    }
                }
            }

            return result;
        }
    }
}
