namespace EC2.Math
{
    /// <summary>
    /// Texts of the exceptions that the equation solvers throw.
    /// </summary>
    internal static class MessageStrings
    {
        internal const string DiscriminantNegative = "The discriminant is negative: the equation has no real roots.";
    }
}
