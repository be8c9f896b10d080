using Stimulsoft.Base;
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Containts information about rendering .
    /// </summary>
    public class StiReportMetric : StiKeyObject
    {
        #region Properties

        /// <summary>
        /// Report page metrics
        /// </summary>
        public List<StiReportPageMetric> PageMetrics { get; set; }

        #endregion


        /// <summary>
        /// Starts with an empty page list rather than null.
        /// </summary>
        public StiReportMetric()
        {
            PageMetrics = new List<StiReportPageMetric>(); 
        }
    }
}
