namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The kind of scale an element of a gauge is made for: a straight (linear) or a round (radial) scale, or either.
    /// </summary>
    public enum StiGaugeElemenType
    {
        Linear,
        Radial,
        All
    }
}
