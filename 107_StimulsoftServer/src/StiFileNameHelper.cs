/*
 * Builds a name for a generated item. Without a template it uses the source name, adding the
 * current UTC time when the item is visible. With a template, expansion runs under a named mutex:
 * the template is scanned for brace-delimited elements and each element is replaced through
 * GetFormatElement. Any {counter} left in the result is then filled with a number not taken by an
 * item in the destination folder or the workspace root.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiFileNameHelper
    {
        #region Fields
        /// <summary>
        /// Fixed name of the system lock that serializes template expansion across callers.
        /// </summary>
        private const string mutex = "7109C72A-578F-4EB7-8738-B90E039D61F3";
        #endregion

        #region Methods
        public static string CreateName(StiItem sourceItem, string format, StiFileType? fileType, StiItem destinationItem, 
            string workspaceKey, bool itemVisibility)
        {
            if (string.IsNullOrEmpty(format))
            {
                if (itemVisibility)
                {
                    return $"{sourceItem.Name}-{DateTime.UtcNow}";
                }
                else
                {
                    return sourceItem.Name;
                }
            }
            else
            {
                return GetFormatName(sourceItem.Name, format, fileType, destinationItem, workspaceKey);
            }
        }
        #endregion

        #region Methods.Static
        public static string GetFormatName(string reportName, string format, StiFileType? fileType, StiItem destinationItem, string workspaceKey)
        {
            using (new StiMutex(mutex))
            {
                string reportName2 = string.Empty;
                int index = 0;
                int openElement = -1;

                //Analyze format string
                while (index < format.Length)
                {
                    // Characters outside braces are copied unchanged. From an opening brace to the
                    // closing brace the text is collected, and at the closing brace the whole
                    // element is expanded. Example: "{ReportName}_{Counter}" with report Sales
                    // gives "Sales_{counter}" before counting.
                    string sym = format.Substring(index, 1);

                    if (sym == "{")
                    {
                        openElement = index;
                    }

                    if (openElement < 0)
                    {
                        reportName2 += sym;
                    }

                    if (sym == "}")
                    {
                        string element = format.Substring(openElement, index - openElement + 1);

                        reportName2 += GetFormatElement(element, reportName, fileType);

                        openElement = -1;
                    }

                    index++;
                }
                
                //Find counter
                int counter = 1;
                // The counter avoids the names of items in the destination folder, or at the
                // workspace level when no folder is given.
                var destinationItems = destinationItem == null
                    ? StiItems.Table.FetchAll(null, workspaceKey, null, false, false, false)
                    : StiItems.Table.FetchAll(destinationItem.Key, workspaceKey, null, false, false, false);

                // A single pass in listing order raises the counter each time the current
                // candidate equals an item name. Example: with Sales_1 and then Sales_2 listed,
                // the result is Sales_3.
                foreach (var item in destinationItems)
                {
                    if (reportName2.Replace("{counter}", counter.ToString()) == item.Name) counter++;
                }

                return reportName2.Replace("{counter}", counter.ToString());
            }
        }

        /// <summary>
        /// Element matching ignores spaces and case. Unknown elements, and {type} without a file
        /// type, come back unchanged, braces included. For {date:...} the text after the colon is
        /// used as a DateTime format for the current UTC time.
        /// </summary>
        private static string GetFormatElement(string element, string reportName, StiFileType? fileType)
        {
            DateTime now = DateTime.UtcNow;
            string value = element;

            if (element.Replace(" ", "").ToLowerInvariant().IndexOf("{reportname}", StringComparison.Ordinal) == 0)
            {
                value = reportName;
            }
            
            if (element.Replace(" ", "").ToLowerInvariant().IndexOf("{counter}", StringComparison.Ordinal) == 0)
            {
                // Kept as a placeholder so GetFormatName can fill it after it has scanned the
                // destination names.
                value = "{counter}";
            }
            else if (element.Replace(" ", "").ToLowerInvariant().IndexOf("{date:", StringComparison.Ordinal) == 0)
            {
                string f = element.Substring(6, element.IndexOf('}') - 6);
                value = now.ToString(f);
            }
            else if (element.Replace(" ", "").ToLowerInvariant().IndexOf("{type}", StringComparison.Ordinal) == 0 && fileType != null)
            {
                value = fileType.ToString();
            }

            return value;
        }
        #endregion
    }
}
