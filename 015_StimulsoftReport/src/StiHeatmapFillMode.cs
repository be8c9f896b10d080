/*
 * Heatmap fill modes, written to JSON as names such as "Lightness".
 */
#region Using directives

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion

namespace Stimulsoft.Report
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiHeatmapFillMode
    {
        Lightness,

        Darkness
    }
}
