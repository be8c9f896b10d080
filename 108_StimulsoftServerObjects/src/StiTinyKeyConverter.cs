/*
 * Converts between 64-bit integers and base-36 strings written with 0-9 and then lowercase a-z,
 * with a leading minus sign for negative numbers.
 */
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiTinyKeyConverter
    {
        #region Fields

        const string Digits = "0123456789abcdefghijklmnopqrstuvwxyz";

        #endregion

        #region Methods

        /// <summary>
        /// Fills a 64-character buffer from its right end, which is enough room for any long in
        /// base 36. For 100, 100 % 36 = 28 gives s and the remaining 2 gives 2, so the result is
        /// 2s. long.MinValue cannot be converted, because Math.Abs throws OverflowException for it.
        /// </summary>
        public static string ConvertFromInt(long decimalNumber)
        {
            int i = Digits.Length;

            if (decimalNumber == 0) return "0";

            int bufferEnd = 63;
            long absDecNum = Math.Abs(decimalNumber);
            char[] buffer = new char[64];

            while (absDecNum != 0)
            {
                int digit = (int)(absDecNum % i);
                buffer[bufferEnd--] = Digits[digit];
                absDecNum /= i;
            }

            string result = new string(buffer, bufferEnd + 1, 64 - bufferEnd - 1);

            if (decimalNumber < 0)
                result = "-" + result;

            return result;
        }

        /// <summary>
        /// Walks the digits from the right with a growing place value, so "2S" is lowercased and
        /// gives 28 + 2 * 36 = 100. A minus sign counts only as the first character, any other
        /// unknown character throws ArgumentException, and null or empty input gives 0.
        /// </summary>
        public static long ConvertToInt(string number)
        {
            int i = Digits.Length;

            if (string.IsNullOrEmpty(number)) return 0;

            number = number.ToLowerInvariant();
            long result = 0, bigI = 1;

            for (int e = number.Length - 1; e >= 0; e--)
            {
                char digit = number[e];

                if (e == 0 && digit == '-')
                {
                    result = -result;
                    break;
                }

                int value = Digits.IndexOf(digit);
                if (value == -1)
                    throw new ArgumentException("Invalid character in the arbitrary numeral system number", "number");

                result += value * bigI;
                bigI *= i;
            }

            return result;
        }
        #endregion
    }
}
