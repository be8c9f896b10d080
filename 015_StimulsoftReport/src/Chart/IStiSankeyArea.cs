namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the area of the sankey series.
    /// </summary>
    public interface IStiSankeyArea :
        IStiArea
    {
    }
}
