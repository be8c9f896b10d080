using System;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The area of the treemap chart: the whole area is filled by the values, each its own colour, without axes. The
    /// engine has no treemap series: a new series of the area is a pie series, laid out as on the pie area.
    /// </summary>
    public class StiTreemapArea : StiArea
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
            return typeof(StiCenterTreemapLabels);
        }
    }
}
