/*
 * Draws the manual envelope chart for the reinforcement of the project's issue and handles the
 * page's event callbacks. FillManualEnvelope fills the shared LowVFLoadLine series from either the
 * BM or the VF curve, then places four text markers on the plotter at the span ends. The other
 * handlers fit the plotter to view on load, filter the BeamCases list, show or hide data grid row
 * details, resync value boxes whose text will not convert, and size tabs evenly. A double click on
 * a beam case sets a new case on the reinforcement.
 */
namespace EC2.Pages {
    using System;
    using System.Windows;
    using System.Runtime.CompilerServices;

    public partial class BeamLoadsPage : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

        /// <summary>
        /// Fills series 0 with the envelope's max points, series 6 with its min points and series 5
        /// with a zero line, all over the span from 0 to the bundle length. It then labels the
        /// largest and smallest y found at each span end. The points are added to the collections
        /// as they are, so any points already in them are kept and scanned as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillManualEnvelope(EC2.Data.ProjectData project) {
            // When this check fails, the method returns before any visibility, series or marker is
            // touched.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2424)) {
                return;
            }

            // With VFEnvelope selected the ratio is 1, and in any other state it is -1; for
            // example, with BMEnvelope selected it is -1.
            ConversionRatio = IsItemSelected(VFEnvelope) ? 1d : -1d;
            SetVisibility(OJGJMJCELELNNMCMMJKIPCEJEOGLFDCALDFG, System.Windows.Visibility.Collapsed);
            // Each point panel shows only while its own envelope item is selected, so with neither
            // selected both stay collapsed.
            SetVisibility(BMPoints, IsItemSelected(BMEnvelope) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
            SetVisibility(VFPoints, IsItemSelected(VFEnvelope) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
            SetVisibility(KIMJGOOOEMGPGHKLDLCDNAIFGBKNOLDLNMGJ, System.Windows.Visibility.Visible);

            EC2.Data.ReinforcementBundle bundle = GetReinforcement(project.Issue);
            // The span's lower end is fixed at 0 and its upper end is the bundle length converted
            // to double.
            EC2.Math.Interval1d span = new EC2.Math.Interval1d(0d, ToDouble((BraveRex.Data.DataCell)GetBundleLength(bundle)), true);

            EC2.Data.MinMaxCurve curve;
            // Only a selected BMEnvelope picks the BM curve; every other state, including none
            // selected, falls through to the VF curve.
            if (IsItemSelected(BMEnvelope)) {
                curve = GetBMCurve(bundle);
            }
            else {
                curve = GetVFCurve(bundle);
            }

            // Both envelope series open with a point at the lower end on the zero axis, so each
            // drawn line starts from the axis.
            LowVFLoadLine[0].Collection.Add(new System.Windows.Point(GetLower(span), 0d));
            LowVFLoadLine[6].Collection.Add(new System.Windows.Point(GetLower(span), 0d));
            // Only curve points inside the span are taken. A null result leaves both series
            // holding just their zero end points.
            EC2.Data.MinMaxCurve spanCurve = (EC2.Data.MinMaxCurve)GetPointsInRange(curve, span);
            if (spanCurve != null) {
                // The same in-span curve feeds both series: max values go to series 0 and min
                // values go to series 6.
                spanCurve.GetPoints(LowVFLoadLine[0].Collection, EC2.Data.MinMaxPoint.CurveType.Max);
                spanCurve.GetPoints(LowVFLoadLine[6].Collection, EC2.Data.MinMaxPoint.CurveType.Min);
            }
            // The max series is closed with GetUpper(span), while the min series uses span.Upper.
            // Changing one without the other can leave the two closing points at different x.
            LowVFLoadLine[0].Collection.Add(new System.Windows.Point(GetUpper(span), 0d));
            LowVFLoadLine[6].Collection.Add(new System.Windows.Point(span.Upper, 0d));
            // Series 5 is a flat zero line from one span end to the other.
            LowVFLoadLine[5].Collection.Add(new System.Windows.Point(GetLower(span), 0d));
            LowVFLoadLine[5].Collection.Add(new System.Windows.Point(GetUpper(span), 0d));

            // The extremes start at the opposite infinities, so the first matching point always
            // replaces them. They stay infinite only if no point passes the IsLower/IsUpper test; the zero
            // end points added above are meant to supply such points.
            double lowerMin = double.PositiveInfinity;
            double upperMin = double.PositiveInfinity;
            double lowerMax = double.NegativeInfinity;
            double upperMax = double.NegativeInfinity;

            // Both series are scanned, so each extreme covers max and min points together.
            foreach (System.Windows.Point point in LowVFLoadLine[0].Collection) {
                // Points tested by IsLower feed the lower-end extremes and points tested by IsUpper feed
                // the upper-end ones. One point can count for both if it passes both tests.
                if (IsLower(span, point.X)) {
                    if (point.Y < lowerMin) {
                        lowerMin = point.Y;
                    }
                    if (point.Y > lowerMax) {
                        lowerMax = point.Y;
                    }
                }
                if (IsUpper(span, point.X)) {
                    if (point.Y < upperMin) {
                        upperMin = point.Y;
                    }
                    if (point.Y > upperMax) {
                        upperMax = point.Y;
                    }
                }
            }

            // These are the same tests as for series 0. Example: if series 0 has (0,0) and (0,12)
            // at the lower end and series 6 has (0,0) and (0,-8), then lowerMax is 12 and lowerMin
            // is -8.
            foreach (System.Windows.Point point in LowVFLoadLine[6].Collection) {
                if (IsLower(span, point.X)) {
                    if (point.Y < lowerMin) {
                        lowerMin = point.Y;
                    }
                    if (point.Y > lowerMax) {
                        lowerMax = point.Y;
                    }
                }
                if (IsUpper(span, point.X)) {
                    if (point.Y < upperMin) {
                        upperMin = point.Y;
                    }
                    if (point.Y > upperMax) {
                        upperMax = point.Y;
                    }
                }
            }

            // Each marker sits at a span end with the matching extreme as its height. Max markers
            // use bottom content alignment and min markers use top.
            EC2.Chart.Markers.TextMarker lowerMaxMarker = new EC2.Chart.Markers.TextMarker();
            SetVerticalContentAlignment(lowerMaxMarker, System.Windows.VerticalAlignment.Bottom);
            // The label text comes from a lookup by number, with a different number for each of
            // the four markers.
            SetMarkerText(lowerMaxMarker, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(56936));
            // GetCanvasCoordinates turns the data point (span end, extreme) into the marker's
            // position.
            SetPosition(lowerMaxMarker, GetCanvasCoordinates(GetLower(span), lowerMax));

            EC2.Chart.Markers.TextMarker lowerMinMarker = new EC2.Chart.Markers.TextMarker();
            lowerMinMarker.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
            SetMarkerText(lowerMinMarker, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(56942));
            SetPosition(lowerMinMarker, GetCanvasCoordinates(GetLower(span), lowerMin));

            EC2.Chart.Markers.TextMarker upperMaxMarker = new EC2.Chart.Markers.TextMarker();
            SetVerticalContentAlignment(upperMaxMarker, System.Windows.VerticalAlignment.Bottom);
            SetMarkerText(upperMaxMarker, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(56948));
            SetPosition(upperMaxMarker, GetCanvasCoordinates(GetUpper(span), upperMax));

            EC2.Chart.Markers.TextMarker upperMinMarker = new EC2.Chart.Markers.TextMarker();
            SetVerticalContentAlignment(upperMinMarker, System.Windows.VerticalAlignment.Top);
            SetMarkerText(upperMinMarker, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(56954));
            SetPosition(upperMinMarker, GetCanvasCoordinates(GetUpper(span), upperMin));

            // All four markers are created anew on each call and are added to the plotter's
            // children in this order.
            GetPlotterChildren(plotter).Add(lowerMinMarker);
            GetPlotterChildren(plotter).Add(lowerMaxMarker);
            GetPlotterChildren(plotter).Add(upperMinMarker);
            GetPlotterChildren(plotter).Add(upperMaxMarker);
        }

        /// <summary>
        /// Shows a row's details while its expander is open and collapses them when it closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRowExpanderToggled(object sender, System.Windows.RoutedEventArgs args) {
            System.Windows.Controls.Expander expander = sender as System.Windows.Controls.Expander;
            if (expander == null) {
                return;
            }

            // The walk starts at the event's original source rather than the sender and climbs the
            // visual tree to the nearest DataGridRow.
            System.Windows.DependencyObject element = (System.Windows.DependencyObject)GetOriginalSource(args);
            while (element != null && !(element is System.Windows.Controls.DataGridRow)) {
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }
            // If no DataGridRow encloses the source, no row is changed.
            if (element == null) {
                return;
            }

            System.Windows.Controls.DataGridRow row = element as System.Windows.Controls.DataGridRow;
            SetDetailsVisibility(row, IsExpanderExpanded(expander) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        }

        /// <summary>
        /// Runs the fit-to-view command with the plotter as its target, but only if the command
        /// exists and reports that it can execute there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteInitialCommand() {
            System.Windows.Input.RoutedUICommand command = (System.Windows.Input.RoutedUICommand)GetFitToViewCommand();
            if (command == null) {
                return;
            }

            if (CanExecuteCommand(command, null, plotter)) {
                ExecuteCommand(command, null, plotter);
            }
        }

        /// <summary>
        /// Render runs first, so the fit-to-view command works on whatever Render has drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPageLoaded(object sender, System.Windows.RoutedEventArgs args) {
            Render();
            ExecuteInitialCommand();
            // The filter is set on the default view of the BeamCases items source, so IsCaseType
            // decides which cases appear.
            System.ComponentModel.ICollectionView view = (System.ComponentModel.ICollectionView)GetDefaultView(GetItemsSource(BeamCases));
            view.Filter = new System.Predicate<object>(IsCaseType);
        }

        /// <summary>
        /// Handles only text boxes whose Text binding has a converter; any other box is left alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnValueTextBoxCommitted(object sender, System.Windows.RoutedEventArgs args) {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            if (textBox == null) {
                return;
            }

            System.Windows.Data.BindingExpression expression = GetElementBindingExpression(textBox, System.Windows.Controls.TextBox.TextProperty);
            if (expression == null) {
                return;
            }

            System.Windows.Data.Binding binding = GetParentBinding(expression);
            if (binding == null) {
                return;
            }
            if (binding.Converter == null) {
                return;
            }

            // The text is converted back to a double; unparsable text (NaN) makes the box show the
            // source value again.
            double value = (double)ConvertBack(binding.Converter, GetText(textBox), typeof(double), null, null);
            // A value that does parse leaves the typed text as it is, and nothing further happens
            // here.
            if (IsNaN(value)) {
                UpdateBindingTarget(expression);
            }
        }

        /// <summary>
        /// Reacts only to errors raised by an OffsetToLengthRule and ignores errors from every
        /// other rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnValidationError(object sender, System.Windows.Controls.ValidationErrorEventArgs args) {
            EC2.Pages.Rules.OffsetToLengthRule rule = GetRuleInError(GetValidationError(args)) as EC2.Pages.Rules.OffsetToLengthRule;
            if (rule != null) {
                // The rule receives the whole event args, which carry the error being added or
                // removed.
                UpdateRuleTarget(rule, args);
            }
        }

        /// <summary>
        /// Gives every tab an equal share of the tab control's actual width. For example, 600 wide
        /// with 3 tabs gives each tab 200.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTabControlSizeChanged(object sender, System.Windows.SizeChangedEventArgs args) {
            System.Windows.Controls.TabControl tabControl = sender as System.Windows.Controls.TabControl;
            if (tabControl == null) {
                return;
            }

            int count = GetCount(GetItems(tabControl));
            double width = GetActualWidth(tabControl);
            // With no items the division gives infinity, or NaN when the width is also 0, but the
            // loop below then sets no tab.
            width /= count;

            System.Collections.IEnumerator enumerator = GetCollectionEnumerator(GetItems(tabControl));
            try {
                while (MoveNext(enumerator)) {
                    // Each item is cast to TabItem, so the control's items must be TabItem
                    // objects.
                    System.Windows.Controls.TabItem tab = (System.Windows.Controls.TabItem)GetCurrent(enumerator);
                    SetWidth(tab, width);
                }
            }
            finally {
                // Disposing the enumerator in finally matches what foreach does, even if setting a
                // width throws.
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null) {
                    DisposeObject(disposable);
                }
            }
        }

        /// <summary>
        /// Sets the reinforcement's case from the grid's selected item, not from the clicked row.
        /// It does nothing if the grid, the project data context or a BeamCase selection is
        /// missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBeamCasesDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs args) {
            System.Windows.Controls.DataGrid grid = sender as System.Windows.Controls.DataGrid;
            if (grid == null) {
                return;
            }

            EC2.Data.ProjectData project = GetDataContext(this) as EC2.Data.ProjectData;
            if (project == null) {
                return;
            }

            EC2.Data.BeamCase beamCase = GetSelectedItem(grid) as EC2.Data.BeamCase;
            if (beamCase == null) {
                return;
            }

            // The new case is built from the selected case's load type, the selected case itself
            // and 1u, and it replaces the reinforcement's current case.
            GetReinforcement(project.Issue).Case = new EC2.Data.BeamCase(GetCaseLoadType(beamCase), beamCase, 1u);
        }
    }
}
