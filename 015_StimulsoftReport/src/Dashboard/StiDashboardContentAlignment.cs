/*
 * Content alignment choices, written to JSON as member names by the string enum converter.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Dashboard;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiDashboardContentAlignment
{
    Left = 0,
    Center = 1,
    Right = 2,
    StretchXY = 3,
    StretchX = 4
}
