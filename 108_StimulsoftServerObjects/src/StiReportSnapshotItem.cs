/*
 * Snapshot item that uses the mdc file extension. It can be shared through IStiSharedItem, points
 * at a state key, and its cache mode defaults to On.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiReportSnapshotItem : StiResourceItem, IStiSharedItem, IStiStateKey
    {
        public override StiItemIdent Ident => StiItemIdent.ReportSnapshotItem;

        [DefaultValue(null)]
        public string StateKey { get; set; }

        [DefaultValue(StiShareLevel.Private)]
        public StiShareLevel ShareLevel { get; set; }

        [DefaultValue(null)]
        public DateTime? ShareExpires { get; set; }

        [DefaultValue(StiReportCacheMode.On)]
        public StiReportCacheMode CacheMode { get; set; } = StiReportCacheMode.On;

        public override string GetFileExtension()
        {
            return "mdc";
        }

        /// <summary>
        /// Generates a fresh key and delegates, so both constructors set Key and start at Private
        /// sharing.
        /// </summary>
        public StiReportSnapshotItem() : this(StiKeyHelper.GenerateKey())
        {
        }

        public StiReportSnapshotItem(string key)
        {
            Key = key;
            ShareLevel = StiShareLevel.Private;
        }
    }
}
