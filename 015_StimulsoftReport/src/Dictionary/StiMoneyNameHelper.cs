/*
 * Treats a name as money-related if it starts or ends with Price, Cost or Rate. The comparison is
 * case-sensitive, so "price" does not match.
 */
using System;

namespace Stimulsoft.Report.Dictionary
{
    public static class StiMoneyNameHelper
    {
        public static bool IsMoneyName(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                && (name.StartsWith("Price")
                || name.StartsWith("Cost")
                || name.StartsWith("Rate")
                || name.EndsWith("Price")
                || name.EndsWith("Cost")
                || name.EndsWith("Rate"));
        }
    }
}
