/*
 * Builds a list of the twelve month names from the "A_WebViewer" localization category, January
 * through December. Each name is looked up at call time, so the names follow the active
 * localization.
 */
#region using

using System.Collections;

using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// Represents a collection of month names.
    /// </summary>
    internal class StiMonthesCollection
    {
        /// <summary>
        /// Returns a new ArrayList on every call, so callers may change it freely; index 0 is
        /// January and index 11 is December.
        /// </summary>
        public static ArrayList GetItems()
        {
            ArrayList items = new ArrayList();
            items.Add(StiLocalization.Get("A_WebViewer", "MonthJanuary"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthFebruary"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthMarch"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthApril"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthMay"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthJune"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthJuly"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthAugust"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthSeptember"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthOctober"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthNovember"));
            items.Add(StiLocalization.Get("A_WebViewer", "MonthDecember"));
            return items;
        }
    }
}
