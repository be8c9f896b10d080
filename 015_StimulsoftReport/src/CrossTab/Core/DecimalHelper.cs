/*
 * Decimal helpers for cross-tab values. CanConvertToDecimal is true only for boxed int, uint,
 * long, ulong, sbyte, byte, float, double or decimal, so strings and short are rejected.
 * ConvertToDecimal never throws and yields zero whenever conversion fails.
 */
using System;

namespace Stimulsoft.Report.CrossTab.Core
{
    public static class DecimalHelper
    {
        public static bool CanConvertToDecimal(object value)
        {
            if (value == null || DBNull.Value.Equals(value))
                return false;

            return value is int || value is uint || value is long || value is ulong || value is sbyte ||
                   value is byte || value is float || value is double || value is decimal;
        }

        public static decimal ConvertToDecimal(object value)
        {
            try
            {
                // "-" and the empty string are mapped to zero before any parsing is tried.
                if (value is string && ((string)value == "-" || (string)value == ""))
                    return decimal.Zero;

                // Strings are parsed with the current culture; unparsable text such as "abc"
                // throws here and is turned into zero by the catch.
                return Convert.ToDecimal(value);
            }
            catch
            {
                return decimal.Zero;
            }
        }
    }
}
