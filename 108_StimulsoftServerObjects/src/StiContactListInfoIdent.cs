using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes a list of available types for contact list information.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiContactListInfoIdent
    {
        /// <summary>
        /// Serialized by name via StringEnumConverter; the explicit value 1 keeps numeric use
        /// stable.
        /// </summary>
        EMailList = 1,
    }
}
