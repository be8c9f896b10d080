using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The area of the funnel series.
    /// </summary>
    public class StiFunnelArea : StiArea
    {
        protected override StiAreaCoreXF CreateCore()
        {
            return new StiFunnelAreaCoreXF(this);
        }

        public override bool ColorEach { get; set; } = true;

        public override Type GetDefaultSeriesType()
        {
            return typeof(StiFunnelSeries);
        }

        public override Type GetDefaultSeriesLabelsType()
        {
            return typeof(StiCenterFunnelLabels);
        }
    }
}
