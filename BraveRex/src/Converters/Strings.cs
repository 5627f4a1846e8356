/*
 * Converts integers to and from two text forms: base-26 letter strings in which A is digit zero,
 * and Roman numerals. The letter pair shares Alphabet for digit lookup, so 27 gives "BB" and "BB"
 * gives back 27. The Roman pair shares two parallel tables. NumberToRoman emits those tables
 * greedily, while RomanToNumber validates its input and reports malformed strings as negative
 * codes.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;

namespace BraveRex.Converters
{
    public static class Strings
    {
        /// <summary>
        /// Position in this string is the digit value, so A is 0 and Z is 25, in both conversion
        /// directions.
        /// </summary>
        public static readonly string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NumberToAAA(
          int value,
          bool isUpperCase = true)
        {
            string str;
            // Negative values yield an empty string and zero yields a fixed marker, because for
            // zero the length below would be 0 and no letters would be written.
            if (value < 0)
                str = string.Empty;
            else if (value == 0)
                str = isUpperCase ? "?" : "?";
            else
            {
                // Digit count is the base-26 logarithm of value+1 rounded up; for 27 that is
                // ceil(log26 28) = 2.
                int length = (int)Math.Ceiling(Math.Log((double)(value + 1), 26.0));
                StringBuilder stringBuilder = new StringBuilder(length);
                stringBuilder.Length = length;
                // Fills from the rightmost position, taking the lowest base-26 digit on each pass:
                // 27 gives 27%26 = 1 (B), then 1%26 = 1 (B).
                for (int index = length - 1; index >= 0; --index)
                {
                    int digit = value % 26;
                    stringBuilder[index] = isUpperCase ? Strings.Alphabet[digit] : char.ToLower(Strings.Alphabet[digit]);
                    value /= 26;
                }
                str = stringBuilder.ToString();
            }
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int AAAToNumber(string value)
        {
            // Null, empty or blank input returns -1, the same code as a character outside
            // Alphabet.
            if (string.IsNullOrWhiteSpace(value))
                return -1;
            int number = 0;
            for (int index = 0; index < value.Length; ++index)
            {
                // Shifts the running total one base-26 place before adding each letter; case is
                // ignored through ToUpper.
                number *= 26;
                char ch = char.ToUpper(value[index]);
                int digit = Strings.Alphabet.IndexOf(ch);
                if (digit < 0)
                    return -1;
                number += digit;
            }
            return number;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NumberToRoman(int value, bool isUpperCase = true)
        {
            string str;
            // Only 0 to 3999 are converted; other values yield an empty string and zero yields a
            // fixed marker.
            if (value >= 0 && value <= 3999)
            {
                if (value != 0)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    int index = 0;
                    int count = Strings.romanNumbers.Length;
                    while (index < count)
                    {
                        // Takes each table entry as often as it fits, largest first, so 1994
                        // becomes M, CM, XC, IV.
                        for (; value >= Strings.romanNumerals[index]; value -= Strings.romanNumerals[index])
                            stringBuilder.Append(Strings.romanNumbers[index]);
                        ++index;
                    }
                    str = isUpperCase ? stringBuilder.ToString() : stringBuilder.ToString().ToLower();
                }
                else
                    str = isUpperCase ? "?" : "?";
            }
            else
                str = string.Empty;
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RomanToNumber(string roman)
        {
            // A null argument throws here; otherwise the input is matched case-insensitively after
            // trimming.
            roman = roman.ToUpper().Trim();
            if (roman == "?")
                return 0;
            // Splitting on a letter yields more than two parts when that letter occurs more than
            // once, so a second V, L or D returns -4.
            if (roman.Split(new char[1] { 'V' }).Length > 2
                || roman.Split(new char[1] { 'L' }).Length > 2
                || roman.Split(new char[1] { 'D' }).Length > 2)
                return -4;

            int repeatCount = 1;
            char previous = 'Z';
            foreach (char numeral in roman)
            {
                // Rejects any character outside the seven numerals, and any run of four identical
                // numerals such as IIII, with -1.
                if ("IVXLCDM".IndexOf(numeral) == -1)
                    return -1;
                if (numeral != previous)
                {
                    repeatCount = 1;
                    previous = numeral;
                }
                else if (++repeatCount == 4)
                    return -1;
            }

            ArrayList values = new ArrayList();
            int maximum = 1000;
            int index = 0;
            while (index < roman.Length)
            {
                char numeral = roman[index];
                // Each letter is parsed as a member name of RomanToNumberNumerals, and its integer
                // value must not exceed maximum, or -3 is returned.
                int value = (int)Enum.Parse(typeof(RomanToNumberNumerals), numeral.ToString());
                if (value > maximum)
                    return -3;
                if (index < roman.Length - 1)
                {
                    int next = (int)Enum.Parse(typeof(RomanToNumberNumerals), roman[index + 1].ToString());
                    // A larger following numeral makes a subtractive pair: it must pass these
                    // checks, later numerals are capped below the smaller one, and the pair counts
                    // as next minus value while both characters are consumed.
                    if (next > value)
                    {
                        if ("?".IndexOf(numeral) == -1
                            || next > value * 10
                            || roman.Split(new char[1] { numeral }).Length > 3)
                            return -3;
                        maximum = value - 1;
                        value = next - value;
                        ++index;
                    }
                }
                values.Add(value);
                ++index;
            }

            // Collected group values must never increase from left to right; otherwise -5.
            for (int position = 0; position < values.Count - 1; ++position)
            {
                if ((int)values[position] < (int)values[position + 1])
                    return -5;
            }

            // Valid input returns the sum of its groups, e.g. III gives 1+1+1 = 3.
            int sum = 0;
            foreach (int item in values)
                sum += item;
            return sum;
        }

        /// <summary>
        /// Parallel by index to romanNumerals and in descending value order, which the greedy loop
        /// in NumberToRoman relies on.
        /// </summary>
        private static string[] romanNumbers = new string[13]
        {
        "M",
        "CM",
        "D",
        "CD",
        "C",
        "XC",
        "L",
        "XL",
        "X",
        "IX",
        "V",
        "IV",
        "I"
        };

        private static int[] romanNumerals = new int[13]
        {
        1000,
        900,
        500,
        400,
        100,
        90,
        50,
        40,
        10,
        9,
        5,
        4,
        1
        };
    }
}
