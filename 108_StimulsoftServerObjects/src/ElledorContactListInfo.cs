using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// JSON reading and writing of this type go through ElledorContactListInfoJsonConverter.
    /// </summary>
    [JsonConverter(typeof(ElledorContactListInfoJsonConverter))]
    public abstract class ElledorContactListInfo : ElledorObject
    {
        /// <summary>
        /// Identifies which concrete kind of contact list this is.
        /// </summary>
        public abstract ElledorContactListInfoIdent Ident { get; }
    }
}
