using System;
using System.Collections;
using System.Globalization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The parameters (request-from-user variables) of a report in the web components' requests.
    /// </summary>
    public class StiVariablesHelper
    {
        /// <summary>
        /// Fills the items of the request-from-user variables whose items come from columns.
        /// </summary>
        public static void FillDialogInfoItems(StiReport report)
        {
            StiVariableHelper.FillItemsOfVariables(report);
        }

        /// <summary>
        /// Applies the values of the parameters that the viewer sends (by the names of the variables) to the
        /// report, each converted to the type of its variable; values of names that are no variable are left out.
        /// </summary>
        public static void ApplyReportParameters(StiReport report, Hashtable values)
        {
            if (values == null) return;

            foreach (DictionaryEntry entry in values)
            {
                var variable = report.Dictionary.Variables[entry.Key as string];
                if (variable == null) continue;

                StiVariableHelper.ApplyVariableValue(report, variable, GetValue(entry.Value, variable.Type));
            }
        }

        private static object GetValue(object value, Type type)
        {
            if (value == null || type == null || type.IsInstanceOfType(value)) return value;

            try
            {
                var baseType = Nullable.GetUnderlyingType(type) ?? type;
                return Convert.ChangeType(value, baseType, CultureInfo.InvariantCulture);
            }
            catch
            {
                return value;
            }
        }
    }
}
