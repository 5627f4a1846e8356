namespace EC2.CalculationNote
{
	public static partial class Generator
	{
	}
}
