/*
 * Gathers the one-line static forwarders that the BeamLoadsPage partial class calls for property
 * access, event wiring, commands, chart updates and framework APIs. Each method takes its target
 * as the first argument and either returns one member, sets one member or makes one call, with no
 * checks of its own. A null target therefore fails inside the helper, and any exception from the
 * wrapped call passes straight through. No state is kept here, so order only matters where the
 * wrapped APIs need it: SuspendSourceUpdate before ResumeSourceUpdate, MoveNext before GetCurrent,
 * and GetElementBindingExpression before GetParentBinding.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using EC2.Chart.Markers;
using EC2.Data;
using EC2.Math;
using EC2.Pages.Rules;
using BraveRex.Data;
using BraveRex.Dialogs;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace EC2.Pages
{
    public partial class BeamLoadsPage
    {
        internal static void SetDialogProject(IssueDescriptionDialog dialog, CommonData project)
        {
            dialog.Project = project;
        }

        internal static string GetDialogResult(IssueDescriptionDialog dialog)
        {
            return dialog.Result;
        }

        /// <summary>
        /// The bool from the project is returned unchanged; the page decides what to do with a
        /// false result.
        /// </summary>
        internal static bool AddIssue(CommonData project, string issue)
        {
            return project.AddIssue(issue);
        }

        internal static string GetIssueName(IssueBase<ProjectData, GeneralData, ElementData, IssueData> issue)
        {
            return issue.Name;
        }

        internal static void SetDialogResult(IssueDescriptionDialog dialog, string result)
        {
            dialog.Result = result;
        }

        internal static bool UpdateIssue(CommonData project, string issue)
        {
            return project.UpdateIssue(issue);
        }

        /// <summary>
        /// Selector reports -1 here when nothing is selected, so callers have to check for it
        /// before indexing into a list.
        /// </summary>
        internal static int GetSelectedIndex(Selector selector)
        {
            return selector.SelectedIndex;
        }

        internal static BeamCaseList GetBeamCases(ReinforcementBundle bundle)
        {
            return bundle.BeamCases;
        }

        internal static string GetCantAddSameLoadCaseText()
        {
            return EC2.Properties.Resources.CantAddSameLoadCase;
        }

        internal static string GetSameLoadCaseText()
        {
            return EC2.Properties.Resources.SameLoadCase;
        }

        /// <summary>
        /// Passing the owner makes the box modal to that window. The result is the button the user
        /// pressed, or the default result if the box is closed another way.
        /// </summary>
        internal static MessageBoxResult ShowMessage(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(owner, text, caption, button, image);
        }

        /// <summary>
        /// Index, case and load type go to BeamCaseList.Update as they are; this helper checks
        /// neither the bounds nor the values.
        /// </summary>
        internal static bool UpdateBeamCase(BeamCaseList list, int index, BeamCase beamCase, LoadCaseType caseType)
        {
            return list.Update(index, beamCase, caseType);
        }

        internal static string GetCantAddEmptyLoadCaseText()
        {
            return EC2.Properties.Resources.CantAddEmptyLoadCase;
        }

        internal static string GetEmptyLoadCaseText()
        {
            return EC2.Properties.Resources.EmptyLoadCase;
        }

        internal static bool IsItemSelected(ListBoxItem item)
        {
            return item.IsSelected;
        }

        internal static MinMaxCurve GetVFCurve(ReinforcementBundle bundle)
        {
            return bundle.VFCurve;
        }

        internal static MinMaxCurve GetBMCurve(ReinforcementBundle bundle)
        {
            return bundle.BMCurve;
        }

        internal static MinMaxPoint GetVFPoint(ReinforcementBundle bundle)
        {
            return bundle.VFPoint;
        }

        internal static MinMaxPoint GetBMPoint(ReinforcementBundle bundle)
        {
            return bundle.BMPoint;
        }

        internal static void UnselectAll(MultiSelector selector)
        {
            selector.UnselectAll();
        }

        /// <summary>
        /// Like UpdateBeamCase, this adds no bounds check on index; the curve's own Update decides
        /// success.
        /// </summary>
        internal static bool UpdateCurvePoint(MinMaxCurve curve, int index, MinMaxPoint point)
        {
            return curve.Update(index, point);
        }

        internal static string GetCantAddMorePointsText()
        {
            return EC2.Properties.Resources.CantAddMorePoints;
        }

        internal static string GetCantAddPointText()
        {
            return EC2.Properties.Resources.CantAddPoint;
        }

        internal static bool AddBeamCase(BeamCaseList list, BeamCase beamCase, LoadCaseType caseType)
        {
            return list.Add(beamCase, caseType);
        }

        /// <summary>
        /// Unlike the bool-returning Add and Update helpers, this one passes back the int that
        /// MinMaxCurve.Add returns.
        /// </summary>
        internal static int AddCurvePoint(MinMaxCurve curve, MinMaxPoint point)
        {
            return curve.Add(point);
        }

        /// <summary>
        /// OriginalSource is the innermost element that raised the event, for example a Run inside
        /// a TextBlock. It is not always a Visual.
        /// </summary>
        internal static object GetOriginalSource(RoutedEventArgs e)
        {
            return e.OriginalSource;
        }

        /// <summary>
        /// VisualTreeHelper.GetParent returns null at the root of the visual tree and throws
        /// InvalidOperationException for elements that are not Visual or Visual3D, such as a Run.
        /// An upward walk from GetOriginalSource has to stop on null and must not start from such
        /// an element.
        /// </summary>
        internal static DependencyObject GetVisualParent(DependencyObject element)
        {
            return VisualTreeHelper.GetParent(element);
        }

        /// <summary>
        /// On the DataGrid's new-item row, Item is CollectionView.NewItemPlaceholder rather than a
        /// data object, so a cast to the row's data type can fail there.
        /// </summary>
        internal static object GetRowItem(DataGridRow row)
        {
            return row.Item;
        }

        internal static bool RemoveCurvePoint(MinMaxCurve curve, MinMaxPoint point)
        {
            return curve.Remove(point);
        }

        /// <summary>
        /// Pair each call with ResumeSourceUpdate. In between, changes to the point collection,
        /// such as ClearPoints, are not reported to the chart one by one.
        /// </summary>
        internal static void SuspendSourceUpdate(ObservableDataSource<Point> source)
        {
            source.SuspendUpdate();
        }

        internal static void ClearPoints(Collection<Point> points)
        {
            points.Clear();
        }

        internal static D3Collection<IPlotterElement> GetPlotterChildren(Plotter plotter)
        {
            return plotter.Children;
        }

        /// <summary>
        /// Turns a typeof handle into the Type that RemovePlotterItems expects.
        /// </summary>
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Returns the int from D3Collection.RemoveItems; it removes children matching the given
        /// type.
        /// </summary>
        internal static int RemovePlotterItems(D3Collection<IPlotterElement> children, Type type)
        {
            return children.RemoveItems(type);
        }

        internal static BeamEnvelopeType GetEnvelopeType(ReinforcementBundle bundle)
        {
            return bundle.EnvelopeType;
        }

        internal static void ResumeSourceUpdate(ObservableDataSource<Point> source)
        {
            source.ResumeUpdate();
        }

        internal static void SetLegendVisible(ChartPlotter plotter, bool visible)
        {
            plotter.LegendVisible = visible;
        }

        /// <summary>
        /// Hidden still reserves the element's layout space, while Collapsed removes it from
        /// layout.
        /// </summary>
        internal static void SetVisibility(UIElement element, Visibility visibility)
        {
            element.Visibility = visibility;
        }

        /// <summary>
        /// These getters type the property as object, so the caller has to cast the result back
        /// before using it as a number or a DataCell.
        /// </summary>
        internal static object GetBendingMoment(ReinforcementBundle bundle)
        {
            return bundle.BendingMoment;
        }

        internal static object GetBundleLength(ReinforcementBundle bundle)
        {
            return bundle.LengthI;
        }

        /// <summary>
        /// DataCell can't derive from double, so this cast runs a user-defined explicit conversion
        /// on DataCell; whatever that operator throws reaches the caller.
        /// </summary>
        internal static double ToDouble(DataCell cell)
        {
            return (double)cell;
        }

        internal static object GetCaseOffset(BeamCase beamCase)
        {
            return beamCase.Offset;
        }

        internal static object GetCaseLoad(BeamCase beamCase)
        {
            return beamCase.P;
        }

        internal static DataCell ToDataCell(double value)
        {
            return (DataCell)value;
        }

        internal static double GetSelfWeightLoad(BeamCase beamCase)
        {
            return beamCase.Qsw;
        }

        internal static bool IsCombinedScheme(BeamCase beamCase)
        {
            return beamCase.IsCombinedScheme;
        }

        internal static bool IsUniformScheme(BeamCase beamCase)
        {
            return beamCase.IsUniformScheme;
        }

        internal static bool IsPointLoadScheme(BeamCase beamCase)
        {
            return beamCase.IsPointLoadScheme;
        }

        /// <summary>
        /// Abs keeps NaN as NaN; for example, Abs(-2.5) is 2.5.
        /// </summary>
        internal static double Abs(double value)
        {
            return System.Math.Abs(value);
        }

        internal static object GetMarker(MarkerPointsGraph graph)
        {
            return graph.Marker;
        }

        /// <summary>
        /// Math.Sign gives -1, 0 or 1, so Sign(-0.4) is -1 and Sign(0.0) is 0. It throws
        /// ArithmeticException for NaN, so NaN has to be filtered out, for example with IsNaN,
        /// before calling it.
        /// </summary>
        internal static int Sign(double value)
        {
            return System.Math.Sign(value);
        }

        internal static void SetVerticalContentAlignment(Control control, VerticalAlignment alignment)
        {
            control.VerticalContentAlignment = alignment;
        }

        internal static void SetTextMargin(TextMarker marker, Thickness value)
        {
            marker.TextMargin = value;
        }

        internal static void SetPosition(Microsoft.Research.DynamicDataDisplay.Charts.ViewportUIContainer container, Point position)
        {
            container.Position = position;
        }

        internal static object GetContent(ContentControl control)
        {
            return control.Content;
        }

        internal static InlineCollection GetInlines(TextBlock textBlock)
        {
            return textBlock.Inlines;
        }

        internal static bool GetConsiderSelfWeight(BeamCase beamCase)
        {
            return beamCase.ConsiderSelfWeight;
        }

        internal static void SetFontSize(TextElement element, double size)
        {
            element.FontSize = size;
        }

        internal static void SetBaselineAlignment(Inline inline, BaselineAlignment alignment)
        {
            inline.BaselineAlignment = alignment;
        }

        internal static void SetHorizontalContentAlignment(Control control, HorizontalAlignment alignment)
        {
            control.HorizontalContentAlignment = alignment;
        }

        internal static void SetMarkerText(TextMarker marker, string text)
        {
            marker.Text = text;
        }

        /// <summary>
        /// Math.Max returns NaN if either argument is NaN, so Max(NaN, 3) is NaN, not 3.
        /// </summary>
        internal static double Max(double first, double second)
        {
            return System.Math.Max(first, second);
        }

        internal static double KiloToValue(double value)
        {
            return BraveRex.Converters.Units.KiloToValue(value);
        }

        internal static double GetLower(Interval1d interval)
        {
            return interval.Lower;
        }

        internal static object GetPointsInRange(MinMaxCurve curve, Interval1d interval)
        {
            return curve.MinMaxPointsInRange(interval);
        }

        internal static double GetUpper(Interval1d interval)
        {
            return interval.Upper;
        }

        internal static bool IsLower(Interval1d interval, double value)
        {
            return interval.IsLower(value);
        }

        internal static bool IsUpper(Interval1d interval, double value)
        {
            return interval.IsUpper(value);
        }

        /// <summary>
        /// MoveNext has to return true before GetCurrent is valid. Once it returns false, Current
        /// must not be read.
        /// </summary>
        internal static bool MoveNext(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        /// <summary>
        /// Non-generic enumerators are not always IDisposable, so this is only called on an object
        /// that is known to implement it.
        /// </summary>
        internal static void DisposeObject(IDisposable disposable)
        {
            disposable.Dispose();
        }

        internal static bool IsExpanderExpanded(Expander expander)
        {
            return expander.IsExpanded;
        }

        /// <summary>
        /// Setting DetailsVisibility on a row overrides the DataGrid's RowDetailsVisibilityMode for
        /// that row only.
        /// </summary>
        internal static void SetDetailsVisibility(DataGridRow row, Visibility visibility)
        {
            row.DetailsVisibility = visibility;
        }

        /// <summary>
        /// ChartCommands.FitToView is a static RoutedCommand, so every call gets the same instance.
        /// </summary>
        internal static RoutedCommand GetFitToViewCommand()
        {
            return ChartCommands.FitToView;
        }

        /// <summary>
        /// With a null target, a RoutedCommand routes from the element that has keyboard focus. A
        /// target that is neither a UIElement nor a ContentElement makes CanExecute and Execute
        /// throw InvalidOperationException.
        /// </summary>
        internal static bool CanExecuteCommand(RoutedCommand command, object parameter, IInputElement target)
        {
            return command.CanExecute(parameter, target);
        }

        /// <summary>
        /// Execute still runs through the routed-command machinery, so calling CanExecuteCommand
        /// first keeps a disabled command from being invoked.
        /// </summary>
        internal static void ExecuteCommand(RoutedCommand command, object parameter, IInputElement target)
        {
            command.Execute(parameter, target);
        }

        internal static IEnumerable GetItemsSource(ItemsControl control)
        {
            return control.ItemsSource;
        }

        /// <summary>
        /// GetBindingExpression returns null when the property has no binding, and GetParentBinding
        /// would then fail. Callers have to check for null in between.
        /// </summary>
        internal static BindingExpression GetElementBindingExpression(FrameworkElement element, DependencyProperty property)
        {
            return element.GetBindingExpression(property);
        }

        internal static Binding GetParentBinding(BindingExpression expression)
        {
            return expression.ParentBinding;
        }

        internal static string GetText(TextBox textBox)
        {
            return textBox.Text;
        }

        /// <summary>
        /// The culture is passed through to the converter. By the IValueConverter contract, the
        /// result may be DependencyProperty.UnsetValue or Binding.DoNothing instead of a converted
        /// value.
        /// </summary>
        internal static object ConvertBack(IValueConverter converter, object value, Type targetType, object parameter, CultureInfo culture)
        {
            return converter.ConvertBack(value, targetType, parameter, culture);
        }

        /// <summary>
        /// NaN never equals itself, so a comparison such as value == double.NaN is always false.
        /// IsNaN is the reliable test.
        /// </summary>
        internal static bool IsNaN(double value)
        {
            return double.IsNaN(value);
        }

        /// <summary>
        /// UpdateTarget copies the source value back into the control, so text the user typed but
        /// the binding did not accept is replaced by the bound value.
        /// </summary>
        internal static void UpdateBindingTarget(BindingExpressionBase expression)
        {
            expression.UpdateTarget();
        }

        internal static ValidationError GetValidationError(ValidationErrorEventArgs e)
        {
            return e.Error;
        }

        /// <summary>
        /// RuleInError is the ValidationRule that failed. It has to be an OffsetToLengthRule before
        /// it can be handed to UpdateRuleTarget.
        /// </summary>
        internal static ValidationRule GetRuleInError(ValidationError error)
        {
            return error.RuleInError;
        }

        internal static bool UpdateRuleTarget(OffsetToLengthRule rule, ValidationErrorEventArgs e)
        {
            return rule.UpdateTarget(e);
        }

        internal static ItemCollection GetItems(ItemsControl control)
        {
            return control.Items;
        }

        /// <summary>
        /// Count on a CollectionView counts the items the view exposes after filtering, not always
        /// the items in the underlying source.
        /// </summary>
        internal static int GetCount(CollectionView view)
        {
            return view.Count;
        }

        /// <summary>
        /// ActualWidth is 0 until the element has been through layout, so reading it before Loaded
        /// or before SizeChanged gives 0.
        /// </summary>
        internal static double GetActualWidth(FrameworkElement element)
        {
            return element.ActualWidth;
        }

        internal static IEnumerator GetCollectionEnumerator(IEnumerable collection)
        {
            return collection.GetEnumerator();
        }

        internal static object GetCurrent(IEnumerator enumerator)
        {
            return enumerator.Current;
        }

        /// <summary>
        /// SelectedItem is null when nothing is selected, which matches GetSelectedIndex returning
        /// -1.
        /// </summary>
        internal static object GetSelectedItem(Selector selector)
        {
            return selector.SelectedItem;
        }

        internal static void SetEnabled(UIElement element, bool enabled)
        {
            element.IsEnabled = enabled;
        }

        internal static void SetBMPoint(ReinforcementBundle bundle, MinMaxPoint point)
        {
            bundle.BMPoint = point;
        }

        /// <summary>
        /// The Uri has to be relative and point to the compiled XAML resource for this component's
        /// type.
        /// </summary>
        internal static void LoadComponent(object component, Uri resourceLocator)
        {
            Application.LoadComponent(component, resourceLocator);
        }

        /// <summary>
        /// Each call adds another subscription, so adding the same handler twice makes it run twice
        /// per event.
        /// </summary>
        internal static void AddLoadedHandler(FrameworkElement element, RoutedEventHandler handler)
        {
            element.Loaded += handler;
        }

        internal static void AddExecutedHandler(CommandBinding binding, ExecutedRoutedEventHandler handler)
        {
            binding.Executed += handler;
        }

        internal static void AddSelectionChangedHandler(Selector selector, SelectionChangedEventHandler handler)
        {
            selector.SelectionChanged += handler;
        }

        internal static void AddMouseDoubleClickHandler(Control control, MouseButtonEventHandler handler)
        {
            control.MouseDoubleClick += handler;
        }

        internal static void AddSizeChangedHandler(FrameworkElement element, SizeChangedEventHandler handler)
        {
            element.SizeChanged += handler;
        }

        /// <summary>
        /// An EventSetter needs both Event and Handler set before its Style is first used, because
        /// a Style becomes sealed once it is applied. The handler's delegate type has to match the
        /// routed event's handler type.
        /// </summary>
        internal static void SetSetterEvent(EventSetter setter, RoutedEvent routedEvent)
        {
            setter.Event = routedEvent;
        }

        internal static void SetSetterHandler(EventSetter setter, Delegate handler)
        {
            setter.Handler = handler;
        }

        internal static SetterBaseCollection GetSetters(Style style)
        {
            return style.Setters;
        }

        /// <summary>
        /// The shared Brushes instances are frozen, so they can be used on any thread but can't be
        /// changed. Changing a colour needs a new brush.
        /// </summary>
        internal static Brush GetBlueBrush()
        {
            return Brushes.Blue;
        }

        internal static Brush GetOrangeBrush()
        {
            return Brushes.Orange;
        }

        internal static Brush GetDarkGrayBrush()
        {
            return Brushes.DarkGray;
        }

        internal static Brush GetTransparentBrush()
        {
            return Brushes.Transparent;
        }

        internal static ReinforcementBundle GetReinforcement(IssueData issue)
        {
            return issue.Reinforcement;
        }

        /// <summary>
        /// GetDefaultView returns the same view for the same source on every call, and null for a
        /// null source.
        /// </summary>
        internal static object GetDefaultView(IEnumerable source)
        {
            return CollectionViewSource.GetDefaultView(source);
        }

        /// <summary>
        /// Setting Width to double.NaN brings back automatic sizing; ActualWidth still reflects the
        /// laid-out size.
        /// </summary>
        internal static void SetWidth(FrameworkElement element, double width)
        {
            element.Width = width;
        }

        internal static object GetDataContext(FrameworkElement element)
        {
            return element.DataContext;
        }

        internal static LoadCaseType GetCaseLoadType(BeamCase beamCase)
        {
            return beamCase.LoadType;
        }

        /// <summary>
        /// DependencyProperty.Register throws ArgumentException if the same name is registered
        /// twice for one owner type, so each property must be registered exactly once, normally in
        /// a static field initializer.
        /// </summary>
        internal static DependencyProperty RegisterProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.Register(name, propertyType, ownerType, metadata);
        }
    }
}
