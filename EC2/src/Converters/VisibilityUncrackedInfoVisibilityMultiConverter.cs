/*
 * Computes the visibility of uncracked-section information from the same seven bound values and
 * the same tests as the cracked-info converter, but does not invert the result. It starts at
 * Visible and switches to Collapsed only when the cracked-info flag is true and the selector's
 * test holds. For index 0 the load case at i must be SLS, for index 1 the option must be zero, and
 * for index 2 the combination at j must be SLS. Missing inputs, a false flag or any other index
 * leave the result Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Collections.Generic;
using EC2.Data;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Tables.Base;
using EC2.Data.MultispanBeam.Database.Rows;
using System.Linq;

namespace EC2.Converters
{
    public class VisibilityUncrackedInfoVisibilityMultiConverter : IMultiValueConverter
    {
        private static bool IsUnset(object value)
        {
            return value == null || value == DependencyProperty.UnsetValue;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var visibility = Visibility.Visible;
            if (!values.Any(IsUnset))
            {
                var index = (int)values[0];
                var cases = (View<CaseRow>)values[1];
                var option = (int)values[2];
                var i = (int)values[3];
                var crackedInfoVisibility = (bool)values[4];
                var j = (int)values[5];
                // j indexes the List<Combination> behind this view's SourceCollection, so it
                // follows the underlying list's order, not the view's sorted or filtered order.
                var ccView = (ListCollectionView)values[6];
                if (crackedInfoVisibility)
                {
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
                            // When j is past the end of the list, the test is skipped and the
                            // result stays Visible; for example, j = 3 with three combinations.
                            if (j < combinations.Count && combinations[j].Type == LoadCaseType.SLS)
                            {
                                visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
            }

            return visibility;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion runs one way only, so writing back through this binding throws.
            throw new NotSupportedException();
        }
    }
}
