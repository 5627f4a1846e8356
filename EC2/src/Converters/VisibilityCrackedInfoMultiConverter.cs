/*
 * Decides whether cracked-section information is shown, using seven bound values in a fixed order:
 * a selector index, the load cases, an option, a case index, a cracked-info flag, a combination
 * index and a combination view. The selector picks one test: the case at i is SLS, the option is
 * zero, or the combination at j is SLS. The result is Visible only when the flag is true and the
 * chosen test holds. Every other case gives Collapsed, including any null or unset input.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using EC2.Data;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Tables.Base;
using EC2.Data.MultispanBeam.Database.Rows;

namespace EC2.Converters
{
    public class VisibilityCrackedInfoMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Bindings pass DependencyProperty.UnsetValue while a source is still unresolved, so both
        /// that value and null count as missing.
        /// </summary>
        private static bool IsUnset(object value)
        {
            return value == null || value == DependencyProperty.UnsetValue;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var visibility = Visibility.Visible;
            // If any input is missing, the casts below are skipped and the result falls through to
            // Collapsed.
            if (!values.Any(IsUnset))
            {
                var index = (int)values[0];
                var cases = (View<CaseRow>)values[1];
                var option = (int)values[2];
                var i = (int)values[3];
                var crackedInfoVisibility = (bool)values[4];
                var j = (int)values[5];
                var ccView = (ListCollectionView)values[6];
                // When the flag is false, no test runs, so the result is Collapsed whatever the
                // index.
                if (crackedInfoVisibility)
                {
                    // An index other than 0, 1 or 2 also leaves the result Collapsed.
                    switch (index)
                    {
                        case 0:
                            if (cases[i].CaseType == LoadCaseType.SLS)
                            {
                                visibility = Visibility.Collapsed;
                            }
                            break;
                        case 1:
                            if (option == 0)
                            {
                                visibility = Visibility.Collapsed;
                            }
                            break;
                        case 2:
                            var combinations = ccView.SourceCollection as List<Combination>;
                            if (combinations[j].Type == LoadCaseType.SLS)
                            {
                                visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
            }

            // The local value is the reverse of the returned one, because a match sets it to
            // Collapsed and that returns Visible. For example, flag true and index 1 with option 0
            // gives Visible, while option 1 gives Collapsed.
            return visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
