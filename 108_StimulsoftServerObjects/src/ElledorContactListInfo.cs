using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// JSON reading and writing of this type go through StiContactListInfoJsonConverter.
    /// </summary>
    [JsonConverter(typeof(StiContactListInfoJsonConverter))]
    public abstract class StiContactListInfo : StiObject
    {
        /// <summary>
        /// Identifies which concrete kind of contact list this is.
        /// </summary>
        public abstract StiContactListInfoIdent Ident { get; }
    }
}
