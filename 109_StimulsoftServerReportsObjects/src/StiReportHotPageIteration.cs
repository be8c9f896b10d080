/*
 * Record linking a task and a report snapshot item to a page index, stamped with its creation time
 * in UTC.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportHotPageIteration : StiKeyObject
    {
        /// <summary>
        /// TaskKey, ReportSnapshotItemKey and PageIndex are all marked StiTableIndex.
        /// </summary>
        [StiTableIndex]
        public string TaskKey { get; set; }

        [StiTableIndex]
        public string ReportSnapshotItemKey { get; set; }

        [DefaultValue(0)]
        [StiTableIndex]
        public long PageIndex { get; set; }

        public DateTime Created { get; set; }

        public StiReportHotPageIteration()
        {
            // The timestamp is set at construction, so it reflects when the object was created,
            // not when it was stored.
            this.Created = DateTime.UtcNow;
        }
    }
}
