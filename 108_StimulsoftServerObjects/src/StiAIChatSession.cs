/*
 * Database record with UTC timestamps, an optional deletion time, a user key, an indexed session
 * id of up to 255 characters, text and a token count.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiAIChatSession : StiKeyObject
    {
        #region Properties (for database)
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public DateTime? Deleted { get; set; }
        public string UserKey { get; set; }

        [StiTableIndex]
        [StiTableFieldLength(255)]
        public string XSessionId { get; set; }
        public string Text { get; set; }
        public Int64 Tokens { get; set; }
        #endregion

        public StiAIChatSession()
        {
            // Both timestamps get one shared UTC reading, so a new record's Modified equals
            // Created.
            Created = Modified = DateTime.UtcNow;
        }
    }
}
