namespace BraveRex.OldControls
{
   using global::System;
   using global::System.ComponentModel;
   using global::System.Windows;
   using global::System.Windows.Automation.Peers;
   using global::System.Windows.Controls;
   using global::System.Windows.Controls.Primitives;
   using global::System.Windows.Data;
   using global::System.Windows.Input;
   using BraveRex.Controls.Input;

   // Summary:
   //     Represents a control that allows numbers to be increased or decreased by
   //     clicking the up and down arrows or using the keyboard.
   [DefaultEvent("ValueChanged")]
   [DefaultProperty("Value")]
   [TemplatePart(Name = ButtonUpPartName, Type = typeof(RepeatButton))]
   [TemplatePart(Name = ButtonDownPartName, Type = typeof(RepeatButton))]
   [TemplatePart(Name = TextBoxPartName, Type = typeof(TextBox))]
   public class SpinTextBox : RangeBase
   {
      private const string ButtonUpPartName = "PART_ButtonUp";

      private const string ButtonDownPartName = "PART_ButtonDown";

      private const string TextBoxPartName = "PART_TextBox";

      private const string IncreaseCommandName = "IncreaseCommand";

      private const string DecreaseCommandName = "DecreaseCommand";

      private const double DefaultValue = 0;
      private const double DefaultMinimum = 0;
      private const double DefaultMaximum = double.MaxValue;
      private const double DefaultSmallChange = 1;
      private const double DefaultLargeChange = 100;
      private const int DefaultDecimalPlaces = 0;

      private TextBox textBox;

      private RepeatButton buttonUp;

      private RepeatButton buttonDown;

      private string lastText;

      private bool isUpdating;

      // Summary:
      //     Identifies the System.Windows.Controls.Primitives.TextBoxBase.IsReadOnly
      //     dependency property.
      //
      // Returns:
      //     The identifier for the System.Windows.Controls.Primitives.TextBoxBase.IsReadOnly
      //     dependency property.
      public static readonly DependencyProperty IsReadOnlyProperty;
      //
      // Summary:
      //     Identifies the SpinTextBox.DecimalPlaces dependency
      //     property.
      //
      // Returns:
      //     The identifier for the SpinTextBox.DecimalPlaces
      //     dependency property.
      public static readonly DependencyProperty DecimalPlacesProperty;

      //
      // Summary:
      //     Gets or sets a value indicating whether the spin box is read-only.
      //
      // Returns:
      //     true if the spin box is read-only; otherwise, false. The default value
      //     is false.
      public bool IsReadOnly
      {
         get
         {
            return (bool)this.GetValue(IsReadOnlyProperty);
         }
         set
         {
            this.SetValue(IsReadOnlyProperty, value);
         }
      }
      //
      // Summary:
      //     Gets or sets the number of decimal places the SpinTextBox
      //     displays.
      //
      // Returns:
      //     The number of decimal places the SpinTextBox displays.
      //     An exception is thrown for values were the new integer value is less than
      //     zero.
      public int DecimalPlaces
      {
         get
         {
            return (int)this.GetValue(DecimalPlacesProperty);
         }
         set
         {
            this.SetValue(DecimalPlacesProperty, value);
         }
      }

      private static void OnDecimalPlacesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
      }

      private static bool IsValidDecimalPlaces(object value)
      {
         int decimalPlaces = (int)value;
         return decimalPlaces >= 0;
      }

      //
      // Summary:
      //     Identifies the SpinTextBox.IncreaseCommand routed
      //     command. Returns System.Windows.Input.RoutedCommand.
      public static RoutedCommand IncreaseCommand
      {
         get
         {
            return increaseCommand;
         }
      }
      //
      // Summary:
      //     Identifies the SpinTextBox.DecreaseCommand routed
      //     command. Returns System.Windows.Input.RoutedCommand.
      public static RoutedCommand DecreaseCommand
      {
         get
         {
            return decreaseCommand;
         }
      }

