namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// A value of the range list of a linear bar.
    /// </summary>
    public class StiLinearIndicatorRangeInfo : StiIndicatorRangeInfo
    {
    }
}
