/*
 * Record of a page index requested for a task, with a creation time.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Reports.Objects
{
	public class StiReportHotPageRequest : StiKeyObject
	{
        public int PageIndex { get; set; }

		[StiTableIndex]
		public string TaskKey { get; set; }

        public DateTime Created { get; set; }

        public StiReportHotPageRequest()
        {
            // Uses local time via DateTime.Now and is set when the object is constructed.
            this.Created = DateTime.Now;
        }
    }
}