      //
      // Summary:
      //     Provides class handling for when the SpinTextBox.IncreaseCommand
      //     is invoked.
      protected virtual void OnIncreaseSmall()
      {
         double num = this.GetStep(this.SmallChange);

         // Snaps to the next multiple of the step above the current value rather than adding the
         // step, so an off-grid value lands on the grid. Example: Value 3.7, step 1 gives (3 + 1)
         // * 1 = 4, not 4.7. The result is capped at Maximum.
         double next = (Math.Floor(this.Value / num) + 1.0) * num;
         if (Math.Round(next, this.DecimalPlaces) <= this.Value)
         {
            next += num;
         }
         this.Value = Math.Min(next, this.Maximum);
      }
      //
      // Summary:
      //     Provides class handling for when the SpinTextBox.DecreaseCommand
      //     is invoked.
      protected virtual void OnDecreaseSmall()
      {
         double num = this.GetStep(this.SmallChange);

         // Snaps down to the previous multiple of the step. Example: Value 3.2, step 1 gives (4 -
         // 1) * 1 = 3; Value 3 gives 2. The result is held at or above Minimum.
         this.Value = Math.Max((Math.Ceiling(this.Value / num) - 1.0) * num, this.Minimum);
      }
      //
      // Summary:
      //     Provides class handling for when the Page Up key
      //     is pressed.
      protected virtual void OnIncreaseLarge()
      {
         double num = this.GetStep(this.LargeChange);

         // Same snapping as the small increase but with the large step. Example: Value 250, step
         // 100 gives 300.
         this.Value = Math.Min((Math.Floor(this.Value / num) + 1.0) * num, this.Maximum);
      }
      //
      // Summary:
      //     Provides class handling for when the Page Down key
      //     is pressed.
      protected virtual void OnDecreaseLarge()
      {
         double num = this.GetStep(this.LargeChange);

         // Same snapping as the small decrease but with the large step. Example: Value 250, step
         // 100 gives 200.
         this.Value = Math.Max((Math.Ceiling(this.Value / num) - 1.0) * num, this.Minimum);
      }

