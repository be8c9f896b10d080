using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// A request for one page of a task, indexed by task key.
    /// </summary>
    public class StiReportHotPageRequest : StiKeyObject
    {
        #region Properties
       
        /// <summary>
        /// Task page number.>
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Unique key of a task.>
        /// </summary>
        [StiTableIndex]
        public string TaskKey { get; set; }

        /// <summary>
        /// Request time.>
        /// </summary>
        public DateTime Created { get; set; }

        #endregion Properties

        public StiReportHotPageRequest()
        {
            // Uses local time, unlike the UTC times in StiReportHotPageIteration, so the two
            // cannot be compared directly.
            Created = DateTime.Now;
        }
    }
}
