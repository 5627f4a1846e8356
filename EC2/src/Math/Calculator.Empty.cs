namespace EC2.Math
{
    public static partial class Calculator
    {
    }
}
