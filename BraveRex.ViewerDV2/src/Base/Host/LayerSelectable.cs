/*
 * Implements the selection tool for a viewer layer. On mouse down it hit-tests the item under the
 * cursor and selects, toggles or clears the selection depending on Ctrl, then either starts
 * dragging the selected items or starts a rubber-band rectangle. Mouse moves translate movable
 * selected items by the snapped mouse offset, or update the hover highlight and the rectangle. On
 * mouse up it hit-tests the rectangle geometry to add items to the selection. All selection
 * changes go through ChangeItemSelection, PreprocessSelection and UpdateSelectedItemsCollection,
 * which keep each item's IsSelected flag, the shared selectedItems set and the rendering in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.LayersItems;
using BraveRex.ViewerDV2.Properties;

namespace BraveRex.ViewerDV2.Base.Host
{
    /// <summary>
    /// Base layer that adds click, drag, hover and rectangle selection of LayerItem children on top
    /// of the interactive layer's tool callbacks.
    /// </summary>
    public abstract class LayerSelectable : LayerInteractive
    {
        #region DependencyProperties

        /// <summary>
        /// Registered in the static constructor with a default of true; gates dragging of selected
        /// items in SelectionToolMouseMove.
        /// </summary>
        public static readonly DependencyProperty CanMoveItemProperty;
        /// <summary>
        /// Default true; when false, mouse down performs no hit-test selection, but existing
        /// selections can still be dragged.
        /// </summary>
        public static readonly DependencyProperty CanSelectItemProperty;
        /// <summary>
        /// Default true; when false, mouse moves leave hoveredItemDV and the cursor untouched.
        /// </summary>
        public static readonly DependencyProperty CanHoverItemProperty;

        /// <summary>
        /// Gets direct access to SelectionDV object.
        /// </summary>
        protected LayersItems.SelectionDV selectionDV;

        /// <summary>
        /// The constructor hands this same set to selectionDV.SelectedItems, so the selection
        /// renderer works from the set this class edits.
        /// </summary>
        protected HashSet<BraveRex.ViewerDV2.Base.Item.LayerItem> selectedItems;

        /// <summary>
        /// Holds only items that implement IHoverable, or null when nothing is hovered; the hover
        /// code casts it back to IHoverable.
        /// </summary>
        protected Base.Item.LayerItem hoveredItemDV;

        /// <summary>
        /// Set to true at the start of each selection-tool handler and back to false at its normal
        /// end.
        /// </summary>
        protected bool ignorePropertyChanged;

        /// <summary>
        /// Snapped model point of the last mouse down; the drag offset is the current snapped point
        /// minus this one.
        /// </summary>
        protected Point selectionToolSnapedMouseDownPositionInModel;

        /// <summary>
        /// In the sender's element coordinates, not model coordinates, because mouse up builds its
        /// hit-test rectangle from GetPosition values.
        /// </summary>
        protected Point selectionToolMouseDownPosition;
        /// <summary>
        /// True from a mouse down that leaves at least one item selected until mouse up or mouse
        /// leave.
        /// </summary>
        protected bool selectionToolIsDraging;

        /// <summary>
        /// Reentrancy guard for PreprocessSelection, so a selection change made while another is in
        /// progress is ignored.
        /// </summary>
        private bool isPreprocessingSelection;

        public bool CanMoveItem
        {
            get { return (bool)GetValue(CanMoveItemProperty); }
            set { SetValue(CanMoveItemProperty, value); }
        }

        public bool CanSelectItem
        {
            get
            {
                return (bool)GetValue(CanSelectItemProperty);
            }
            set
            {
                SetValue(CanSelectItemProperty, value);
            }
        }

        public bool CanHoverItem
        {
            get
            {
                return (bool)GetValue(CanHoverItemProperty);
            }
            set
            {
                SetValue(CanHoverItemProperty, value);
            }
        }


        #endregion

        protected LayerSelectable()
        {
            // Created before selectionDV so the set can be shared with it on the next lines.
            selectedItems = new HashSet<LayerItem>();
            selectionDV = new SelectionDV();
            selectionDV.SelectedItems = selectedItems;
        }

        #region Methods

        #region Selection tool

        /// <summary>
        /// Chooses between starting a drag and starting a rectangle, based on whether anything is
        /// selected once the click has been processed.
        /// </summary>
        protected override void SelectionToolMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e, System.Windows.Point mousePositionInModel, Point snapedMousePositionInModel)
        {
            ignorePropertyChanged = true;

            // A middle or right button press is left to other handling and changes neither the
            // selection nor the drag state.
            if (e.MiddleButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
                return;

            selectionToolMouseDownPosition = e.GetPosition(sender as UIElement);
            selectionToolSnapedMouseDownPositionInModel = snapedMousePositionInModel;

            if (CanSelectItem)
            {
                // Select the item under mouse cursor
                VisualTreeHelper.HitTest(this, null,
                    new HitTestResultCallback(delegate(HitTestResult ee)
                    {
                        // WPF calls this for each visual under the point, topmost first; non-items
                        // and items hidden from the mouse are skipped, so the first visible
                        // LayerItem decides the outcome.
                        Base.Item.LayerItem item = ee.VisualHit as Base.Item.LayerItem;

                        if (item == null || item.IsVisibleForMouse == false)
                            return HitTestResultBehavior.Continue;

                        // Without CTRL key a click on an unselected item cancels the current selection
                        if (Keyboard.IsKeyDown(Key.LeftCtrl) == false && Keyboard.IsKeyDown(Key.RightCtrl) == false
                            && selectedItems.Contains(item) == false)
                        {
                            // Copied to an array because PreprocessSelection removes items from
                            // selectedItems, and a HashSet cannot be modified while it is being
                            // enumerated.
                            LayerItem[] selectedItemsArray = selectedItems.ToArray();

                            for (int index = 0; index < selectedItemsArray.Length; index++)
                                this.PreprocessSelection(selectedItemsArray[index], false);

                            // Cancel all selection
                            selectedItems.Clear();
                        }

                        // An unselected item becomes selected, and an already selected item is
                        // deselected only with Ctrl; a selected item clicked without Ctrl stays
                        // selected so that the whole group can be dragged.
                        if (item is ISelectable)
                        {
                            if (selectedItems.Contains(item) == false)
                            {
                                this.ChangeItemSelection(item, true);
                            }
                            else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                            {
                                this.ChangeItemSelection(item, false);
                            }
                        }

                        // Stops after the first visible item, so overlapping items below it are
                        // never selected by a single click.
                        return HitTestResultBehavior.Stop;
                    }),
                    new PointHitTestParameters(e.GetPosition(sender as UIElement)));

                // Inform about changes made to collection of selected items
                OnSelectionChanged();
            }

            // A click on empty space does not clear an existing selection, so that selection is
            // dragged; the rectangle starts only when nothing is selected.
            if (selectedItems.Count > 0)
            {
                selectionToolIsDraging = true;

                // Begin translate of selected items
                foreach (LayerItem item in selectedItems)
                {
                    IMovable moveItem = item as IMovable;

                    if (moveItem != null)
                    {
                        // Records each item's position at the start of the drag;
                        // SelectionToolMouseMove adds the total mouse offset to it rather than
                        // accumulating per-move deltas.
                        moveItem.StartTranslate = new Vector(moveItem.X, moveItem.Y);
                    }
                }
            }
            else
            {
                // Start and end begin at the same model point, giving a zero-size rectangle until
                // the first mouse move.
                selectionDV.ShowRectangularSelection = true;
                selectionDV.RectangularSelectionStart = mousePositionInModel;
                selectionDV.RectangularSelectionEnd = mousePositionInModel;
            }

            ignorePropertyChanged = false;
        }

        protected override void SelectionToolMouseMove(object sender, System.Windows.Input.MouseEventArgs e, System.Windows.Point mousePositionInModel, Point snapedMousePositionInModel)
        {
            ignorePropertyChanged = true;

            // Set on every move, before the button check, so the tip shows even while hovering.
            Viewer.InfoText = Properties.Resources.SelectionToolTip;

            if (e.MiddleButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
                return;

            // Is allowed to move selected items (end-user does not have to implement this functionality)
            if (selectionToolIsDraging && CanMoveItem)
            {
                // Dragging needs both the drag state from mouse down and CanMoveItem; otherwise
                // the move falls through to hover and rectangle handling.
                Cursor = Cursors.SizeAll;

                // Move selected items placed in the main layer
                foreach (LayerItem item in selectedItems)
                {
                    IMovable moveItem = item as IMovable;

                    if (moveItem != null)
                    {
                        // Example: StartTranslate (10,20), snapped down point (5,5) and current
                        // snapped point (8,9) give an offset of (3,4), so the item moves to
                        // (13,24); using snapped points keeps items on the snap grid.
                        Vector currentItemStartTranslation = moveItem.StartTranslate +
                        (snapedMousePositionInModel - selectionToolSnapedMouseDownPositionInModel);

                        moveItem.X = currentItemStartTranslation.X;
                        moveItem.Y = currentItemStartTranslation.Y;

                        // Update rendering
                        item.Render();

                        // Move selected items also in above layers
                        foreach (LayerItem aboveItem in item.LinkedItems)
                        {
                            // Linked items are only re-rendered, not translated here, so they must
                            // draw their position from the moved item.
                            aboveItem.Render();
                        }
                    }
                }

                // Render all selection boxes
                selectionDV.Render();
            }
            else
            {
                // Hover is only tracked while no drag is active.
                if (CanHoverItem)
                {
                    // Process the hoverable item under mouse cursor
                    bool itemFound = false;
                    VisualTreeHelper.HitTest(this, null,
                        new HitTestResultCallback(delegate(HitTestResult ee)
                        {
                            Base.Item.LayerItem item = ee.VisualHit as Base.Item.LayerItem;

                            if (item == null || item.IsVisibleForMouse == false)
                                return HitTestResultBehavior.Continue;

                            itemFound = true;

                            // The same item as before needs no re-render, but itemFound is already
                            // set so it is not cleared below.
                            if (item == hoveredItemDV)
                                return HitTestResultBehavior.Stop;

                            // Unhighlight previously hovered item
                            if (hoveredItemDV != null)
                            {
                                (hoveredItemDV as IHoverable).IsHovered = false;
                                hoveredItemDV.Render();
                            }

                            // Cleared first so that a non-hoverable item on top removes the
                            // highlight and leaves no hovered item.
                            this.hoveredItemDV = null;

                            // A new item is under mouse cursor
                            if (item is IHoverable)
                            {
                                this.hoveredItemDV = item;

                                (hoveredItemDV as IHoverable).IsHovered = true;
                                hoveredItemDV.Render();
                            }

                            // The hand cursor shows only over a hoverable item; null restores the
                            // inherited cursor.
                            if (hoveredItemDV != null)
                                Cursor = Cursors.Hand;
                            else
                                Cursor = null;

                            return HitTestResultBehavior.Stop;
                        }),
                        new PointHitTestParameters(e.GetPosition(sender as UIElement)));

                    // No item under the cursor, so the previous hover is cleared
                    if (!itemFound && hoveredItemDV != null)
                    {
                        (hoveredItemDV as IHoverable).IsHovered = false;
                        // Reached when no visible LayerItem is under the cursor at all.
                        hoveredItemDV.Render();
                        this.hoveredItemDV = null;
                        Cursor = null;
                    }
                }

                // The end point follows the mouse in model coordinates and is read on mouse up to
                // tell the drag direction.
                if (selectionDV.ShowRectangularSelection)
                {
                    // Allow the user to change the size of selection rectangle
                    selectionDV.RectangularSelectionEnd = mousePositionInModel;
                    selectionDV.Render();
                }
            }

            ignorePropertyChanged = false;
        }

        /// <summary>
        /// Ends any drag and, if a rectangle was shown, selects the items it covers.
        /// </summary>
        protected override void SelectionToolMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e, System.Windows.Point mousePositionInModel, Point snapedMousePositionInModel)
        {
            ignorePropertyChanged = true;

            selectionToolIsDraging = false;

            Cursor = null;

            Point mousePos = e.GetPosition(sender as UIElement);

            if (selectionDV.ShowRectangularSelection)
            {
                selectionDV.ShowRectangularSelection = false;

                // Built from two corner points, so the Rect is valid whichever way the mouse was
                // dragged.
                Rect rect = new Rect(selectionToolMouseDownPosition, mousePos);

                // Let the user select multiple items
                VisualTreeHelper.HitTest(
                               this,
                               null,
                               new HitTestResultCallback(delegate(HitTestResult ee)
                               {
                                   Base.Item.LayerItem item = ee.VisualHit as Base.Item.LayerItem;
                                   // Geometry hit testing reports how each visual meets the
                                   // rectangle, which the direction rule below needs.
                                   GeometryHitTestResult hit = ee as GeometryHitTestResult;

                                   if (hit == null || !(item is ISelectable))
                                       return HitTestResultBehavior.Continue;

                                   bool isSelected = false;

                                   // Example: start X 10 and end X 40 give -30, so the drag is
                                   // left to right and only items fully inside count; equal X
                                   // values are treated as right to left. The end X comes from the
                                   // last mouse move, not from the release point.
                                   if (selectionDV.RectangularSelectionStart.X - selectionDV.RectangularSelectionEnd.X < 0)
                                   {
                                       // Selection from left to right takes only fully enclosed items
                                       if (hit.IntersectionDetail == IntersectionDetail.FullyInside)
                                           isSelected = true;
                                   }
                                   else
                                   {
                                       // Selection from right to left takes also intersected items
                                       isSelected = true;
                                   }

                                   // Rectangle selection only adds items; nothing already selected
                                   // is deselected, and the set was empty when the rectangle
                                   // began.
                                   if (isSelected)
                                       ChangeItemSelection(item, isSelected);

                                   // Continues so that every item touched by the rectangle is
                                   // considered, not just the topmost.
                                   return HitTestResultBehavior.Continue;
                               }),
                               new GeometryHitTestParameters(new RectangleGeometry(rect)));

                OnSelectionChanged();
            }

            ignorePropertyChanged = false;
        }

        /// <summary>
        /// Leaving the layer cancels dragging and hides the rectangle without selecting anything;
        /// items keep the positions they were dragged to.
        /// </summary>
        protected override void SelectionToolMouseLeave(object sender
            , System.Windows.Input.MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
        {
            ignorePropertyChanged = true;

            // User is no longer moving selected items
            selectionToolIsDraging = false;

            selectionDV.ShowRectangularSelection = false;

            ignorePropertyChanged = false;
        }

        #endregion

        void ChangeItemSelection(Base.Item.LayerItem itemD, bool isSelected)
        {
            // A bar is never selected directly; clicking it selects or deselects each of its
            // linked items instead.
            if (itemD is BarDV)
            {
                // Bars are selected through their linked items
                foreach (LayerItem linkedItem in itemD.LinkedItems)
                {
                    PreprocessSelection(linkedItem, isSelected);
                }
            }
            else
            {
                PreprocessSelection(itemD, isSelected);
            }
        }

        /// <summary>
        /// Sets the item's flag, syncs selectedItems for the item and its linked items, and
        /// re-renders them.
        /// </summary>
        protected void PreprocessSelection(Base.Item.LayerItem item, bool isSelected)
        {
            // Any call made while one is in progress returns at once without effect.
            if (isPreprocessingSelection)
                return;

            isPreprocessingSelection = true;

            // Items that do not implement ISelectable are ignored, along with their linked items.
            if (item is ISelectable)
            {
                (item as ISelectable).IsSelected = isSelected;

                UpdateSelectedItemsCollection(item);

                item.Render();

                // Mark all linked items as selected/unselected
                foreach (LayerItem linkedItem in item.LinkedItems)
                {
                    // A linked item's membership follows its own IsSelected value, which is read
                    // rather than set here, then it is re-rendered.
                    UpdateSelectedItemsCollection(linkedItem);

                    // Update
                    linkedItem.Render();
                }
            }

            isPreprocessingSelection = false;
        }

        /// <summary>
        /// Expects an ISelectable item and mirrors its IsSelected flag into selectedItems.
        /// </summary>
        protected void UpdateSelectedItemsCollection(Base.Item.LayerItem selecableItem)
        {
            #region Update selected items collection

            if ((selecableItem as ISelectable).IsSelected)
            {
                // Add selected item only once
                if (selectedItems.Contains(selecableItem) == false)
                {
                    selectedItems.Add(selecableItem);
                }
            }
            else
            {
                // Removing an item that is not in the set has no effect.
                selectedItems.Remove(selecableItem);
            }

            #endregion
        }

        #region Event handlers

        /// <summary>
        /// Nothing to attach; selection input arrives through the overridden selection-tool
        /// callbacks.
        /// </summary>
        protected override void AttachEventHandlers()
        {
        }

        protected override void DetachEventHandlers()
        {
        }

        #endregion

        #region Event source support

        /// <summary>
        /// Occurs when the collection of selected items changes.
        /// </summary>
        public event Action SelectionChanged;

        /// <summary>
        /// Raised after click and rectangle selection, not after each item change, and only when
        /// there are subscribers.
        /// </summary>
        protected void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged();
        }

        #endregion

        #endregion




        /// <summary>
        /// Registers the three flags once for the type, each with a default of true, so selection,
        /// hover and move are enabled unless turned off.
        /// </summary>
        static LayerSelectable()
        {
            CanSelectItemProperty = DependencyProperty.Register("CanSelectItem", typeof(bool),
                                                   typeof(LayerSelectable), new UIPropertyMetadata(true));
            CanHoverItemProperty = DependencyProperty.Register("CanHoverItem", typeof(bool),
                                                   typeof(LayerSelectable), new UIPropertyMetadata(true));
            CanMoveItemProperty = DependencyProperty.Register("CanMoveItem", typeof(bool),
                                                   typeof(LayerSelectable), new UIPropertyMetadata(true));
        }
    }
}
