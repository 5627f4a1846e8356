/*
 * A WPF user control shows a formula as letter, index, equals sign, number, value and unit, with
 * flags for the unit, text box and tooltip, and width and alignment settings for a first part.
 * Every property registers the same change callback, DataChanged, but it acts only on Number: it
 * keeps EqualsSign in step with whether Number has visible text, so callers never set the sign
 * themselves. Value, Gr1Width and Gr1HorizontalAlignment bind two-way by default, so bindings on
 * them write changes back to their source without Mode being set. ToolTipToShow picks a text
 * tooltip when one is set and otherwise falls back to Unit.
 */
using System.Windows;
using System.Windows.Controls;

namespace EC2.Utils.Controls
{
    /// <summary>
    /// Логика взаимодействия для MathFormulaControl.xaml
    /// </summary>
    public partial class MathFormulaControl : UserControl
    {
        public static readonly DependencyProperty LetterProperty = DependencyProperty.Register(name: nameof(Letter), propertyType: typeof(string), ownerType: typeof(MathFormulaControl),
            typeMetadata: new PropertyMetadata(defaultValue: string.Empty, propertyChangedCallback: DataChanged));
        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register(name: nameof(Index), propertyType: typeof(string), ownerType: typeof(MathFormulaControl),
            typeMetadata: new PropertyMetadata(defaultValue: string.Empty, propertyChangedCallback: DataChanged));
        public static readonly DependencyProperty EqualsSignProperty = DependencyProperty.Register(name: nameof(EqualsSign), propertyType: typeof(string), ownerType: typeof(MathFormulaControl),
            typeMetadata: new PropertyMetadata(defaultValue: string.Empty, propertyChangedCallback: DataChanged));
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register(name: nameof(Number), propertyType: typeof(string), ownerType: typeof(MathFormulaControl),
            typeMetadata: new PropertyMetadata(defaultValue: string.Empty, propertyChangedCallback: DataChanged));
        /// <summary>
        /// The default is the text of double.NaN, formatted with the culture that is current when
        /// the type is initialized, not an empty string as for the other text properties.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(name: nameof(Value), propertyType: typeof(string), ownerType: typeof(MathFormulaControl),
            typeMetadata: new FrameworkPropertyMetadata(defaultValue: double.NaN.ToString(), flags: FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, propertyChangedCallback: DataChanged));
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(name: nameof(Unit), propertyType: typeof(string), ownerType: typeof(MathFormulaControl),
            typeMetadata: new PropertyMetadata(defaultValue: string.Empty, propertyChangedCallback: DataChanged));
        public static readonly DependencyProperty IsUnitShowProperty = DependencyProperty.Register(name: nameof(IsUnitShow), propertyType: typeof(bool), ownerType: typeof(MathFormulaControl),
            typeMetadata: new PropertyMetadata(defaultValue: false, propertyChangedCallback: DataChanged));
        public static readonly DependencyProperty IsTextBoxShowProperty = DependencyProperty.Register(name: nameof(IsTextBoxShow), propertyType: typeof(bool), ownerType: typeof(MathFormulaControl),
            typeMetadata: new PropertyMetadata(defaultValue: false, propertyChangedCallback: DataChanged));
        /// <summary>
        /// This is the only flag that defaults to true, so the tooltip is on unless it is turned
        /// off.
        /// </summary>
        public static readonly DependencyProperty IsToolTipShowProperty = DependencyProperty.Register(name: nameof(IsToolTipShow), propertyType: typeof(bool), ownerType: typeof(MathFormulaControl),
        typeMetadata: new PropertyMetadata(defaultValue: true, propertyChangedCallback: DataChanged));
        /// <summary>
        /// The default is NaN rather than a number. Where this value feeds a WPF Width, NaN means
        /// automatic sizing.
        /// </summary>
        public static readonly DependencyProperty Gr1WidthProperty = DependencyProperty.Register(name: nameof(Gr1Width), propertyType: typeof(double), ownerType: typeof(MathFormulaControl),
            typeMetadata: new FrameworkPropertyMetadata(defaultValue: double.NaN, flags: FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, propertyChangedCallback: DataChanged));
        public static readonly DependencyProperty Gr1HorizontalAlignmentProperty = DependencyProperty.Register(name: nameof(Gr1HorizontalAlignment), propertyType: typeof(HorizontalAlignment), ownerType: typeof(MathFormulaControl),
            typeMetadata: new FrameworkPropertyMetadata(defaultValue: HorizontalAlignment.Right, flags: FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, propertyChangedCallback: DataChanged));
        public string Letter
        {
            get { return (string)GetValue(dp: LetterProperty); }
            set { SetValue(dp: LetterProperty, value: value); }
        }
        public string Index
        {
            get { return (string)GetValue(dp: IndexProperty); }
            set { SetValue(dp: IndexProperty, value: value); }
        }
        public string EqualsSign
        {
            get { return (string)GetValue(dp: EqualsSignProperty); }
            set { SetValue(dp: EqualsSignProperty, value: value); }
        }
        public string Number
        {
            get { return (string)GetValue(dp: NumberProperty); }
            set { SetValue(dp: NumberProperty, value: value); }
        }
        public string Value
        {
            get { return (string)GetValue(dp: ValueProperty); }
            set { SetValue(dp: ValueProperty, value: value); }
        }
        public string Unit
        {
            get { return (string)GetValue(dp: UnitProperty); }
            set { SetValue(dp: UnitProperty, value: value); }
        }
        public bool IsUnitShow
        {
            get { return (bool)GetValue(dp: IsUnitShowProperty); }
            set { SetValue(dp: IsUnitShowProperty, value: value); }
        }
        public bool IsTextBoxShow
        {
            get { return (bool)GetValue(dp: IsTextBoxShowProperty); }
            set { SetValue(dp: IsTextBoxShowProperty, value: value); }
        }
        public bool IsToolTipShow
        {
            get { return (bool)GetValue(dp: IsToolTipShowProperty); }
            set { SetValue(dp: IsToolTipShowProperty, value: value); }
        }
        
