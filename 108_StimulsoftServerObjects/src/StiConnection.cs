/*
 * Abstract connection base whose subclasses report their kind through Ident and are read from JSON
 * by StiConnectionJsonConverter.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiConnectionJsonConverter))]
    public abstract class StiConnection : StiObject
    {
        #region Properties
        public abstract StiConnectionIdent Ident { get; }
        #endregion
    }
}
