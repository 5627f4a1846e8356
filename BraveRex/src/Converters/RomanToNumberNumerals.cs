namespace BraveRex.Converters
{
    /// <summary>
    /// The values of the Roman numerals, parsed by name in Strings.RomanToNumber.
    /// </summary>
    public enum RomanToNumberNumerals
    {
        I = 1,
        V = 5,
        X = 10,
        L = 50,
        C = 100,
        D = 500,
        M = 1000
    }
}
