namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the core objects of the chart styles (the numbered StiStyleCoreXF01… classes).
    /// </summary>
    public abstract class StiStyleCoreXF
    {
    }
}
