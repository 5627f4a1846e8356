using System;
using BraveRex.Converters;
using System.Windows.Markup;
using BraveRex.Data;

namespace EC2.Converters
{
    /// <summary>
    /// Class defines a converter to convert double type <c>value</c> to a units-qualified 
    /// string type. The converter works as its base class 
    /// <see cref="BraveRex.Converters.DoubleDataToStringConverter"/>, except it changes the 
    /// sign of its value in Convert and ConvertBack functions.
    /// </summary>
    public class UnitsConverterSignChange
        : DoubleDataToStringConverter
    {
        public UnitsConverterSignChange()
        {
            
        }

        public UnitsConverterSignChange(int digits): base()
        {
            DecimalDigits = digits;
        }
    
        /// <summary>
        /// Both factors are negated, so displayed forces have their sign flipped. E.g. ForceFactor
        /// 1000 gives m_Factor -0.001 and m_BackFactor -1000.
        /// </summary>
        protected override void M_FactorChange()
        {
            // A zero ForceFactor is skipped to avoid dividing by zero.
            if (UnitsHelper.Instance.ForceFactor != 0 && UnitsHelper.Instance.ForceFactor != m_Factor)
            {
                m_Factor = -1 / UnitsHelper.Instance.ForceFactor;
                m_BackFactor = -UnitsHelper.Instance.ForceFactor;
            }
        }

    }
}
