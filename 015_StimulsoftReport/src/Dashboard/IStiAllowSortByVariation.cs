namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A chart element whose arguments can be sorted by the variation of their values.
    /// </summary>
    public interface IStiAllowSortByVariation
    {
    }
}
