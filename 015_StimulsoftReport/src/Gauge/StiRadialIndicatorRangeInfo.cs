namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// A value of the range list of a radial bar.
    /// </summary>
    public class StiRadialIndicatorRangeInfo : StiIndicatorRangeInfo
    {
    }
}
