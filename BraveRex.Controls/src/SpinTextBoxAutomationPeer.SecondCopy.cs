/*
 * Exposes a spin text box to UI Automation as a spinner that supports the RangeValue pattern.
 * GetPattern hands back the peer itself for that pattern, so clients read and write through the
 * explicit IRangeValueProvider members. Each of those members forwards to the owning control, and
 * SetValue checks enabled state and bounds before it assigns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls.Primitives;
using IJJMANNMAJALCDMIIKKLJBAAIOONCJFPEOLJ;

namespace BraveRex.Controls {
    internal class SpinTextBoxAutomationPeer : RangeBaseAutomationPeer, IRangeValueProvider
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpinTextBoxAutomationPeer(SpinTextBox e)
            : base((RangeBase)e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetClassNameCore()
        {
            // The class name comes from an indexed string lookup rather than a literal.
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(562);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Spinner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetPattern(PatternInterface e)
        {
            // Only RangeValue is answered here, and every other pattern request falls through to
            // the base peer.
            if (e == PatternInterface.RangeValue)
            {
                return this;
            }
            return base.GetPattern(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseValuePropertyChangedEvent(double oldValue, double newValue)
        {
            // Takes the old and new values and reports them on the RangeValue ValueProperty, so
            // listening clients see both.
            RaisePropertyChangedEvent(RangeValuePatternIdentifiers.ValueProperty, oldValue, newValue);
        }

        bool IRangeValueProvider.IsReadOnly
        {
            // Read-only exactly when the element is disabled, which matches the first check in
            // SetValue.
            get { return !IsEnabled(); }
        }

        double IRangeValueProvider.LargeChange
        {
            get { return OwningSpinTextBox.LargeChange; }
        }

        double IRangeValueProvider.Maximum
        {
            get { return OwningSpinTextBox.Maximum; }
        }

        double IRangeValueProvider.Minimum
        {
            get { return OwningSpinTextBox.Minimum; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IRangeValueProvider.SetValue(double e)
        {
            if (!IsEnabled())
            {
                throw new ElementNotEnabledException();
            }
            double value = e;
            // The bounds are inclusive: with Minimum 0 and Maximum 10, a value of 10 is assigned
            // and 10.5 throws.
            if (value < OwningSpinTextBox.Minimum || value > OwningSpinTextBox.Maximum)
            {
                throw new ArgumentOutOfRangeException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(588));
            }
            OwningSpinTextBox.Value = value;
        }

        double IRangeValueProvider.SmallChange
        {
            get { return OwningSpinTextBox.SmallChange; }
        }

        double IRangeValueProvider.Value
        {
            get { return OwningSpinTextBox.Value; }
        }

        private SpinTextBox OwningSpinTextBox
        {
            // Owner is the element given to the constructor, so this cast back to SpinTextBox
            // holds for peers built through it.
            get { return (SpinTextBox)(object)Owner; }
        }
    }
}
