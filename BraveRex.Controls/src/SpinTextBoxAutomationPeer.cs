/*
 * Exposes a SpinTextBox to UI Automation as a spinner whose range-value pattern reads and writes
 * the owner's Value, bounds and step sizes. GetPattern returns the peer itself for RangeValue, so
 * clients reach the explicit IRangeValueProvider members below. SetValueReal raises the automation
 * Value change event with the old and new values its caller supplies.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BraveRex.Controls
{
  /// <summary>
  /// Automation peer of a textbox having spin buttons.
  /// </summary>
  internal class SpinTextBoxAutomationPeer : RangeBaseAutomationPeer, IRangeValueProvider
  {
    public SpinTextBoxAutomationPeer(SpinTextBox owner)
      : base(owner)
    {
    }

    protected override string GetClassNameCore()
    {
      return "SpinTextBox";
    }
    protected override AutomationControlType GetAutomationControlTypeCore()
    {
      return AutomationControlType.Spinner;
    }
    public override object GetPattern(PatternInterface pattern)
    {
      // Returning this peer instead of the base result routes range-value calls through the
      // explicit members below.
      if (pattern == PatternInterface.RangeValue)
        return this;
      return base.GetPattern(pattern);
    }

    internal void SetValueReal(double oldValue, double newValue)
    {
      RaisePropertyChangedEvent(RangeValuePatternIdentifiers.ValueProperty, oldValue, newValue);
    }

    bool IRangeValueProvider.IsReadOnly
    {
      // A disabled control counts as read-only, matching the check in SetValue.
      get { return !IsEnabled(); }
    }
    double IRangeValueProvider.LargeChange
    {
      get { return Owner.LargeChange; }
    }
    double IRangeValueProvider.Maximum
    {
      get { return Owner.Maximum; }
    }
    double IRangeValueProvider.Minimum
    {
      get { return Owner.Minimum; }
    }
    void IRangeValueProvider.SetValue(double value)
    {
      if (!IsEnabled())
        throw new ElementNotEnabledException();

      // Bounds are inclusive: with Minimum 0 and Maximum 10, both 0 and 10 are accepted and 10.5
      // throws.
      if (value < Owner.Minimum || value > Owner.Maximum)
        throw new ArgumentOutOfRangeException("value");

      Owner.Value = value;
    }
    double IRangeValueProvider.SmallChange
    {
      get { return Owner.SmallChange; }
    }
    double IRangeValueProvider.Value
    {
      get { return Owner.Value; }
    }

    private new SpinTextBox Owner
    {
      // The cast holds because the only constructor takes a SpinTextBox.
      get { return (SpinTextBox)base.Owner; }
    }
  }
}
