/*
 * Decides whether the interaction diagram button is shown, using a calculation type, a load type
 * and a section type found anywhere among the bound values. The button is visible only for
 * analysis. Within analysis, it shows for axial force with bending on a rectangular section, or
 * for axial force with biaxial bending on a circular, polygonal or rectangular section. Every
 * other combination collapses it.
 */
using EC2.Data;
using EC2.Data.Core;
using System;
using System.Windows;
using System.Windows.Data;

namespace EC2.Converters
{
    /// <summary>
    /// Konwerter z trzech zmiennych do wyboru widzialności przycisku wykresu interaktywnego
    /// </summary>
    public class InteractionDiagramButtonMultiConverter : IMultiValueConverter
    {
        //Wartości przystane konwerterowi
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Wartości potrzebne nam do sterowania widzialności interaktywnego wykresu
            LoadsType loadType = LoadsType.SimpleBending;
            // These defaults apply when a type is absent from the values. With all three defaults
            // in place, the button stays collapsed.
            CalculationType calculationType = CalculationType.Analysis;
            SectionType sectionType = SectionType.Rectangular;
            //Pobranie wartości właściwości
            foreach (var value in values)
            {
                // Values of other types are ignored. If several values share a type, the last one
                // wins.
                if (value is CalculationType)
                {
                    calculationType = (CalculationType)value;
                }
                else if (value is LoadsType)
                {
                    loadType = (LoadsType)value;

                }
                else if (value is SectionType)
                {
                    sectionType = (SectionType)value;
                }
            }
            if (CalculationType.Analysis != calculationType)
                return Visibility.Collapsed;
            else if (LoadsType.AxialForceWithBending == loadType && SectionType.Rectangular == sectionType)
                return Visibility.Visible;
            else if ((SectionType.Circular == sectionType && LoadsType.AxialForceWithBiaxialBending == loadType) || (SectionType.Polygonal == sectionType && LoadsType.AxialForceWithBiaxialBending == loadType) || (SectionType.Rectangular == sectionType && LoadsType.AxialForceWithBiaxialBending == loadType))
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }
        /// <summary>
        /// Binding is one-way only, so converting back always throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
