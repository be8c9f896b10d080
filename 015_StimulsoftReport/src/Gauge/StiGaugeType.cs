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
        Bullet,

        /// <summary>
        /// The kinds of the style galleries' gauge samples: a straight scale (with ranges, or as a thermometer) and a
        /// round one (with a ring or with ranges); StiGaugeV2InitHelper makes them as Linear and FullCircular gauges.
        /// </summary>
        LinearWithRange,
        LinearThermometer,
        Radial,
        RadialWithRing,
        RadialWithRange
    }
}
