using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes possible types of a Cycles element.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiCyclesType
    {
        /// <summary>
        /// Values are explicit and serialized by name, so both names and numbers must stay
        /// unchanged.
        /// </summary>
        Connections = 1,

        Dashboards = 2,

        Reports = 3,

        Storage = 4,

        System = 5
    }
}
