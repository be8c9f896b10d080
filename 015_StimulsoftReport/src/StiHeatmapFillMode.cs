#region Using directives

using Stimulsoft.Base.Json;
using Stimulsoft.Base.Json.Converters;

#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Stored by member name in JSON, so renaming breaks saved settings.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiHeatmapFillMode
    {
        Lightness,

        Darkness
    }
}
