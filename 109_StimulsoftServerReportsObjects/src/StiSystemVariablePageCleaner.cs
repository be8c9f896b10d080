/*
 * Clears text components on a page whose text refers to a system variable. It gets the names from
 * StiSystemVariablesHelper.GetSystemVariablesV2 and checks Text and TextValue of every StiText
 * among the page's components. The return value tells the caller whether anything was emptied.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiSystemVariablePageCleaner
    {
        internal static bool RemoveSystemStrings(StiPage page)
        {
            // A null page reports no change rather than throwing.
            if (page == null)
                return false;

            var pageHasChanged = false;

            var systemVariables = StiSystemVariablesHelper.GetSystemVariablesV2();

            foreach (var comp in page.GetComponents())
            {
                var text = comp as StiText;
                if (text != null)
                {
                    // The shared flag is passed by reference and only ever set to true, so one
                    // match anywhere marks the whole page as changed.
                    text.Text = RemoveSystemString(text.Text, systemVariables, ref pageHasChanged);
                    text.TextValue = RemoveSystemString(text.TextValue, systemVariables, ref pageHasChanged);
                }
            }

            return pageHasChanged;
        }

        private static string RemoveSystemString(string str, List<string> systemVariables, ref bool changed)
        {
            // Null, empty and whitespace-only strings are returned as they are and never set the
            // flag.
            if (string.IsNullOrWhiteSpace(str))
                return str;

            // A string that contains any listed name is emptied entirely, not just the matching
            // part.
            if (systemVariables.Any(systemVariable => str.Contains(string.Format(systemVariable))))
            {
                changed = true;
                return string.Empty;
            }

            return str;
        }
    }
}
