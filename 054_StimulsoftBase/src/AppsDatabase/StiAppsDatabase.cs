/*
 * Describes an apps database entry that extends StiKeyObject with a name, description, user and
 * workspace keys and two timestamps. Name and WorkspaceKey carry index attributes, and Name also
 * carries a field length of 255.
 */
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace Stimulsoft.Base.AppsDatabase
{
    public class StiAppsDatabase : StiKeyObject
    {
        #region Fields
        [StiTableIndex()]
        [StiTableFieldLength(255)]
        public string Name { get; set; }

        public string Description { get; set; }

        public string UserKey { get; set; }

        [StiTableIndex()]
        public string WorkspaceKey { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }
        #endregion

        public StiAppsDatabase()
        {
            // One UtcNow reading feeds both stamps, so a new entry starts with Created equal to
            // Modified.
            this.Created = this.Modified = DateTime.UtcNow;
        }
    }
}
