/*
 * Version record of an item. It holds the state key it points to, the owning item and workspace
 * keys (both indexed), a notice as description, the user name and the UTC creation time.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiItemVersion : StiKeyObject, IStiStateKey
    {
        [DefaultValue(null)]
        public string StateKey { get; set; }

        [StiTableIndex]
        [DefaultValue(null)]
        public string ItemKey { get; set; }

        [StiTableIndex]
        [DefaultValue(null)]
        public string WorkspaceKey { get; set; }

        [DefaultValue(null)]
        public StiNotice Description { get; set; }

        [DefaultValue(null)]
        public string UserName { get; set; }

        public DateTime Created { get; set; } = DateTime.UtcNow;
    }
}
