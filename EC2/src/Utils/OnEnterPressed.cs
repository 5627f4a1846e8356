/*
 * Defines an attached property that holds a dependency property. When the element it is set on
 * sees Return, the binding for that property is pushed back to its source. The change callback
 * subscribes to PreviewKeyDown on the element or unsubscribes from it. The key handler reads the
 * stored property back off the event source and calls UpdateSource on its binding expression.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;

namespace EC2.Utils
{
  public class OnEnterPressed
  {
    public static readonly DependencyProperty UpdatePropertyProperty =
        DependencyProperty.RegisterAttached("UpdateProperty", typeof(DependencyProperty),
        typeof(OnEnterPressed), new PropertyMetadata(null, (d, e) =>
        {
            UIElement el = d as UIElement;

            if (el == null)
                return;

            // Replacing one non-null value with another removes the handler and then adds it
            // again, so it stays attached once.
            if (e.OldValue != null)
                el.PreviewKeyDown -= new KeyEventHandler(el_PreviewKeyDown);
            if (e.NewValue != null)
                el.PreviewKeyDown += new KeyEventHandler(el_PreviewKeyDown);
        })
        );

    public static void SetUpdateProperty(DependencyObject dp, DependencyProperty value)
    {
      dp.SetValue(UpdatePropertyProperty, value);
    }

    public static DependencyProperty GetUpdateProperty(DependencyObject dp)
    {
      return (DependencyProperty)dp.GetValue(UpdatePropertyProperty);
    }

    static void el_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
        UpdateProperty(e.Source);
    }

    static void UpdateProperty(object sender)
    {
        // These locals start as null, so the first check of each pair always does the lookup. Only
        // the second check can return early.
        DependencyProperty prop = null;
        UIElement source = null;
        BindingExpression binding = null;

        if (prop == null)
            prop = GetUpdateProperty(sender as DependencyObject);
        if (prop == null)
            return;
        if (source == null)
            source = sender as UIElement;
        if (source == null)
            return;

        // If the property has no binding on the element, this gives null and the key press changes
        // nothing.
        binding = BindingOperations.GetBindingExpression(source, prop);

        if (binding != null)
            binding.UpdateSource();
    }
  }
}
