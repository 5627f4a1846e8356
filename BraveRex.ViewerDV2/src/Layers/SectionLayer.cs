/*
 * Draws a closed ring of points from a bindable Vertices collection: a background, an outline
 * shape, one bar per edge and an optional marker per point, with the selection visual on top.
 * Setting Vertices moves the CollectionChanged and per-point PropertyChanged subscriptions to the
 * new collection. Collection changes rebuild the markers and bars, after which Reload rebuilds
 * Children and Render redraws. The point-add tool finds the bar under the cursor and raises
 * VertexAdded with an insertion index, and RemoveItem raises VertexRemoved for each selected
 * marker. The layer never edits Vertices itself, and ignorePropertyChanged mutes its own handlers
 * while it updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Host;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.LayersItems;

namespace BraveRex.ViewerDV2.Layers;

public class SectionLayer : LayerSelectable, IRefreshable
{
    public static readonly DependencyProperty VerticesProperty = DependencyProperty.Register(nameof(Vertices),
        typeof(IEnumerable<ISelectablePoint>), typeof(SectionLayer)
        , new PropertyMetadata(null, VerticesPropertyChanged));

    public static readonly DependencyProperty AreVerticesValidProperty =
        DependencyProperty.Register(nameof(AreVerticesValid), typeof(bool),
            typeof(SectionLayer),
            new PropertyMetadata(true, AreVerticesValidPropertyChanged));

    public static readonly DependencyProperty ShowVertexLabelProperty = DependencyProperty.Register(
        nameof(ShowVertexLabel), typeof(bool), typeof(SectionLayer),
        new PropertyMetadata(false, ShowVertexLabelPropertyChanged));

    public static readonly DependencyProperty ShowVertexProperty = DependencyProperty.Register(nameof(ShowVertex),
        typeof(bool), typeof(SectionLayer),
        new PropertyMetadata(true, ShowVertexPropertyChanged));

    /// <summary>
    /// The returned bool is discarded by OnVertexAdded, so a handler cannot veto anything through
    /// it.
    /// </summary>
    public delegate bool VertexAddedEventHandler(int addAfterIndex, double x, double y);

    public delegate bool VertexRemovedEventHandler(ISelectablePoint vertex);


    private BackgroundDV backgroundDV;


    private ShapeDV lineDV;


    /// <summary>
    /// Maps each point to the bar that ends at it (the bar's VertexRight).
    /// </summary>
    private Dictionary<ISelectablePoint, BarDV> barsCollection;


    /// <summary>
    /// Maps each point to the bar that starts at it (the bar's VertexLeft), so together with
    /// barsCollection every point reaches both of its edges.
    /// </summary>
    private Dictionary<ISelectablePoint, BarDV> barsCollectionByOffset;


    /// <summary>
    /// One marker per tracked point; its keys are the set of points the layer is subscribed to.
    /// </summary>
    private Dictionary<ISelectablePoint, VertexDV> verticesCollection;

    /// <summary>
    /// The bar last reported under the cursor by the point-add hit test, or null when something
    /// other than a bar was hit.
    /// </summary>
    private BarDV selectionItem;

    public SectionLayer()
    {
        backgroundDV = new BackgroundDV();
        backgroundDV.Brush = Brushes.Transparent;
        lineDV = new ShapeDV();
        lineDV.Pen = new Pen(Brushes.Black, 1);
        // lineDV starts with the valid brush to match the default AreVerticesValid of true; later
        // edits to these brushes show only after AreVerticesValid changes.
        SectionValidBackground = new SolidColorBrush(Color.FromRgb(210, 210, 210));
        SectionInvalidBackground = new SolidColorBrush(Color.FromRgb(255, 180, 180));
        lineDV.Brush = SectionValidBackground;
        barsCollection = new Dictionary<ISelectablePoint, BarDV>();
        barsCollectionByOffset = new Dictionary<ISelectablePoint, BarDV>();
        verticesCollection = new Dictionary<ISelectablePoint, VertexDV>();
        // Runs Reload before any Vertices are set so that Children already holds the background,
        // outline and selection visuals.
        Reload();
    }

    public event VertexAddedEventHandler VertexAdded;

    public event VertexRemovedEventHandler VertexRemoved;

    public IEnumerable<ISelectablePoint> Vertices
    {
        get => (IEnumerable<ISelectablePoint>)GetValue(VerticesProperty);
        set => SetValue(VerticesProperty, value);
    }

    public bool AreVerticesValid
    {
        get => (bool)GetValue(AreVerticesValidProperty);
        set => SetValue(AreVerticesValidProperty, value);
    }

    public bool ShowVertexLabel
    {
        get => (bool)GetValue(ShowVertexLabelProperty);
        set => SetValue(ShowVertexLabelProperty, value);
    }

    public bool ShowVertex
    {
        get => (bool)GetValue(ShowVertexProperty);
        set => SetValue(ShowVertexProperty, value);
    }

    public Brush SectionValidBackground { get; set; }

    public Brush SectionInvalidBackground { get; set; }

    private static void VerticesPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
    {
        SectionLayer layer = e as SectionLayer;
        IEnumerable<ISelectablePoint> newVertices = x.NewValue as IEnumerable<ISelectablePoint>;
        IEnumerable<ISelectablePoint> oldVertices = x.OldValue as IEnumerable<ISelectablePoint>;
        // Selection is emptied first because every marker and bar it could reference is about to
        // be discarded.
        layer.selectedItems.Clear();

        if (oldVertices != null)
        {
            if (oldVertices is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= layer.OnVerticesCollectionChanged;
            }

            layer.barsCollection.Clear();
            layer.barsCollectionByOffset.Clear();
            // Passing the old points as removed unsubscribes each one and deselects its marker
            // through RemoveVertex.
            layer.ProcessVerticesCollection(oldVertices, null);
        }

        if (newVertices != null)
        {
            if (newVertices is INotifyCollectionChanged collectionChanged)
            {
                collectionChanged.CollectionChanged += layer.OnVerticesCollectionChanged;
            }

            layer.ProcessVerticesCollection(null, newVertices);
            layer.ProcessBarsCollection();
        }

        // The outline gets the same collection instance, not a copy, and is not reassigned on
        // later collection changes.
        layer.lineDV.Vertices = layer.Vertices;
        layer.Reload();
        layer.Render();
    }

    private void OnVerticesCollectionChanged(object e, NotifyCollectionChangedEventArgs x)
    {
        if (ignorePropertyChanged)
        {
            return;
        }

        IEnumerable newItems = x.NewItems;
        IEnumerable oldItems = x.OldItems;
        // Reset carries no OldItems or NewItems, so every tracked point is treated as removed and
        // the whole current collection as added; ToList snapshots the keys because RemoveVertex
        // removes them from the dictionary during the loop.
        if (x.Action == NotifyCollectionChangedAction.Reset)
        {
            oldItems = verticesCollection.Keys.ToList();
            newItems = Vertices;
        }

        // A move keeps the same points, so only the bars are rebuilt to follow the new adjacency.
        if (x.Action != NotifyCollectionChangedAction.Move)
        {
            ProcessVerticesCollection(oldItems, newItems);
        }

        ProcessBarsCollection();
        Reload();
        Render();
    }

    private void ProcessVerticesCollection(IEnumerable oldItems, IEnumerable newItems)
    {
        if (oldItems != null)
        {
            foreach (ISelectablePoint item in oldItems)
            {
                RemoveVertex(item);
            }
        }

        if (newItems == null)
        {
            return;
        }

        foreach (ISelectablePoint item2 in newItems)
        {
            VertexDV vertexDV = new VertexDV();
            // Dictionary.Add throws if the same point instance is already tracked or appears
            // twice.
            verticesCollection.Add(item2, vertexDV);
            vertexDV.Vertex = item2;
            if (item2 != null)
            {
                ((INotifyPropertyChanged)item2).PropertyChanged += OnVertexPropertyChanged;
            }

            // Points that arrive already selected are pushed into the layer's selection so it
            // matches the model.
            if (item2.IsSelected)
            {
                PreprocessSelection(vertexDV, item2.IsSelected);
            }
        }
    }

    private void ProcessBarsCollection()
    {
        // The old bars are dropped from the selection because all of them are replaced below.
        foreach (BarDV barDV in barsCollection.Values)
        {
            selectedItems.Remove(barDV);
        }

        barsCollection.Clear();
        barsCollectionByOffset.Clear();

        foreach (VertexDV vertexDV in verticesCollection.Values)
        {
            vertexDV.LinkedItems.Clear();
        }

        // With zero or one point there is no edge, so no bars are built.
        if (Vertices == null || Enumerable.Count(Vertices) <= 1)
        {
            return;
        }

        // Starting from the last point closes the ring. For A, B, C the bars are C→A, A→B and B→C,
        // so barsCollection[A] is C→A and barsCollectionByOffset[A] is A→B. With only A and B, two
        // separate bars join the same pair.
        ISelectablePoint selectablePoint = Enumerable.Last(Vertices);
        foreach (ISelectablePoint vertex in Vertices)
        {
            BarDV barDV = new BarDV();
            barDV.VertexLeft = selectablePoint;
            barDV.VertexRight = vertex;
            barsCollection[vertex] = barDV;
            barsCollectionByOffset[selectablePoint] = barDV;
            // Every point in Vertices must already have a marker, or these lookups throw;
            // afterwards each marker links to its two bars and each bar to its two markers.
            verticesCollection[selectablePoint].LinkedItems.Add(barDV);
            verticesCollection[vertex].LinkedItems.Add(barDV);
            barDV.LinkedItems.Add(verticesCollection[selectablePoint]);
            barDV.LinkedItems.Add(verticesCollection[vertex]);
            selectablePoint = vertex;
        }
    }

    private void OnVertexPropertyChanged(object x, PropertyChangedEventArgs y)
    {
        ISelectablePoint selectablePoint = x as ISelectablePoint;
        // The lookups run before the ignore check, so a sender the layer does not track throws
        // even while notifications are muted.
        VertexDV obj = verticesCollection[selectablePoint];
        BarDV value;
        BarDV value2;
        barsCollection.TryGetValue(selectablePoint, out value);
        barsCollectionByOffset.TryGetValue(selectablePoint, out value2);

        if (ignorePropertyChanged)
        {
            return;
        }

        if (y.PropertyName == "IsSelected")
        {
            PreprocessSelection(obj, selectablePoint.IsSelected);
        }

        // Only location changes redraw, and only the outline, this marker and its two adjacent
        // bars are redrawn rather than the whole layer.
        if (y.PropertyName != "Location" && y.PropertyName != "LocationForLayer")
        {
            return;
        }

        lineDV.Render();
        obj.Render();
        if (value != null)
        {
            value.Render();
        }

        if (value2 != null)
        {
            value2.Render();
        }
    }

    private static void AreVerticesValidPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
    {
        SectionLayer layer = e as SectionLayer;
        bool isValid = (bool)x.NewValue;
        // The brush is read when the flag changes, so the current SectionValidBackground or
        // SectionInvalidBackground is used.
        if (isValid)
        {
            layer.lineDV.Brush = layer.SectionValidBackground;
        }
        else
        {
            layer.lineDV.Brush = layer.SectionInvalidBackground;
        }

        layer.lineDV.Render();
    }

    private static void ShowVertexLabelPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
    {
        SectionLayer layer = e as SectionLayer;
        // Labels belong to the outline visual, so only it needs redrawing.
        layer.lineDV.ShowVertexLabel = (bool)x.NewValue;
        layer.lineDV.Render();
    }

    private static void ShowVertexPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
    {
        SectionLayer layer = e as SectionLayer;
        // Markers are included or left out of Children only in Reload, so toggling ShowVertex
        // needs a full reload.
        layer.Reload();
        layer.Render();
    }

    public override void Reload()
    {
        // The order of Children sets the z-order: background at the bottom, then outline, bars and
        // markers, with the selection visual last and on top. Hit testing therefore meets markers
        // before bars.
        Children.Clear();
        Children.Add(backgroundDV);
        Children.Add(lineDV);
        foreach (KeyValuePair<ISelectablePoint, BarDV> bar in barsCollection)
        {
            Children.Add(bar.Value);
        }

        if (ShowVertex)
        {
            foreach (KeyValuePair<ISelectablePoint, VertexDV> vertex in verticesCollection)
            {
                Children.Add(vertex.Value);
            }
        }

        Children.Add(selectionDV);
    }

    public override void Render()
    {
        base.Render();
    }

    public void Render(int elapsedMilliseconds)
    {
        // Only the selection visual takes the elapsed time.
        selectionDV.Render(elapsedMilliseconds);
    }

    protected override void SelectionToolMouseMove(object sender, MouseEventArgs e, Point mousePositionInModel,
        Point snapedMousePositionInModel)
    {
        base.SelectionToolMouseMove(sender, e, mousePositionInModel, snapedMousePositionInModel);
        if (selectionToolIsDraging && CanMoveItem)
        {
            // The outline is redrawn on each mouse move while an item is being dragged and moving
            // is allowed.
            lineDV.Render();
        }
    }

    protected override void PointAddToolMouseMove(object sender, MouseEventArgs e, Point mousePositionInModel,
        Point snapedMousePositionInModel)
    {
        // The flag stays set through the cross update and the hit test, so point or collection
        // notifications raised meanwhile are ignored.
        ignorePropertyChanged = true;
        Viewer.InfoText = Properties.Resources.SectionPointAddToolTip;
        selectionDV.ShowCross = true;
        selectionDV.CrossPosition = snapedMousePositionInModel;
        selectionDV.Render();
        // Anything within 13 units of the cursor counts as a hit, which gives a thin bar a usable
        // grab area.
        VisualTreeHelper.HitTest(this, null, OnHitTestResult,
            new GeometryHitTestParameters(new EllipseGeometry(e.GetPosition((UIElement)sender), 13d, 13d)));
        ignorePropertyChanged = false;
    }

    protected override void PointAddToolMouseDown(object sender, MouseButtonEventArgs e, Point mousePositionInModel,
        Point snapedMousePositionInModel)
    {
        foreach (LayerItem item in selectedItems.ToArray())
        {
            PreprocessSelection(item, false);
        }

        // Adding a point always clears the current selection, even when no bar is under the
        // cursor.
        selectedItems.Clear();
        if (selectionItem == null)
        {
            return;
        }

        ISelectablePoint vertexLeft = selectionItem.VertexLeft;
        ISelectablePoint vertexRight = selectionItem.VertexRight;
        int num = 0;
        // Counts the points before the first endpoint of the chosen bar. For A, B, C, D and bar
        // B→C the loop stops at B with num 1, so the new point goes after index 1.
        foreach (ISelectablePoint vertex in Vertices)
        {
            if (vertex == vertexLeft || vertex == vertexRight)
            {
                break;
            }

            num++;
        }

        // The closing bar D→A also stops at A with num 0, the same as the first bar A→B, so an
        // endpoint equal to the last point marks it with -1 instead.
        if (num == 0 && (vertexLeft == Enumerable.Last(Vertices) || vertexRight == Enumerable.Last(Vertices)))
        {
            num = -1;
        }

        // The layer does not insert the point; it only updates when the Vertices collection later
        // reports a change.
        OnVertexAdded(num, snapedMousePositionInModel.X, snapedMousePositionInModel.Y);
    }

    protected override void PointAddToolMouseLeave(object sender, MouseEventArgs e, Point mousePositionInModel,
        Point snapedMousePositionInModel)
    {
        ignorePropertyChanged = true;
        selectionDV.ShowCross = false;
        ignorePropertyChanged = false;
    }

    protected override void RemoveItem()
    {
        ignorePropertyChanged = true;
        // The selection is copied before clearing because RemoveVertex deselects markers while the
        // loop runs.
        LayerItem[] items = selectedItems.ToArray();
        selectedItems.Clear();
        foreach (LayerItem item in items)
        {
            if (item is VertexDV vertexDV)
            {
                RemoveVertex(vertexDV.Vertex);
                // The marker has already been dropped, so any VertexRemoved handler must also
                // remove the point from Vertices; otherwise ProcessBarsCollection below fails to
                // find its marker.
                OnVertexRemoved(vertexDV.Vertex);
            }
        }

        // Collection notifications raised by the handlers are muted by the flag, so the bars and
        // Children are rebuilt here once for all removals.
        ProcessBarsCollection();
        Reload();
        Render();
        ignorePropertyChanged = false;
    }

    private HitTestResultBehavior OnHitTestResult(HitTestResult e)
    {
        // Each result overwrites selectionItem and Cursor: a bar gives the Cross cursor and
        // anything else gives No. The walk stops at the first item visible to the mouse. If
        // nothing is hit, this callback never runs and both keep their previous values.
        LayerItem item = e.VisualHit as LayerItem;
        if (item is BarDV)
        {
            selectionItem = item as BarDV;
            Cursor = Cursors.Cross;
        }
        else
        {
            selectionItem = null;
            Cursor = Cursors.No;
        }

        if (item.IsVisibleForMouse)
        {
            return HitTestResultBehavior.Stop;
        }

        return HitTestResultBehavior.Continue;
    }

    protected void RemoveVertex(ISelectablePoint vertex)
    {
        // Points that are not tracked are ignored, so a second removal of the same point does
        // nothing.
        if (!verticesCollection.Keys.Contains(vertex))
        {
            return;
        }

        if (vertex != null)
        {
            ((INotifyPropertyChanged)vertex).PropertyChanged -= OnVertexPropertyChanged;
        }

        VertexDV vertexDV = verticesCollection[vertex];
        // The marker is deselected before it is dropped so that selectedItems does not keep a
        // reference to it.
        PreprocessSelection(vertexDV, false);
        verticesCollection.Remove(vertex);
    }

    protected void OnVertexAdded(int addAfterIndex, double x, double y)
    {
        // With several handlers only the last return value is produced, and it is discarded here.
        if (VertexAdded != null)
        {
            VertexAdded(addAfterIndex, x, y);
        }
    }

    protected void OnVertexRemoved(ISelectablePoint vertex)
    {
        // The event is raised only when there are subscribers; its return value is not used.
        if (VertexRemoved != null)
        {
            VertexRemoved(vertex);
        }
    }
}
