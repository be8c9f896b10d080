/*
 * Resource item for a report snapshot, identified as ReportSnapshot and saved with the "mdc"
 * extension. It carries a state key and sharing settings.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportSnapshotItem : StiResourceItem, IStiStateKey, IStiSharedItem
    {
        public override StiItemIdent Ident
        {
            get 
            {
                return StiItemIdent.ReportSnapshot;
            }
        }

        public string StateKey { get; set; }

        [DefaultValue(StiShareLevel.None)]
        public StiShareLevel ShareLevel { get; set; }

        [DefaultValue(null)]
        public DateTime? ShareExpires { get; set; }

        public override string GetFileExtension()
        {
            return "mdc";
        }

        /// <summary>
        /// Generates a fresh key through StiKeyHelper, so each default-constructed snapshot gets
        /// its own key.
        /// </summary>
        public StiReportSnapshotItem()
            : this(StiKeyHelper.GenerateKey())
        {
        }

        public StiReportSnapshotItem(string key)
        {
            this.Key = key;
            // Sets ShareLevel explicitly to match its DefaultValue; ShareExpires stays null.
            this.ShareLevel = StiShareLevel.None;
        }
    }
}
