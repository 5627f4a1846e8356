/*
 * Checks that a nominal cover exceeds d12 plus half of d plus the longitudinal value, allowing a
 * small tolerance. Any input it cannot read, or a false enable flag, yields true, so the check can
 * only fail on five complete, valid values. ConvertBack always throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BraveRex.Properties;
using BraveRex.Data;

namespace EC2.Converters
{
    /// <summary>
    /// Конвертер, определяющий, что защитный слой "Номинальный" больше минимально допустимого
    /// </summary>
    public class CnomToD12CorrectnessConverter : IMultiValueConverter
    {
        /// <summary>
        /// Требуемая точность
        /// </summary>
        readonly private double MinAccuracy;
        /// <summary>
        /// The tolerance is subtracted from the threshold, so a nominal equal to it, up to rounding
        /// error, still passes.
        /// </summary>
        public CnomToD12CorrectnessConverter()
        {
            MinAccuracy = 0.00001;
        }

        /// <summary>
        /// Конвертировать значения
        /// </summary>
        /// <param name="values">Массив значений:
        /// Nominal Cover - номинальный защитный слой, [мм]
        /// Автоматически определяемый - защитный слой для ненапрягаемого арматурного стержня
        /// </param>
        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var dataCellType = typeof(DataCell);

            // A target type other than bool is treated as passing rather than failing.
            if (targetType != typeof(bool))
                return true;

            // Slots are nominal, enable flag, d12, d and longitudinal, in that order; values past
            // index 4 are ignored.
            if (values == null || values.Length < 5)
                return true;
            
            // A null in any of the first five slots also counts as passing.
            if (Array.IndexOf(values, null, 0, 5) >= 0)
                return true;

            var types = new Type[5];

            types[0] = values[0].GetType();
            types[1] = values[1].GetType();
            types[2] = values[2].GetType();
            types[3] = values[3].GetType();
            types[4] = values[4].GetType();

            // Numeric slots accept only a double or a DataCell or subclass of it; an int or other
            // numeric type returns true.
            if (types[0] != typeof(double) && types[0] != dataCellType && !types[0].IsSubclassOf(dataCellType))
                return true;

            if (types[1] != typeof(bool))
                return true;

            if (types[2] != typeof(double) && types[2] != dataCellType && !types[2].IsSubclassOf(dataCellType))
                return true;

            if (types[3] != typeof(double) && types[3] != dataCellType && !types[3].IsSubclassOf(dataCellType))
                return true;

            if (types[4] != typeof(double) && types[4] != dataCellType && !types[4].IsSubclassOf(dataCellType))
                return true;

            var check = (bool) values[1];

            // When the flag is false the check is switched off and always passes.
            if (!check)
            {
                return true;
            }

            double nominal;
            // A DataCell input contributes its Value.
            if (types[0] == dataCellType || types[0].IsSubclassOf(dataCellType))
                nominal = ((DataCell)values[0]).Value;
            else
                nominal = (double)values[0];

            double d12;
            if (types[2] == dataCellType || types[2].IsSubclassOf(dataCellType))
                d12 = ((DataCell)values[2]).Value;
            else
                d12 = (double)values[2];

            double d;
            if (types[3] == dataCellType || types[3].IsSubclassOf(dataCellType))
                d = ((DataCell)values[3]).Value;
            else
                d = (double)values[3];

            double dlongitudinal;
            if (types[4] == dataCellType || types[4].IsSubclassOf(dataCellType))
                dlongitudinal = ((DataCell)values[4]).Value;
            else
                dlongitudinal = (double)values[4];

            // Example: nominal 40, d12 25, d 16, longitudinal 7 gives a threshold of 40, and 40 >
            // 39.99999 is true.
            return nominal > d12 + d/2 + dlongitudinal - MinAccuracy;
        }
        
        /// <summary>
        /// Обратное конвертирование невозможно
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(Resources.NotSupported);
        }
    }
}
