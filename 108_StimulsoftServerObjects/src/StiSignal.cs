/*
 * Abstract base for stored notifications, stamped with a UTC creation time and linked to owner,
 * user and session keys; Created and SessionKey are indexed table fields. Each concrete signal
 * supplies its Ident, which StiSignalJsonConverter reads to rebuild the right subclass.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiSignalJsonConverter))]
    public abstract class StiSignal : StiKeyObject
    {
        #region Properties

        public abstract StiSignalIdent Ident { get; }

        [StiTableField]
        [StiTableIndex]
        public DateTime Created { get; set; }

        [StiTableField]
        public string OwnerUserKey { get; set; }

        [StiTableField]
        public string UserKey { get; set; }

        [StiTableField]
        [StiTableIndex]
        public string SessionKey { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Wraps this signal in a new single-element list.
        /// </summary>
        public List<StiSignal> ToSignals()
        {
            return new List<StiSignal> { this };
        }
        #endregion

        public StiSignal()
        {
            this.Created = DateTime.UtcNow;
        }
    }
}
