#region Using
using System.Collections.Generic;
#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The system variables that the engine's parser knows, in the order in which the dictionary lists them (its
    /// pictures follow this order), and what each one gives.
    /// </summary>
    public static class StiSystemVariablesHelper
    {
        #region Fields
        private static readonly string[,] systemVariables =
        {
            {"Column", "The number of the current column."},
            {"Line", "The number of the current row of the data band."},
            {"LineThrough", "The number of the current row, not restarted."},
            {"LineABC", "The number of the current row as letters (A, B, C…)."},
            {"LineRoman", "The number of the current row in Roman numerals."},
            {"GroupLine", "The number of the current group."},
            {"PageNumber", "The number of the current page."},
            {"PageNumberThrough", "The number of the current page, not restarted where a page resets the numbering."},
            {"PageNofM", "The text \"Page N of M\"."},
            {"PageNofMThrough", "The text \"Page N of M\", not restarted where a page resets the numbering."},
            {"TotalPageCount", "The number of pages of the report."},
            {"TotalPageCountThrough", "The number of pages, not restarted where a page resets the numbering."},
            {"IsFirstPage", "True on the first page of the report."},
            {"IsFirstPageThrough", "True on the first page, not restarted where a page resets the numbering."},
            {"IsLastPage", "True on the last page of the report."},
            {"IsLastPageThrough", "True on the last page, not restarted where a page resets the numbering."},
            {"ReportAlias", "The alias of the report."},
            {"ReportAuthor", "The author of the report."},
            {"ReportChanged", "The date the report was last changed."},
            {"ReportCreated", "The date the report was created."},
            {"ReportDescription", "The description of the report."},
            {"ReportName", "The name of the report."},
            {"Time", "The current time."},
            {"Today", "The current date."}
        };
        #endregion

        #region Methods
        public static List<string> GetSystemVariables(StiReport report)
        {
            return GetSystemVariablesV2();
        }

        /// <summary>
        /// The system variables of the report engine (EngineV2, the engine that renders here).
        /// </summary>
        public static List<string> GetSystemVariablesV2()
        {
            var names = new List<string>();
            for (var index = 0; index < systemVariables.GetLength(0); index++)
                names.Add(systemVariables[index, 0]);

            return names;
        }

        /// <summary>
        /// What the system variable gives, or null for a name that is no system variable.
        /// </summary>
        public static string GetSystemVariableInfo(string name)
        {
            for (var index = 0; index < systemVariables.GetLength(0); index++)
            {
                if (systemVariables[index, 0] == name)
                    return systemVariables[index, 1];
            }
            return null;
        }
        #endregion
    }
}
