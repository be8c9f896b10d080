using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// String comparisons that do not depend on the culture of the machine.
    /// </summary>
    public static class StringExt
    {
        #region Methods
        /// <summary>
        /// Returns the text in lower case, or null for null.
        /// </summary>
        public static string ToLowerNull(this string str)
        {
            return str?.ToLowerInvariant();
        }

        public static bool StartsWithInvariant(this string str, string value)
        {
            return str.StartsWith(value, StringComparison.InvariantCulture);
        }

        public static bool StartsWithInvariantIgnoreCase(this string str, string value)
        {
            return str.StartsWith(value, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool EndsWithInvariant(this string str, string value)
        {
            return str.EndsWith(value, StringComparison.InvariantCulture);
        }

        public static bool EndsWithInvariantIgnoreCase(this string str, string value)
        {
            return str.EndsWith(value, StringComparison.InvariantCultureIgnoreCase);
        }

        public static int IndexOfInvariant(this string str, string value)
        {
            return str.IndexOf(value, StringComparison.InvariantCulture);
        }
        #endregion
    }
}
