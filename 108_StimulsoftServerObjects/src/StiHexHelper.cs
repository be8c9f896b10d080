/*
 * Converts a string to space-separated hexadecimal UTF-16 code units and back. Null, empty or
 * whitespace-only input is returned unchanged.
 */
using System;
using System.Text;

namespace Stimulsoft.Server.Objects
{
    public class StiHexHelper
    {
        public static string ConvertStringToHex(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return str;

            var sb = new System.Text.StringBuilder();

            var chars = str.ToCharArray();

            foreach (var c in chars)
            {
                var value = Convert.ToInt32(c);

                if (sb.Length != 0)
                    sb = sb.Append(" ");

                // Uppercase hex without padding, so "AB" becomes "41 42".
                sb = sb.AppendFormat("{0:X}", value);
            }

            return sb.ToString();
        }

        public static string ConvertHexToString(string hexStr)
        {
            if (string.IsNullOrWhiteSpace(hexStr))
                return hexStr;

            var resultSb = new StringBuilder();

            // Parts are split on single spaces, so a double space yields an empty part, which
            // makes Convert.ToInt32 throw.
            var strAr = hexStr.Split(' ');

            foreach (var s in strAr)
            {
                var origChar = Convert.ToInt32(s, 16);

                resultSb = resultSb.Append((char)origChar);
            }

            return resultSb.ToString();
        }
    }
}
