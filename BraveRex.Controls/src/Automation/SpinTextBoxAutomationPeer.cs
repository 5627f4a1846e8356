/*
 * Exposes a SpinTextBox to UI Automation as a Spinner that supports the RangeValue pattern, so
 * automation clients can read and set its value. Each range-value query forwards to the owning
 * SpinTextBox, which is reached by casting the peer's Owner, so the peer keeps no state of its
 * own. SetValue checks that the control is enabled and that the value is in range before writing
 * the owner's Value. RaiseValuePropertyChangedEvent reports value changes to listening clients.
 */
namespace BraveRex.Controls.Automation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Effects;
    using Microsoft.Win32;

    internal class SpinTextBoxAutomationPeer : System.Windows.Automation.Peers.RangeBaseAutomationPeer, 
        System.Windows.Automation.Provider.IRangeValueProvider
    {
        public SpinTextBoxAutomationPeer(BraveRex.Controls.SpinTextBox owner)
            : base(owner)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetClassNameCore()
        {
            return EncodedStrings.StringTable.Get(562);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.Spinner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetPattern(System.Windows.Automation.Peers.PatternInterface patternInterface)
        {
            // Returning the peer itself for RangeValue sends clients to the explicit
            // IRangeValueProvider members below, and every other pattern falls back to the base
            // peer.
            if (patternInterface == System.Windows.Automation.Peers.PatternInterface.RangeValue)
            {
                return this;
            }
            else
            {
                return base.GetPattern(patternInterface);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseValuePropertyChangedEvent(double oldValue, double newValue)
        {
            // Sends the old and new values so listening clients can follow the change, and it does
            // not alter the control's value itself.
            this.RaisePropertyChangedEvent(System.Windows.Automation.RangeValuePatternIdentifiers.ValueProperty, oldValue, newValue);
        }

        bool System.Windows.Automation.Provider.IRangeValueProvider.IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A disabled owner reports itself as read-only, which matches SetValue, since
                // SetValue rejects writes while the control is disabled.
                return !(this.IsEnabled());
            }
        }

        double System.Windows.Automation.Provider.IRangeValueProvider.LargeChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.GetOwningSpinTextBox().LargeChange;
            }
        }

        double System.Windows.Automation.Provider.IRangeValueProvider.Maximum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.GetOwningSpinTextBox().Maximum;
            }
        }

        double System.Windows.Automation.Provider.IRangeValueProvider.Minimum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.GetOwningSpinTextBox().Minimum;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void System.Windows.Automation.Provider.IRangeValueProvider.SetValue(double value)
        {
            // The checks run in order, so a disabled control throws ElementNotEnabledException
            // before any range test is made.
            if (!this.IsEnabled())
            {
                throw new System.Windows.Automation.ElementNotEnabledException();
            }

            // The bounds are inclusive and are read from the owner at call time, so with Minimum 0
            // and Maximum 10 a value of 10 is accepted and 10.5 throws.
            if (value > this.GetOwningSpinTextBox().Maximum)
            {
                throw new ArgumentOutOfRangeException(EncodedStrings.StringTable.Get(588));
            }

            if (value < this.GetOwningSpinTextBox().Minimum)
            {
                throw new ArgumentOutOfRangeException(EncodedStrings.StringTable.Get(588));
            }

            // Only values that lie within Minimum and Maximum reach the owner's Value setter.
            this.GetOwningSpinTextBox().Value = value;
        }

        double System.Windows.Automation.Provider.IRangeValueProvider.SmallChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.GetOwningSpinTextBox().SmallChange;
            }
        }

        double System.Windows.Automation.Provider.IRangeValueProvider.Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.GetOwningSpinTextBox().Value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private BraveRex.Controls.SpinTextBox GetOwningSpinTextBox()
        {
            // The constructor accepts only a SpinTextBox, so this cast of Owner holds, and every
            // provider member reaches the control through it.
            return (BraveRex.Controls.SpinTextBox)this.Owner;
        }
    }
}
