/*
 * Chart label positions, written to JSON by member name through the string enum converter, so
 * renaming a member changes the saved output.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.Dashboard;  

[JsonConverter(typeof(StringEnumConverter))]
public enum StiChartLabelsPosition
{
    None = 0,
    Center = 1,
    InsideBase = 2,
    InsideEnd = 3,
    Left = 4,
    Outside = 5,
    OutsideBase = 6,
    OutsideEnd = 7,
    OutsideLeft = 8,
    OutsideRight = 9,
    Right = 10,
    TwoColumns = 11,
    Value = 12,
    Total = 13,
    Auto = 14,
    Inside = 15
}
