/*
 * Maps a WaysOfDefinedConcreteEquivalent value to a bool for each of two options picked by the
 * converter parameter. Parameter "1" stands for DefinedByUser and "2" for
 * CalculationFromEnviromentCharacteristic.
 */
using EC2.Data;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EC2.Converters
{
    public class BoolToSelectedConcreteEquivalentEnum : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be this enum, because a null or other-typed value throws on the cast.
            // The parameter must be non-null, because ToString is called on it.
            if (WaysOfDefinedConcreteEquivalent.CalculationFromEnviromentCharacteristic == (WaysOfDefinedConcreteEquivalent)value)
            {
                if (parameter.ToString() == "2")
                {
                    return true;
                }
            }
            if (WaysOfDefinedConcreteEquivalent.DefinedByUser == (WaysOfDefinedConcreteEquivalent)value)
            {
                if (parameter.ToString() == "1")
                {
                    return true;
                }
            }
            // Any other pairing yields false, for example DefinedByUser with parameter "2".
            return false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The inverse of Convert: a ticked "1" or an unticked "2" selects the user-defined way;
            // a ticked "2" or an unticked "1" selects calculation from environment characteristics.
            if ((bool)value == (parameter.ToString() == "1"))
            {
                return WaysOfDefinedConcreteEquivalent.DefinedByUser;
            }
            else
            {
                return WaysOfDefinedConcreteEquivalent.CalculationFromEnviromentCharacteristic;
            }
        }
    }
}
