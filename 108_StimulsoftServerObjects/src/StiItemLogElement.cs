/*
 * One log entry for an item: which command acted on which item key and by which user, stamped with
 * the UTC creation time. ItemKey carries a table index.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiItemLogElement : StiKeyObject
    {
        public StiCommandIdent CommandIdent { get; set; }

        [StiTableIndex]
        [DefaultValue(null)]
        public string ItemKey { get; set; }

        [DefaultValue(null)]
        public string UserName { get; set; }

        [DefaultValue(null)]
        public string UserKey { get; set; }

        public DateTime Created { get; set; } = DateTime.UtcNow;
    }
}
