namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The kinds of gauges that a gauge of the second version is made as (its scales and elements set up by StiGaugeV2InitHelper).
    /// </summary>
    public enum StiGaugeType
    {
        FullCircular,
        HalfCircular,
        Linear,
        HorizontalLinear,
        Bullet
    }
}
