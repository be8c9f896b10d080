using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the icon set used by the Stimulsoft Dashboard Viewer.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDashboardViewerUIIconSet
    {
        /// <summary>
        /// Uses the monoline icon set.
        /// </summary>
        Monoline,

        /// <summary>
        /// Uses the fluent icon set.
        /// </summary>
        Fluent
    }
}
