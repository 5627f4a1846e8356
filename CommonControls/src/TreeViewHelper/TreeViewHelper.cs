/*
 * Expands or selects items in a WPF TreeView by walking item containers down from the tree. Both
 * walks ask each ItemsControl's ItemContainerGenerator for the TreeViewItem of each child item.
 * When a child's own containers are not generated yet, the walk under that child is put off: a
 * one-shot StatusChanged handler resumes it once generation finishes. Work under such branches
 * therefore finishes after the public method has returned.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CommonControls.TreeViewHelper
{
    /// <summary>
    /// Extension methods to simplify common TreeView operations
    /// </summary>
    public static class TreeViewHelper
    {
        public static void ExpandAll(this TreeView treeView)
        {
            ExpandSubContainers(treeView);
        }

        private static void ExpandSubContainers(ItemsControl parentItemsControl)
        {
            foreach (object childItemObject in parentItemsControl.Items)
            {
                // ContainerFromItem gives null for an item that has no generated container, so
                // such children are skipped and not expanded.
                TreeViewItem childContainer = parentItemsControl.ItemContainerGenerator.ContainerFromItem(childItemObject) as TreeViewItem;

                if (childContainer != null && childContainer.Items.Count > 0)
                {
                    // The child is expanded before its generator status is read, so the check
                    // below sees the state after expanding.
                    childContainer.IsExpanded = true;

                    // Since the tree is virtualized, the children might not be generated yet.
                    if (childContainer.ItemContainerGenerator.Status
                        == GeneratorStatus.ContainersGenerated)
                    {
                        // If they are, descend into them right away
                        ExpandSubContainers(childContainer);
                    }
                    else
                    {
                        // The handler is first set to null so the lambda can refer to itself and
                        // unsubscribe.
                        EventHandler handler = null;
                        handler = (o, e) =>
                                {
                                    if (childContainer.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                                    {
                                        ExpandSubContainers(childContainer);
                                        // Unsubscribing only after a generated status lets the
                                        // handler ignore in-between statuses and run the walk
                                        // once.
                                        childContainer.ItemContainerGenerator.StatusChanged -= handler;
                                    }
                                };

                        childContainer.ItemContainerGenerator.StatusChanged += handler;
                    }
                }
            }
        }

        /// <summary>
        /// Whether the item was found is dropped, and the search under branches that are not yet
        /// generated ends later.
        /// </summary>
        public static void SelectItem(this TreeView treeView, object item)
        {
            SelectItemInternal(treeView, item);
        }

        /// <summary>
        /// Select the passed in item. If item is not currently displayed
        /// its parents will be expanded till it is displayed.
        /// </summary>
        private static bool SelectItemInternal(ItemsControl parentItemsControl, object itemToSelect)
        {
            // This first pass checks only direct children, using reference equality, so a match at
            // this level is taken before any branch is expanded.
            foreach (object childItemObject in parentItemsControl.Items)
            {
                if (childItemObject == itemToSelect)
                {
                    TreeViewItem itemToSelectContainer = parentItemsControl.ItemContainerGenerator.ContainerFromItem(itemToSelect) as TreeViewItem;
                    if (itemToSelectContainer != null)
                    {
                        itemToSelectContainer.IsSelected = true;
                        itemToSelectContainer.BringIntoView();
                        itemToSelectContainer.Focus();
                        return true;
                    }
                }
            }

            foreach (object childItemObject in parentItemsControl.Items)
            {
                TreeViewItem childContainer = parentItemsControl.ItemContainerGenerator.ContainerFromItem(childItemObject) as TreeViewItem;
                if (childContainer != null && childContainer.Items.Count > 0)
                {
                    // The old state is kept so that a branch opened only for the search can be put
                    // back if the item is not under it.
                    var isExpanded = childContainer.IsExpanded;

                    childContainer.IsExpanded = true;

                    if (childContainer.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                    {
                        if (SelectItemInternal(childContainer, itemToSelect))
                        {
                            return true;
                        }

                        // For example, a collapsed branch without the item is collapsed again,
                        // while one that was already open stays open.
                        childContainer.IsExpanded = isExpanded;
                    }
                    else
                    {
                        EventHandler handler = null;
                        handler = (o, f) =>
                                {
                                    if (childContainer.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                                    {
                                        if (!SelectItemInternal(childContainer, itemToSelect))
                                        {
                                            // On a miss the delayed search collapses the branch.
                                            // Its result cannot reach the caller, because the
                                            // outer loop has already gone on to the next siblings.
                                            childContainer.IsExpanded = false;
                                        }

                                        childContainer.ItemContainerGenerator.StatusChanged -= handler;
                                    }
                                };

                        childContainer.ItemContainerGenerator.StatusChanged += handler;
                    }
                }
            }
            // False means no match was found in any containers reached now; a delayed handler may
            // still select the item later.
            return false;
        }
    }
}
