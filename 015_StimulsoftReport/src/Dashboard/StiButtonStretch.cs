using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.Dashboard;

/// <summary>
/// Written by name through StringEnumConverter, so renaming a member breaks previously saved JSON.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiButtonStretch
{
    StretchXY = 0,
    StretchX = 1,
    Default = StretchXY,
    /// <summary>The button keeps its height (it stretches across only).</summary>
    FixHeight = StretchX
}
