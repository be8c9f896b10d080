using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes type of the command run, a command can be run directly or via IIS
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiCommandRunType
    {
        /// <summary>
        /// Serialized by name through StringEnumConverter, so renaming a member changes the JSON.
        /// </summary>
        Default,
        IIS
    }
}
