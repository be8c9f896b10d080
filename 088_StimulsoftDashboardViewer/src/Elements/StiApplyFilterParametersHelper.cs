/*
 * Evaluates each drill-down parameter expression against the element with the given constants and
 * writes the result into the report under the parameter's name. When the report dictionary has a
 * variable with that name, the value is also stored there. A null parameter list does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Elements;

public static class StiApplyFilterParametersHelper
{
    public static void Init(IStiElement element, List<StiDashboardDrillDownParameter> parameters, Dictionary<string, object> constants)
    {
        var mainElements = parameters != null
            ? parameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, element as Stimulsoft.Report.Components.StiComponent, constants: constants))).ToList()
            : null;

        mainElements?.ForEach(p =>
        {
            var value = p.Value;

            if (p.Key != null)
            {
                var v = element.Report.Dictionary.Variables[p.Key.ToString()];
                if (v != null)
                {
                    // The value is converted to the variable's type before both assignments, so
                    // the report's named value gets the converted value as well.
                    value = StiConvert.ChangeType(value, v.Type);
                    v.ValueObject = value;
                }

                element.Report[p.Key?.ToString()] = value;
            }
        });
    }
}
