using BraveRex.ViewerDV2;
using System;
using System.Windows;
using System.Windows.Input;
using ViewerTool = BraveRex.ViewerDV2.ViewerDV2.ViewerTool;

namespace BraveRex.ViewerDV2.Base.Host
{
  /// <summary>
  /// Interactive Layer.
  /// </summary>
  public abstract class LayerInteractive : Layer
  {
    /// <summary>
    /// Interactive Dependency Property.
    /// </summary>
    public static readonly DependencyProperty IsInteractiveProperty;

    /// <summary>
    /// Interactive.
    /// </summary>
    public bool IsInteractive
    {
      // This reads the dependency property, so a binding, style or animation can drive it. The
      // default is true.
      get { return (bool)GetValue(IsInteractiveProperty); }
      // Setting a different value runs OnIsInteractiveChanged. Setting the same value does
      // nothing.
      set { SetValue(IsInteractiveProperty, value); }
    }

    /// <summary>
    /// Is Interactive Changed.
    /// </summary>
    /// <param name="d">Dependency Object.</param>
    /// <param name="e">Dependency Property Args.</param>
    private static void OnIsInteractiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // The callback is registered only on LayerInteractive, so d is always this type or a
      // subclass. The cast cannot fail for this property.
      var me = (LayerInteractive)d;
      // NewValue is always a boxed bool here because the property type is bool. WPF skips the
      // callback when the old and new values are equal, so attach and detach alternate and are
      // never called twice in a row from here.
      if ((bool)e.NewValue)
      {
        me.AttachEventHandlers();
      }
      else
      {
        me.DetachEventHandlers();
      }
      // Render runs after the handlers change in both directions, so the drawing can show the new
      // interactive state.
      me.Render();
    }

    /// <summary>
    /// Attach Event Handlers.
    /// </summary>
    protected virtual void AttachEventHandlers()
    {
    }

    /// <summary>
    /// Detach Event Handlers.
    /// </summary>
    protected virtual void DetachEventHandlers()
    {
    }

    /// <summary>
    /// Invoke Cancel Event.
    /// </summary>
    public void InvokeCancelEvent()
    {
      // Cancel, remove and accept are ignored while the layer is not interactive, so the host can
      // call them on every layer without checking state first.
      if (IsInteractive)
      {
        CancelEdit();
      }
    }

    /// <summary>
    /// Invoke Remove Event.
    /// </summary>
    public void InvokeRemoveEvent()
    {
      if (IsInteractive)
      {
        RemoveItem();
      }
    }

    /// <summary>
    /// Invoke Accept Event.
    /// </summary>
    public void InvokeAcceptEvent()
    {
      if (IsInteractive)
      {
        AcceptEdit();
      }
    }

