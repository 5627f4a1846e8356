/*
 * Builds RodsData for a reinforcement section from a section and a list of main rods, which can
 * arrive in either order in the first two slots. The section's rod data is copied and its bottom
 * and top rod counts are replaced by the totals of the main rods that cross the section's
 * position. Targets other than RodsData get null, and ConvertBack is not supported.
 */
using EC2.Data;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace EC2.Converters
{
    public class ComputationalReinforcementToRealReinforcementConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(RodsData))
                return null;
            ReinforcementSection section = null;
            List<MainRodData> mainRods = null;
            var rods = new RodsData();
            //Sprawdzam przysłane rozpoznane właściwośći zdarzeniowe
            if (values == null)
                return rods;
            // A non-null array must hold at least two items, or this indexing throws.
            if (values[0] is ReinforcementSection)
                section = values[0] as ReinforcementSection;
            if (values[1] is ReinforcementSection)
                section = values[1] as ReinforcementSection;
            if (values[0] is List<MainRodData>)
                mainRods = values[0] as List<MainRodData>;
            if (values[1] is List<MainRodData>)
                mainRods = values[1] as List<MainRodData>;
            // If either input is missing, the default RodsData created above is returned.
            if (section != null && mainRods != null)
            {
                // Works on the result of DeepCopy, whose counts are overwritten below.
                rods = section.Area.Rods.DeepCopy();
                int i = 0;
                int j = 0;
                // A rod counts when it starts before position + 0.05 and ends after the position.
                // For example, at position 2.0 a rod from 2.04 to 5 counts, while one starting at
                // 2.05 does not.
                foreach (var rod in mainRods)
                {
                    //Pręty przechodzące przez przekrój
                    if (rod.StartXPosition < (double)section.Position + 0.05 && rod.EndXPosition > (double)section.Position)
                    {
                        // AssemblyBottom and MainBottom rods add to the bottom total, and every
                        // other rod type adds to the top total.
                        if (rod.Type == MainRodType.AssemblyBottom || rod.Type == MainRodType.MainBottom)
                            //Zbrojenie dolne
                            i += rod.Number;
                        else
                            //Zbrojenie górne
                            j += rod.Number;
                    }
                }
                // Each total is stored as a one-element array.
                rods.RodsNumbers1 = new int[] { i };
                rods.RodsNumbers2 = new int[] { j };
            }
            return rods;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
