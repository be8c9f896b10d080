/*
 * Supplies two localized captions, strips every ampersand from the looked-up strings, and wraps
 * the range-all text in parentheses.
 */
namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    internal static class StiLocHelper
    {
        public static string LocSelectAll => Stimulsoft.Base.Localization.Loc.Get("Dashboard", "SelectAll").Replace("&", string.Empty);

        public static string LocAll => "(" + Stimulsoft.Base.Localization.Loc.Get("Report", "RangeAll").Replace("&", string.Empty) + ")";
    }
}
