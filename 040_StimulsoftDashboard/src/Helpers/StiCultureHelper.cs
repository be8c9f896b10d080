using System.Globalization;
using System.Threading;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Helpers
{
    /// <summary>
    /// Sets the culture of a report on the current thread while an element formats or parses its
    /// values, and puts the previous culture back afterwards.
    /// </summary>
    public static class StiCultureHelper
    {
        #region Methods
        /// <summary>
        /// Sets the culture of the report (where it names one) and returns the culture that was set
        /// before, for Restore.
        /// </summary>
        public static CultureInfo Set(StiReport report)
        {
            var prevCulture = Thread.CurrentThread.CurrentCulture;

            var name = report?.GetParsedCulture();
            if (!string.IsNullOrEmpty(name))
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                }
                catch (CultureNotFoundException)
                {
                }
            }

            return prevCulture;
        }

        public static void Restore(CultureInfo culture)
        {
            if (culture != null)
                Thread.CurrentThread.CurrentCulture = culture;
        }
        #endregion
    }
}
