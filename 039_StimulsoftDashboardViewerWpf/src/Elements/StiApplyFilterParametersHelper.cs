/*
 * Evaluates each drill-down parameter's expression against the element and stores the result in
 * the element's report under the parameter name. If a dictionary variable with that name exists,
 * the value is first converted to the variable's type.
 */
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    public static class StiApplyFilterParametersHelper
    {
        public static void Init(IStiElement element, List<StiDashboardDrillDownParameter> parameters, Dictionary<string, object> constants)
        {
            var list = parameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, element, false, constants, true))).ToList();
            list?.ForEach(p =>
            {
                // Entries without a name are skipped.
                if (p.Key == null) return;

                var value = p.Value;
                var variable = element.Report.Dictionary.Variables[p.Key.ToString()];
                if (variable != null)
                    value = StiConvert.ChangeType(value, variable.Type);

                element.Report[p.Key?.ToString()] = value;
            });
        }
    }
}
