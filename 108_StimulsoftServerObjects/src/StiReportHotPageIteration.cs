/*
 * Storage record linking a task and a report snapshot item to a page index, with StiTableIndex
 * marking those three lookup columns.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;
using System.ComponentModel;


namespace Stimulsoft.Server.Objects
{
    public class StiReportHotPageIteration : StiKeyObject
    {
        [StiTableIndex]
        public string TaskKey { get; set; }

        [StiTableIndex]
        public string ReportSnapshotItemKey { get; set; }

        [StiTableIndex]
        [DefaultValue(0)]
        public long PageIndex { get; set; }

        public DateTime Created { get; set; }

        public StiReportHotPageIteration()
        {
            // The creation time is stamped in UTC at construction.
            Created = DateTime.UtcNow;

        }             
    }
}
