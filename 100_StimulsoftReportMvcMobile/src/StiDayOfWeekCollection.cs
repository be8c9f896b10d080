/*
 * Builds the week's day names, Monday first, as localized strings from the "A_WebViewer" section.
 */
using System.Collections;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MvcMobile
{	
	/// <summary>
	/// ”казывает день недели.
	/// </summary>
	internal class StiDayOfWeekCollection
	{
        /// <summary>
        /// Each call creates a new ArrayList, so callers may change it freely; the text follows
        /// whatever localization is active at call time.
        /// </summary>
        public static ArrayList GetItems()
        {
            ArrayList items = new ArrayList();
            // The order of these additions sets the indexes, so Monday is 0 and Sunday is 6.
            items.Add(StiLocalization.Get("A_WebViewer", "DayMonday"));
            items.Add(StiLocalization.Get("A_WebViewer", "DayTuesday"));
            items.Add(StiLocalization.Get("A_WebViewer", "DayWednesday"));
            items.Add(StiLocalization.Get("A_WebViewer", "DayThursday"));
            items.Add(StiLocalization.Get("A_WebViewer", "DayFriday"));
            items.Add(StiLocalization.Get("A_WebViewer", "DaySaturday"));
            items.Add(StiLocalization.Get("A_WebViewer", "DaySunday"));

            return items;
        }
	}
}
