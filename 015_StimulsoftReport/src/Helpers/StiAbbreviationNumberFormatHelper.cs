using System;
using System.Globalization;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Writes a number short: with K (thousands), M (millions), B (billions) or T (trillions) and at most one decimal.
    /// </summary>
    public static class StiAbbreviationNumberFormatHelper
    {
        #region Methods
        /// <summary>
        /// Returns the number abbreviated in the culture of the name (the current culture where it names none).
        /// </summary>
        public static string Format(double value, string culture)
        {
            var cultureInfo = CultureInfo.CurrentCulture;
            if (!string.IsNullOrEmpty(culture))
            {
                try
                {
                    cultureInfo = new CultureInfo(culture);
                }
                catch (CultureNotFoundException)
                {
                }
            }

            var suffixes = new[] { "", "K", "M", "B", "T" };
            var index = 0;
            while (Math.Abs(value) >= 1000 && index < suffixes.Length - 1)
            {
                value /= 1000;
                index++;
            }
            return Math.Round(value, 1).ToString("0.#", cultureInfo) + suffixes[index];
        }
        #endregion
    }
}
