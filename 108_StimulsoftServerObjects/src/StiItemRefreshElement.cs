/*
 * Refresh entry for an item. It stores the item key and workspace key (both indexed), the user
 * name and the UTC time the element was created.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiItemRefreshElement : StiKeyObject
    {
        [StiTableIndex]
        [DefaultValue(null)]
        public string ItemKey { get; set; }

        [StiTableIndex]
        [DefaultValue(null)]
        public string WorkspaceKey { get; set; }

        [DefaultValue(null)]
        public string UserName { get; set; }

        public DateTime Created { get; set; } = DateTime.UtcNow;
    }
}
