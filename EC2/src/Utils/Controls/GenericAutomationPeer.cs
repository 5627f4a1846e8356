using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace EC2.Utils.Controls
{
    /// <summary>
    /// Generic Automation peer
    /// </summary>
    public class GenericAutomationPeer : UIElementAutomationPeer
    {
        #region Constructors

        public GenericAutomationPeer(UIElement owner)
            : base(owner)
        {
        }

        #endregion

        #region OverrideMethods

        /// <summary>
        /// This method returns a List of AutomationPeers that represent all the child items of 
        /// this Owner instance
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> retVal = new List<AutomationPeer>();

            retVal.AddRange(GetChildrenPeersRecursive(Owner));

            return retVal;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks the visual tree depth first. Recursion stops at any child that has a peer, because
        /// that peer exposes its own children. Children without a peer are descended into, so their
        /// nested elements are still reached.
        /// </summary>
        private List<AutomationPeer> GetChildrenPeersRecursive(UIElement elem)
        {
            List<AutomationPeer> retVal = new List<AutomationPeer>();

            // Iterate over each of the direct children of the current panel.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(elem); i++)
            {
                // Get a handle to the current child item. I perform a check to make
                // sure the child item is in fact a UIElement. This cast should not 
                // fail.
                System.Windows.UIElement childElement = VisualTreeHelper.GetChild(elem, i) as UIElement;
                // Visuals that are not UIElements are skipped together with their whole subtree.
                if (childElement != null)
                {
                    // Create the custom AutomationPeer.
                    AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(childElement);
                    if (peer != null)
                    {
                        retVal.Add(peer);
                    } // Otherwise it means that the element does not have a peer
                    else
                    {
                        retVal.AddRange(GetChildrenPeersRecursive(childElement));
                    }
                }
            }

            return retVal;
        }

        #endregion
    }
}
