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
    /// The area of the pie series.
    /// </summary>
    public class StiPieArea : StiArea, IStiPieArea
    {
        protected override StiAreaCoreXF CreateCore()
        {
            return new StiPieAreaCoreXF(this);
        }

        public override bool ColorEach { get; set; } = true;

        public override Type GetDefaultSeriesType()
        {
            return typeof(StiPieSeries);
        }

        public override Type GetDefaultSeriesLabelsType()
        {
            return typeof(StiCenterPieLabels);
        }
    }
}
