using System;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// A built-in style of a gauge (StiGauge.Style): its core holds the colors that ApplyStyle gives the gauge.
    /// </summary>
    public interface IStiGaugeStyle : ICloneable
    {
        StiGaugeStyleCoreXF Core { get; set; }

        bool CompareGaugeStyle(IStiGaugeStyle style);
    }
}
