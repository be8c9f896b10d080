/*
 * Clears StiText components on a page whose Text or TextValue mentions any system variable from
 * StiSystemVariablesHelper.GetSystemVariablesV2, and reports whether anything was cleared.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public static class StiSystemVariablePageCleaner
    {
        #region Methods

        internal static bool RemoveSystemStrings(StiPage page)
        {
            if (page == null)
                return false;

            bool changed = false;
            var systemVariables = StiSystemVariablesHelper.GetSystemVariablesV2();
            var components = page.GetComponents();

            foreach (StiComponent component in components)
            {
                var stiText = component as StiText;
                if (stiText == null)
                    continue;

                // Text and TextValue are checked separately, so either one may be cleared alone;
                // changed is only ever set to true, so a single hit anywhere makes the method
                // return true.
                stiText.Text = RemoveSystemString((string)stiText.Text, systemVariables, ref changed);
                stiText.TextValue = RemoveSystemString(stiText.TextValue, systemVariables, ref changed);
            }

            return changed;
        }

        private static string RemoveSystemString(string str, List<string> systemVariables, ref bool changed)
        {
            if (string.IsNullOrWhiteSpace(str))
                return str;

            // A match empties the whole string, not just the variable, while null or whitespace
            // strings come back unchanged.
            if (systemVariables.Any(systemVariable => str.Contains(String.Format(systemVariable))))
            {
                changed = true;
                return string.Empty;
            }

            return str;
        }
        #endregion
    }
}
