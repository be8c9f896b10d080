/*
 * Keyed object holding per-page metrics for a report.
 */
using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportMetric : StiKeyObject
    {
        public List<StiReportPageMetric> PageMetrics { get; set; }

        public StiReportMetric()
        {
            // Initialized to an empty list, so callers can add metrics without a null check.
            this.PageMetrics = new List<StiReportPageMetric>();
        }
    }
}