      //
      // Summary:
      //     Returns the step for a change, scaled by the pressed modifier keys and
      //     never smaller than the precision given by SpinTextBox.DecimalPlaces.
      private double GetStep(double change)
      {
         double step = change * GetModifierFactor();
         // The step is never finer than the displayed precision, so a step that rounds away in
         // coercion cannot leave the value unchanged. Example: DecimalPlaces 0, Shift with
         // SmallChange 1 gives 0.5, raised to 1; with DecimalPlaces 2 it stays 0.5.
         return Math.Max(step, Math.Pow(10.0, -this.DecimalPlaces));
      }
      //
      // Summary:
      //     Returns the factor applied to a change based on the user's keyboard input.
      //
      // Returns:
      //     10 when Ctrl is pressed, 0.5 when Shift is pressed, otherwise 1.
      private static double GetModifierFactor()
      {
         // Only an exact single modifier counts; Ctrl+Shift or any other combination falls to the
         // default factor of 1.
         switch (Keyboard.Modifiers)
         {
            case ModifierKeys.Control:
               return 10.0;
            case ModifierKeys.Shift:
               return 0.5;
            default:
               return 1.0;
         }
      }
      //
      // Summary:
      //     Handles the increase command to increment the value of the spin box.
      private static void OnIncreaseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         SpinTextBox spinTextBox = sender as SpinTextBox;
         if (spinTextBox != null && !spinTextBox.IsReadOnly)
         {
            spinTextBox.OnIncreaseSmall();
         }
      }
      //
      // Summary:
      //     Handles the decrease command to decrement the value of the spin box.
      private static void OnDecreaseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         SpinTextBox spinTextBox = sender as SpinTextBox;
         if (spinTextBox != null && !spinTextBox.IsReadOnly)
         {
            spinTextBox.OnDecreaseSmall();
         }
      }
      //
      // Summary:
      //     Initializes the SpinTextBox.IncreaseCommand and
      //     SpinTextBox.DecreaseCommand routed commands and
      //     registers command and input bindings.
      private static void RegisterCommands()
      {
         increaseCommand = new RoutedCommand(IncreaseCommandName, typeof(SpinTextBox));
         CommandManager.RegisterClassCommandBinding(typeof(SpinTextBox), new CommandBinding(increaseCommand, new ExecutedRoutedEventHandler(SpinTextBox.OnIncreaseCommandExecuted)));
         CommandManager.RegisterClassInputBinding(typeof(SpinTextBox), new InputBinding(increaseCommand, new KeyGesture(Key.Up)));
         CommandManager.RegisterClassInputBinding(typeof(SpinTextBox), new InputBinding(increaseCommand, new MouseWheelGesture(MouseWheelDirection.WheelUp)));

         decreaseCommand = new RoutedCommand(DecreaseCommandName, typeof(SpinTextBox));
         CommandManager.RegisterClassCommandBinding(typeof(SpinTextBox), new CommandBinding(decreaseCommand, new ExecutedRoutedEventHandler(SpinTextBox.OnDecreaseCommandExecuted)));
         CommandManager.RegisterClassInputBinding(typeof(SpinTextBox), new InputBinding(decreaseCommand, new KeyGesture(Key.Down)));
         CommandManager.RegisterClassInputBinding(typeof(SpinTextBox), new InputBinding(decreaseCommand, new MouseWheelGesture(MouseWheelDirection.WheelDown)));
      }

      //
      // Summary:
      //     Returns a System.Windows.Automation.Peers.RangeBaseAutomationPeer
      //     for the WPF automation infrastructure.
      //
      // Returns:
      //     The class-specific subclass of System.Windows.Automation.Peers.AutomationPeer
      //     that is used for the SpinTextBox.
      protected override AutomationPeer OnCreateAutomationPeer()
      {
         return new RangeBaseAutomationPeer(this);
      }

      //
      // Summary:
      //     Initializes static members of the SpinTextBox
      //     class.
      static SpinTextBox()
      {
         SpinTextBox.IsReadOnlyProperty = TextBoxBase.IsReadOnlyProperty.AddOwner(typeof(SpinTextBox));
         // The validate callback rejects negative DecimalPlaces with an exception before the value
         // is stored; Math.Round and Math.Pow depend on a non-negative count.
         SpinTextBox.DecimalPlacesProperty = DependencyProperty.Register("DecimalPlaces", typeof(int), typeof(SpinTextBox), new FrameworkPropertyMetadata(DefaultDecimalPlaces, new PropertyChangedCallback(SpinTextBox.OnDecimalPlacesChanged)), new ValidateValueCallback(SpinTextBox.IsValidDecimalPlaces));
         // Must run before any instance exists, because the command properties return the static
         // fields it assigns.
         RegisterCommands();
         FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata(typeof(SpinTextBox)));

         FrameworkPropertyMetadata minimumMetadata = new FrameworkPropertyMetadata(DefaultMinimum);
         minimumMetadata.CoerceValueCallback = new CoerceValueCallback(SpinTextBox.OnCoerceMinimum);
         RangeBase.MinimumProperty.OverrideMetadata(typeof(SpinTextBox), minimumMetadata);

         FrameworkPropertyMetadata maximumMetadata = new FrameworkPropertyMetadata(DefaultMaximum);
         maximumMetadata.CoerceValueCallback = new CoerceValueCallback(SpinTextBox.OnCoerceMaximum);
         RangeBase.MaximumProperty.OverrideMetadata(typeof(SpinTextBox), maximumMetadata);

         RangeBase.SmallChangeProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata(DefaultSmallChange));
         RangeBase.LargeChangeProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata(DefaultLargeChange));

         FrameworkPropertyMetadata valueMetadata = new FrameworkPropertyMetadata();
         valueMetadata.AffectsRender = true;
         valueMetadata.CoerceValueCallback = new CoerceValueCallback(SpinTextBox.OnCoerceValue);
         RangeBase.ValueProperty.OverrideMetadata(typeof(SpinTextBox), valueMetadata);

         KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));
         KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));
         // The final argument true makes this handler run even for keys already marked handled,
         // such as those the inner text box consumed.
         EventManager.RegisterClassHandler(typeof(SpinTextBox), Keyboard.KeyDownEvent, new KeyEventHandler(SpinTextBox.OnKeyDownClass), true);
         EventManager.RegisterClassHandler(typeof(SpinTextBox), UIElement.GotFocusEvent, new RoutedEventHandler(SpinTextBox.OnGotFocusClass));
      }
      //
      // Summary:
      //     Coerces the value of this SpinTextBox: it is rounded to
      //     SpinTextBox.DecimalPlaces and kept between the minimum and the maximum.
      internal static object OnCoerceValue(DependencyObject d, object value)
      {
         SpinTextBox spinTextBox = (SpinTextBox)d;
         // Rounding happens before the clamp, so the result always lies within the limits even
         // when rounding pushes past one of them. Example: DecimalPlaces 0, Maximum 5, value 5.4
         // gives 5.
         double rounded = Math.Round((double)value, spinTextBox.DecimalPlaces);
         // Min is applied before Max, so Minimum wins if it ever exceeds Maximum; OnCoerceMaximum
         // keeps Maximum at or above Minimum.
         return Math.Max(Math.Min(rounded, spinTextBox.Maximum), spinTextBox.Minimum);
      }
      //
      // Summary:
      //     Coerces the maximum of this SpinTextBox: it is rounded to
      //     SpinTextBox.DecimalPlaces and kept at or above the minimum.
      private static object OnCoerceMaximum(DependencyObject d, object value)
      {
         SpinTextBox spinTextBox = (SpinTextBox)d;
         double rounded = Math.Round((double)value, spinTextBox.DecimalPlaces);
         // Keeps Maximum from falling below Minimum. The minimum coercion does not push Maximum
         // back up, so the ordering holds only when Maximum is coerced after Minimum changes.
         return Math.Max(rounded, spinTextBox.Minimum);
      }
      //
      // Summary:
      //     Coerces the minimum of this SpinTextBox by rounding it to
      //     SpinTextBox.DecimalPlaces.
      private static object OnCoerceMinimum(DependencyObject d, object value)
      {
         SpinTextBox spinTextBox = (SpinTextBox)d;
         return Math.Round((double)value, spinTextBox.DecimalPlaces);
      }

      //
      // Summary:
      //     Provides handling for when certain keyboard buttons are pressed. The Up
      //     Arrow and Down Arrow keys result in the value being adjusted by the small
      //     change amount while the Page Up and Page Down result in the value being
      //     adjusted by the large change amount.
      private static void OnKeyDownClass(object sender, KeyEventArgs e)
      {
         SpinTextBox spinTextBox = sender as SpinTextBox;
         // The result of the as cast is used without a null check; the handler is registered only
         // for SpinTextBox, so sender is expected to be one.
         if (spinTextBox.IsReadOnly)
         {
            return;
         }

         switch (e.Key)
         {
            case Key.Prior:
               spinTextBox.OnIncreaseLarge();
               break;
            case Key.Next:
               spinTextBox.OnDecreaseLarge();
               break;
            case Key.Up:
               spinTextBox.OnIncreaseSmall();
               e.Handled = true;
               break;
            case Key.Down:
               spinTextBox.OnDecreaseSmall();
               e.Handled = true;
               break;
         }
      }

      //
      // Summary:
      //     Handles the focus event to move the keyboard focus to the text box
      //     of the spin box.
      private static void OnGotFocusClass(object sender, RoutedEventArgs e)
      {
         SpinTextBox spinTextBox = (SpinTextBox)sender;
         // Skips events that are already handled and the time before the template is applied, when
         // there is no text box to move focus to.
         if (e.Handled || spinTextBox.textBox == null)
         {
            return;
         }

         spinTextBox.textBox.Focus();
         // Marking the event handled stops the GotFocus raised by the inner text box from being
         // redirected again as it bubbles back here.
         e.Handled = true;
      }

      //
      // Summary:
      //     Called when the SpinTextBox control template is applied;
      //     connects the text box and the buttons of the template.
      public override void OnApplyTemplate()
      {
         base.OnApplyTemplate();

         this.textBox = this.GetTemplateChild(TextBoxPartName) as TextBox;
         if (this.textBox != null)
         {
            // Explicit update means typed text reaches Value only through the UpdateSource calls
            // in OnTextBoxTextChanged, where out-of-range input is clamped first (below the
            // minimum, in OnTextBoxLostFocus).
            this.textBox.SetBinding(TextBox.TextProperty, new Binding("Value")
            {
               Source = this,
               Mode = BindingMode.TwoWay,
               UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
               BindsDirectlyToSource = true
            });
            this.textBox.SetBinding(UIElement.IsEnabledProperty, new Binding("AcceptsTextInput")
            {
               Source = this,
               Mode = BindingMode.OneWay,
               UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
               BindsDirectlyToSource = true
            });
            this.textBox.TextChanged += new TextChangedEventHandler(this.OnTextBoxTextChanged);
            this.textBox.LostFocus += new RoutedEventHandler(this.OnTextBoxLostFocus);
         }

         this.buttonUp = this.GetTemplateChild(ButtonUpPartName) as RepeatButton;
         if (this.buttonUp != null)
         {
            this.buttonUp.Command = SpinTextBox.IncreaseCommand;
            this.buttonUp.SetBinding(UIElement.IsEnabledProperty, new Binding("CurrentContext")
            {
               Source = this,
               Mode = BindingMode.TwoWay,
               UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
         }

         this.buttonDown = this.GetTemplateChild(ButtonDownPartName) as RepeatButton;
         if (this.buttonDown == null)
         {
            return;
         }

         this.buttonDown.Command = SpinTextBox.DecreaseCommand;
         this.buttonDown.SetBinding(UIElement.IsEnabledProperty, new Binding("HasRegion")
         {
            Source = this,
            Mode = BindingMode.OneWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
         });
      }

      //
      // Summary:
      //     Selects all the text in the SpinTextBox.
      public void SelectAll()
      {
         if (this.textBox != null)
         {
            this.textBox.SelectAll();
         }
      }

      //
      // Summary:
      //     Called as a result of the System.Windows.Controls.Primitives.TextBoxBase.TextChanged
      //     event.
      private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
      {
         // isUpdating blocks the re-entry caused by UpdateTarget rewriting the text; lastText
         // skips events whose text has not changed since the last handled one.
         if (this.textBox.Text == this.lastText || this.isUpdating)
         {
            return;
         }

         this.isUpdating = true;
         BindingExpression bindingExpression = this.textBox.GetBindingExpression(TextBox.TextProperty);
         double num;
         if (!double.TryParse(this.textBox.Text, out num))
         {
            // Unparseable text is still pushed to the binding; the conversion fails there and
            // Value keeps its last valid number.
            bindingExpression.UpdateSource();
         }
         else
         {
            if (num < this.Minimum)
            {
               // A number below the minimum may be the first digits of a larger one, so it stays
               // as typed and is clamped when the text box loses the focus.
            }
            else if (num > this.Maximum)
            {
               // Input above the maximum is replaced by the limit instead of being pushed through
               // the binding.
               this.Value = this.Maximum;
            }
            else
            {
               bindingExpression.UpdateSource();
            }

            // Rewrites the text from the coerced Value when it differs from the typed number, so
            // clamping to the maximum and rounding show up at once while a trailing decimal point stays.
            if (this.Value != num && num >= this.Minimum)
            {
               bindingExpression.UpdateTarget();
            }
         }

         // Recorded after UpdateTarget so the stored text is the one shown, not the one typed.
         this.lastText = this.textBox.Text;
         this.isUpdating = false;
      }
      //
      // Summary:
      //     Restores the text in the spin box from its current value when the text
      //     box loses the focus, after a number left below the minimum is clamped to it.
      private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
      {
         BindingExpression bindingExpression = this.textBox.GetBindingExpression(TextBox.TextProperty);
         double num;
         if (double.TryParse(this.textBox.Text, out num) && num < this.Minimum)
         {
            this.Value = this.Minimum;
         }
         // Discards any unparseable text left in the box by showing the current Value again.
         bindingExpression.UpdateTarget();
      }

      private static RoutedCommand increaseCommand;

      private static RoutedCommand decreaseCommand;

      //
      // Summary:
      //     Initializes a new instance of the SpinTextBox
      //     class.
      public SpinTextBox()
      {
         // Starts as empty so that an empty text box raises no update on its first change.
         this.lastText = string.Empty;
      }
   }
}
