using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Serialized as member names, so renaming a member breaks stored or transmitted JSON.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiCommandRevision
    {
        /// <summary>
        /// Zero is the enum default, so an unset revision deserializes as NotSpecified.
        /// </summary>
        NotSpecified = 0,
        V1 = 1,
        V2 = 2,
        // The revision the client's software connection (065) asks for.
        Net = 3,

        // Members the server's callers name.
        Basic = 4,
    }
}
