/*
 * Abstract stored marker whose concrete kind is named by Ident. JSON reading goes through
 * StiSemaphoreJsonConverter, which picks the subclass from that value.
 */
using System;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiSemaphoreJsonConverter))]
    public abstract class StiSemaphore : StiKeyObject
    {
        #region Properties

        public abstract StiSemaphoreIdent Ident { get; }

        [StiTableField]
        [StiTableIndex]
        public DateTime Created { get; set; }

        #endregion

        public StiSemaphore()
        {
            // Stamps the creation time in UTC; deserialization populates over it when the stored
            // JSON holds Created.
            this.Created = DateTime.UtcNow;
        }
    }
}
