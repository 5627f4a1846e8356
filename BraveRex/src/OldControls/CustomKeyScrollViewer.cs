/*
 * Extends ScrollViewer so that the mouse wheel scrolls vertically under one modifier-key
 * combination and horizontally under another, each held in a dependency property. The static
 * constructor registers both properties with defaults and coerce callbacks. Each coerce callback
 * rejects a value equal to the other property. OnMouseWheel compares Keyboard.Modifiers exactly
 * against both properties and drives ScrollInfo directly, marking the event handled only when one
 * of them matched.
 */
namespace BraveRex.OldControls
{
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

public partial class CustomKeyScrollViewer : ScrollViewer {

        /// <summary>
        /// With these defaults a bare wheel scrolls vertically and Shift plus wheel scrolls
        /// horizontally.
        /// </summary>
        private const ModifierKeys DefaultVerticalScrollModifier = ModifierKeys.None;


        private const ModifierKeys DefaultHorisontalScrollModifier = ModifierKeys.Shift;

        public static readonly DependencyProperty VerticalScrollModifierProperty;


        public static readonly DependencyProperty HorisontalScrollModifierProperty;

        /// <summary>
        /// For a target that is not a CustomKeyScrollViewer the value passes through unchanged;
        /// otherwise it defers to the virtual instance hook, so subclasses can replace the rule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static object CoerceVerticalScrollModifier(DependencyObject d, object baseValue) {

            CustomKeyScrollViewer viewer = d as CustomKeyScrollViewer;

            if (viewer == null) {

                return baseValue;

            }

            return viewer.OnCoerceVerticalScrollModifier((ModifierKeys)baseValue);

        }

        /// <summary>
        /// Empty, so changing one modifier does not re-coerce the other; the uniqueness check runs
        /// only on the property being set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnVerticalScrollModifierChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {

        }

        /// <summary>
        /// Returning UnsetValue makes WPF reject the new value and keep the previous one. With the
        /// defaults None and Shift, setting VerticalScrollModifier to Shift leaves it at None.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual object OnCoerceVerticalScrollModifier(ModifierKeys value) {

            if (value == HorisontalScrollModifier) {

                return DependencyProperty.UnsetValue;

            }

            return value;

        }

        public ModifierKeys VerticalScrollModifier {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {

                return (ModifierKeys)GetValue(VerticalScrollModifierProperty);

            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {

                SetValue(VerticalScrollModifierProperty, value);

            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static object CoerceHorisontalScrollModifier(DependencyObject d, object baseValue) {

            CustomKeyScrollViewer viewer = d as CustomKeyScrollViewer;

            if (viewer == null) {

                return baseValue;

            }

            return viewer.OnCoerceHorisontalScrollModifier((ModifierKeys)baseValue);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnHorisontalScrollModifierChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {

        }

        /// <summary>
        /// Mirror of the vertical rule: a horizontal value equal to the current vertical one is
        /// rejected and the old value stays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual object OnCoerceHorisontalScrollModifier(ModifierKeys value) {

            if (value == VerticalScrollModifier) {

                return DependencyProperty.UnsetValue;

            }

            return value;

        }

        public ModifierKeys HorisontalScrollModifier {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {

                return (ModifierKeys)GetValue(HorisontalScrollModifierProperty);

            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {

                SetValue(HorisontalScrollModifierProperty, value);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnMouseWheel(MouseWheelEventArgs e) {

            // When this call with argument 16 returns true, the handler returns at once and leaves
            // the event unhandled; base.OnMouseWheel is not called on any path through this
            // method.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(16)) {

                return;

            }

            if (e.Handled) {

                return;

            }

            // Without a ScrollInfo there is nothing to scroll, so the event is left for other
            // handlers.
            if (ScrollInfo == null) {

                return;

            }

            // Matching is exact: Ctrl+Shift equals neither Shift nor None, so it reaches a return
            // branch and the event bubbles on unhandled.
            ModifierKeys modifiers = Keyboard.Modifiers;

            // A Delta of zero counts as upward. Vertical is tested first in each branch. Under the
            // defaults, no modifier with Delta 120 calls MouseWheelUp, and Shift with Delta -120
            // calls MouseWheelLeft.
            if (e.Delta >= 0) {

                if (modifiers == VerticalScrollModifier) {

                    ScrollInfo.MouseWheelUp();

                }
                else if (modifiers == HorisontalScrollModifier) {

                    ScrollInfo.MouseWheelRight();

                }
                else {

                    return;

                }

            }
            else {

                if (modifiers == VerticalScrollModifier) {

                    ScrollInfo.MouseWheelDown();

                }
                else if (modifiers == HorisontalScrollModifier) {

                    ScrollInfo.MouseWheelLeft();

                }
                else {

                    return;

                }

            }

            // Reached only after one of the scroll calls, so unmatched combinations stay unhandled
            // and can reach parent elements.
            e.Handled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomKeyScrollViewer() {

            EnsureRuntime();
            dr(this);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static CustomKeyScrollViewer() {

            // EnsureRuntime runs before both Register calls, so its work precedes fetching the
            // property names below.
            EnsureRuntime();

            // The property name comes from a lookup call rather than a literal. The coerce
            // callback is attached here, so the uniqueness rule applies from registration onward.
            VerticalScrollModifierProperty = DependencyProperty.Register((string)OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(564), typeof(ModifierKeys), typeof(CustomKeyScrollViewer), new FrameworkPropertyMetadata(DefaultVerticalScrollModifier, new PropertyChangedCallback(OnVerticalScrollModifierChanged), new CoerceValueCallback(CoerceVerticalScrollModifier)));

            HorisontalScrollModifierProperty = DependencyProperty.Register((string)OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(612), typeof(ModifierKeys), typeof(CustomKeyScrollViewer), new FrameworkPropertyMetadata(DefaultHorisontalScrollModifier, new PropertyChangedCallback(OnHorisontalScrollModifierChanged), new CoerceValueCallback(CoerceHorisontalScrollModifier)));
        }

        /// <summary>
        /// Called first by both constructors; it only forwards to one static call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EnsureRuntime() {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
        }
    }
}
