using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The chart element.
    /// </summary>
    public class StiChartElement : StiElement, IStiChartElement
    {
        #region Properties
        /// <summary>
        /// The value meters of the chart: a series for each.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiValueChartMeter> Values { get; set; } = new List<StiValueChartMeter>();
        #endregion
    }
}