    /// <summary>
    /// Invoke Mouse Down Event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Button Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    /// <param name="tool">Viewer Tool.</param>
    public void InvokeMouseDownEvent(object sender, MouseButtonEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel, ViewerTool tool)
    {
      // The caller passes both the raw and the snapped model positions. Each hook gets both and
      // chooses which to use.
      if (IsInteractive)
      {
        // Only PointAdd and Selection reach a hook. ViewportMove, and any ViewerTool value not
        // listed, do nothing here, so a new tool needs its own case in all four mouse dispatchers.
        switch (tool)
        {
          case ViewerTool.PointAdd:
            {
              PointAddToolMouseDown(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.Selection:
            {
              SelectionToolMouseDown(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.ViewportMove:
            {
              break;
            }
        }
      }
    }

    /// <summary>
    /// Invoke Mouse Move Event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    /// <param name="tool">Viewer Tool.</param>
    public void InvokeMouseMoveEvent(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel, ViewerTool tool)
    {
      if (IsInteractive)
      {
        switch (tool)
        {
          case ViewerTool.PointAdd:
            {
              PointAddToolMouseMove(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.Selection:
            {
              SelectionToolMouseMove(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.ViewportMove:
            {
              break;
            }
        }
      }
    }

    /// <summary>
    /// Invoke Mouse Up Event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Button Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    /// <param name="tool">Viewer Tool.</param>
    public void InvokeMouseUpEvent(object sender, MouseButtonEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel, ViewerTool tool)
    {
      if (IsInteractive)
      {
        switch (tool)
        {
          case ViewerTool.PointAdd:
            {
              PointAddToolMouseUp(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.Selection:
            {
              SelectionToolMouseUp(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.ViewportMove:
            {
              break;
            }
        }
      }
    }

    /// <summary>
    /// Invoke Mouse Leave Event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    /// <param name="tool">Viewer Tool.</param>
    public void InvokeMouseLeaveEvent(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel, ViewerTool tool)
    {
      // The cursor is cleared before the IsInteractive check. Leaving the layer therefore resets
      // the cursor even when input handling is off, or when the tool is ViewportMove.
      Cursor = null;
      // The tool hooks run only while the layer is interactive, so a non-interactive layer keeps
      // the reset cursor and does no tool work.
      if (IsInteractive)
      {
        switch (tool)
        {
          case ViewerTool.PointAdd:
            {
              PointAddToolMouseLeave(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.Selection:
            {
              SelectionToolMouseLeave(sender, e, mousePositionInModel, snapedMousePositionInModel);
              break;
            }
          case ViewerTool.ViewportMove:
            {
              break;
            }
        }
      }
    }

    /// <summary>
    /// Invoke Key Down Event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Key Event Args.</param>
    public void InvokeKeyDownEvent(object sender, KeyEventArgs e)
    {
      // Key presses reach KeyDown only while interactive. Unlike the mouse events, keys are not
      // routed by tool, so every tool gets them.
      if (IsInteractive)
      {
        KeyDown(sender, e);
      }
    }

    /// <summary>
    /// Cancel Edit.
    /// </summary>
    protected virtual void CancelEdit()
    {
    }

    /// <summary>
    /// Accept Edit.
    /// </summary>
    protected virtual void AcceptEdit()
    {
    }

    /// <summary>
    /// Remove Item.
    /// </summary>
    protected virtual void RemoveItem()
    {
    }

    /// <summary>
    /// Selection Tool Mouse Down.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Button Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void SelectionToolMouseDown(object sender, MouseButtonEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Selection Tool Mouse Move.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void SelectionToolMouseMove(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Selection Tool Mouse Up.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Button Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void SelectionToolMouseUp(object sender, MouseButtonEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Selection Tool Mouse Leave.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void SelectionToolMouseLeave(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Point Add Tool Mouse Down.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Button Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void PointAddToolMouseDown(object sender, MouseButtonEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Point Add Tool Mouse Move.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void PointAddToolMouseMove(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Point Add Tool Mouse Up.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Button Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void PointAddToolMouseUp(object sender, MouseButtonEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Point Add Tool Mouse Leave.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Mouse Event Args.</param>
    /// <param name="mousePositionInModel">Mouse Position in Model.</param>
    /// <param name="snapedMousePositionInModel">Snaped Mouse Position in Model.</param>
    protected virtual void PointAddToolMouseLeave(object sender, MouseEventArgs e, Point mousePositionInModel, Point snapedMousePositionInModel)
    {
    }

    /// <summary>
    /// Key Down.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Key Event Args.</param>
    protected virtual void KeyDown(object sender, KeyEventArgs e)
    {
    }

    /// <summary>
    /// Initializes the <see cref="LayerInteractive" /> class.
    /// </summary>
    static LayerInteractive()
    {
      // Default is true, and WPF calls OnIsInteractiveChanged only when the value changes, never
      // for the default itself. So a layer that stays interactive from construction never gets
      // AttachEventHandlers from here. A subclass that needs handlers from the start must attach
      // them itself.
      IsInteractiveProperty = DependencyProperty.Register("IsInteractive", typeof(bool), typeof(LayerInteractive), new UIPropertyMetadata(true, OnIsInteractiveChanged));
    }
  }
}
