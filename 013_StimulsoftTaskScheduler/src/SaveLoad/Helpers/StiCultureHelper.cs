/*
 * Saves the current thread's culture, switches it to en-US with user overrides ignored, and
 * restores it by casting the saved object back to CultureInfo.
 */
using System.Globalization;
using System.Threading;

namespace Stimulsoft.TaskScheduler.SaveLoad.Helpers
{
    internal static class StiCultureHelper
    {
        public static object SaveCulture() => Thread.CurrentThread.CurrentCulture;

        public static void SetEnCulture() => Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

        public static void RestoreCulture(object culture) => Thread.CurrentThread.CurrentCulture = (CultureInfo)culture;
    }
}