        public static void DataChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var self = element as MathFormulaControl;

            if (self == null) return;
            // Every other property also routes here, so for them the callback does nothing.
            // Setting EqualsSign below re-enters this method with EqualsSignProperty, which
            // returns at this check, so there is no loop.
            if (e.Property != NumberProperty) return;
            // A null Number leaves EqualsSign as it was. For example, after "12" sets "=",
            // changing Number to null keeps "=", while changing it to "" clears it.
            if (e.NewValue == null) return;
            // Whitespace counts as empty. "  " gives "", and "3.5" gives "=".
            if(string.IsNullOrWhiteSpace(e.NewValue.ToString())) self.EqualsSign = "";
            else self.EqualsSign = "=";
        }

        public double Gr1Width
        {
            get { return (double)GetValue(dp: Gr1WidthProperty); }
            set { SetValue(dp: Gr1WidthProperty, value: value); }
        }

        public HorizontalAlignment Gr1HorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(dp: Gr1HorizontalAlignmentProperty); }
            set { SetValue(dp: Gr1HorizontalAlignmentProperty, value: value); }
        }

        /// <summary>
        /// This is an ordinary computed property, not a dependency property. It is re-evaluated on
        /// each read and raises no change notice, so a binding to it does not refresh when ToolTip
        /// or Unit later change.
        /// </summary>
        public string ToolTipToShow
        {
            get
            {
                // Only a non-empty string tooltip is returned. A null tooltip, "" or a tooltip
                // that is not a string (such as a visual element) falls through to Unit.
                if (ToolTip is string && !string.IsNullOrEmpty(ToolTip as string))
                    return ToolTip as string;
                else return Unit;
            }
        }

        public MathFormulaControl()
        {
            // This builds the elements declared in the XAML half of this partial class. The
            // property defaults registered above already apply, so no further set-up is done here.
            InitializeComponent();
        }
    }
}
