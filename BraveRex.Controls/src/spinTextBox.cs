/*
 * A numeric spin box built on RangeBase, in which a templated TextBox shows Value and buttons,
 * arrow keys, PageUp/PageDown and the mouse wheel step it. The static constructor overrides
 * metadata so Minimum, Maximum and Value are rounded to DecimalPlaces and Value is clamped into
 * range. It also registers the shared commands and the class-level key and focus handlers.
 * OnApplyTemplate finds the template parts, binds the box's Text to Value with explicit updates,
 * and hooks TextChanged and LostFocus, which push text into Value and write the coerced result
 * back. Step methods snap Value to multiples of a step scaled by the held modifier keys.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using BraveRex.Controls.Input;

namespace BraveRex.Controls
{
    /// <summary>
    /// Each declared part is optional at run time: OnApplyTemplate null-checks every lookup, so a
    /// template lacking one simply loses that feature.
    /// </summary>
    [DefaultEvent("ValueChanged")]
    [DefaultProperty("Value")]
    [TemplatePart(Name = PART_ButtonUp, Type = typeof (RepeatButton))]
    [TemplatePart(Name = PART_ButtonDown, Type = typeof (RepeatButton))]
    [TemplatePart(Name = PART_TextBox, Type = typeof (TextBox))]
    public class SpinTextBox : RangeBase
    {
        /// <summary>
        /// These strings must match the x:Name values used in the control template.
        /// </summary>
        private const string PART_ButtonUp = "PART_ButtonUp";
        private const string PART_ButtonDown = "PART_ButtonDown";
        private const string PART_TextBox = "PART_TextBox";

        private const string IncreaseCommandName = "IncreaseCommand";
        private const string DecreaseCommandName = "DecreaseCommand";

        private const double DefaultMinimumValue = 0.0d;
        private const double DefaultValue = 0.0d;
        /// <summary>
        /// A default Maximum of double.MaxValue leaves the range effectively open above unless the
        /// caller sets it.
        /// </summary>
        private const double DefaultMaximumValue = double.MaxValue;
        private const double DefaultSmallChange = 1d;
        private const double DefaultLargeChange = 100d;

        private const int DefaultDecimalPlacesValue = 0;

        private TextBox _textBox;

        private RepeatButton _buttonUp;
        private RepeatButton _buttonDown;

        /// <summary>
        /// Holds the last text textBox_TextChanged processed, so a later event carrying the same
        /// text is ignored.
        /// </summary>
        private string _oldValueOfTextBox = string.Empty;
        /// <summary>
        /// Re-entrancy guard that is set while textBox_TextChanged pushes or pulls the binding, so
        /// the TextChanged raised by that work returns early.
        /// </summary>
        private bool _userInputChangedValue;

        /// <summary>
        /// Created once by CreateCommands in the static constructor and shared by every instance.
        /// </summary>
        private static RoutedCommand _increaseCommand;
        private static RoutedCommand _decreaseCommand;

        public bool IsReadOnly
        {
            get { return (bool) GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Reuses the TextBoxBase property. When it is true, the command handlers and HandleKeyDown
        /// leave Value untouched.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = TextBoxBase.IsReadOnlyProperty.AddOwner(typeof (SpinTextBox));

        /// <summary>
        /// Forwards to the virtual instance method so a subclass can change the rule.
        /// Non-SpinTextBox owners and null values pass through unchanged.
        /// </summary>
        private static object OnCoerceDecimalPlaces(DependencyObject e, object o)
        {
            var spinTextBox = e as SpinTextBox;
            return spinTextBox == null || o == null ? o : spinTextBox.OnCoerceDecimalPlaces((int) o);
        }

        private static void OnDecimalPlacesChanged(DependencyObject e, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Returning UnsetValue makes WPF reject a negative value and keep the previous
        /// DecimalPlaces.
        /// </summary>
        protected virtual object OnCoerceDecimalPlaces(int value)
        {
            return value >= 0 ? value : DependencyProperty.UnsetValue;
        }


        /// <summary>
        /// Sets both the rounding applied by the coerce callbacks and the smallest step,
        /// 10^-DecimalPlaces, used by the step methods.
        /// </summary>
        [Category("Behavior")]
        [Bindable(true)]
        public int DecimalPlaces
        {
            get { return (int) GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register("DecimalPlaces",
                                                                                                      typeof (int),
                                                                                                      typeof (SpinTextBox),
                                                                                                      new UIPropertyMetadata(DefaultDecimalPlacesValue, OnDecimalPlacesChanged, OnCoerceDecimalPlaces));

        /// <summary>
        /// Public so template buttons or other elements can invoke it. OnApplyTemplate assigns it
        /// to PART_ButtonUp.
        /// </summary>
        public static RoutedCommand IncreaseCommand
        {
            get { return _increaseCommand; }
        }

        public static RoutedCommand DecreaseCommand
        {
            get { return _decreaseCommand; }
        }

        
        /// <summary>
        /// Moves to the next multiple of the step above Value. The check guards against
        /// floating-point error: with Value 0.3 and step 0.1, 0.3/0.1 is 2.9999999999999996, the
        /// floor gives 2, and 3*0.1 is 0.30000000000000004, which rounds back to 0.3, so one more
        /// step yields 0.4.
        /// </summary>
        protected virtual void OnIncreaseSmall()
        {
            double multi = GetMultiplierByModifiers(SmallChange);
            double next = (Math.Floor(Value/multi) + 1)*multi;
            if (Math.Round(next, DecimalPlaces) <= Value)
                next += multi;
            Value = Math.Min(next, Maximum);
        }
        
        /// <summary>
        /// Moves to the next multiple below Value, clamped to Minimum. For example, Value 1.2 with
        /// step 0.5 gives Ceiling(2.4)=3, then 2, then 1.0.
        /// </summary>
        protected virtual void OnDecreaseSmall()
        {
            double multi = GetMultiplierByModifiers(SmallChange);
            Value = Math.Max((Math.Ceiling(Value/multi) - 1)*multi, Minimum);
        }

        /// <summary>
        /// Same snapping with LargeChange. Value 250 with step 100 gives Floor(2.5)+1=3, so 300.
        /// With Ctrl held the step is 1000, giving 1000.
        /// </summary>
        protected virtual void OnIncreaseLarge()
        {
            double multi = GetMultiplierByModifiers(LargeChange);
            Value = Math.Min((Math.Floor(Value/multi) + 1)*multi, Maximum);
        }

        protected virtual void OnDecreaseLarge()
        {
            double multi = GetMultiplierByModifiers(LargeChange);
            Value = Math.Max((Math.Ceiling(Value/multi)-1)*multi, Minimum);
        }

        /// <summary>
        /// Scales the change by the modifier factor, but never below one unit of the last decimal
        /// place. With SmallChange 1, Shift held and DecimalPlaces 0, 0.5 is raised to 1, so Shift
        /// has no effect there.
        /// </summary>
        private double GetMultiplierByModifiers(double initValue)
        {
            double value;

            double modifierMultiplier = GetModifierMultiplier();
            double roundMultiplier = Math.Pow(10, -DecimalPlaces);

            value = initValue*modifierMultiplier;
            value = Math.Max(value, roundMultiplier);
            return value;
        }

        /// <summary>
        /// Reads the modifiers at the moment of the step and needs an exact match, so Ctrl+Shift
        /// falls to the default of 1.
        /// </summary>
        private static double GetModifierMultiplier()
        {
            switch (Keyboard.Modifiers)
            {
                case ModifierKeys.Control | ModifierKeys.Alt:
                    return 1d;
                case ModifierKeys.Control:
                    return 10d;
                case ModifierKeys.Shift:
                    return 0.5d;
                default:
                    return 1d;
            }
        }

        /// <summary>
        /// Class handler for IncreaseCommand. The sender is the SpinTextBox that the command was
        /// routed to.
        /// </summary>
        private static void IncreaseSmall(object sender, ExecutedRoutedEventArgs e)
        {

            var numericUpDown = sender as SpinTextBox;
            if (numericUpDown != null && !numericUpDown.IsReadOnly)
            {
                numericUpDown.OnIncreaseSmall();
            }
        }

        private static void DecreaseSmall(object sender, ExecutedRoutedEventArgs e)
        {

            var numericUpDown = sender as SpinTextBox;
            if (numericUpDown != null && !numericUpDown.IsReadOnly)
            {
                numericUpDown.OnDecreaseSmall();
            }
        }

        /// <summary>
        /// Each command gets one class command binding plus two class input bindings, a key and a
        /// wheel direction, applied to every SpinTextBox.
        /// </summary>
        private static void CreateCommands()
        {
            _increaseCommand = new RoutedCommand(IncreaseCommandName, typeof (SpinTextBox));
            CommandManager.RegisterClassCommandBinding(typeof (SpinTextBox), new CommandBinding(_increaseCommand, IncreaseSmall));
            CommandManager.RegisterClassInputBinding(typeof (SpinTextBox), new InputBinding(_increaseCommand, new KeyGesture(Key.Up)));
            CommandManager.RegisterClassInputBinding(typeof (SpinTextBox), new InputBinding(_increaseCommand, new MouseWheelGesture(MouseWheelDirection.WheelUp)));

            _decreaseCommand = new RoutedCommand(DecreaseCommandName, typeof (SpinTextBox));
            CommandManager.RegisterClassCommandBinding(typeof (SpinTextBox), new CommandBinding(_decreaseCommand, DecreaseSmall));
            CommandManager.RegisterClassInputBinding(typeof (SpinTextBox), new InputBinding(_decreaseCommand, new KeyGesture(Key.Down)));
            CommandManager.RegisterClassInputBinding(typeof (SpinTextBox), new InputBinding(_decreaseCommand, new MouseWheelGesture(MouseWheelDirection.WheelDown)));
        }

        /// <summary>
        /// Exposes the control to UI automation as a range value with Minimum, Maximum and Value.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RangeBaseAutomationPeer(this);
        }

        /// <summary>
        /// Tab navigation Once makes the control and its inner parts a single tab stop.
        /// CreateCommands runs here, so IncreaseCommand and DecreaseCommand are set before any
        /// template is applied.
        /// </summary>
        static SpinTextBox()
        {
            KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(typeof (SpinTextBox), new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof (SpinTextBox), new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));

            ValueProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata { AffectsRender = true, CoerceValueCallback = CoerceValue });
            MinimumProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata(DefaultMinimumValue) { CoerceValueCallback = CoerceMinimum });
            MaximumProperty.OverrideMetadata(typeof(SpinTextBox), new FrameworkPropertyMetadata(DefaultMaximumValue) { CoerceValueCallback = CoerceMaximum });

            SmallChangeProperty.OverrideMetadata(typeof (SpinTextBox), new FrameworkPropertyMetadata(DefaultSmallChange));
            LargeChangeProperty.OverrideMetadata(typeof (SpinTextBox), new FrameworkPropertyMetadata(DefaultLargeChange));

            DefaultStyleKeyProperty.OverrideMetadata(typeof (SpinTextBox), new FrameworkPropertyMetadata(typeof (SpinTextBox)));

            CreateCommands();

            // handledEventsToo is true, so the key handler still runs after the inner TextBox has
            // marked KeyDown as handled. GotFocus is redirected into the text box.
            EventManager.RegisterClassHandler(typeof(SpinTextBox), KeyDownEvent, new KeyEventHandler(HandleKeyDown), true);
            EventManager.RegisterClassHandler(typeof(SpinTextBox), GotFocusEvent, new RoutedEventHandler(textBox_GotFocus));
        }


        /// <summary>
        /// Rounds first, then clamps to Maximum and then to Minimum. With DecimalPlaces 1 and
        /// Maximum 5, an input of 5.26 becomes 5.3, then 5.
        /// </summary>
        private static object CoerceValue(DependencyObject d, object value)
        {
            var spinTextBox = (SpinTextBox)d;

            var newValue = Math.Round((double)value, spinTextBox.DecimalPlaces);    

            return Math.Max(Math.Min(newValue, spinTextBox.Maximum), spinTextBox.Minimum);
        }

        /// <summary>
        /// Rounds and lifts the value to Minimum, so a Maximum set below Minimum becomes equal to
        /// it.
        /// </summary>
        private static object CoerceMaximum(DependencyObject d, object value)
        {
            var spinTextBox = (SpinTextBox)d;
            var newValue = Math.Round((double)value, spinTextBox.DecimalPlaces);

            return Math.Max(newValue, spinTextBox.Minimum);
        }

        private static object CoerceMinimum(DependencyObject d, object value)
        {
            var spinTextBox = (SpinTextBox)d;
            return Math.Round((double)value, spinTextBox.DecimalPlaces);
        }

        #region Event Handling

        /// <summary>
        /// Up and Down are marked handled. PageUp and PageDown change Value but let the event keep
        /// routing.
        /// </summary>
        private static void HandleKeyDown(object sender, KeyEventArgs e)
        {
            var spinTextBox = sender as SpinTextBox;
            if (spinTextBox == null || spinTextBox.IsReadOnly)
                return;

            switch (e.Key)
            {
                case Key.Down:
                    spinTextBox.OnDecreaseSmall();
                    e.Handled = true;
                    break;
                case Key.Up:
                    spinTextBox.OnIncreaseSmall();
                    e.Handled = true;
                    break;
                case Key.PageUp:
                    spinTextBox.OnIncreaseLarge();
                    break;
                case Key.PageDown:
                    spinTextBox.OnDecreaseLarge();
                    break;
            }
        }



        /// <summary>
        /// Moves keyboard focus from the control to its inner text box and marks the event handled.
        /// It does nothing before a template supplies the box.
        /// </summary>
        private static void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var numericUpDown = (SpinTextBox)sender;

            if (numericUpDown._textBox == null || e.Handled)
                return;

            numericUpDown._textBox.Focus();
            e.Handled = true;
        }

        #endregion //Event Handling
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing PART_TextBox leaves _textBox null, so SelectAll and focus forwarding do
            // nothing.
            _textBox = this.GetTemplateChild(PART_TextBox) as TextBox;

            if (_textBox != null)
            {
                // The Explicit trigger means Value changes from typing only through the
                // UpdateSource and UpdateTarget calls in the TextChanged and LostFocus handlers.
                _textBox.SetBinding(TextBox.TextProperty, new Binding("Value")
                {
                    Source = this,
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                    BindsDirectlyToSource = true,
                });
                _textBox.SetBinding(TextBox.IsEnabledProperty, new Binding("IsEnabled")
                {
                    Source = this,
                    Mode = BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    BindsDirectlyToSource = true,
                });
                _textBox.TextChanged += textBox_TextChanged;
                _textBox.LostFocus += textBox_LostFocus;
            }

            _buttonUp = GetTemplateChild(PART_ButtonUp) as RepeatButton;

            if (_buttonUp != null)
            {
                // RepeatButton keeps executing the command while it is held, stepping once per
                // repeat.
                _buttonUp.Command = IncreaseCommand;
                _buttonUp.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled")
                {
                    Source = this,
                    Mode = BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                });
            }
            _buttonDown = GetTemplateChild(PART_ButtonDown) as RepeatButton;

            if (_buttonDown != null)
            {
                _buttonDown.Command = DecreaseCommand;
                _buttonDown.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled")
                {
                    Source = this,
                    Mode = BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                });
            }
        }

        /// <summary>
        /// Does nothing until OnApplyTemplate has found the text box.
        /// </summary>
        public void SelectAll()
        {
            if (_textBox == null)
                return;

            _textBox.SelectAll();
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips text that was already handled, such as the text an UpdateTarget just wrote
            // back.
            if (_textBox.Text == _oldValueOfTextBox)
                return;

            if (_userInputChangedValue)
                return;

            _userInputChangedValue = true;

            BindingExpression bindingExpression = _textBox.GetBindingExpression(TextBox.TextProperty);

            double result;
            // Parsed values are clamped to Minimum/Maximum before reaching Value, then, when
            // Value differs from the parsed number, UpdateTarget pushes the coerced, rounded value
            // back so the box shows what Value actually holds. Unparsable text still goes to UpdateSource, where the binding's
            // conversion decides the outcome.
            if (double.TryParse(_textBox.Text, out result))
            {
                if (result < Minimum)
                    Value = Minimum;
                else if (result > Maximum)
                    Value = Maximum;
                else
                    bindingExpression.UpdateSource();

                // Rewrites the box when coercion changed the number. With Minimum 0, typing -5
                // sets Value to 0 and the box shows 0. With DecimalPlaces 0, typing 2.7 stores 3
                // and shows 3.
                if (Value != result)
                    bindingExpression.UpdateTarget();
            }
            else
            {
                bindingExpression.UpdateSource();
            }

            // Records the text after any write-back, so the TextChanged raised by UpdateTarget is
            // skipped by the equality check.
            _oldValueOfTextBox = _textBox.Text;
            _userInputChangedValue = false;
        }

        /// <summary>
        /// Resets the text from Value on leaving the box, replacing any unparsable text that never
        /// reached Value.
        /// </summary>
        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            BindingExpression bindingExpression = _textBox.GetBindingExpression(TextBox.TextProperty);
            bindingExpression.UpdateTarget();
        }
    }
}
