/*
 * Ties the inherited conversion factors to UnitsHelper.Instance.ForceFactor.
 */
namespace BraveRex.Converters
{
	public class UnitsConverter : DoubleDataToStringConverter
	{
		public UnitsConverter() : base()
		{
		}

		protected override void M_FactorChange()
		{
			bool result = false;
			if (Data.UnitsHelper.Instance.ForceFactor == 0.0)
			{
				result = true;
			}
			else
			{
				result = Data.UnitsHelper.Instance.ForceFactor == m_BackFactor;
			}

			// Skips a zero force factor, which avoids computing 1.0 / 0, and skips an unchanged
			// one.
			if (result)
				return;

			// For example, a force factor of 4.0 gives m_Factor 0.25 and m_BackFactor 4.0.
			m_Factor = 1.0 / Data.UnitsHelper.Instance.ForceFactor;
			m_BackFactor = Data.UnitsHelper.Instance.ForceFactor;
		}
	}
}
