/*
 * Routes mouse-wheel turns of a ScrollViewer to vertical or horizontal scrolling, depending on
 * which modifier keys are held. Two dependency properties hold the modifier combination for each
 * direction. Each property's coercion rejects a value equal to the other's, which keeps the two
 * combinations distinct. The wheel handler reads the current keyboard modifiers, compares them
 * with both properties and calls the matching ScrollInfo wheel method.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BraveRex.Controls
{
  public class CustomKeyScrollViewer : ScrollViewer
  {
    #region Override

    /// <summary>
    /// Replaces the base wheel handling entirely because base.OnMouseWheel is never called. A turn
    /// whose modifiers match neither property scrolls nothing and stays unhandled, so it bubbles on
    /// to ancestors.
    /// </summary>
    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
      if (e.Handled)
        return;

      if (this.ScrollInfo == null)
        return;

      ModifierKeys mods = Keyboard.Modifiers;

      // A delta of zero falls into the else branch and counts as an upward turn. Example with the
      // defaults: Delta -120 with no keys held calls MouseWheelDown, and Delta 120 with Shift held
      // calls MouseWheelRight.
      if (e.Delta < 0)
      {
        // Modifiers must match exactly, so Ctrl+Shift does not match a Shift setting.
        if (mods == this.VerticalScrollModifier)
        {
          this.ScrollInfo.MouseWheelDown();
          e.Handled = true;
        }
        else if (mods == this.HorisontalScrollModifier)
        {
          this.ScrollInfo.MouseWheelLeft();
          e.Handled = true;
        }
      }
      else
      {
        if (mods == this.VerticalScrollModifier)
        {
          this.ScrollInfo.MouseWheelUp();
          e.Handled = true;
        }
        else if (mods == this.HorisontalScrollModifier)
        {
          this.ScrollInfo.MouseWheelRight();
          e.Handled = true;
        }

      }
    }

    #endregion//Override


    #region VerticalScrollModifier

    public static readonly DependencyProperty VerticalScrollModifierProperty;
    private const ModifierKeys DefaultVerticalScrollModifier = ModifierKeys.None;
    /// <summary>
    /// Returning UnsetValue makes the property system drop the new value and keep the previous one.
    /// Example: with HorisontalScrollModifier at Shift, setting this property to Shift leaves it at
    /// its earlier value.
    /// </summary>
    protected virtual object OnCoerceVerticalScrollModifier(ModifierKeys value)
    {
      if (value == this.HorisontalScrollModifier)
        return DependencyProperty.UnsetValue;
      else
        return value;
    }
    /// <summary>
    /// Static entry point for the property system. Values on objects of other types pass through
    /// unchanged.
    /// </summary>
    private static object CoerceVerticalScrollModifier(DependencyObject e, object value)
    {
      var sv = e as CustomKeyScrollViewer;
      if (sv != null && value != null)
        return sv.OnCoerceVerticalScrollModifier((ModifierKeys)value);
      return value;
    }

    private static void VerticalScrollModifierPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs args)
    {

    }

    #region CLR-Accessors
    [Category("Behavior")]
    [Bindable(true)]
    public ModifierKeys VerticalScrollModifier
    {
      get { return (ModifierKeys)GetValue(VerticalScrollModifierProperty); }
      set { SetValue(VerticalScrollModifierProperty, value); }
    }
    #endregion//CLR-Accessors

    #endregion//VerticalScrollModifier


    #region HorisontalScrollModifier

    public static readonly DependencyProperty HorisontalScrollModifierProperty;
    private const ModifierKeys DefaultHorisontalScrollModifier = ModifierKeys.Shift;

    /// <summary>
    /// Mirrors the vertical coercion by rejecting a value equal to VerticalScrollModifier. With the
    /// vertical default None, setting this property to None keeps it at Shift.
    /// </summary>
    protected virtual object OnCoerceHorisontalScrollModifier(ModifierKeys value)
    {
      if (value == this.VerticalScrollModifier)
        return DependencyProperty.UnsetValue;
      else
        return value;
    }
    private static object CoerceHorisontalScrollModifier(DependencyObject e, object value)
    {
      var sv = e as CustomKeyScrollViewer;
      if (sv != null && value != null)
        return sv.OnCoerceHorisontalScrollModifier((ModifierKeys)value);
      return value;
    }

    private static void HorisontalScrollModifierPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs args)
    {
    }


    #region CLR-Accessors
    [Category("Behavior")]
    [Bindable(true)]
    public ModifierKeys HorisontalScrollModifier
    {
      get { return (ModifierKeys)GetValue(HorisontalScrollModifierProperty); }
      set { SetValue(HorisontalScrollModifierProperty, value); }
    }
    #endregion//CLR-Accessors

    #endregion//HorisontalScrollModifier

    static CustomKeyScrollViewer()
    {
      // verical scroll modifiers
      VerticalScrollModifierProperty = DependencyProperty.Register(
        "VerticalScrollModifier", //PropertyName
        typeof(ModifierKeys), //PropertyType
        typeof(CustomKeyScrollViewer), //OwnerType
        new FrameworkPropertyMetadata(
          DefaultVerticalScrollModifier, //Default Value
          VerticalScrollModifierPropertyChanged, //PropertyChanged
          CoerceVerticalScrollModifier //Coerce Value
          )
        );

      HorisontalScrollModifierProperty = DependencyProperty.Register(
        "HorisontalScrollModifier", //PropertyName
        typeof(ModifierKeys), //PropertyType
        typeof(CustomKeyScrollViewer), //OwnerType
        new FrameworkPropertyMetadata(
          DefaultHorisontalScrollModifier, //Default Value
          HorisontalScrollModifierPropertyChanged, //PropertyChanged
          CoerceHorisontalScrollModifier //Coerce Value
          )
        );
    }
  }
}
