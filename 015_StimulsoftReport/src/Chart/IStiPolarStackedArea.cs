namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The area of a stacked polar chart; it has no constant lines, strips or data table.
    /// </summary>
    public interface IStiPolarStackedArea :
        IStiPolarArea
    {
    }
}
