namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The area of a polar chart (values at angles round a centre); it has no constant lines, strips or data table.
    /// </summary>
    public interface IStiPolarArea :
        IStiArea
    {
    }
}
