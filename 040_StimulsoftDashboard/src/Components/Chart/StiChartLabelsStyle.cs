using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard.Components.Chart
{
    // Defines the properties for types of label items in the chart component.
    [JsonConverter(typeof(StringEnumConverter))]

    // Represents the content of label adornments in the chart component.
    public enum StiChartLabelsStyle
    {
        /// <summary>
        /// These are written to JSON as names, so renaming a member breaks stored charts.
        /// </summary>
        Value = 0,

        PercentOfTotal = 1,

        Category = 2,

        CategoryValue = 3,

        CategoryPercentOfTotal = 4
    }
}
