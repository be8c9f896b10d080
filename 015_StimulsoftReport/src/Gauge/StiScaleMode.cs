namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The version of a gauge: V1 keeps the scales and elements it is given, V2 is made from its type.
    /// </summary>
    public enum StiScaleMode
    {
        V1,
        V2
    }
}
