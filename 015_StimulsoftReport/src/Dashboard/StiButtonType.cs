using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.Dashboard;

/// <summary>
/// Serialised by name, so member names are part of the stored format.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiButtonType
{
    Button = 0,
    CheckBox = 1,
    RadioButton = 2,

    /// <summary>The name other versions give to Button.</summary>
    Default = Button
}
