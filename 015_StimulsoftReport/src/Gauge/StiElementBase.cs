namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The common base of the parts of a gauge that the gauge editor lists in its tree: the scales and the elements of a scale.
    /// </summary>
    public abstract class StiElementBase
    {
    }
}
